/*
 * Rebuilds the achievement list on each enable from the Resources asset "CustomData/Achievements".
 * readingData parses every entry into parallel arrays, and DrawingTasks lays out one
 * GameAchievementComponents row per entry in a column grid. Each row's name is also its
 * PlayerPrefs key, created as "NotDone" if absent. The task type decides which target field and
 * kill_type the row receives.
 */
using UnityEngine;
using System;
using System.Xml;
using System.IO;

public class GameAchievement : MonoBehaviour {

	int size;
	[Header("	List Settings")]
	public GameObject itemPrefab;
	public int columnCount = 1;

	[Header("	Tasks Data by XML")]
	public string [] task_type;
	public string [] reward_type;
	public int[] task_target;
	public string [] title;
	public int[] reward_value;

	/// <summary>
	/// Each enable replaces the earlier rows with a new set, so their progress is read again.
	/// </summary>
	public void OnEnable () {

		// Destroy takes effect at the end of the frame, so indexing the children while destroying
		// them still reaches each old row.
		for (int i = 0; i < transform.childCount; i++) Destroy (transform.GetChild (i).gameObject);
		TextAsset asset = Resources.Load("CustomData/Achievements") as TextAsset;
		readingData (asset.text);
	}

	void checkFileExists(string file){
		if (File.Exists (getPath(file)+".xml")){
			readingData(File.ReadAllText(getPath(file)+".xml"));
		}

	}

	string getPath(string name){
		return Application.persistentDataPath+name;
	}
	string GetiPhoneDocumentsPath() {
		string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
		path = path.Substring(0, path.LastIndexOf('/'));
		return path + "/Documents";
	}

	void readingData(string file)
	{
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(file);

		// Unlike the daily list there is no day filter: every child of this node becomes one
		// achievement.
		XmlNode Achievements = xmlDoc.LastChild.LastChild; // Entreies

		int Count = Achievements.ChildNodes.Count;
		size = Count;
		title = new string[size];
		task_type = new string[size];
		reward_type = new string[size];
		task_target = new int[size];
		reward_value = new int[size];

			for (int j = 0; j < Count; j++) {
			XmlNode Achi_Item = Achievements.ChildNodes.Item(j);
			int fieldCount = Achi_Item.ChildNodes.Count;

				for (int k = 0; k < fieldCount; k++) {
                        
				XmlNode field = Achi_Item.ChildNodes.Item(k);

					if (field.Name == "title") {
						title [j] = field.InnerText.ToString ();

					} else if (field.Name == "task_type") {
						task_type [j] = field.InnerText.ToString ();
					} else if (field.Name == "reward_type") {
						reward_type [j] = field.InnerText.ToString ();
					} else if (field.Name == "task_target") {
						// int.Parse throws on text that is not a whole number, which stops the
						// rebuild before any row is drawn.
						task_target [j] = int.Parse (field.InnerText);

					} else if (field.Name == "reward_value") {
						reward_value [j] = int.Parse (field.InnerText);
					}
                        
				}


			}//End for	
				

		DrawingTasks();

	}

	public void DrawingTasks()
	{

		RectTransform rowRectTransform = itemPrefab.GetComponent<RectTransform>();
		RectTransform containerRectTransform = gameObject.GetComponent<RectTransform>();

		//calculate the width and height of each child item.
		float width = containerRectTransform.rect.width / columnCount;
		float ratio = width / rowRectTransform.rect.width;
		float height = rowRectTransform.rect.height * ratio;
        int rowCount = size / columnCount;

        if (size % columnCount > 0)
            rowCount++;

        //adjust the height of the container so that it will just barely fit all its children
        float scrollHeight = height * rowCount;
        containerRectTransform.offsetMin = new Vector2(containerRectTransform.offsetMin.x, -scrollHeight / 2);
        containerRectTransform.offsetMax = new Vector2(containerRectTransform.offsetMax.x, scrollHeight / 2);

		int j = 0;
		for (int i = 0; i < size; i++) {

			if (i % columnCount == 0)
				j++;


				//this is used instead of a RectTransform to create a new transform
				var itemClone = GameObject.Instantiate(itemPrefab);


				// The name is also the PlayerPrefs key; a later achievement of a type already listed
				// adds its target to it, so each keeps its own saved state.
				itemClone.name =  task_type[i] + "_Achi";
				// Example: types [ach_cash, ach_cash] with targets [100, 500] give "ach_cash_Achi"
				// and "ach_cash_Achi500".
				if (Array.IndexOf (task_type, task_type [i]) < i) itemClone.name += task_target [i];

				itemClone.transform.SetParent (gameObject.transform, false);

				//move and size the new item
				RectTransform rectTransform = itemClone.GetComponent<RectTransform> ();

				float x = -containerRectTransform.rect.width / 2 + width * (i % columnCount);
				float y = containerRectTransform.rect.height / 2 - height * j;
				rectTransform.offsetMin = new Vector2 (x, y);

				x = rectTransform.offsetMin.x + width;
				y = rectTransform.offsetMin.y + height;
				rectTransform.offsetMax = new Vector2 (x, y);
				rectTransform.localScale = new Vector3 (1, 1, 1);
				rectTransform.localPosition = new Vector3 (rectTransform.localPosition.x, rectTransform.localPosition.y, 0);
				// Only missing keys are created, so achievement progress survives every rebuild
				// and day change.
				if (!PlayerPrefs.HasKey(itemClone.gameObject.name))
				{
					PlayerPrefs.SetString(itemClone.gameObject.name, "NotDone");
				}

			// kill_chiefs maps to kill_type "chief" and kill_ranger to "ranger". A type not listed
			// still gets a positioned row and a key, but no target or text.
			if (task_type[i] == "ach_level") {
				var taskItem = itemClone.GetComponent<GameAchievementComponents> ();
				taskItem.totalLevel = task_target [i];
				taskItem.kill_type = "ach_level";
				taskItem.setReward (reward_type [i], reward_value [i]);
				taskItem.setTaskTitle (title [i]);
			}else if (task_type[i] == "kill_chiefs") {
                                var taskItem = itemClone.GetComponent<GameAchievementComponents>();
                                taskItem.kill_type = "chief";
                                taskItem.totalKill = task_target[i];
                                taskItem.setReward(reward_type[i], reward_value[i]);
                                taskItem.setTaskTitle(title[i]);
                            }
                            else if (task_type[i] == "kill_ranger")
                            {
                                var taskItem = itemClone.GetComponent<GameAchievementComponents>();
                                taskItem.kill_type = "ranger";
                                taskItem.totalKill = task_target[i];
                                taskItem.setReward(reward_type[i], reward_value[i]);
                                taskItem.setTaskTitle(title[i]);
                            }
                            else 
                            if (task_type[i] == "ach_cash") {
				var taskItem = itemClone.GetComponent<GameAchievementComponents> ();
				taskItem.totalCash = task_target [i];
				taskItem.kill_type = "ach_cash";
				taskItem.setReward (reward_type [i], reward_value [i]);
				taskItem.setTaskTitle (title [i]);

			} else if (task_type [i] == "ach_gold") {
				var taskItem = itemClone.GetComponent<GameAchievementComponents> ();
				taskItem.totalGold = task_target [i];
				taskItem.kill_type = "ach_gold";
				taskItem.setReward (reward_type [i], reward_value [i]);
				taskItem.setTaskTitle (title [i]);

			}

		}
	}
}
