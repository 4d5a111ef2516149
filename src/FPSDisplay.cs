/*
 * Draws the frame time and frame rate in the top-left corner on each GUI pass, smoothing the
 * unscaled frame time with an exponential moving average.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{ 
	float deltaTime = 0.0f;
	
	void Update()
	{
	    // Moves 10% of the way to each new sample, e.g. an average of 0.020 and a sample of 0.010
	    // give 0.019.
	    deltaTime += (Time.unscaledDeltaTime  - deltaTime) * 0.1f;
	}
	
	void OnGUI()
	{
		int width =  Screen.width;
		int height = Screen.height;
		GUIStyle style = new GUIStyle();
		// Integer division sets the band and font to 2% of screen height, e.g. 1080 gives 21
		// pixels.
		Rect rect = new Rect(0, 0, width, height * 2 / 100);
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = height * 2 / 100;
		style.normal.textColor = new Color (1.0f, 1.0f, 1.0f, 1f);
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		// Formats milliseconds to one decimal and fps to a whole number.
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
		GUI.Label(rect, text, style);
	}
}
