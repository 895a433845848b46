using UnityEngine;
using System.IO;
using System.Xml;

public class PlayerLevels : MonoBehaviour 
{
	int size; 

	public int xpNeeded;
	public int levelNo;


	void checkFileExists(string file)
	{      
		if (File.Exists(getPath(file) + ".xml"))
		{
			readingData(File.ReadAllText(getPath(file) + ".xml"));
		}

	}

	string getPath(string name)
	{            
		#if UNITY_IPHONE
		#if UNITY_EDITOR
		return Application.persistentDataPath+name;
		#else
		return GetiPhoneDocumentsPath()+name;
		#endif
		#else
		return Application.persistentDataPath+name;
		#endif
	}

	string GetiPhoneDocumentsPath()
	{
		string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
		path = path.Substring(0, path.LastIndexOf('/'));
		return path + "/Documents";
	}


	void Start ()
    {
		TextAsset XmlFile = Resources.Load("CustomData/PlayerLevels") as TextAsset;
		readingData(XmlFile.text);
	}
	
	void readingData(string file)
	{
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(file);

		XmlNode rootNode = xmlDoc.LastChild.LastChild;

		int eventsNum = rootNode.ChildNodes.Count;

		for (int i = 0; i < eventsNum; ++i)
		{
			XmlNode currentNode = rootNode.ChildNodes.Item(i);

			if (currentNode.Name.Equals("xp_"+PlayerPrefs.GetInt("curr_lvl").ToString()))
			{
				int childNum = currentNode.ChildNodes.Count;
				for (int j = 0; j < childNum; j++)
				{

					XmlNode currentChildNode = currentNode.ChildNodes.Item(j);

					if (currentChildNode.Name == "xp_need")
					{
						xpNeeded = int.Parse(currentChildNode.InnerText);
					}
					else if (currentChildNode.Name == "player_level")
					{
						levelNo = int.Parse(currentChildNode.InnerText);
					}
				}
			}


		}








	}



}
