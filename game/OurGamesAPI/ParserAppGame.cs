/*
 * Converts an XML app catalog into a list of mdl_App objects, each holding its mdl_Platform
 * entries. Parse resets the shared static state, loads the document and then visits every app
 * element in document order. All calls share the static fields.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace OurGamesAPI
{
	public static class ParserAppGame
	{
		static XmlDocument apps_xml;
		static List<mdl_App> listApp=new List<mdl_App>();
		static Platforms platform;
		static List<mdl_Platform> listPlatform;
			
		/// <summary>
		/// Parse the specified xml and p.
		/// </summary>
		/// <param name="xml">Xml.</param>
		/// <param name="p">P.</param>
		public static List<mdl_App> Parse (string xml, Platforms p)
		{
			platform = p;
			listApp = new List<mdl_App> ();
			apps_xml = new XmlDocument ();
			// LoadXml is outside the try block, so malformed XML throws XmlException to the
			// caller. A missing attribute or a bad number is only logged, and the apps parsed up
			// to that point are returned.
			apps_xml.LoadXml (xml);			
			try {
				ParseItems ();
			} catch (Exception e) {
				Debug.Log (e.Message);
			}
			return listApp;
		}
		
		static void ParseItems ()
		{
			XmlNodeList d_list = apps_xml.GetElementsByTagName ("app");
			for (int i = 0; i < d_list.Count; i++) {
				ParseApp (d_list[i]);
			}	
				
		}
		
		static void ParseApp (XmlNode xmlNode)
		{
			mdl_App d = new mdl_App ();
			// The id and n attributes are required. If one is missing the exception leaves
			// ParseItems, and this app and every later one are skipped.
			d.id = Int32.Parse(xmlNode.Attributes ["id"].Value);
			d.Name = xmlNode.Attributes ["n"].Value;
			// Loading the app's own XML into a separate document limits the platform search to
			// this app's children, not the whole catalog.
			XmlDocument doc = new XmlDocument ();
			doc.LoadXml (xmlNode.OuterXml);
			d.platformInfo = ParsePlatform (doc);
			listApp.Add (d);
		}
		
		static List<mdl_Platform> ParsePlatform (XmlDocument xmlDoc)
		{
			listPlatform = new List<mdl_Platform> ();
			XmlNodeList d_list = xmlDoc.GetElementsByTagName ("platform");
			
			for (int i = 0; i < d_list.Count; i++) {
				listPlatform.Add (ParsePL (d_list[i]));
			}
						
			return listPlatform;
		}
		
		static mdl_Platform ParsePL (XmlNode xmlNode)
		{
			mdl_Platform d = new mdl_Platform ();
			// The integer in id is cast straight to Platforms, so "1" becomes the enum value 1.
			d.platforms = (Platforms)Int32.Parse (xmlNode.Attributes ["id"].Value);
			d.price = xmlNode.Attributes ["p"].Value;
			d.url = xmlNode.Attributes ["l"].Value;
			d.img = xmlNode.Attributes ["img"].Value;
			return d;
		}
	}
}
