/*
 * Unity component that drives OurGameManager. Start initializes the manager with the inspector's
 * platform, URL and immediate-download flag. An optional on-screen button starts a new download.
 * While enabled, the component logs each app's name, id and per-platform prices when the manager
 * reports completion.
 */
using System;
using UnityEngine;
using OurGamesAPI;

public class OurGameManagerWorker : MonoBehaviour
{
	public string URLRequest;
	public Platforms platform;
	public bool parseImmidiatly;
	public bool isShowGUI=true;

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable means the static event reaches this worker
	/// only while it is enabled.
	/// </summary>
	private void OnEnable ()
	{
		OurGameManager.appsIsLoadComplete += HandleappsIsLoadComplete;
	}
	
	private void OnDisable ()
	{
		OurGameManager.appsIsLoadComplete -= HandleappsIsLoadComplete;
	}
	
	private void Start ()
	{
		OurGameManager.Init (platform, URLRequest, parseImmidiatly);
	}

	private void OnGUI ()
	{
		if (isShowGUI){
			if (GUI.Button (new Rect (10, 10, 100, 60), "Get Apps")) {
				OurGameManager.DownloadApps ();
			}
		}
	}
	
	void HandleappsIsLoadComplete (System.Collections.Generic.List<mdl_App> appsList)
	{
		foreach (mdl_App apps in appsList) {
			Debug.Log ("Name of the app " + apps.Name + " id - " + apps.id);
			foreach (mdl_Platform p in apps.platformInfo) {
				Debug.Log ("Supports by " + p.platforms + " Costs: " + p.price);
			}
		}
	}
	
	void HandleappsIsLoadError (Exception error)
	{
		Debug.Log (error.ToString ());		
	}
}
