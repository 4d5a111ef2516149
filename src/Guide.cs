using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Spotlight mask of the guides: a hole in the mask Image's material (_Radius), over the target.
/// </summary>
public class Guide : MonoBehaviour
{
    public GameObject target;
    private Material material;
    private float radius;
    private float current;

    /// <summary>
    /// Puts the hole over target; it then opens or closes from the material's current radius to radius.
    /// </summary>
    public void Init(GameObject target, int radius)
    {
        this.target = target;
        this.radius = radius;
        material = GetComponent<Image>().material;
        current = material.GetInt("_Radius");
    }

    void Update()
    {
        if (material == null || current == radius)
        {
            return;
        }
        current = Mathf.MoveTowards(current, radius, 1000 * Time.deltaTime);
        material.SetInt("_Radius", (int)current);
    }
}
