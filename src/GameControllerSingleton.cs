/*
 * Declares an empty type whose behaviour comes entirely from its generic Singleton base.
 */
using UnityEngine;

public class GameControllerSingleton : Singleton<GameControllerSingleton>
{

}
