/*
 * Holds static Escape-key state shared across scenes: the current handler eka, which
 * EscapeKeyController invokes, a separate quitGame handler, a lock flag, and a list used as a
 * stack of saved handlers. EKA_Push appends an entry with its handler and delay, and EKA_Pop
 * removes and returns the last one.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class EscapeKeyInfo
{
	public delegate void EKeyActivityPtr ();
	
	public struct EKAData {
		public EKeyActivityPtr ekaf;
		public float delayTime;
		public EKState ekdState;
	}
	
	public enum EKState {
		NONE = 0,
		MAINSCENE,
		QUITDIALOG,	
		SETTING,
		BANK,
		CLOTHES,
		UPGRADE,
		POINTS,
		ABOUT,
		GSETTING,
		GPAUSE,
		GPLAYING,
		STATEREADY //If press escape key, need unlock player
	}

	public static EKState ekState = EKState.NONE;
	public static EKeyActivityPtr eka = null;
	public static EKeyActivityPtr quitGame = null;	//Because quit game isn't unique in different scenes 
	public static bool isLockOtherButton = false;
	public static List<EKAData> ekadStack = new List<EKAData>();
	
	public static void EKA_Push (EKeyActivityPtr ekaf = null, bool isDelay = false, float delayTime = 0.0f)
	{
		EKAData ekad = new EKAData ();
		ekad.ekaf = ekaf;
		ekad.delayTime = delayTime;		
		ekadStack.Add(ekad);
	}
	
	public static EKAData EKA_Pop () 
	{
		// On an empty stack a default entry comes back with a null ekaf, so callers check it
		// before invoking.
		if(ekadStack.Count <= 0) {
			EKAData nullEkad = new EKAData();
			nullEkad.ekdState = EKState.NONE;
			return nullEkad;
		}
		
		EKAData ret = ekadStack[ekadStack.Count - 1];
		ekadStack.RemoveAt (ekadStack.Count - 1);
		return ret;
	}

	public static void SetEKeyActivity( EKeyActivityPtr ekFunction )
	{
		eka = ekFunction;
	}
	
	public static IEnumerator DelaySetKeyActivity(float waitTime, EKeyActivityPtr ekFunction)
	{
		// Clearing first means an Escape press during the wait does nothing.
		SetEKeyActivity(null);
		yield return new UnityEngine.WaitForSeconds(waitTime);
		SetEKeyActivity(ekFunction);
	}
}
