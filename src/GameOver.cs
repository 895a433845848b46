using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//A class that can attach to game over obecjet to access all GameController Methods
public class GameOver : MonoBehaviour
{
    /// <summary>
    /// Assigned in the inspector so game over UI can call into the controller.
    /// </summary>
    public GameController GameC;
}
