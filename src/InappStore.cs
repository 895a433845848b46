/*
 * Loads in-app pack data from an XML text asset in Resources and writes each pack's value into UI
 * Text labels. It also switches which pack panel is visible. Start finds the GameController, shows
 * the "CashPacks" panel at once, and schedules GetDataForItems three seconds later; that method
 * loads the asset and passes its text to readingData. readingData walks four known group elements,
 * allocates a pack array for each group sized by its child count, and fills id and value by
 * element name. Pack arrays and UI arrays are matched by position, so the j-th pack of a group
 * updates the j-th UI entry of that group.
 */
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public class InappStore : MonoBehaviour
{

    /// <summary>
    /// The four UI classes share one shape, one class per pack group, so each group's inspector
    /// array is wired on its own. readingData writes only UI_value.
    /// </summary>
    [System.Serializable]
    public class cash_UI
    {
        public Text UI_value;
        public Text UI_price;
    }
    [System.Serializable]
    public class gold_UI
    {
        public Text UI_value;
        public Text UI_price;
    }
    [System.Serializable]
    public class offer_UI
    {
        public Text UI_value;
        public Text UI_price;
    }
    [System.Serializable]
    public class featured_UI
    {
        public Text UI_value;
        public Text UI_price;
    }
    /// <summary>
    /// The four pack classes hold strings parsed from the XML. They use auto-properties, which
    /// Unity's serializer does not save, so they hold data only once readingData fills them at
    /// runtime.
    /// </summary>
    [System.Serializable]
    public class cash_packs
    {
        public string _id { get; set; }
        public string _value { get; set; }
        public string _price { get; set; }
    }
    [System.Serializable]
    public class gold_packs
    {
        public string _id { get; set; }
        public string _value { get; set; }
        public string _price { get; set; }
    }
    [System.Serializable]
    public class offer_packs
    {
        public string _id { get; set; }
        public string _value { get; set; }
        public string _price { get; set; }
    }
    [System.Serializable]
    public class featured_packs
    {
        public string _id { get; set; }
        public string _value { get; set; }
        public string _price { get; set; }
    }
    /// <summary>
    /// Counts from the last parse: total_packs is the number of group nodes under the root node,
    /// and each other total is the number of children in one group.
    /// </summary>
    private int total_packs, total_cash_packs, total_featured_packs, total_offer_packs, total_gold_packs;
    public GameController GC;
    /// <summary>
    /// Panels toggled by showPack, each matched by its GameObject name.
    /// </summary>
    public GameObject[] packs;
    public AudioClip clicksound;
    /// <summary>
    /// Each UI array needs at least as many entries as its group has child nodes in the XML.
    /// Otherwise, indexing it by j in readingData throws IndexOutOfRangeException.
    /// </summary>
    [Space(10)]
    [Space(10)]
    [Header("	Cash Packs UI")]
    public cash_UI[] CashUI;
    [Header("	Gold Packs UI")]
    [Space(10)]
    [Space(10)]
    public gold_UI[] GoldUI;
    [Space(10)]
    [Header("	Offers Packs UI")]
    [Space(10)]
    public offer_UI[] OfferUI;
    [Space(10)]
    [Space(10)]
    [Header("	Featured Packs UI")]
    public featured_UI[] FeaturedUI;
    /// <summary>
    /// Runtime pack arrays are rebuilt from scratch each time readingData meets the matching group.
    /// A group absent from the XML leaves its array null.
    /// </summary>
    [Header("	Cash Packs")]
    [Space(10)]
    [Space(10)]
    cash_packs[] cash;
    [Space(10)]
    [Header("	Gold Packs")]
    [Space(10)]
    gold_packs[] gold;
    [Header("	Offers Packs")]
    [Space(10)]
    [Space(10)]
    offer_packs[] offer;
    [Space(10)]
    [Header("	Featured Packs")]
    [Space(10)]
    featured_packs[] featured;
    public void sounds()
    {
        // GetString returns an empty string when the key is missing, so sound plays only once
        // "Sounds" holds exactly "True".
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            this.GetComponent<AudioSource>().PlayOneShot(clicksound);
        }
    }
    public void Start()
    {
        GC = FindObjectOfType<GameController>().GetComponent<GameController>();
        // Invoke looks the method up by this string and calls it once after 3 seconds of scaled
        // game time. Until then, the labels keep whatever text they already had.
        Invoke("GetDataForItems", 3);
        showPack("CashPacks");
    }
    void GetDataForItems()
    {
        // The path is relative to a Resources folder and has no extension. If the asset is missing
        // or is not a TextAsset, the cast yields null and reading .text throws.
        TextAsset _xml = Resources.Load("CustomData/Inapp") as TextAsset;
        readingData(_xml.text);
    }
    public void showPack(string name)
    {
        // Every panel whose name equals the argument is activated and all others are deactivated.
        // An unmatched name hides every panel.
        foreach (GameObject obj in packs)
        {
            if (obj.name == name)
            {
                obj.SetActive(true);
            }
            else
            {
                obj.SetActive(false);
            }
        }
    }
    void readingData(string file)
    {
        XmlDocument _doc = new XmlDocument();
        // With no resolver, DTDs and external entities referenced by the XML are not fetched.
        _doc.XmlResolver = null;
        _doc.LoadXml(file);

        //Get root of Xml
        XmlNode root_node = _doc.LastChild.LastChild;

        var count_packs = root_node.ChildNodes.Count;
        total_packs = count_packs;




        for (var i = 0; i < total_packs; i++)
        {
            XmlNode subnode = root_node.ChildNodes.Item(i);
            // Group names are compared case-sensitively. Any other group name is skipped without
            // error.
            if (subnode.Name == "cash_packs")
            {
                // get count of items
                total_cash_packs = subnode.ChildNodes.Count;
                cash = new cash_packs[total_cash_packs];

                for (var j = 0; j < total_cash_packs; j++)
                {
                    // Every child node of the group, whatever its node type, takes one array slot
                    // and one UI index.
                    XmlNode Child_subnode = subnode.ChildNodes.Item(j);
                    var inner_count = Child_subnode.ChildNodes.Count;


                    cash[j] = new cash_packs();

                    // Only children named "id" and "value" are read; others are ignored. If a name
                    // repeats, the later node overwrites the earlier one.
                    for (var k = 0; k < inner_count; k++)
                    {
                        XmlNode Innermost_subnode = Child_subnode.ChildNodes.Item(k);

                        if (Innermost_subnode.Name == "id")
                        {
                            cash[j]._id = Innermost_subnode.InnerText.ToString();
                        }
                        else if (Innermost_subnode.Name == "value")
                        {
                            cash[j]._value = Innermost_subnode.InnerText.ToString();
                            // The label is updated as soon as the value is parsed, so a pack with
                            // no "value" element leaves its label unchanged.
                            CashUI[j].UI_value.text = cash[j]._value;
                        }

                    }
                }
            }
            else if (subnode.Name == "gold_packs")
            {
                // get count of items
                total_gold_packs = subnode.ChildNodes.Count;
                // Same steps as the cash branch, writing into GoldUI.
                gold = new gold_packs[total_gold_packs];

                for (var j = 0; j < total_gold_packs; j++)
                {
                    XmlNode Child_subnode = subnode.ChildNodes.Item(j);
                    var inner_count = Child_subnode.ChildNodes.Count;


                    gold[j] = new gold_packs();

                    for (var k = 0; k < inner_count; k++)
                    {
                        XmlNode Innermost_subnode = Child_subnode.ChildNodes.Item(k);

                        if (Innermost_subnode.Name == "id")
                        {
                            gold[j]._id = Innermost_subnode.InnerText.ToString();
                        }
                        else if (Innermost_subnode.Name == "value")
                        {
                            gold[j]._value = Innermost_subnode.InnerText.ToString();
                            GoldUI[j].UI_value.text = gold[j]._value;
                        }

                    }
                }
            }

            else if (subnode.Name == "offer_packs")
            {
                // get count of items
                total_offer_packs = subnode.ChildNodes.Count;
                // Same steps as the cash branch, writing into OfferUI.
                offer = new offer_packs[total_offer_packs];

                for (var j = 0; j < total_offer_packs; j++)
                {
                    XmlNode Child_subnode = subnode.ChildNodes.Item(j);
                    var inner_count = Child_subnode.ChildNodes.Count;

                    offer[j] = new offer_packs();

                    for (var k = 0; k < inner_count; k++)
                    {
                        XmlNode Innermost_subnode = Child_subnode.ChildNodes.Item(k);

                        if (Innermost_subnode.Name == "id")
                        {
                            offer[j]._id = Innermost_subnode.InnerText.ToString();
                        }
                        else if (Innermost_subnode.Name == "value")
                        {
                            offer[j]._value = Innermost_subnode.InnerText.ToString();
                            OfferUI[j].UI_value.text = offer[j]._value;
                        }

                    }
                }
            }
            else if (subnode.Name == "featured_packs")
            {
                // get count of items
                total_featured_packs = subnode.ChildNodes.Count;
                // Same steps as the cash branch, writing into FeaturedUI.
                featured = new featured_packs[total_featured_packs];

                for (var j = 0; j < total_featured_packs; j++)
                {
                    XmlNode Child_subnode = subnode.ChildNodes.Item(j);
                    var inner_count = Child_subnode.ChildNodes.Count;
                    featured[j] = new featured_packs();

                    for (var k = 0; k < inner_count; k++)
                    {
                        XmlNode Innermost_subnode = Child_subnode.ChildNodes.Item(k);

                        if (Innermost_subnode.Name == "id")
                        {
                            featured[j]._id = Innermost_subnode.InnerText.ToString();
                        }
                        else if (Innermost_subnode.Name == "value")
                        {
                            featured[j]._value = Innermost_subnode.InnerText.ToString();
                            FeaturedUI[j].UI_value.text = featured[j]._value;
                        }

                    }
                }
            }

        }

    }
}
