/*
 * On Awake, reads my.xml from the data folder when it exists and fills objectPosition with one
 * entry per child of level, mapping its x, y and z to its kind.
 */
using UnityEngine;
using System;
using System.Xml;
using System.IO;
using System.Collections.Generic;


public class LoadXml : MonoBehaviour
{
	
	public Dictionary<Vector3, int> objectPosition;
	
	float theX;	

	float theY;

	float theZ;

	int theKind;


	public void Awake ()
	{
		objectPosition = new Dictionary<Vector3, int>();
		
		string filepath = Application.dataPath + "/my.xml";
		if (File.Exists (filepath)) {
			XmlDocument xmlDoc = new XmlDocument ();
			xmlDoc.Load (filepath);
			XmlNodeList nodelist = xmlDoc.SelectSingleNode ("level").ChildNodes;
			foreach (XmlElement xe in nodelist) {
				// The four fields carry over between entries, so an entry missing one reuses the
				// previous entry's value.
				foreach (XmlElement xe1 in xe.ChildNodes) {

					if (xe1.Name == "x") {  
						theX = float.Parse(xe1.InnerText);
					}
					if (xe1.Name == "y") {    
						theY = float.Parse(xe1.InnerText);
					}
					if (xe1.Name == "z") {    
						theZ = float.Parse(xe1.InnerText);
					}

					if (xe1.Name == "kind") {
						theKind = Int32.Parse(xe1.InnerText);
					}

				}

				// Dictionary.Add throws if two entries share a position.
				objectPosition.Add(new Vector3(theX, theY, theZ), theKind);

			}
		}
        
    }
}
