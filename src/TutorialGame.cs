/*
 * Runs a tutorial whose progress persists in PlayerPrefs: until marked Done it starts at step_1,
 * and each step change shows only the Steps object named alike. Opening End marks it Done;
 * setTutorial also moves named Objects under the shown step.
 */
using UnityEngine;

public class TutorialGame : MonoBehaviour {
	public GameObject[] Objects;
	public GameObject[] Steps;
	// Use this for initialization
	void Start () {
		if (!PlayerPrefs.HasKey("Tutorial"))
		{
			PlayerPrefs.SetString("Tutorial","NotDone");
		}
		if(!PlayerPrefs.GetString("Tutorial").Equals("Done"))
		{
			OpenStep("step_1");
		}else
		{
			this.gameObject.SetActive(false);
		}
	}
	public void OpenStep(string name)
	{
		if (name.Equals ("End"))
		{
			PlayerPrefs.SetString("Tutorial","Done");
		}
		foreach (GameObject g in Steps)
		{
			if(g.name.Equals(name))
			{
				
				g.SetActive(true);
			}else
			{
				g.SetActive(false);
			}
		}
	}
	public void setTutorial(string step , string obj)
	{
		foreach (GameObject g in Steps)
		{
			if(g.name.Equals(step))
			{
				g.SetActive(true);
				foreach (GameObject d in Objects)
				{
					if(d.name.Equals(obj))
					{
						// False keeps the object's local position, rotation and scale under its
						// new parent.
						d.gameObject.transform.SetParent(g.transform,false);
					}
				}
			}else
			{
				g.SetActive(false);
			}
		}
	}
}
