using Pathfinding;
using UnityEngine;
/// <summary>
/// 赛狗AI
/// </summary>
public class AIDog : MonoBehaviour
{  
}
