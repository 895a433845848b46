/*
 * Declares an empty IAPs component with no fields or behavior.
 */
using UnityEngine;

public class IAPs : MonoBehaviour
{
    
}
