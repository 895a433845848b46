/*
 * Fetches a remote XML list of games, then builds a row of clickable icons for them plus one
 * featured icon. Start first widens the panel. It then downloads and parses the XML and sizes the
 * URL, OpenURL, Tex and IconImages arrays to the number of Game nodes. Next it fills the link
 * arrays and PlayerPrefs, creates one item per game, and starts one image download coroutine per
 * index. Each download writes its sprite into IconImages at its own index, so every item must
 * exist before the downloads start. Item names carry a 1-based index that OnClicked maps back into
 * OpenURL.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using Zalrotro;

public class LoadAssets : MonoBehaviour
{
    public string[] URL;
    public string FeatureURL;
    public string[] OpenURL;
    public string FeatureOpenURL;
    public Image Feature;
    public Image[] IconImages;
    public Texture2D FeatureTex;

    public Texture2D[] Tex;
    public RectTransform Panel;
    public RectTransform Cell;
    public int columnCount = 1;
    public GameObject ItemPrefeb;
    int counter;
    int gameCount;
    IEnumerator Start()
    {

        ChangetoFit();
        string url = "https://games.example/MoreGames.xml";


        // Yielding the WWW suspends Start until the download ends. error is null only on success;
        // on failure only the error is logged and nothing is built.
        WWW www = new WWW(url);
        yield return www;

        if (www.error == null)
        {
            Debug.Log("Loaded following XML " + www.data);

            // Load up the xml document
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, the parser fetches no external entities or DTDs while loading the
            // text.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(www.data);



            // All four arrays share this length, so index i names the same game in each of them.
            int ArrayLength = xmlDoc.SelectNodes("MoreGames/Android/Game").Count;
            URL = new string[ArrayLength];
            Tex = new Texture2D[ArrayLength];
            IconImages = new Image[ArrayLength];
            OpenURL = new string[ArrayLength];
            // If several featured nodes exist, each one overwrites the previous, so the last one
            // wins.
            ProcessIDS(xmlDoc.SelectNodes("MoreGames/FeaturedGame_Android"));
            ProcessGames(xmlDoc.SelectNodes("MoreGames/Android/Game"));
            StartCoroutine("GetFeature", 0);
            // Items are created synchronously before any download coroutine starts, so every
            // IconImages slot is filled before GetGamesLinks assigns a sprite to it.
            for (int i = 0; i < (ArrayLength); i++)
            {
                InstantiateItem();

            }
            for (int i = 0; i < ArrayLength; i++)
            {
                StartCoroutine("GetGamesLinks", i);
            }




        }
        else
        {

            Debug.Log("ERROR: " + www.error);

        }

    }


    /// <summary>
    /// Copies the featured game's store and icon links into PlayerPrefs and the fields.
    /// FeatureOpenURL is read back from the key that was just written.
    /// </summary>
    private void ProcessIDS(XmlNodeList nodes)
    {


        foreach (XmlNode node in nodes)
        {

            Debug.Log("AdmobBannerID = " + node.SelectSingleNode("PlayStoreLink").InnerText);

            PlayerPrefs.SetString("PlayStoreLink", node.SelectSingleNode("PlayStoreLink").InnerText);

            PlayerPrefs.SetString("IconLink", node.SelectSingleNode("IconLink").InnerText);
            FeatureURL = node.SelectSingleNode("IconLink").InnerText;

            FeatureOpenURL = PlayerPrefs.GetString("PlayStoreLink");
        }


    }
    /// <summary>
    /// gameCount starts at zero and grows by one per stored game, giving keys such as
    /// PlayStoreLink0 and PlayStoreLink1 as well as indices into URL and OpenURL. The PlayerPrefs
    /// writes happen for every node, ahead of the guard.
    /// </summary>
    private void ProcessGames(XmlNodeList nodes)
    {


        foreach (XmlNode node in nodes)
        {


            PlayerPrefs.SetString("PlayStoreLink" + gameCount, node.SelectSingleNode("PlayStoreLink").InnerText);



            PlayerPrefs.SetString("IconLink" + gameCount, node.SelectSingleNode("IconLink").InnerText);


            if (counter < URL.Length)
            {

                URL[gameCount] = node.SelectSingleNode("IconLink").InnerText;
                OpenURL[gameCount] = node.SelectSingleNode("PlayStoreLink").InnerText;
                gameCount++;
            }


        }


    }
    void Update()
    {

    }
    /// <summary>
    /// Runs in Start before the XML arrives, so URL still has its serialized length here. The panel
    /// grows 40 units per entry on each side: with 3 entries, offsetMin.x moves left by 120 and
    /// offsetMax.x moves right by 120.
    /// </summary>
    public void ChangetoFit()
    {
        Debug.Log(Panel.rect);
        Rect Parent = Panel.rect;
        Parent.Set(Panel.rect.x, Panel.rect.y, Panel.rect.width, Panel.rect.height);
        float w = Panel.rect.width / columnCount;
        float s = w / Cell.rect.width;
        float ratio = Cell.rect.width * s;
        float newHeight = ratio * URL.Length;

        float totalHeight = newHeight * URL.Length;
        Panel.offsetMin = new Vector2(Panel.offsetMin.x - 40 * URL.Length, Panel.offsetMin.y);
        Panel.offsetMax = new Vector2(Panel.offsetMax.x + 40 * URL.Length, Panel.offsetMax.y);
    }




    /// <summary>
    /// Downloads one icon into a fresh 1x1 texture, which LoadImageIntoTexture resizes to fit the
    /// image. The whole texture is then wrapped in a sprite whose pivot is its bottom-left corner,
    /// since Vector2 defaults to zero.
    /// </summary>
    IEnumerator GetGamesLinks(int Index)
    {
        string url = URL[Index];
        Texture2D texture = new Texture2D(1, 1);
        WWW www = new WWW(url);
        yield return www;
        www.LoadImageIntoTexture(texture);
        Tex[Index] = texture;
        IconImages[Index].sprite = Sprite.Create(Tex[Index], new Rect(0, 0, Tex[Index].width, Tex[Index].height), new Vector2());
        Debug.Log("Counter =" + Index);


    }


    /// <summary>
    /// Same download-and-sprite steps as GetGamesLinks, but the source is FeatureURL and the result
    /// goes to the Feature image.
    /// </summary>
    IEnumerator GetFeature(int counter)
    {
        string url = FeatureURL;
        Texture2D texture = new Texture2D(1, 1);
        WWW www = new WWW(url);
        yield return www;
        www.LoadImageIntoTexture(texture);
        FeatureTex = texture;
        Feature.sprite = Sprite.Create(FeatureTex, new Rect(0, 0, FeatureTex.width, FeatureTex.height), new Vector2());

    }

    /// <summary>
    /// counter is 1-based and doubles as the item's name, which OnClicked parses back. Items
    /// alternate sides around the prefab position by 200 * (counter / 2) with integer division, so
    /// counters 1, 2, 3 and 4 give offsets 0, +200, -200 and +400.
    /// </summary>
    public void InstantiateItem()
    {
        counter++;
        GameObject newItem = Instantiate(ItemPrefeb);
        newItem.name = counter.ToString();
        newItem.SetActive(true);

        newItem.transform.SetParent(Panel.transform, false);
        // The lambda captures newItem and reads its name only at click time.
        newItem.GetComponent<Button>().onClick.AddListener(() => OnClicked(newItem.name));
        RectTransform NI = newItem.GetComponent<RectTransform>();

        if (counter % 2 == 0)
            NI.localPosition = new Vector3(NI.localPosition.x + 200 * (counter / 2), NI.localPosition.y, 0);
        else
            NI.localPosition = new Vector3(NI.localPosition.x - 200 * (counter / 2), NI.localPosition.y, 0);
        // counter - 1 turns the 1-based counter into the zero-based index used by the download
        // coroutines.
        IconImages[counter - 1] = newItem.GetComponent<Image>();
    }

    public void OnFeatureClick()
    {
        Application.OpenURL(FeatureOpenURL);

    }
    void OnClicked(string button)
    {
        print(button);
        // Button names are 1-based, so an item named 1 opens OpenURL[0].
        int itemNumber = int.Parse(button);
        Application.OpenURL(OpenURL[itemNumber - 1]);
    }
}
