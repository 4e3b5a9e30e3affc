/*
 * Draws a debug overlay with IMGUI that F3 shows and hides. Update samples the frame rate into a
 * 60-slot ring buffer and recomputes the reduced screen aspect ratio every frame. OnGUI lays out a
 * left column of build and input details and a right column of frame-rate statistics. Each label
 * must be followed by CRLeft or CRRight, which moves that column's rect down one font line.
 * Sampling runs even while the overlay is hidden, so the statistics are current when it is shown.
 */
using UnityEngine;
using System;
using System.Linq;

public class DebugGUI : MonoBehaviour {
	private bool display;
	private Font guiFont;
	private Rect rectLeft; 
	private Rect rectRight;
	private const float margin = 10;
	private const float fontHeightBuffer = 5;

	private const int fpsBufferSize = 60;
	private int fpsIndex;
	private float[] fpsBuffer = new float[fpsBufferSize];
	private float fpsCurr;
	private float fpsCurrFroze;
	private float fpsMin;
	private float fpsMax;
	private float fpsAvg;

	/// <summary>
	/// These are only start values; the first Update replaces them with the reduced ratio.
	/// </summary>
	private int aspectRatioWidth = Screen.width;
	private int aspectRatioHeight = Screen.height;

	// Use this for initialization
	void Start () 
	{
		GUI.depth = 0; // layer

		// The size is fixed once from integer division, e.g. a 1080-pixel-tall screen gives 21.
		guiFont = Font.CreateDynamicFontFromOSFont ( "Arial", Screen.height/50);

		// Prefilled with 60 so the average and minimum are not pulled toward zero before every
		// slot holds a real sample.
		for (int i=0; i<fpsBufferSize; i++)
			fpsBuffer[i] = 60;

	}

	void Update()
	{
		// toggle display
		if (Input.GetKeyDown (KeyCode.F3))
			display = !display;

		// The slot is written before the statistics are read and the index advances last, so
		// fpsCurr is this frame's sample.
		fpsBuffer [fpsIndex] = FramesPerSecond ();
		fpsCurr = fpsBuffer [fpsIndex];
		// Slot 0 is rewritten only once every 60 frames, so this value stays steady between those
		// writes.
		fpsCurrFroze  = fpsBuffer [0];
		fpsAvg = fpsBuffer.Average ();
		fpsMin = fpsBuffer.Min ();
		fpsMax = fpsBuffer.Max ();
		IncrementFPSBufferIndex ();

		CalculateScreenAspectRatio (ref aspectRatioWidth, ref aspectRatioHeight);

	}

	void OnGUI()
	{

		if (!display) return; 


		GUI.skin.font = guiFont;
		GUI.contentColor = Color.black;
		// Both rects are reset on every call because CRLeft and CRRight move them down as labels
		// are drawn.
		rectLeft.x = rectRight.x = margin;
		rectLeft.y = rectRight.y = margin;
		rectLeft.width = rectRight.width = Screen.width - 2.0f*margin;
		// Each rect is one line plus fontHeightBuffer tall, but each step moves only one
		// lineHeight, so neighbouring rects overlap by that buffer.
		rectLeft.height = rectRight.height = GUI.skin.font.lineHeight + fontHeightBuffer;
			

		// Left ------------------------------------------
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		GUI.Label (rectLeft, "\"" + Application.productName + "\" v" + Application.version); 				CRLeft (); 
		GUI.Label (rectLeft, "studio.example/hyperbole"); 		 											CRLeft ();
		GUI.Label (rectLeft, "");											 									CRLeft ();
		GUI.Label (rectLeft, "Code: Sam Rivers, " + Application.companyName); 								CRLeft ();
		GUI.Label (rectLeft, "Art: Jordan Vale, Vale Studio"); 												CRLeft ();
		GUI.Label (rectLeft, "Music: Alex Moor, audiofox"); 												CRLeft ();
		GUI.Label (rectLeft, ""); 																			CRLeft ();
		GUI.Label (rectLeft, "Unity Version: " + Application.unityVersion); 								CRLeft ();
		GUI.Label (rectLeft, "Build: " + (!Debug.isDebugBuild ? "Release" : "Debug")); 						CRLeft ();
		GUI.Label (rectLeft, "Genuine: " + (!Application.genuine ? "No (Altered)" : "Yes (Unaltered)")); 	CRLeft ();
		GUI.Label (rectLeft, System.DateTime.Now.ToString("dddd, MMMM d, yyyy, h:mm:ss.fff tt")); 			CRLeft ();
		GUI.Label (rectLeft, "Resolution: " + Screen.width + "x" + Screen.height); 							CRLeft ();
		GUI.Label (rectLeft, "Aspect Ratio: " + aspectRatioWidth + ":" + aspectRatioHeight + ": " + (Screen.width/(float)Screen.height).ToString("0.000") + ":1"); CRLeft ();
		GUI.Label (rectLeft, ""); 																			CRLeft ();	
		GUI.Label (rectLeft, "Player Location: " + GameObject.FindGameObjectWithTag("Player").transform.position);					CRLeft ();							
		GUI.Label (rectLeft, "");																			CRLeft ();										
		GUI.Label (rectLeft, "Input: "); 																	CRLeft ();					
		GUI.Label (rectLeft, "Horizontal: " + Input.GetAxisRaw("Horizontal")); 								CRLeft ();					
		GUI.Label (rectLeft, "Vertical: " + Input.GetAxisRaw("Vertical")); 									CRLeft ();
		GUI.Label (rectLeft, ""); 																			CRLeft ();
		GUI.Label (rectLeft, "Press ESC or ALT-F4 to quit...");	 											CRLeft ();

		// Right ------------------------------------------
		GUI.skin.label.alignment = TextAnchor.UpperRight;
		// Both columns use the same full-width geometry and differ only in alignment, so this text
		// ends at the right margin.
		GUI.Label (rectRight, "FPS: " + fpsCurr.ToString("0.0"));											CRRight ();
		GUI.Label (rectRight, "(froze) " + fpsCurrFroze.ToString("0.0"));									CRRight ();
		GUI.Label (rectRight, "(avg) " + fpsAvg.ToString("0.0"));											CRRight ();
		GUI.Label (rectRight, "(min) " + fpsMin.ToString("0.0"));											CRRight ();
		GUI.Label (rectRight, "(max) " + fpsMax.ToString("0.0"));											CRRight ();
		GUI.Label (rectRight, "(from last " + fpsBufferSize + " frames)");									CRRight ();
		GUI.Label (rectRight, "Time Scale: " + Time.timeScale + "x");										CRRight ();

	}


	private void CRLeft () 
	{ 
	

		rectLeft.y += CRHeight(); 


	}

	private void CRRight () 
	{  


		rectRight.y += CRHeight();

	}

	private float CRHeight()
	{
		return GUI.skin.font.lineHeight;
	}

	/// <summary>
	/// Wraps 59 back to 0, so the oldest sample is the next one overwritten.
	/// </summary>
	private void IncrementFPSBufferIndex()
	{
		fpsIndex++;
		if (fpsIndex >= fpsBufferSize) 
		{
			fpsIndex = 0;
		}
	}

	// Source: http://gamedev.stackexchange.com/questions/96665/how-do-i-implement-frame-rate-counter-in-unity-using-c
	private float FramesPerSecond()
	{
		// avoid divide by zero
		if (Time.unscaledDeltaTime != 0)
			return 1.0f / Time.unscaledDeltaTime;

		// A zero sample enters the buffer and holds the minimum at 0 until it is overwritten 60
		// frames later.
		return 0;
	}

	private void CalculateScreenAspectRatio(ref int aspectRatioWidth, ref int aspectRatioHeight)
	{
		// Example: 1920x1200 has GCD 240 and gives 8:5, which the first special case reports as
		// 16:10; 1920x1080 has GCD 120 and gives 16:9 directly.
		int gcd = GCD (Screen.width, Screen.height);

		aspectRatioWidth = Screen.width / gcd;
		aspectRatioHeight = Screen.height / gcd;

		// Make a special case for 8:5 (which is really 16:10 but the GCD method returns 8:5)
		if (aspectRatioWidth == 8 && aspectRatioHeight == 5) 
		{
			aspectRatioWidth = 16;
			aspectRatioHeight = 10;
		}

		if (aspectRatioWidth == 683 && aspectRatioHeight == 384) 
		{
			aspectRatioWidth = 16;
			aspectRatioHeight = 9;
		}

	}

	// Source: http://answers.unity3d.com/questions/223849/finding-the-resolution-as-a-ratio.html
	private int GCD(int a, int b)
	{
		// Keeps the last common divisor found up to the smaller dimension, which is the greatest;
		// it stays 1 when that dimension is below 2, so the caller never divides by zero.
		int ret = 1;
		int min = Math.Min (a, b);

		for (int i = 2; i <= min; i++) // min is also the maximum...duh!
		{
			if (Screen.width % i == 0 && Screen.height % i == 0)
				ret = i;
		}

		return ret;
	}


}
