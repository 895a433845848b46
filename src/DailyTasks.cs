/*
 * Builds the daily task list. Start makes sure the "Timer" and "Day" prefs exist, lets checkDay
 * move to the next day, sets the day label, and hands the Resources asset "CustomData/Tasks" to
 * readingData. readingData picks the XML node whose name equals the saved "Day" value, fills
 * parallel arrays and the "TotalDailyTask" counter, and calls DrawingTasks. DrawingTasks lays out
 * one DailyTaskComponent row per task in a grid sized to the container. Row names double as
 * PlayerPrefs keys for each row's state.
 */
using UnityEngine;
using System;
using System.Xml;
using System.IO;
using UnityEngine.UI;

public class DailyTasks : MonoBehaviour {

	/// <summary>
	/// Task count for the current day. If no XML node matches "Day" it stays 0 and nothing is
	/// drawn.
	/// </summary>
	int size;
	[Header("	Tasks UI")]
    public Text day;

    [Header("	List Settings")]
	public GameObject itemPrefab;
	public int columnCount = 1;

	[Header("	Tasks Data by XML")]
	public string [] task_type;
	public string [] reward_type;
	public int[] task_target;
	public string [] title;
	public int[] reward_value;


    DateTime OldDate;
    DateTime currentDate;
    TimeSpan Difference;
    /// <summary>
    /// Set only when checkDay moves to a new day; DrawingTasks then resets every row's key to
    /// "NotDone" even if it already exists.
    /// </summary>
    bool newDay;

    /// <summary>
    /// The first run stores the current time as the start of the day. Once 24 hours have passed the
    /// stored time restarts. The day number moves on only if every task of the last day was
    /// claimed.
    /// </summary>
    void checkDay()
    {
        if (!PlayerPrefs.HasKey("NowDate"))
        {
            PlayerPrefs.SetString("NowDate", DateTime.Now.ToBinary().ToString());

        }
        currentDate = DateTime.Now;
        long temp = Convert.ToInt64(PlayerPrefs.GetString("NowDate"));
        DateTime Oldtime = DateTime.FromBinary(temp);
        Difference = currentDate.Subtract(Oldtime);
        if (Difference.TotalHours >= 24)
        {

            PlayerPrefs.SetString("Login", "Done");
            PlayerPrefs.SetString("NowDate", DateTime.Now.ToBinary().ToString());

            if (PlayerPrefs.GetString("DailyTaskAll").Equals("Done")) {
                PlayerPrefs.SetString("DailyTaskAll", "NotDone");
            
			// day_1 to day_6 each move to the next number and day_7 becomes day_8, which Start
			// folds back to day_1. Any other value runs on to i == 8 and becomes day_1.
			for (int i = 1; i <= 8; i++) {
				if (PlayerPrefs.GetString ("Day") == "day_" + i.ToString () && i != 8) {
					PlayerPrefs.SetString ("Day", "day_" + (i + 1).ToString ()); break;
				} else if (i == 8) { PlayerPrefs.SetString ("Day", "day_1"); break; }
			}

                GameConstants.resetDailyPrefs();
                // The new day's tasks start over when drawn: after day_7 their names come back.
                newDay = true;
            }
                
            

        }
    }

    public void Start () {
        // A missing "Timer" counts as 0 elapsed seconds for setTimerStatus; OnApplicationQuit
        // deletes the key, so every launch starts from here.
        if (!PlayerPrefs.HasKey("Timer"))
        {
            PlayerPrefs.SetFloat("Timer", 0);
        }
        checkDay();
		if (!PlayerPrefs.HasKey ("Day")) {
			
			PlayerPrefs.SetString ("Day", "day_1");

		}


		// Maps the saved day to the label and folds "day_8" back to day_1 before the list is read.
		for (int i = 1; i <= 8; i++) {

			// The i == 8 test comes first so "day_8" is rewritten before the label is set; day_1
			// to day_7 set the label in the second test.
			if (i == 8 && PlayerPrefs.GetString ("Day").Equals ("day_" + i.ToString())) {
				PlayerPrefs.SetString ("Day", "day_1");
				day.text = "Day 1";
				break;
			}

			if (PlayerPrefs.GetString ("Day") == "day_" + i.ToString ()) {
				day.text = "Day " + i.ToString ();

			}
		}
		TextAsset asset = Resources.Load("CustomData/Tasks") as TextAsset;
		// readingData also draws the rows, so the list is complete when Start returns.
		readingData (asset.text.ToString());

	}

	/// <summary>
	/// getPath adds no separator, so the name passed in needs its own leading slash; a missing file
	/// only changes the day label.
	/// </summary>
	void checkFileExists(string file){
		if (File.Exists (getPath(file)+".xml")){
			readingData(File.ReadAllText(getPath(file)+".xml"));
		}
		else  day.text = "There is no file exist";

	}
    void OnApplicationQuit()
    {
        PlayerPrefs.DeleteKey("Timer");
    }

    string getPath(string name){
		return Application.persistentDataPath+name;
	}
	/// <summary>
	/// Example: a dataPath of "/x/App.app/Data" loses "/Data", then the last segment, and gives
	/// "/x/Documents".
	/// </summary>
	string GetiPhoneDocumentsPath() {
		string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
		path = path.Substring(0, path.LastIndexOf('/'));
		return path + "/Documents";
	}

	void readingData(string file)
	{
		XmlDocument xmlDoc = new XmlDocument();
		// With no resolver, external DTDs and entities are not fetched while loading.
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(file);

		// The task days sit under the last child of the document's last node; each child of that
		// node is named after a day value such as "day_1".
		XmlNode Tasks = xmlDoc.LastChild.LastChild;

		int nodeCount = Tasks.ChildNodes.Count;
		for (int i = 0; i < nodeCount; i++) {
			
			if (Tasks.ChildNodes.Item (i).Name == PlayerPrefs.GetString ("Day")) {
				int DayCount = Tasks.ChildNodes.Item (i).ChildNodes.Count;
				XmlNode day = Tasks.ChildNodes.Item (i);
				size = DayCount;
				title = new string[size];
				task_type = new string[size];
				reward_type = new string[size];
				task_target = new int[size];
				reward_value = new int[size];
				// Set to the full count on every load; rows already claimed subtract themselves
				// again in their own Update or UpdateKills.
				PlayerPrefs.SetInt ("TotalDailyTask", DayCount);
				for (int j = 0; j < DayCount; j++) {
					
					int fieldCount = day.ChildNodes.Item (j).ChildNodes.Count;


					for (int k = 0; k < fieldCount; k++) {
                        
                        XmlNode field = day.ChildNodes.Item(j).ChildNodes.Item(k);
                        if (field.Name == "title")
                        {
							title [j] = field.InnerText.ToString ();

                        } else if (field.Name == "task_type")
                        {
							task_type [j] = field.InnerText.ToString ();
                        } else if (field.Name == "reward_type")
                        {
							reward_type [j] = field.InnerText.ToString ();
                        } else if (field.Name == "task_target")
                        {
							// int.Parse throws on text that is not a whole number, which stops the
							// load before any row is drawn.
							task_target [j] = int.Parse (field.InnerText);

                        } else if (field.Name == "reward_value")
                        {
							reward_value [j] = int.Parse (field.InnerText);
                        }
                        
                    }


                }
            }//End if
				


        }
		DrawingTasks();
    }

    /// <summary>
    /// Width splits the container evenly among the columns, and height keeps the prefab's aspect.
    /// Example: container 600 wide, 2 columns, prefab 300×100 gives width 300, ratio 1 and height
    /// 100; 5 tasks make 3 rows and a container 300 tall.
    /// </summary>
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

			// j is a 1-based row number, so top − height × j is the bottom edge of that row.
			if (i % columnCount == 0)
				j++;

			// Only "timer" and "kill_target" make a row; other types leave an empty cell because i
			// still moves on.
			if (task_type [i] == "timer") {
				//this is used instead of a RectTransform to create a new transform

				var itemClone = GameObject.Instantiate (itemPrefab);


				itemClone.name = task_type [i] + "_Task" + PlayerPrefs.GetString ("Day");
                // The key is type + "_Task" + day, so two tasks of the same type on one day share
                // a name and a saved state.
                if (!PlayerPrefs.HasKey(itemClone.gameObject.name) || newDay)
                {
                    PlayerPrefs.SetString(itemClone.gameObject.name, "NotDone");
                }

                itemClone.transform.SetParent (gameObject.transform, false);

				//move and size the new item
				RectTransform rectTransform = itemClone.GetComponent<RectTransform> ();

				float x = -containerRectTransform.rect.width / 2 + width * (i % columnCount);
				float y = containerRectTransform.rect.height / 2 - height * j;
				rectTransform.offsetMin = new Vector2 (x, y);
				rectTransform.localPosition = new Vector3 (rectTransform.localPosition.x, rectTransform.localPosition.y, 0);

				x = rectTransform.offsetMin.x + width;
				y = rectTransform.offsetMin.y + height;
				rectTransform.offsetMax = new Vector2 (x, y);
				rectTransform.localScale = new Vector3 (1, 1, 1);
				var taskItem = itemClone.GetComponent<DailyTaskComponent> ();
				// The XML target is in minutes for timer rows; taskType is assigned after the
				// setters, before the component's Start runs.
				taskItem.setTimerStatus (task_target [i]);
				taskItem.setReward (reward_type [i], reward_value [i]);
				taskItem.setTaskTitle (title [i]);
				taskItem.taskType = task_type [i];
			} else if (task_type [i] == "kill_target") {
				


				var itemClone = GameObject.Instantiate (itemPrefab);	

				itemClone.name = task_type [i] + "_Task" + PlayerPrefs.GetString ("Day");
                // Unlike the timer branch this keeps world position while parenting; the offsets,
                // scale and z set below place the row anyway.
                itemClone.transform.SetParent(gameObject.transform);
                if (!PlayerPrefs.HasKey(itemClone.gameObject.name) || newDay)
                {
                    PlayerPrefs.SetString(itemClone.gameObject.name, "NotDone");
                }
                RectTransform rectTransform = itemClone.GetComponent<RectTransform> ();

				float x = -containerRectTransform.rect.width / 2 + width * (i % columnCount);
				float y = containerRectTransform.rect.height / 2 - height * j;
				rectTransform.offsetMin = new Vector2 (x, y);

				x = rectTransform.offsetMin.x + width;
				y = rectTransform.offsetMin.y + height;
				rectTransform.offsetMax = new Vector2 (x, y);
				rectTransform.localScale = new Vector3 (1, 1, 1);

				rectTransform.localPosition = new Vector3 (rectTransform.localPosition.x, rectTransform.localPosition.y, 0);



				DailyTaskComponent taskScript = itemClone.GetComponent<DailyTaskComponent> ();
				// Kill progress appears only when the row's Start calls UpdateKills.
				taskScript.setKillStatus (task_target [i]);
				taskScript.setReward (reward_type [i], reward_value [i]);
				taskScript.setTaskTitle (title [i]);
				taskScript.taskType = task_type [i];

			}

		}
    }
}
