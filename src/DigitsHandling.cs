/*
 * Cycles a Text through a list of random integers. Start fills digitsToShow with counterMax values
 * from Random.Range(minValue, maxValue), where the integer overload excludes maxValue. Update
 * replaces the shown number every speedOfChange seconds, picking either a random entry or the next
 * one in order, wrapping at the end.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


#pragma warning disable CS0108

public class DigitsHandling : MonoBehaviour
{

    public int minValue, maxValue, counterMax;
    public List<int> digitsToShow = new List<int>();
    public float speedOfChange = 1f;
    private float currentTime;
    public int index;
    public bool isRandom;
    public Text digitText;
    // Use this for initialization



    void Start()
    {
        // The first change happens speedOfChange seconds after Start.
        currentTime = Time.time;
        digitText = GetComponent<Text>();
        digitsToShow.Clear();
        for (int i = 0; i < counterMax; i++)
        {
            digitsToShow.Add(Random.Range(minValue, maxValue));
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time > currentTime + speedOfChange)
        {
            currentTime = Time.time;
            if (isRandom)
            {
                digitText.text = digitsToShow[Random.Range(0, digitsToShow.Count)].ToString();
            }
            else
            {
                // The index advances before display, so starting from 0 the first number shown is
                // element 1. From the last element it wraps to element 0.
                index++;
                if (index >= digitsToShow.Count)
                {
                    index = 0;
                }


                digitText.text = digitsToShow[index].ToString();

            }

        }

    }
}
