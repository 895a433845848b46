/*
 * Gives every renderer in AllMat the same material in a single call.
 */
using UnityEngine;

public class terroristMaterial : MonoBehaviour
{
    public Renderer[] AllMat;

    public void MaterialChange(Material mat)
    {
        foreach (Renderer _rend in AllMat)
        {
            _rend.material =mat;
        }
    }
}
