/*
 * Plays cash, gold or energy particle effects requested by name; cash and gold stop themselves
 * about one second later through timers advanced in Update, while energy has no timer. Enabling
 * the component stops all three.
 */
using UnityEngine;

public class UIEffects : MonoBehaviour {
    public ParticleSystem CashEffect;
    public ParticleSystem GoldEffect;
    public ParticleSystem EnergyEffect;
    private bool isGoldEffect = false;
    private bool isCashEffect = false;
    private float timerCash =0;
    private float timerGold = 0;
    
    

    void OnEnable()
    {
        CashEffect.Stop();
        GoldEffect.Stop();
        // Passing true also stops its child particle systems.
        EnergyEffect.Stop(true);
    }
	
    void Start () {
	
	}
	

	void Update () {
        if (isGoldEffect)
        {
        timerGold += Time.deltaTime;
            if (timerGold >= 1f)
            {
                timerGold = 0;
                GoldEffect.Stop();
                isGoldEffect = false;
            }
        }
        
        if (isCashEffect)
        {
            timerCash += Time.deltaTime;
            if (timerCash >= 1f)
            {
                timerCash = 0;
                CashEffect.Stop();
                isCashEffect = false;
            }
        }
        
        
        
        
	}
    /// <summary>
    /// Matching is case-sensitive; an unknown name plays nothing, and repeating gold or cash before
    /// its second ends calls Play again without resetting its timer.
    /// </summary>
    public void Show(string typeOfEffect)
    {
        if (typeOfEffect.Equals("gold"))
        {
            GoldEffect.Play();
            isGoldEffect = true;
        }
        if (typeOfEffect.Equals("cash"))
        {
            CashEffect.Play();
            isCashEffect = true;
        }
        if (typeOfEffect.Equals("energy"))
        {
            EnergyEffect.Play(true);
        }
       
    }
}
