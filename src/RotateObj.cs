/*
 * Spins the attached Image every frame about its local z axis at rotateSpeed degrees per second,
 * in the direction chosen by rotationType. With none it stays still.
 */
using UnityEngine;
using UnityEngine.UI;

public class RotateObj : MonoBehaviour
{

    public enum RotationType
    {
        none,
        ClockWise,
        CounterColckWise
    }
    public RotationType rotationType;
    Image obj;
    public float rotateSpeed = 5f;
    // Use this for initialization
    void OnEnable()
    {
        // Re-read on every enable, so the component needs an Image on the same object.
        obj = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        if (rotationType == RotationType.ClockWise)
        {
            // Time.deltaTime keeps the speed frame-rate independent. With the default of 5, the
            // image turns 5 degrees each second, and rotating about -z appears clockwise when
            // viewed from the front.
            obj.transform.Rotate(Vector3.back * Time.deltaTime * rotateSpeed, Space.Self);
        }
        else if (rotationType == RotationType.CounterColckWise)
        {
            obj.transform.Rotate(Vector3.forward * Time.deltaTime * rotateSpeed, Space.Self);
        }
    }
}
