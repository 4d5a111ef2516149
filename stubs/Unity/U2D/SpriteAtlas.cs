// Stand-in for UnityEngine.U2D.SpriteAtlas: hands out blank sprites by name.
namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        public Sprite GetSprite(string name) { return new Sprite { name = name }; }
    }
}
