/*
 * Types a message into a UI Text one character at a time. InteractEvent shows the box and restarts
 * the TypeMessage coroutine, which waits characterDelay seconds before appending each character
 * and plays the box's AudioSource, if any, per character. The UpdateMessage overloads swap the
 * text, and optionally the delay, then restart the typing from empty.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class MessageBoxZalrotro : MonoBehaviour
{
    public GameObject messageBox;
    public Text messageBoxText;
    public string message;
    public float characterDelay = 0.1f;
    public void InteractEvent()
    {
        messageBox.SetActive(true);
        // Stopping first keeps an earlier typing run from appending its characters into the new
        // message.
        StopAllCoroutines();
        StartCoroutine(TypeMessage());
    }


    IEnumerator TypeMessage()
    {
        messageBoxText.text = string.Empty;
        foreach (char c in message)
        {
            // The wait comes before each character, so ten characters at 0.1 take about one
            // second.
            yield return new WaitForSeconds(characterDelay);
            messageBoxText.text += c;
            // Play Sound for each character
            if (messageBox.GetComponent<AudioSource>() != null)
            {
                messageBox.GetComponent<AudioSource>().Play();
            }
        }
    }

    public void UpdateMessage(string msg)
    {
        message = msg;
        StopAllCoroutines();
        messageBox.SetActive(false);

        InteractEvent();

    }

    public void UpdateMessage(string msg, float speed)
    {
        message = msg;
        characterDelay = speed;
        StopAllCoroutines();
        messageBox.SetActive(false);

        InteractEvent();

    }
}
