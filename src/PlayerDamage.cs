/*
 * Tracks player health on a 0–100 scale, mirrors it into a fill bar, and shows a blood overlay for
 * two seconds after a hit. Health dropping below 1 empties the bar and reports the death to the
 * GamePlayController.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerDamage : MonoBehaviour 
{
	public float PlayerHealth = 100f;

	public GamePlayController	GC;

	public Image HealthBar;

    public Image bloodEffect;

    private bool getAttack=false;

	// Use this for initialization
	void Start ()
    {
		if (GC == null)
        {
			GC = FindObjectOfType<GamePlayController>();
		}
		HealthBar.fillAmount = PlayerHealth *	(1f/100f);
	}


	public void Damage(float dmg)
    {
		PlayerHealth -= dmg;
        // Only a hit outside an active window starts the timer, so repeated hits never extend the
        // two-second overlay.
        if(getAttack==false)
        {
            getAttack = true;
            StartCoroutine(_clearAttackAfterDelay());
        }

		HealthBar.fillAmount = (PlayerHealth) *  (1f/100f) ;

		if (PlayerHealth < 1f)
        {
			HealthBar.fillAmount = 0f;
			GC.PlayerDead();
		}
	}

    IEnumerator _clearAttackAfterDelay()
    {
        yield return new WaitForSeconds(2);
        getAttack = false;
    }

    // Update is called once per frame
    void Update ()
    {
        if (getAttack == true)
        {
            bloodEffect.CrossFadeAlpha(1f, 0.2f, true);
        }
        else
        {
            bloodEffect.CrossFadeAlpha(0f, 0.2f, true);
        }

	}

}
