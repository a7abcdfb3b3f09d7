using UnityEngine;
using DRADELOR.Events;

/// <summary>
/// Turns NGUI's OnClick and OnActivate messages into dispatched events, so menus can subscribe
/// through addEventListener.
/// </summary>
public class BasicControl : DRADELOR_EventDispatcher {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		dispatchEvent(new DRADELOR_Event(DRADELOR_Event.BUTTON_CLICK));
	}
	
	void OnActivate()
	{
		dispatchEvent(new DRADELOR_Event(DRADELOR_Event.ACTIVATE));
	}
}
