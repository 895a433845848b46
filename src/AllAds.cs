using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;

/// <summary>
/// Has no members, so attaching it adds no behaviour of its own.
/// </summary>
public class AllAds : MonoBehaviour
{
}
