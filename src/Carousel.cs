/*
 * Slides a ring of image panels between left, center and right anchor positions. It advances on
 * its own every timeBeforeSlide seconds and also on button presses. TurnCarousel runs while the
 * object is enabled and adds up frame time, then starts a right slide once the total reaches the
 * threshold. The buttons reset that total, so an automatic slide does not follow straight after a
 * manual one. PanelOrder is the index of the centered panel and wraps at both ends of the array.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Carousel : MonoBehaviour {

    /// <summary>
    /// Seconds since the last slide started, counted in TurnCarousel.
    /// </summary>
    private float timeBuffer;

    [SerializeField] [Range(0, 10)] [Tooltip("Set time between two slide for carousel")]
    private float timeBeforeSlide = 3;
   
    
    [SerializeField]
    private Image[] panelReference;

    [SerializeField]
    [Tooltip("Left Panel Spawner for position")] [Header("Spawner for panel")]
    private GameObject leftSpawner;

    [SerializeField]
    [Tooltip("Right Panel Spawner for position")]
    private GameObject rightSpawner;

    [SerializeField]
    [Tooltip("Center Panel Spawner for position")]
    private GameObject centerSpawner;

    [Tooltip("Define image for changing")] [Header("Image references")]
    [SerializeField]
    private Sprite[] listOfBackground;

    /// <summary>
    /// A slide lasts about this many seconds, because fraction grows by deltaTime/speed; with speed
    /// 2 at 60 fps it grows by 1/120 per frame.
    /// </summary>
    [Tooltip("Spped in second fraction, less than 1 is speeder, more than 1 is slower")]
    [SerializeField]
    private float speed = 2;

    /// <summary>
    /// Index of the panel at the center anchor.
    /// </summary>
    private int panelOrder = 1;

    public int PanelOrder
    {
        get { return panelOrder; }
        // Wraps by only one step: with 3 panels, setting 3 gives 0 and setting -1 gives 2.
        set
        {
            if (value < 0)
            {
                panelOrder = panelReference.Length - 1;
                return;
            }

            if (value > panelReference.Length - 1)
            {
                panelOrder = 0;
                return;
            }

            panelOrder = value;
        }
    }

    private void OnEnable()
    {
        StartCoroutine("TurnCarousel");
    }

    private void OnDisable()
    {
        StopCoroutine("TurnCarousel");
    }

    IEnumerator TurnCarousel()
    {

        while (true)
        {
            if (timeBuffer >= timeBeforeSlide)
            {
                timeBuffer = 0;
                // Stopping first restarts a slide that is already running from fraction 0 rather
                // than running two at once.
                StopCoroutine("GoRightCarousel");
                StartCoroutine("GoRightCarousel");
            }
            else
            {
                timeBuffer += Time.deltaTime;
            }

            yield return null;
        }
    }

    public void CarouselLeftButton()
    {
        timeBuffer = 0;
        StopCoroutine("GoLeftCarousel");
        StartCoroutine("GoLeftCarousel");
    }

    public void CarouselRightButton()
    {
        timeBuffer = 0;
        StopCoroutine("GoRightCarousel");
        StartCoroutine("GoRightCarousel");
    }

    /// <summary>
    /// Only one slide animates at a time: starting a slide stops any running one, leaving panels
    /// wherever that one stopped.
    /// </summary>
    IEnumerator GoLeftCarousel()
    {
        StopCoroutine("GoRightCarousel");

        float fraction = 0;
        while (fraction < 1)
        {
            // The last step can push fraction past 1, but Vector3.Lerp clamps t, so panels end
            // exactly on their anchors.
            fraction += Time.deltaTime/speed;

            panelReference[PanelOrder].transform.position = Vector3.Lerp(centerSpawner.transform.position,
                    leftSpawner.transform.position, fraction);
            // The next index wraps at the end; with 3 panels and PanelOrder 2 it is 0. That panel
            // moves from the right anchor to the center.
            int neighbour = PanelOrder + 1 > panelReference.Length - 1 ? 0 : PanelOrder + 1;
            panelReference[neighbour].transform.position =
                Vector3.Lerp(rightSpawner.transform.position, centerSpawner.transform.position, fraction);
            neighbour = PanelOrder - 1 < 0 ? panelReference.Length - 1 : PanelOrder - 1;
            // The previous panel is kept on the right anchor; with three panels it is the one that
            // enters from the right on the next left slide.
            panelReference[neighbour].transform.position = rightSpawner.transform.position;
            yield return null;
        }

        // The index changes only when a slide finishes, so a slide stopped part way leaves
        // PanelOrder unchanged.
        PanelOrder++;
    }

    IEnumerator GoRightCarousel()
    {
        StopCoroutine("GoLeftCarousel");

        float fraction = 0;
        while (fraction < 1)
        {
            fraction += Time.deltaTime/speed;

            panelReference[PanelOrder].transform.position = Vector3.Lerp(centerSpawner.transform.position,
                    rightSpawner.transform.position, fraction);
            int neighbour = PanelOrder - 1 < 0 ? panelReference.Length - 1 : PanelOrder - 1;
            panelReference[neighbour].transform.position =
                Vector3.Lerp(leftSpawner.transform.position, centerSpawner.transform.position, fraction);
            // Mirror of GoLeftCarousel: the previous panel slides in from the left, the next one
            // is parked on the left and the index goes down at the end.
            neighbour = PanelOrder + 1 > panelReference.Length - 1 ? 0 : PanelOrder + 1;
            panelReference[neighbour].transform.position = leftSpawner.transform.position;
            yield return null;
        }

        PanelOrder--;
    }
}
