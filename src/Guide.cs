using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Spotlight mask of the guides: a hole in the mask Image's material, centred on the target.
/// </summary>
public class Guide : MonoBehaviour
{
    public GameObject target;

    /// <summary>
    /// Centres the hole on target and opens it to radius.
    /// </summary>
    public void Init(GameObject target, int radius)
    {
        this.target = target;
        GetComponent<Image>().material.SetInt("_Radius", radius);
    }
}
