/*
 * Fetches an XML file through Unity's WWW and parses it into an XmlDocument with external
 * resolution turned off, passing the text through XmlIO.Decrypt when isEncrypted is set and
 * otherwise decoding the raw bytes.
 */
using UnityEngine;
using System.Xml;
using System.IO;
public class AndroidXmlLoader
{
	public static XmlDocument LoadXmlByWWW (string xmlUrl, bool isEncrypted)
	{
		XmlDocument xdoc = new XmlDocument ();
		xdoc.XmlResolver = null;
		WWW www = new WWW (xmlUrl);

		while (!www.isDone) {
		}
		// A missing file reads as null, as XmlIO's other branch gives it.
		if (!string.IsNullOrEmpty (www.error)) {
			return null;
		}
		if (isEncrypted) {    
			string msg = www.text;    
			xdoc.InnerXml = XmlIO.Decrypt (msg);
		} else {
			xdoc.InnerXml = GetTextWithoutBOM (www.bytes);
		}

		return xdoc;
	}
	
	public static string GetTextWithoutBOM (byte[] bytes)
	{   
		MemoryStream stream = new MemoryStream (bytes);
		// Passing true lets the reader choose the encoding from a leading byte order mark and drop
		// it, so InnerXml gets no stray character before the root.
		StreamReader sr = new StreamReader (stream, true);    
		string textFileString = sr.ReadToEnd ();   
		sr.Close ();
		stream.Close ();
		return textFileString;

	}
}
