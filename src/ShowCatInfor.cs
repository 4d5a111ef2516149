using UnityEngine;

/// <summary>
/// 弹出宠物信息飘窗
/// </summary>
public class ShowCatInfor : MonoBehaviour
{
}
