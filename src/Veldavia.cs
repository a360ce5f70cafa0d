/*
 * Static helpers: PrintDebug logs a message as red rich text with the current time, and
 * GetSystemLanguage returns the device language name.
 */
using UnityEngine;

public class Veldavia
{
	public Veldavia ()
	{
	}
	
	public static void PrintDebug ( string debugInfo)
	{
			Debug.Log( "<color=red>Veldavia: [ " + Time.time + " ] " + debugInfo + "</color>" );
	}
	
	public static string GetSystemLanguage()
	{
		string systemLanguage;		
		if(Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass localeCls = new AndroidJavaClass("java/util/Locale");
    	    AndroidJavaObject localeObj = localeCls.CallStatic<AndroidJavaObject>("getDefault");
			AndroidJavaObject usObj = localeCls.GetStatic<AndroidJavaObject>("US");
			// Passing Locale.US names the default locale's language in English, such as "French"
			// rather than "français".
			systemLanguage = localeObj.Call<string>("getDisplayLanguage", usObj);
		} else {
			systemLanguage = Application.systemLanguage.ToString();	
		}				
		return systemLanguage;
	}
}
