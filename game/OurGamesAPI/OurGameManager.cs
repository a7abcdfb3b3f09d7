using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using UnityEngine;

namespace OurGamesAPI
{
	public static class OurGameManager
	{
		private static string requestUrl = "http://games.example/GetApps.php";
		static string xmla;
		private static string xmlKey = "OurGameXMLConfig";
		public static event Action<List<mdl_App>> appsIsLoadComplete;
		static Platforms currentPl;
		private static List<mdl_App> listApp = new List<mdl_App> ();
			
		/// <summary>
		/// Init the specified platform, URL and parseImmidiatly.
		/// </summary>
		/// <param name="platform">Platform.</param>
		/// <param name="URL">URL.</param>
		/// <param name="parseImmidiatly">If set to <c>true</c> parse immidiatly.</param>
		public static void Init (Platforms platform, string URL, bool parseImmidiatly)
		{
			// On first run, the bundled Config/LocalXML seeds the cache, so the fallback in
			// DownloadApps has XML to parse.
			if (!PlayerPrefs.HasKey (xmlKey)) {
				TextAsset asset = Resources.Load ("Config/LocalXML") as TextAsset;
				Debug.Log(asset.text);
				PlayerPrefs.SetString (xmlKey, asset.text);
			}
			currentPl = platform;
			requestUrl = URL;
			if (parseImmidiatly) {
				DownloadApps ();
			}
		}

		/// <summary>
		/// Runs on a separate thread. A WebException or a body that is not XML gives a null xmla.
		/// </summary>
		static void ThreadProc ()
		{
			listApp = new List<mdl_App> ();
			Uri uri = new Uri (requestUrl);
			WebClient webClient = new WebClient ();
			try {
				xmla = webClient.DownloadString (uri);
			} catch (WebException) {
				xmla = null;
			}
			if (xmla != null) {
				Debug.Log("xmla != empty 0");
				// A body that is not XML counts as a failed download, so it is not cached and the
				// cached copy is parsed instead.
				try {
					listApp = ParserAppGame.Parse (xmla, currentPl);
				} catch (XmlException) {
					xmla = null;
					return;
				}
				// The event is raised here on the worker thread, so handlers run off Unity's main
				// thread.
				if(appsIsLoadComplete!=null){
					appsIsLoadComplete(listApp);
				}
			} else {
				Debug.Log("Error file is not loaded");
				Debug.Log("xmla - is empty 0");
				return;
			}
			
		}
		
		/// <summary>
		/// Downloads the apps.
		/// </summary>
		public static void DownloadApps ()
		{
			// Join blocks the caller until download and parse finish, so xmla is settled before
			// the check below.
			Thread t = new Thread (new ThreadStart (ThreadProc));
			t.Start ();
			t.Join ();
			if (xmla != null) {
				// A successful download replaces the cached XML used after later failures.
				PlayerPrefs.SetString (xmlKey, xmla);
			} else {
				// On failure, the cached copy is parsed and the event is raised on the calling
				// thread.
				listApp = ParserAppGame.Parse (PlayerPrefs.GetString (xmlKey), currentPl);
				if(appsIsLoadComplete!=null){
					appsIsLoadComplete(listApp);
				}
			}
		}
		
		/// <summary>
		/// Gets the app list.
		/// </summary>
		/// <returns>The app list.</returns>
		public static List<mdl_App> GetAppList ()
		{
			return listApp;
		}
	}
}
