/*
 * Stores XML text on disk as AES (Rijndael) ciphertext in Base64, and reads it back into an
 * XmlDocument. Each SaveXML builds a folder from a GetDataPath overload plus the given subpath,
 * creates it if absent, appends the file name and the ".dat" extension, replaces any existing file
 * and writes the result of Encrypt. The LoadXML overloads build the same path shape, return null
 * when the file is absent, and run Decrypt before parsing. Overloads with an int argument go
 * through GetDataPath(int), which outside the editor points to the persistent data folder rather
 * than streaming assets, so data saved that way is only found by the four-argument LoadXML.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Xml;
using UnityEngine;

public class XmlIO
{
	/// <summary>
	/// The UTF-8 bytes of this string become the cipher key for both Encrypt and Decrypt, so files
	/// only round-trip while it stays unchanged.
	/// </summary>
	private const string key = "PLACEHOLDER_KEY_0123456789ABCDEF";
	private const string format = ".dat";//format that can be modified

	public static void SaveXML(XmlDocument xmlDoc,string path, string file) 
	{
		SaveXML(xmlDoc.InnerXml, path, file);
	}

	public static void SaveXML(string content, string path, string file)
	{
		// For example, path "save" and file "player" end up as the streaming assets folder plus
		// "/save/player.dat".
		path = GetDataPath() + path;
		
		if(!Directory.Exists(path))
		{
			Directory.CreateDirectory(path);
		}
		path += "/" + file + format;
		if(File.Exists(path)) File.Delete(path);
		
		string temp = Encrypt(content);
		StreamWriter sw;
		sw = File.CreateText(path);
		sw.Write(temp);
		sw.Close();
	}

	public static void SaveXML(XmlDocument xmlDoc, string path, string file, int signal) 
	{
		// The literal 1 only selects the int overload below; the value of signal itself is never
		// read.
		SaveXML(xmlDoc.InnerXml, path, file,1);
	}

	public static void SaveXML(string content, string path, string file,int signal) //to save the disk data To mobile
	{
		// Outside the editor this resolves to the persistent data folder, so the file lands apart
		// from the ones the plain SaveXML writes.
		path = GetDataPath(1) + path;

		if(!Directory.Exists(path))
		{
			Directory.CreateDirectory(path);
		}
		
		path += "/" + file + format;
		
		if(File.Exists(path)) File.Delete(path);
		
		string temp = Encrypt(content);
		
		StreamWriter sw;
		sw = File.CreateText(path);
		sw.Write(temp);
		sw.Close();
	}
	
	
	public static XmlDocument LoadXML(string path, string file)
	{
		// On Android the path is handed to AndroidXmlLoader instead of being read through File.
		if(Application.platform == RuntimePlatform.Android)
		{
			path = GetDataPath() + path + "/" + file + format;
			return AndroidXmlLoader.LoadXmlByWWW(path, true);
		}

		path = GetDataPath() + path + "/" + file + format;

		// A missing file yields null rather than an exception, so callers must check the result.
		if(!File.Exists(path)) return null;

		StreamReader sr = File.OpenText(path);
		string result = sr.ReadToEnd();
		sr.Close();

		XmlDocument xml = new XmlDocument();
		
		// Decrypt throws if the text is not valid Base64 or the padding does not check out, and
		// assigning InnerXml throws on malformed XML.
		xml.InnerXml = Decrypt(result);
		
		return xml;
	}
	
	
	public static XmlDocument LoadXML(string path, string file, bool isAI)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			path = GetDataPath() + path + "/" + file + format;
			
			return AndroidXmlLoader.LoadXmlByWWW(path, true);
		}

		// GetDataPath(bool) returns the streaming assets folder for either flag value, so this
		// matches the two-argument overload.
		path = GetDataPath(isAI) + path + "/" + file + format;
		
		if(!File.Exists(path)) return null;
		
		StreamReader sr = File.OpenText(path);
		string result = sr.ReadToEnd();
		sr.Close();
		
		XmlDocument xml = new XmlDocument();
		
		xml.InnerXml = Decrypt(result);
		
		return xml;
	}
	
	
	public static XmlDocument LoadXML(string path, string file, bool isAI, bool forUploadInIOS)
	{		
		// Neither flag is read and there is no Android branch; the path always comes from
		// GetDataPath(int), matching the int-signal SaveXML.
		path = GetDataPath(1) + path + "/" + file + format;
		
		if(!File.Exists(path)) return null;
		
		StreamReader sr = File.OpenText(path);
		string result = sr.ReadToEnd();
		sr.Close();
		
		XmlDocument xml = new XmlDocument();
		
		xml.InnerXml = Decrypt(result);
		
		return xml;
	}
	
	/// <summary>
	/// Encrypt the specified toE.
	/// </summary>
	/// <param name='toE'>
	/// String to E.
	/// </param>
	private static string Encrypt(string toE)
	{
		byte[] keyArray = UTF8Encoding.UTF8.GetBytes(key);

		RijndaelManaged rDel = new RijndaelManaged();

		rDel.Key = keyArray;
		// ECB with PKCS7 padding needs no IV, so Decrypt can reverse this using the key alone.
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;
		ICryptoTransform cTransform = rDel.CreateEncryptor();  

		byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toE);
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

		return Convert.ToBase64String(resultArray, 0, resultArray.Length);
	}
	
	/// <summary>
	/// Decrypt the specified toD.
	/// </summary>
	/// <param name='toD'>
	/// To d.
	/// </param>
	public static string Decrypt(string toD)
	{
		byte[] keyArray = UTF8Encoding.UTF8.GetBytes(key);
		
		RijndaelManaged rDel = new RijndaelManaged();

		rDel.Key = keyArray;
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;
		ICryptoTransform cTransform = rDel.CreateDecryptor();  

		// Reverses Encrypt step by step: Base64 back to bytes, decrypt with the same key, mode and
		// padding, then decode as UTF-8.
		byte[] toDecryptArray = Convert.FromBase64String(toD);
		byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);

		return UTF8Encoding.UTF8.GetString(resultArray);
	}
	
	/// <summary>
	/// Gets the data path.
	/// </summary>
	/// <returns>
	/// The data path.
	/// </returns>
	public static string GetDataPath ()
	{
		// Both branches return the streaming assets folder with a trailing slash, so callers
		// append the subfolder directly.
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor){
			return Application.streamingAssetsPath + "/";
		}else{
			return Application.streamingAssetsPath + "/";
		}
	}
	
	public static string GetDataPath (int signal)
	{
		// The editor keeps using streaming assets, while builds write to the persistent data
		// folder.
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor){
			return Application.streamingAssetsPath + "/";
		}else{
			return Application.persistentDataPath + "/";
		}
	}
	
	public static string GetDataPath (bool isAI)
	{
		return Application.streamingAssetsPath + "/";
	}
}
