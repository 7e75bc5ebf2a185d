using UnityEngine;

public class RootController : MonoBehaviour
{
    public static float mobileHeight = 300;
    public GameObject TabletRoot;
    public GameObject MobileRoot;

    public static bool isMobile;

    public bool TestInterfaceMobile;
    void Start()
    {
        // Diagonal in inches from pixel size over dpi; e.g. 1080x1920 at 440 dpi gives about 5
        // inches, so the phone layout is used.
        if(DeviceDiagonalSizeInInches() < 6.5f)
        {
            // The unused layout is destroyed at once rather than hidden, so only one root remains
            // in the scene.
            DestroyImmediate(TabletRoot);
            MobileRoot.SetActive(true);

            isMobile = true;
        }
        else
        {
            DestroyImmediate(MobileRoot);
            TabletRoot.SetActive(true);
        }
    }

    float DeviceDiagonalSizeInInches()
    {
        float m_ScreenWidth = Screen.width / Screen.dpi;
        float m_ScreenHeight = Screen.height / Screen.dpi;

        float m_Diagonal = Mathf.Sqrt(Mathf.Pow(m_ScreenWidth,2) + Mathf.Pow(m_ScreenHeight,2) );

        return m_Diagonal;
    }
}
