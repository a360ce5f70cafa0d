/*
 * Waits briefly, then loads material-name-to-colour pairs from MaterialColors.xml under the
 * streaming assets folder. It applies them to every material of the child skinned mesh renderers
 * whose name matches a key. Colours are stored as one string of four invariant-culture floats
 * joined by underscores, r_g_b_a, which Start parses. ChangeAColor captures current colours into
 * the same table in that format, and SaveColorToXML writes the table back as one element per
 * material name.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Xml;
using System.Collections;
using System.Globalization;

public class BodhiMaterialSystem : MonoBehaviour {
	Hashtable MaterialColors = new Hashtable();
	string fileName = "MaterialColors.xml";	
	SkinnedMeshRenderer smr;

	public bool isDebug = false;

	
	//设定所有材质的颜色
	IEnumerator Start () {
		yield return new WaitForSeconds(0.05f);

		// LoadColorFromXML uses Hashtable.Add, which throws on a key already present, so the table
		// must be empty first.
		MaterialColors.Clear();
		LoadColorFromXML();

		SkinnedMeshRenderer[] smrs = gameObject.GetComponentsInChildren<SkinnedMeshRenderer> ();
		foreach(SkinnedMeshRenderer smr in smrs){	
			for (int i=0; i<smr.materials.Length; i++) {
				// Instanced material names carry a suffix after a space, such as "Skin
				// (Instance)", so only the text before the first space is the key.
				string cName = smr.materials[i].name.Split(new char[]{' '})[0];
				if(MaterialColors.ContainsKey(cName)){
					string cValue = MaterialColors[cName].ToString();
					// For example, "1_0.5_0_1" gives Color(1, 0.5, 0, 1); a value with fewer than
					// four parts throws.
					Color nColor = new Color(float.Parse(cValue.Split(new char[]{'_'})[0], CultureInfo.InvariantCulture),
					                         float.Parse(cValue.Split(new char[]{'_'})[1], CultureInfo.InvariantCulture),
					                         float.Parse(cValue.Split(new char[]{'_'})[2], CultureInfo.InvariantCulture),
					                         float.Parse(cValue.Split(new char[]{'_'})[3], CultureInfo.InvariantCulture));
					smr.materials[i].color = nColor;
				}
			}
		}

	}


	void ChangeAColor(){
		SkinnedMeshRenderer[] smrs = gameObject.GetComponentsInChildren<SkinnedMeshRenderer> ();
		foreach(SkinnedMeshRenderer smr in smrs){
			
			for (int i=0; i<smr.materials.Length; i++) {
				string cName = smr.materials[i].name.Split(new char[]{' '})[0];
				
				string cValue = smr.materials[i].color.r.ToString(CultureInfo.InvariantCulture)+"_"+smr.materials[i].color.g.ToString(CultureInfo.InvariantCulture)+"_"+smr.materials[i].color.b.ToString(CultureInfo.InvariantCulture)+"_"+smr.materials[i].color.a.ToString(CultureInfo.InvariantCulture);
				// Removing first lets Add succeed when several materials share a name; the last
				// one seen wins.
				if(MaterialColors.ContainsKey(cName)){
					MaterialColors.Remove(cName);
				}
				MaterialColors.Add(cName,cValue);
			}
		}
	}

	

	/// <summary>
	/// The file is rebuilt from scratch, and each key becomes an element name, so material names
	/// must be valid XML names.
	/// </summary>
	void SaveColorToXML(){
		string nPath = Application.streamingAssetsPath+"/MaterialColors/"+fileName;
		if (File.Exists (nPath)) {
			File.Delete(nPath);
		}
		XmlDocument nXMLFile = new XmlDocument();
		XmlElement root = nXMLFile.CreateElement("MaterialColors");
		nXMLFile.AppendChild(root);
		foreach(DictionaryEntry de in MaterialColors)
		{
			string cKey = de.Key.ToString();
			string cValue = de.Value.ToString();
			XmlElement nColorValue = nXMLFile.CreateElement(cKey);
			nColorValue.InnerText=cValue;
			root.AppendChild(nColorValue);
		}
		nXMLFile.Save(nPath);
	}
	
	void LoadColorFromXML(){
		string nPath = Application.streamingAssetsPath+"/MaterialColors/"+fileName;

		XmlDocument xmldoc = new XmlDocument();
		xmldoc.XmlResolver = null;

		// On Android the streaming assets path is inside the package, so the file is read through
		// AndroidXmlLoader instead of XmlDocument.Load.
		if (Application.platform==RuntimePlatform.Android) {
			xmldoc = AndroidXmlLoader.LoadXmlByWWW(nPath,false);
		}else{
			xmldoc.Load(nPath);
		}

		// Expects a MaterialColors root whose child element names are keys and whose text is the
		// colour string.
		XmlNodeList nList=xmldoc.SelectSingleNode("MaterialColors").ChildNodes;
		foreach(XmlElement cElement in nList){
			string cKey = cElement.Name;
			string cValue = cElement.InnerText;
			MaterialColors.Add(cKey,cValue);
		}
	}
}
