/*
 * Adds one on-screen debug line per ScreenDebug call to a static string, which OnGUI draws in red.
 */
using UnityEngine;

public class VeldaviaControl : MonoBehaviour
{
	public static string guistr = string.Empty;
	
	private static string debugInfo = string.Empty;
		
	public static void ScreenDebug( string dInfo )
	{
		debugInfo += dInfo + "\n";
	}

	void OnGUI()
	{
		GUILayout.Label( "<color=red>" + debugInfo + "</color>" );
	}
}
