/*
 * Forwards a message unchanged to Unity's Debug.Log.
 */
using UnityEngine;

public class DebugUtils
{
	//调试输出
	public static void log(string message)
	{
		Debug.Log(message);
	}
}
