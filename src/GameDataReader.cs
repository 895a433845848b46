/*
 * Loads level and gun-store data from two XML TextAssets under Resources/CustomData into
 * serializable object lists. The static isLoaded flag keeps the first instance alive across scene
 * loads and destroys later copies. Both documents are read the same way: the document's last node,
 * then its last child, is a wrapper whose children are stores or seasons. For seasons, each level
 * of nesting again uses the element name as the Name and the children of the element's last child
 * as the next level down: season → series → level. Leaf fields are matched by tag name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
public class GameDataReader : MonoBehaviour
{
    /// <summary>
    /// Static, so the flag survives scene changes for the whole run and only the first instance to
    /// wake keeps it true.
    /// </summary>
    private static bool isLoaded = false;

    public List<Seasons> AllSeason;
    public List<GunStore> AllGuns;
    TextAsset GameData;
    TextAsset GunStoreData;
    // Use this for initialization
    void Awake()
    {
        if (!isLoaded)
        {
            isLoaded = true;
            DontDestroyOnLoad(gameObject);      // Furthermore we make sure that we don't destroy between scenes (this is optional)
        }
        else
        {
            Destroy(gameObject);
        }

        // A missing asset gives null through the "as" cast, and the matching list is then left as
        // set in the inspector.
        GameData = Resources.Load("CustomData/GameData") as TextAsset;
        GunStoreData = Resources.Load("CustomData/GunStore") as TextAsset;

        if (GameData != null)
        {
            ReadingSeason(GameData.text);
        }

        if (GunStoreData != null)
        {
            ReadingGunStore(GunStoreData.text);
        }



    }

    void ReadingSeason(string file)
    {
        XmlDocument seasonDocument = new XmlDocument();
        seasonDocument.LoadXml(file);
        // LastChild of the document is normally the root element, and its last child is taken as
        // the wrapper. A trailing comment or other node after the root would shift this.
        XmlNode SeasonWrapper = seasonDocument.LastChild.LastChild;
        AllSeason = new List<Seasons>();


        for (int i = 0; i < SeasonWrapper.ChildNodes.Count; i++)
        {
            XmlNode SeasonData = SeasonWrapper.ChildNodes.Item(i);
            // The season's name is its element tag, not text content. For example, an element
            // named season_1 gives Name "season_1".
            Seasons newSeason = new Seasons(SeasonData);
            print(newSeason.Name);
            AllSeason.Add(newSeason);

        }



    }

    void ReadingGunStore(string file)
    {
        XmlDocument storeDocument = new XmlDocument();
        storeDocument.LoadXml(file);

        // Same layout as seasons: each child of the wrapper is one store, named by its tag, whose
        // children are single guns.
        XmlNode storeWrapper = storeDocument.LastChild.LastChild;
        AllGuns = new List<GunStore>();


        for (int i = 0; i < storeWrapper.ChildNodes.Count; i++)
        {
            XmlNode storeData = storeWrapper.ChildNodes.Item(i);
            GunStore newGunStore = new GunStore(storeData);
            AllGuns.Add(newGunStore);

        }

    }




    [System.Serializable]
    public class GunStore
    {
        public string Name;
        public List<MyGuns> listOfGuns;

        /// <summary>
        /// Every child of the store element becomes a gun, so any non-gun node there (such as a
        /// comment) would also be turned into a MyGuns.
        /// </summary>
        public GunStore(XmlNode StoreNode)
        {
            listOfGuns = new List<MyGuns>();
            Name = StoreNode.Name;


            for (int i = 0; i < StoreNode.ChildNodes.Count; i++)
            {


                XmlNode gunNode = StoreNode.ChildNodes.Item(i);
                MyGuns myGuns = new MyGuns(gunNode);
                listOfGuns.Add(myGuns);

            }

        }


    }

    [System.Serializable]
    public class MyGuns
    {
        public string Name, PriceType;
        public int Price, Clip, Accuracy, Damage, Range;



        /// <summary>
        /// Tags not listed are ignored, and a missing tag leaves its field at 0 or null. int.Parse
        /// throws a FormatException on non-numeric text such as "12.5" or an empty element.
        /// </summary>
        public MyGuns(XmlNode gunNode)
        {
            for (int i = 0; i < gunNode.ChildNodes.Count; i++)
            {

                XmlNode sectionData = gunNode.ChildNodes.Item(i);

                if (sectionData.Name.Equals("name"))
                {
                    Name = sectionData.InnerText.ToString();

                }
                else if (sectionData.Name.Equals("price_value"))
                {
                    Price = (int.Parse(sectionData.InnerText));

                }
                else if (sectionData.Name.Equals("price_type"))
                {
                    PriceType = sectionData.InnerText.ToString();
                }

                else if (sectionData.Name.Equals("clip"))
                {
                    Clip = int.Parse(sectionData.InnerText);
                }

                else if (sectionData.Name.Equals("accuracy"))
                {
                    Accuracy = int.Parse(sectionData.InnerText);
                }

                else if (sectionData.Name.Equals("damage"))
                {
                    Damage = (int.Parse(sectionData.InnerText));
                  
                }

                else if (sectionData.Name.Equals("range"))
                {


                    Range = int.Parse(sectionData.InnerText);


                }



            }
        }
    }



    [System.Serializable]
    public class Seasons
    {
        public string Name;

        public List<Series> listOfSeries;

        public Seasons(XmlNode SeasonDataNode)
        {
            listOfSeries = new List<Series>();
            Name = SeasonDataNode.Name;
            // Only the last child of the season element is read. Its children are the series, so
            // any earlier children of the season are not parsed.
            for (int i = 0; i < SeasonDataNode.LastChild.ChildNodes.Count; i++)
            {


                XmlNode seriesData_raw = SeasonDataNode.LastChild.ChildNodes.Item(i);
                Series newSeries = new Series(seriesData_raw);
                listOfSeries.Add(newSeries);


            }
        }

        /// <summary>
        /// id is a zero-based position in file order. Values outside the list throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Series getSeriesWithID(int id)
        {
            return listOfSeries[id];
        }
    }

    [System.Serializable]
    public class Series
    {
        public string Name;
        public List<Levels> listOfLevels;

        public Series(XmlNode seriesNode)
        {
            listOfLevels = new List<Levels>();
            Name = seriesNode.Name;


            // The parameter is reassigned to its own last child, so the levels are the children of
            // that inner element, mirroring Seasons.
            seriesNode = seriesNode.LastChild;

            for (int i = 0; i < seriesNode.ChildNodes.Count; i++)
            {



                XmlNode levelData_raw = seriesNode.ChildNodes.Item(i);
                Levels newLevels = new Levels(levelData_raw);

                listOfLevels.Add(newLevels);
            }

        }


        /// <summary>
        /// Zero-based position in file order, unrelated to the parsed levelNo value.
        /// </summary>
        public Levels getLevelsWithId(int id)
        {
            return listOfLevels[id];
        }


    }

    [System.Serializable]
    public class Levels
    {



        /// <summary>
        /// Declared as a property, unlike the other fields, so Unity's serializer does not show or
        /// save it.
        /// </summary>
        public int levelNo { get; set; }

        public string Objective;
        public float LevelTime;
        public int GoldReward;
        public int CashReward;
        public int Xp;
        public string Gun;
        public int Chiefs;
        public int Commandors;
        public int Soldiers;

        public int Rangers;

        public string MainTarget;
        public string GunType;

        /// <summary>
        /// Each recognised tag sets one field, and if a tag repeats, the last one wins. The int
        /// fields use the current culture for parsing, while "time" uses the invariant culture.
        /// </summary>
        public Levels(XmlNode levelDataNode)
        {
            for (int i = 0; i < levelDataNode.ChildNodes.Count; i++)
            {
                XmlNode data = levelDataNode.ChildNodes.Item(i);


                if (data.Name.Equals("number"))
                {
                    levelNo = int.Parse(data.InnerText);

                }
                else if (data.Name.Equals("objective"))
                {
                    Objective = (data.InnerText).ToString();
                }



                else if (data.Name.Equals("reward_gold"))
                {
                    GoldReward = int.Parse(data.InnerText);
                }

                else if (data.Name.Equals("reward_cash"))
                {
                    CashReward = int.Parse(data.InnerText);
                }
                else if (data.Name.Equals("gun"))
                {
                    Gun = (data.InnerText).ToString();
                }

                else if (data.Name.Equals("xp"))
                {
                    Xp = int.Parse(data.InnerText);
                }

                else if (data.Name.Equals("chief"))
                {
                    Chiefs = int.Parse(data.InnerText);


                }

                else if (data.Name.Equals("commandor"))
                {
                    Commandors = int.Parse(data.InnerText);


                }
                else if (data.Name.Equals("ranger"))
                {
                    Rangers = int.Parse(data.InnerText);


                }

                else if (data.Name.Equals("soldier"))
                {
                    Soldiers = int.Parse(data.InnerText);

                }


                else if (data.Name.Equals("time"))
                {
                    // The data writes a decimal point, such as "90.5", whatever the device's locale.
                    LevelTime = float.Parse(data.InnerText, System.Globalization.CultureInfo.InvariantCulture);
                }

                else if (data.Name.Equals("target"))
                {


                    MainTarget = (data.InnerText).ToString();
                }
                else if (data.Name.Equals("gun_type"))
                {


                    GunType = (data.InnerText).ToString();
                }


            }


        }


    }


}
