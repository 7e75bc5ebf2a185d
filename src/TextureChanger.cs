/*
 * Steps through Tex forward or backward, wrapping at either end. It puts the chosen texture on the
 * Mat entry indexed by the active house's ID, and only the first instance is kept.
 */
using UnityEngine;

public class TextureChanger : MonoBehaviour 
{
    public static TextureChanger Instance;

    public Material[] Mat;
    public Texture[] Tex;

    private int id = 0;

    void Awake()
    {
        if(!Instance)
        {
            Instance = this;
        }
        else
        {
            Destroy(this);
        }
    }

    public void NextMat()
    {
        id++;

        // With three textures the index runs 0, 1, 2, then back to 0.
        if (id == Tex.Length)
        {
            id = 0;
        }
        print(id);
        Mat[HouseManager.Instance.ActiveHouse.ID].mainTexture = Tex[id];
    }

    public void PreviousMat()
    {
        id--;

        if (id == -1)
        {
            id = Tex.Length-1;
        }

        Mat[HouseManager.Instance.ActiveHouse.ID].mainTexture = Tex[id];
    }
}
