/// <summary>
/// Three window levels numbered from one, so leveThree has the value three.
/// </summary>
public enum LeveWnd
{
	leveOne = 1,
	leveTwo,
	leveThree
}
