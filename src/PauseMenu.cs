/*
 * Pause menu handlers: a slider callback stores look sensitivity and applies it to
 * SmoothMouseLook, and a button handler resumes, replays or returns home, then destroys the menu
 * object.
 */
using UnityEngine;
using System;

public class PauseMenu : MonoBehaviour {

    public AudioClip click;
    public UnityEngine.UI.Slider SensitivitySlider;
   public SmoothMouseLook mouse;


    void Start()
    {
        mouse =GameObject.FindObjectOfType<SmoothMouseLook>();
    }

  public void setValue(float value)
    {
        PlayerPrefs.SetFloat("sens", value);
        // The SmoothMouseLook is looked up again here if it was not found in Start or has since
        // been destroyed.
        if(mouse==null)
        {
            mouse= GameObject.FindObjectOfType<SmoothMouseLook>();
        }
        mouse.sensitivity = value;
    }
        public void ClickButton(string name)
    {
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            this.GetComponent<AudioSource>().PlayOneShot(click);
        }
        if (name.Equals("resume"))
        {
            FindObjectOfType<GamePlayController>().setPauseStatus(false);
            Time.timeScale = 1;
        }
        else if (name.Equals("replay"))
        {
            // The time scale is set back to 1 before the integration manager and
            // GamePlayController are told to replay.
            Time.timeScale = 1;
            if (Zalrotro.IntegrationManager.Instance)
            {
                Zalrotro.IntegrationManager.Instance.OnReplayButton();
        
            }
            FindObjectOfType<GamePlayController>().GetComponent<GamePlayController>().pauseButtonsAction("replay");
        }
        else if (name.Equals("main"))
        {
            Time.timeScale = 1;
            if (Zalrotro.IntegrationManager.Instance)
                Zalrotro.IntegrationManager.Instance.OnHomeButton();
            FindObjectOfType<GamePlayController>().GetComponent<GamePlayController>().pauseButtonsAction("main");
        }
        // Runs for every name, unrecognized ones included, so any click closes the menu.
        Destroy(gameObject);
    }
}
