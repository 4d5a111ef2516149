using UnityEngine;

public class Adaptive : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Widens the object in proportion to the screen aspect against 9:16 (0.5625); for example
        // 1080×2340 gives about 0.4615 / 0.5625 ≈ 0.82, plus 0.03 is 0.85.
        float w = Screen.width;
        float h = Screen.height;
        float aspect = w / h;
        float scale = aspect  / 0.5625f;
       transform.localScale = new Vector3( scale+0.03f, 1, 1);
    }
}
