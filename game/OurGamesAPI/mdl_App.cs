/*
 * Plain data holders filled by ParserAppGame: an app's id and name, plus each platform's price,
 * link and image strings.
 */
using UnityEngine;

namespace OurGamesAPI {
	public class mdl_App {		
		public int id;
		public string Name;
		public System.Collections.Generic.List<mdl_Platform> platformInfo;
	}
	
	public class mdl_Platform {
		public Platforms platforms;
		public string price;
		public string url;
		public string img;
	}
}
