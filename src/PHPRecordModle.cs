/*
 * Data holders for a message post, turned into JSON text by LitJson's JsonMapper before sending.
 */
using System.Collections.Generic;
using LitJson;



	public class phpMan
	{
		public string id;
		public string name;
		
		
	}
	
	
	public class phpInvateMan
	{
		public string game_id;
		
		public phpMan player;
		
		public List<phpMan> friends;
	}
