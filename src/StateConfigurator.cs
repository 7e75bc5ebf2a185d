/*
 * Walks the user through the buttons in ConfigurationOrder one step at a time. EnterState locks
 * all buttons, presses and highlights the first one, and shows the ShowOnSteps helpers. Each
 * NextConfig call greys out the current step, moves the index on and presses the next step. Attic,
 * bathroom and kitchen steps are skipped by recursion when the active house has none of them.
 * After the last step it hides the helpers, switches HouseManager to the bird-eye camera, closes
 * the bottom menu and sets bIsConfigured, so that UpdateState returns nextState. ExitState makes
 * the buttons clickable again, closes their sub menus and shows HideActors again.
 */
using UnityEngine;
using UnityEngine.UI;

public class StateConfigurator : State {

    [SerializeField]
    [Tooltip("Next State, choose if you want to begin with FPS or Birdeye")]
    private State nextState = null;

    [SerializeField]
    [Tooltip("References to Bottom_Center_Menu interface Animation script")]
    private Animations anim = null;

    [SerializeField]
    public HouseManager HouseManager;

    public bool bIsConfigured;

    /// <summary>
    /// Each entry is expected to carry a Button, a RoomEventUI and a ButtonColorKeeper, and the
    /// array must not be empty, because EnterState indexes element 0 directly.
    /// </summary>
    public GameObject[] ConfigurationOrder;
    /// <summary>
    /// Hidden while the configuration runs and shown again in ExitState.
    /// </summary>
    public GameObject[] HideActors;
    /// <summary>
    /// Shown at the start of every step, and hidden when an option is picked or the last step ends.
    /// </summary>
    public GameObject[] ShowOnSteps;
    /// <summary>
    /// Index into ConfigurationOrder. It ends equal to ConfigurationOrder.Length once all steps are
    /// done.
    /// </summary>
    private int CurrentConfig = 0;

    public override void EnterState()
    {
        CurrentConfig = 0;
        bIsConfigured = false;

        foreach (GameObject Config in ConfigurationOrder)
        {
            // All buttons stay non-interactable during the walk-through, so their disabledColor is
            // what the user sees: white for the current step and translucent grey for finished
            // steps.
            Config.GetComponent<Button>().interactable = false;
        }

        RoomEventUI First = ConfigurationOrder[CurrentConfig].GetComponent<RoomEventUI>();
        ButtonColorKeeper FColor = ConfigurationOrder[CurrentConfig].GetComponent<ButtonColorKeeper>();
        Button FButton = ConfigurationOrder[CurrentConfig].GetComponent<Button>();

        Debug.Log("(Enter State Config) Start 'OPEN Bottom Menu Animation' ");
        anim.MenuOpen(anim.GetComponent<Animator>(), false);

        foreach (GameObject Act in HideActors)
        {
            Act.SetActive(false);
        }

        foreach (GameObject Act in ShowOnSteps)
        {
            Act.SetActive(true);
        }

        // BUTTON PRESS
        First.ButtonPress(First.SelectType);

        // ACTIVATED
        FColor.ToggleActive();

        // Marks the first step as the current one.
        ColorBlock NewCol = FButton.colors;
        NewCol.disabledColor = Color.white;
        FButton.colors = NewCol;

        if (GAManager.Instance)
        {
            string HouseName = HouseManager.Instance.ActiveHouse.HouseName;
            GAManager.Instance.SendHit(ShareType.StartConfiguration, HouseName);
        }

        HouseManager.UpdateSituation(First.SelectType.ToString());
    }

    public override void ExitState()
    {
        foreach (GameObject Config in ConfigurationOrder)
        {
            Config.GetComponent<Button>().interactable = true;

            RoomEventUI Room = Config.GetComponent<RoomEventUI>();
            if (Room && Room.SubMenuUIGameObject)
            {
                Room.SubMenuUIGameObject.SetActive(false);
            }
        }

        foreach (GameObject Act in HideActors)
        {
            Act.SetActive(true);
        }

        HouseManager.Instance.UpdateSituation(EMenuConfig.None.ToString());
    }

    public override State UpdateState()
    {
        if (bIsConfigured)
            return nextState;

        return null;
    }

    public void NextConfig()
    {
        RoomEventUI Prev = ConfigurationOrder[CurrentConfig].GetComponent<RoomEventUI>();
        ButtonColorKeeper PColor = ConfigurationOrder[CurrentConfig].GetComponent<ButtonColorKeeper>();
        Button PButton = ConfigurationOrder[CurrentConfig].GetComponent<Button>();

        // DESACTIVATED
        {
            ColorBlock NewCol = PButton.colors;
            // Grey at 78% brightness and 50% alpha marks the step just left as done.
            NewCol.disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f);
            PButton.colors = NewCol;
        }
        PColor.ToggleActive();

        CurrentConfig++;

        foreach (GameObject Act in ShowOnSteps)
        {
            Act.SetActive(true);
        }

        // With four entries, finishing the fourth step makes CurrentConfig 4, which falls through
        // to the completion branch.
        if (CurrentConfig < ConfigurationOrder.Length)
        {
            ButtonColorKeeper NColor = ConfigurationOrder[CurrentConfig].GetComponent<ButtonColorKeeper>();
            RoomEventUI Next = ConfigurationOrder[CurrentConfig].GetComponent<RoomEventUI>();
            Button NButton = ConfigurationOrder[CurrentConfig].GetComponent<Button>();
            
            // BUTTON PRESS
            Next.ButtonPress(Next.SelectType);
            Prev.ButtonPress(Next.SelectType); 

            // ACTIVATED
            NColor.ToggleActive();

            // Gestion Disabled / Enabled node
            bool skipStep = false;
            // Kitchen and KitchenPos both depend on KitchenList. Frames and Paint steps are never
            // skipped.
            switch(Next.SelectType)
            {
                case RoomUI.Attic:
                    if(HouseManager.Instance.ActiveHouse.AtticList.Length == 0)
                        skipStep = true;
                    else
                        HouseManager.UpdateSituation(EMenuConfig.Attic.ToString());
                    break;
                case RoomUI.Bathroom:
                    if (HouseManager.Instance.ActiveHouse.BathRoomList.Length == 0)
                        skipStep = true;
                    else
                        HouseManager.UpdateSituation(EMenuConfig.Bathroom.ToString());
                    break;
                case RoomUI.Kitchen:
                case RoomUI.KitchenPos:
                    if (HouseManager.Instance.ActiveHouse.KitchenList.Length == 0)
                        skipStep = true;
                    else
                        HouseManager.UpdateSituation(EMenuConfig.Kitchen.ToString());
                    break;
                case RoomUI.Frames:
                    HouseManager.UpdateSituation(EMenuConfig.Frame.ToString());
                    break;
                case RoomUI.Paint:
                    HouseManager.UpdateSituation(EMenuConfig.Paint.ToString());
                    break;
                default:
                    break;
            }

            if (skipStep)
            {
                // The recursive call treats the skipped step as Prev, greys it and moves on. For
                // example, with an empty AtticList at index 1, the call greys index 1 and
                // continues at index 2. Depth is bounded by the number of remaining steps.
                NextConfig();
            }
            else
            {
                ColorBlock NewCol = NButton.colors;
                NewCol.disabledColor = Color.white;
                NButton.colors = NewCol;

                if (Next.SubMenu)
                {
                    foreach (GameObject Click in Next.SubMenu.OptionList)
                    {
                        Button PB = Click.GetComponent<Button>();
                        // Picking any sub-menu option calls OptionSelected, which hides the step
                        // helpers and removes these listeners again.
                        PB.onClick.AddListener(OptionSelected);
                    }
                }
            }

        }
        else
        {
            if(Prev)
            {
                GameObject OrangeLine = Prev.OrangeLineComponent;
                if (OrangeLine)
                {
                    OrangeLine.SetActive(false);
                }

                foreach (GameObject Act in ShowOnSteps)
                {
                    Act.SetActive(false);
                }
            }

	        bIsConfigured = true;

            HouseManager.CurrentCamera.SetActive(false);
            // The camera that was current is turned off and HouseManager now points at its
            // bird-eye camera.
            HouseManager.CurrentCamera = HouseManager.BirdEyeCamera;
            HouseManager.CurrentCamera.SetActive(true);

            Debug.Log("(-StateConfigOver-) Start 'CLOSE Bottom Menu Animation' ");
            anim.MenuClose(anim.GetComponent<Animator>(), false);
        }
    }

    public void OptionSelected()
    {
        foreach (GameObject Act in ShowOnSteps)
        {
            Act.SetActive(false);
        }

        // Once configured, CurrentConfig equals the array length, so indexing it would go out of
        // range.
        if (!bIsConfigured)
        {
            RoomEventUI Curr = ConfigurationOrder[CurrentConfig].GetComponent<RoomEventUI>();
            if (Curr && Curr.SubMenu)
            {
                foreach (GameObject Click in Curr.SubMenu.OptionList)
                {
                    Button PB = Click.GetComponent<Button>();
                    PB.onClick.RemoveListener(OptionSelected);
                }
            }
        }
    }
}
