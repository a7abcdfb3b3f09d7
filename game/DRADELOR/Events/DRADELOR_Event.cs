/*
 * Event arguments naming an event by string, with constants for the button click and activate
 * names.
 */
using System;

//UI SYSTEM
namespace DRADELOR.Events
{
	public class DRADELOR_Event : EventArgs
	{
		public const string BUTTON_CLICK = "button_click";
		public const string ACTIVATE = "activate";

		public string name;

		public DRADELOR_Event (string name)
		{
			this.name = name;
		}
	}
}
