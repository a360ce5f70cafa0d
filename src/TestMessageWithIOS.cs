using UnityEngine;

public class TestMessageWithIOS : MonoBehaviour
{
	
		/// <summary>
		/// Set in the inspector.
		/// </summary>
		public UILabel lb_show;
		
		string show = string.Empty;
		
		// Use this for initialization
		void  Start () {
	
		}
	
		// Update is called once per frame
		void Update () {
		}
		
		void btnGetInfoFromXcode()
		{
			
			
		}
		
		
	   void xcodeCallUnity()
		
		{
			// Appends one "m" per native callback, so the length counts calls.
			show += "m";
		}
		
}
