/// <summary>
/// 消息参数；Empty is the parameter of a message posted without one.
/// </summary>
public class MsgParam
{
    public static readonly MsgParam Empty = new MsgParam();
}
