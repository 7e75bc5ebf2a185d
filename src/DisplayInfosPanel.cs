/*
 * Chooses whether the info panel or the next panel is shown, based on the "DisplayInfo"
 * PlayerPrefs value. The info panel appears only when that value is 0 and registration is not
 * skipped.
 */
using UnityEngine;

public class DisplayInfosPanel : MonoBehaviour {

    [SerializeField]
    private GameObject nextPanelAfterInfos;

    [SerializeField]
    private GameObject infoPanel;
    [SerializeField]
    private bool resetDisplayInfo;

    private void Start()
    {
        // Forcing the value to 0 makes the info panel eligible again on this run.
        if (resetDisplayInfo)
        {
            PlayerPrefs.SetInt("DisplayInfo", 0);
        }
    }

    public void ShowNextPanel()
    { 
       // GetInt returns 0 for a missing key, so a first run counts as not yet shown.
       if (PlayerPrefs.GetInt("DisplayInfo") == 0)
      {
            if (MainManager.SkipRegistration)
            {
                infoPanel.SetActive(false);
                nextPanelAfterInfos.SetActive(true);
            }
            else
            {
                infoPanel.SetActive(true);
                nextPanelAfterInfos.SetActive(false);
            }

      }
      else
      {
        infoPanel.SetActive(false);
        nextPanelAfterInfos.SetActive(true);
      }
    }
    

}
