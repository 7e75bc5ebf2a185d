/*
 * At start, sets every chassis material's main texture to tex[1]. ChangePaint then sets the
 * texture of the material at the active house's ID.
 */
using UnityEngine;

public class ChassisMaster : MonoBehaviour
{
    [SerializeField]
    [Tooltip("the reference on all chassis material")]
    private Material[] chassisMaterial;
    [Tooltip("the reference on all texture for chassis")]
    [SerializeField]
    private Texture[] tex;

    // Use this for initialization
    void Start()
    {
        foreach (var item in chassisMaterial)
        {
            item.mainTexture = tex[1];
        }
    }

        public void ChangePaint(int paint)
    {
        // The active house ID and paint must both be valid indices; for example, ID 0 with paint 2
        // gives chassisMaterial[0] the texture tex[2].
        chassisMaterial[HouseManager.Instance.ActiveHouse.ID].mainTexture = tex[paint];
    }
}
