using UnityEngine;
using UnityEngine.Advertisements;

#if UNITY_ANDROID
using UnityEngine.Advertisements.Android;
#endif

#pragma warning disable 618
using UnityEngine.Assertions;

public class NotificationManager : MonoBehaviour
{

}
#pragma warning restore 618
