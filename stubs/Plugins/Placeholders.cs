// Stand-ins for the PSDK and Ghost.Utils namespaces: src imports them but uses nothing from them.
namespace PSDK { internal static class Placeholder { } }

namespace Ghost.Utils { internal static class Placeholder { } }
