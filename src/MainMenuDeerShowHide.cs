/*
 * Hides a deer's skinned mesh at once and shows it again after 0.3 seconds, using the first
 * SkinnedMeshRenderer found on this object or its children.
 */
using UnityEngine;
using System.Collections;

public class MainMenuDeerShowHide : MonoBehaviour
{

    public SkinnedMeshRenderer DeerObjSkin;

    // Use this for initialization
    void Start()
    {
        if (this.GetComponentInChildren<SkinnedMeshRenderer>())
        {
            DeerObjSkin = this.GetComponentInChildren<SkinnedMeshRenderer>();

        }
    }

    public void HideDeer()
    {

        if (DeerObjSkin != null)
        {
            DeerObjSkin.enabled = false;
        }
    }

    public void ShowDeer()
    {
        // Each call starts its own coroutine, so calling HideDeer within 0.3 seconds after
        // ShowDeer is undone when the pending coroutine re-enables the mesh.
        StartCoroutine(dispalayWait());
    }
    IEnumerator dispalayWait()
    {
        yield return new WaitForSeconds(0.3f);

        if (DeerObjSkin != null)
        {
            DeerObjSkin.enabled = true;
        }
    }
}
