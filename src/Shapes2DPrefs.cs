using UnityEngine;

// project wide preferences

public class Shapes2DPrefs : ScriptableObject {

	/// <summary>
	/// Default 100 means 100 pixels span one world unit.
	/// </summary>
	public float pixelsPerUnit = 100f;
}
