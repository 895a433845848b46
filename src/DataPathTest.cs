/*
 * Debug buttons. Each one builds a candidate location for "Tasks.xml" from a Unity path property,
 * checks it with File.Exists, and writes either the file's text or the tried path to the CallBack
 * label. Clear empties the label, and each button overwrites the shared path field.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class DataPathTest : MonoBehaviour
{

    public Text CallBack;
    string path;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public void TestPathButton_1()
    {
        path = "jar:file://" + Application.dataPath + "!/assets/";
        if (File.Exists(path+"Tasks.xml"))
        {
            CallBack.text = File.ReadAllText(path+"Tasks.xml");
            CallBack.text += " \n Path Existed.";
        }
        else
        {
            CallBack.text = path + "Tasks.xml" +"\nFile Not Existed at :\n";
        }
    }

    public void TestPathButton_2()
    {
        path = "jar:file://" + Application.persistentDataPath + "!/assets/";
        if (File.Exists(path+"Tasks.xml"))
        {
            CallBack.text = File.ReadAllText(path+"Tasks.xml");
            CallBack.text += " \n Path Existed.";
        }
        else
        {
            CallBack.text = path+"Tasks.xml" + "\nFile Not Existed at :\n";
        }
    }




    public void TestPathButton_3()
    {
        // Buttons 3 and 4 look in a "StreamingAssets" folder under dataPath and persistentDataPath
        // respectively.
        path = Application.dataPath + "/StreamingAssets/";
        if (File.Exists(path+"Tasks.xml"))
        {
			CallBack.text = "Path Existed.\n";
            CallBack.text += File.ReadAllText(path+"Tasks.xml");
            
        }
        else
        {
			CallBack.text = path+"/Tasks.xml" + "\nFile Not Existed at :\n";

        }
    }

    public void TestPathButton_4()
    {
        path = Application.persistentDataPath + "/StreamingAssets/";
		if (File.Exists(path+"Tasks.xml"))
        {
			CallBack.text = "Path Existed.\n";
			CallBack.text += File.ReadAllText(path+"Tasks.xml");
        }
        else
        {
			CallBack.text = path +"Tasks.xml"+ "\nFile Not Existed at :\n";

        }
    }


    public void TestPathButton_5()
    {
        // streamingAssetsPath has no trailing slash, so the slash is added with the file name.
        path = Application.streamingAssetsPath;
        if (File.Exists(path+"/Tasks.xml"))
        {
            CallBack.text = "Path Existed.\n";
            CallBack.text += File.ReadAllText(path+"/Tasks.xml");

        }
        else
        {
            CallBack.text = path+"/Tasks.xml" + "\nFile Not Existed at :\n";

        }
    }

    public void Clear()
    {
        CallBack.text = string.Empty;
    }
	

}
