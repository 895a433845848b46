/*
 * Drives the seven-day bonus popup. On Awake it finds the CheckDailyBonuns in the scene, locks all
 * seven day buttons, writes "X" plus each amount into each button's second child Text, and shows
 * the first child as a collected marker for days already taken. ActiveRewardImage unlocks only the
 * button at the current counter index. Each RewardCollected_DayN handler pays through
 * CheckDailyBonuns, marks and locks its button, and plays the coin effect. Handlers for days two
 * to seven also ask IntegrationManager for a skippable video when an instance exists. RewardImages
 * and RewardAmount need at least seven entries in matching order.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Zalrotro;

public class DailyBonusUiController : MonoBehaviour
{
    /// <summary>
    /// Filled once in Awake. If no CheckDailyBonuns exists, the button handlers and
    /// ActiveRewardImage will dereference a null reference.
    /// </summary>
    CheckDailyBonuns refCheckDailyBonus;
    /// <summary>
    /// Index i is day i+1. Child 0 of each button is the collected marker, and child 1 carries the
    /// amount label.
    /// </summary>
    public List<Button> RewardImages;
    public List<int> RewardAmount;

    public GameObject CoinsEffect;
    public AudioClip CoinSound;
    // Use this for initialization
    void Start()
    {


    }

    private void Awake()
    {
        refCheckDailyBonus = FindObjectOfType<CheckDailyBonuns>();

        if (refCheckDailyBonus != null)
        {
            // The counter is how many days in the current cycle are collected, from 0 to 6.
            int currentDay = refCheckDailyBonus.CurrentGiftStatus();

            //making all reward unintractadble
            for (int i = 0; i < 7; i++)
            {
                RewardImages[i].interactable = false;
                RewardImages[i].gameObject.transform.GetChild(1).transform.gameObject.GetComponent<Text>().text = "X" + RewardAmount[i];
                print("name is :" + RewardImages[i].gameObject.transform.GetChild(1).transform.gameObject.name);
            }


            // if  gift is collected already
            if (currentDay != 0)
            {

                // With a counter of 3, for example, the markers on days one to three are shown and
                // the rest stay hidden.
                for (int i = 0; i < currentDay; i++)
                {
                    RewardImages[i].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);

                }

            }


        }



    }


    // Update is called once per frame
    void Update()
    {

    }


    public void ClosePress()
    {
        // Closing only hides the popup. The counter and timestamp stay untouched, so an
        // uncollected reward is offered again after the next check.
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Every day handler pays first, so the counter and timestamp are updated before the visual
    /// feedback appears.
    /// </summary>
    public void RewardCollected_Day1()
    {
        refCheckDailyBonus.RewardCollected(RewardAmount[0]);
        RewardImages[0].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
        RewardImages[0].interactable = false;
        ShowCoins_Effect_And_Sound(0);

    }

    public void RewardCollected_Day2()
    {
        refCheckDailyBonus.RewardCollected(RewardAmount[1]);
        RewardImages[1].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
        RewardImages[1].interactable = false;
        ShowCoins_Effect_And_Sound(1);
        // The check relies on Unity's object bool conversion, so a destroyed or absent
        // IntegrationManager skips the video.
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.ShowUnity_SkipableVideo();
        }
    }

    public void RewardCollected_Day3()
    {
        refCheckDailyBonus.RewardCollected(RewardAmount[2]);
        RewardImages[2].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
        RewardImages[2].interactable = false;
        ShowCoins_Effect_And_Sound(2);
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.ShowUnity_SkipableVideo();
        }
    }

    public void RewardCollected_Day4()
    {
        refCheckDailyBonus.RewardCollected(RewardAmount[3]);
        RewardImages[3].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
        RewardImages[3].interactable = false;
        ShowCoins_Effect_And_Sound(3);
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.ShowUnity_SkipableVideo();
        }
    }

    public void RewardCollected_Day5()
    {
        refCheckDailyBonus.RewardCollected(RewardAmount[4]);
        RewardImages[4].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
        RewardImages[4].interactable = false;
        ShowCoins_Effect_And_Sound(4);
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.ShowUnity_SkipableVideo();
        }
    }

    public void RewardCollected_Day6()
    {
        refCheckDailyBonus.RewardCollected(RewardAmount[5]);
        RewardImages[5].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
        RewardImages[5].interactable = false;
        ShowCoins_Effect_And_Sound(5);
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.ShowUnity_SkipableVideo();
        }
    }

    public void RewardCollected_Day7()
    {
        refCheckDailyBonus.RewardCollected(RewardAmount[6]);
        RewardImages[6].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
        RewardImages[6].interactable = false;
        ShowCoins_Effect_And_Sound(6);
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.ShowUnity_SkipableVideo();
        }
    }

    public void ShowCoins_Effect_And_Sound(int id)
    {
        GameObject particle = Instantiate(CoinsEffect);

        // Passing false keeps the prefab's local position, so the effect appears relative to the
        // pressed button rather than at its original world spot.
        particle.transform.SetParent(RewardImages[id].gameObject.transform, false);

        // The clip is played at the main camera so it is heard at full volume. This needs a camera
        // tagged MainCamera.
        AudioSource.PlayClipAtPoint(CoinSound, Camera.main.transform.position);

        print("particle has been shown");
        // The particle object removes itself after three seconds, so repeated presses do not pile
        // up effects.
        Destroy(particle, 3f);



    }
    public void ActiveRewardImage()
    {
        int currentDay = refCheckDailyBonus.CurrentGiftStatus();

        // The counter doubles as the index of the next day to collect. For example, after three
        // collections it is 3, which unlocks the fourth button (RewardCollected_Day4).
        RewardImages[currentDay].interactable = true;

    }



}
