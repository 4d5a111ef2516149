/// <summary>
/// Contract for objects whose state moves forward through a parameterless AdvanceTime call.
/// </summary>
public interface IAnimatable
{
	void AdvanceTime();
}
