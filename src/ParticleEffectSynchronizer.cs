/*
 * Declares a three-value particle event enum, with None as the zero default, and an empty class
 * fx.
 */
using UnityEngine;

public enum ParticleEvent
{
    None,
    Attack,
    UI
}

class fx{
   
}
