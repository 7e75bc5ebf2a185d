/*
 * Keeps either the mobile or the tablet UI at startup, based on the screen's physical diagonal.
 * The unused root is destroyed, and the static isMobile flag records the choice for other code.
 */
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
        // For example, a 1080 by 1920 screen at 440 dpi is about 2.45 by 4.36 inches, a diagonal
        // near 5.0 inches, so the mobile root is kept.
        if(DeviceDiagonalSizeInInches() < 6.5f)
        {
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
        float screenWidth = Screen.width / Screen.dpi;
        float screenHeight = Screen.height / Screen.dpi;

        return Mathf.Sqrt(Mathf.Pow(screenWidth,2) + Mathf.Pow(screenHeight,2) );
    }
}
