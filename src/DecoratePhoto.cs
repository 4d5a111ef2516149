using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 装饰图鉴：the decoration cards of the photo album.
/// </summary>
public class DecoratePhoto : MonoSingletion<DecoratePhoto>
{
    public List<DecorateInfor> decorateInfors = new List<DecorateInfor>();

    /// <summary>
    /// 刷新所有卡片（饰品穿戴后）
    /// </summary>
    public void ResetInfor()
    {
        foreach (DecorateInfor item in decorateInfors)
        {
            item.Refresh();
        }
    }
}
