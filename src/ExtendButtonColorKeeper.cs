/*
 * Extends the group-selected button with a text tint and a selector object, and syncs the
 * selection with the active house. For Bathroom and Attic, OnEnable selects the button once when
 * selector equals the house's active index. For KitchenPos and Frames, a coroutine checks every
 * frame and either selects the button or restores its base look. ChangeColor runs the base look
 * change first and then updates the text and selector to match.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ExtendButtonColorKeeper : ButtonColorKeeper
{
    [Header("Extend properties")]
    [Tooltip("Selector gameobject (aka orange rect)")]
    [SerializeField]
    private GameObject itemSelector;
    [Tooltip("UI text to change color")]
    [SerializeField]
    private Text textSample;
    /// <summary>
    /// Read on enable; OnDisable resets the text before that, so it stays the unselected color.
    /// </summary>
    private Color textInitColor;
   [SerializeField]
    private RoomUI room;
    [SerializeField]
    private int selector;

    protected override void OnEnable()
    {
        // The base call must run first because it fills pressedColor and baseColor, which the
        // ChangeColor calls below use.
        base.OnEnable();

        if (textSample)
        {
            textInitColor = textSample.color;
        }

        switch (room)
        {
            case RoomUI.Bathroom:
                if (selector == HouseManager.Instance.ActiveHouse.ActiveBathRoom)
                {
                    // Calls ChangeColor directly instead of broadcasting, so only this button
                    // changes and other buttons in the group are left as they are.
                    ChangeColor(groupControlName);
                }
                break;
            case RoomUI.Attic:
                if (selector == HouseManager.Instance.ActiveHouse.ActiveAttic)
                {
                    ChangeColor(groupControlName);
                }
                
                break;
            case RoomUI.KitchenPos:
                // KitchenPos and Frames track changes made elsewhere by polling every frame until
                // the object is disabled.
                StartCoroutine("ChangeFrame");
                break;
            case RoomUI.Frames:
                StartCoroutine("ChangeFrame");
                break;
        }
    }

    IEnumerator ChangeFrame()
    {
        while (true)
        {
            // Yields first, so the first check runs on the frame after enable.
            yield return null;
            if (room == RoomUI.Frames)
            {
                // For example, selector 2 while FrameColorActive is 2 keeps this button selected
                // on every frame.
                if (selector == HouseManager.Instance.ActiveHouse.FrameColorActive)
                {
                    ChangeColor(groupControlName);
                }
                else
                {
                    // textSample is used without a null check here, so these rooms need it
                    // assigned.
                    textSample.color = textInitColor;
                    if (itemSelector != null)
                    {
                        itemSelector.SetActive(false);
                    }
                    RestoreBase();
                }
            }
            if (room == RoomUI.KitchenPos)
            {
                if (selector == HouseManager.Instance.ActiveHouse.ActiveKitchenPos)
                {
                    ChangeColor(groupControlName);
                }
                else
                {
                    textSample.color = textInitColor;
                    if (itemSelector != null)
                    {
                        itemSelector.SetActive(false);
                    }
                    RestoreBase();
                }
            }
        }
        
    }

    protected override void OnDisable()
    {
        if (textSample)
        {
            textSample.color = textInitColor;
        }
        // The polling stops before the base restores the look and unsubscribes, so it cannot
        // select the button again afterwards.
        StopCoroutine("ChangeFrame");
        base.OnDisable();
    }

    protected override void ChangeColor(string controlGroup)
    {
        base.ChangeColor(controlGroup);

        if (controlGroup != groupControlName)
        {
            if (textSample != null)
            {
                textSample.color = textInitColor;
            }
            if (itemSelector != null)
            {
                itemSelector.SetActive(false);
            }
        }
        else
        {
            if (textSample != null)
            {
                // The text takes the button's pressed tint even when the image uses sprites.
                textSample.color = pressedColor;
            }
            if (itemSelector != null)
            {
                itemSelector.SetActive(true);
            }
        }
    }
}
