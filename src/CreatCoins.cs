/*
 * Fills this holder with coins from a named layout. When the player comes within 1000 units on x,
 * it reads the layout for type and spawns one coin child per pos entry at the listed local
 * position. Once the player is more than 2000 units past, the holder destroys itself and its
 * coins. Layouts come from XmlIO.LoadXML, or from an .xml file under StreamingAssets/CoinMatrix
 * when isDatCoinFile is false.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using System.Globalization;

/**
 * 生成金币。
 * 数据在《段落》里。
 * */
public class CreatCoins : MonoBehaviour {

	public GameObject a;
	public string type;

	bool hasInit = false;

	GameObject player;

	/// <summary>
	/// This defaults to true, so the XmlIO branch is taken and the file-exists check is bypassed.
	/// </summary>
	bool isDatCoinFile = true;

	// Use this for initialization
	void Start () {
        NotificationCenter.DefaultCenter.AddObserver(this, "FindPlayer");
        FindPlayer();
    }
	
	// Update is called once per frame
	void Update () {

        // 坐标就在视区内， 金币需要处理。
		if(transform.position.x - player.transform.position.x < 1000 && !hasInit) {
            // hasInit keeps the layout from being loaded more than once.
            CoinInitValue();
            hasInit = true;
		} else if(player.transform.position.x - transform.position.x > 2000) {
			Destroy(gameObject);
		}
	
	}

    void FindPlayer()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

	public void CoinInitValue () {
		LoadStarXml (type);
	}

	void LoadStarXml (string type) {

        string strXmlFileName;
        if (isDatCoinFile)
        {
            strXmlFileName =  type + ".dat";
        }
        else
        {
            strXmlFileName =  type + ".xml";
        }
        string xmlFullPath = Application.streamingAssetsPath + "/CoinMatrix/" + strXmlFileName;
		if (System.IO.File.Exists (xmlFullPath) || isDatCoinFile) {
            XmlDocument xmlInfo = new XmlDocument();

            if (isDatCoinFile)
            {
                xmlInfo = XmlIO.LoadXML("CoinMatrix", type);
            }
            else
            {
                // Clearing XmlResolver stops XmlDocument from fetching external DTDs or entities
                // while loading.
                xmlInfo.XmlResolver = null;
                xmlInfo.Load(xmlFullPath);
            }

			XmlNodeList nodes = xmlInfo.SelectSingleNode ("root").ChildNodes;
			foreach (XmlElement node in nodes) {
				if (node.Name == "pos") {
                    GameObject go;
                    // Each pos is x,y,z or x,y,z,flag. Flag 0 or no flag spawns coin; any other
                    // integer spawns coin_gold and sets isGold. For example, 10.5,20,0,1 gives a
                    // gold coin at local (10.5, 20, 0).
                    if (node.InnerText.Split(',').Length > 3)
                    {
                        if (int.Parse(node.InnerText.Split(',')[3]) == 0)
                        {
                            go = Instantiate(Resources.Load("coin")) as GameObject;
                        }
                        else
                        {
                            go = Instantiate(Resources.Load("coin_gold")) as GameObject;
                            go.GetComponent<CheckCoinGold>().isGold = true;
                        }
                    }
                    else
                    {
                        go = Instantiate(Resources.Load("coin")) as GameObject;
                    }
					
					go.transform.parent = transform;
					// The invariant culture keeps decimal points readable on any device locale. A
					// malformed number throws and stops the remaining entries.
					go.transform.localPosition = new Vector3(float.Parse(node.InnerText.Split(',')[0], CultureInfo.InvariantCulture), float.Parse(node.InnerText.Split(',')[1], CultureInfo.InvariantCulture), float.Parse(node.InnerText.Split(',')[2], CultureInfo.InvariantCulture));
				}
			}
		}
	}

	// 类型为 0 - 3
	void SaveCoinXml (int type) {
		
		string strXmlFileName = type + ".xml";
		string xmlFullPath = Application.streamingAssetsPath + "/CoinMatrix/" + strXmlFileName;
		if (System.IO.File.Exists (xmlFullPath)) {
			File.Delete(xmlFullPath);
		}
		XmlDocument xmlInfo = new XmlDocument ();
		XmlElement root = xmlInfo.CreateElement ("root");
		xmlInfo.AppendChild (root);

		// Saves local positions of coin-tagged objects not named star into a numbered .xml file,
		// replacing any old one.
		GameObject[] coins = GameObject.FindGameObjectsWithTag("coin");

		foreach (GameObject coin in coins) {
		    if (coin.transform.name == "star")
		    {
		    }
		    else
		    {
		        XmlElement pos = xmlInfo.CreateElement("pos");
		        // Only three fields are written per coin, so saved layouts load as plain coins.
		        pos.InnerText = coin.transform.localPosition.x.ToString(CultureInfo.InvariantCulture) + "," + coin.transform.localPosition.y.ToString(CultureInfo.InvariantCulture) + "," + coin.transform.localPosition.z.ToString(CultureInfo.InvariantCulture);
		        root.AppendChild(pos);
		    }
		}
		xmlInfo.Save(xmlFullPath);
	}
}
