/*
 * ScriptableObject asset holding one integer that defaults to 10, which CreateAssetMenu lets the
 * editor create from the Create menu.
 */
using UnityEngine;

[CreateAssetMenu]
public class TestScript : ScriptableObject
{
    public int value = 10;
}
