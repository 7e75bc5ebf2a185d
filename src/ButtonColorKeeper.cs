/*
 * Shows a UI button as selected, with the button's pressed color or an alternate sprite, while
 * every other button listening on the same event goes back to its base look. Each instance
 * subscribes ChangeColor to either the main-menu or the sub-menu string event on EventManager, as
 * set by mainMenuEvent. ChangeColorEvent broadcasts this button's group name, and each listener
 * compares that name with its own. The base color and original sprite are read on each enable, and
 * OnDisable restores them before unsubscribing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ButtonColorKeeper : MonoBehaviour
{
    protected Color pressedColor;
    protected Color baseColor;
    [Tooltip("Drag & drop the image of the button the script is on")]
    [SerializeField]
    private Image imageRef;
    [SerializeField]
    [Tooltip("Drag & drop the button the script is on")]
    private Button buttonRef;
    [Tooltip("Define a control group for the event")]
    [SerializeField]
    protected string groupControlName;
    [Tooltip("Check this to use sprite")]
    [Header("For using sprite instead of color")] [SerializeField]
    private bool useSprite = true;
    [Tooltip("New sprite for button clicked")][SerializeField]
    private Sprite newSprite;
    private Sprite oldSprite;

    [Tooltip("If check = main menu, if not sub menu")]
    [Header("Select if sub menu or main menu")] [SerializeField]
    private bool mainMenuEvent = true;

    /// <summary>
    /// The listener is added in WaitForEventManager rather than here because EventManager.Instance
    /// may not exist yet when this object is enabled first.
    /// </summary>
    protected virtual void OnEnable()
    {
        StartCoroutine("WaitForEventManager");

        if (!imageRef)
        {
			imageRef = GetComponent<Image>();
        }

        if (!buttonRef)
        {
            buttonRef = GetComponent<Button>();
        }
        
        // The tint comes from the Button's ColorBlock; in color mode the image uses it as its
        // selected color.
        pressedColor = buttonRef.colors.pressedColor;

        // OnDisable restores the base look before the next OnEnable reads it, so these captures
        // stay the unselected look across re-enables.
        baseColor = imageRef.color;
        oldSprite = imageRef.sprite;
    }

    public void ToggleActive()
    {
        // This does not check useSprite; any sprite other than oldSprite counts as on and switches
        // back to oldSprite.
        if (imageRef.sprite == oldSprite)
        {

            imageRef.sprite = newSprite;
            return;
        }

        imageRef.sprite = oldSprite;
    }

    protected void RestoreBase()
    {
        if (!useSprite)
        {
            imageRef.color = baseColor;
            return;
        }

        imageRef.sprite = oldSprite;
    }

    protected virtual void OnDisable()
    {
        if (!useSprite)
        {
            imageRef.color = baseColor;
        }
        else
        {
            imageRef.sprite = oldSprite;
        }
        

        // Unsubscribes from the same event that WaitForEventManager picked, so mainMenuEvent must
        // not change while the object is enabled.
        if (mainMenuEvent)
        {

            EventManager.Instance.buttonColorChanger.RemoveListener(ChangeColor);
            return;
        }

        EventManager.Instance.subMenuColorChanger.RemoveListener(ChangeColor);
    }

    public void ChangeColorEvent()
    {
        if (mainMenuEvent)
        {
            EventManager.Instance.ButtonColorChanger(groupControlName); return;
        }
        EventManager.Instance.SubMenuColorChanger(groupControlName);
    }

    /// <summary>
    /// Every listener on the event gets every broadcast. With groups "A" and "B", broadcasting "A"
    /// selects the "A" buttons and resets the "B" buttons.
    /// </summary>
    protected virtual void ChangeColor(string controlGroup)
    {
        
        if (controlGroup != groupControlName)
        {
            if (!useSprite)
            {
                imageRef.color = baseColor;
                return;
            }

            imageRef.sprite = oldSprite;
            return;
        }
        if (!useSprite)
        {
            imageRef.color = pressedColor;
            return;
        }

        imageRef.sprite = newSprite;
        
    }

    IEnumerator WaitForEventManager()
    {
        // Polls once per frame until the singleton's Awake has run.
        while (EventManager.Instance == null)
        {
            yield return null;
        }
       
        if (mainMenuEvent)
        {
            EventManager.Instance.buttonColorChanger.AddListener(ChangeColor);
            yield break;
        }

        EventManager.Instance.subMenuColorChanger.AddListener(ChangeColor);
    }
}
