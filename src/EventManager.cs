/*
 * Central hub of UnityEvents: brick and frame texture changes, room selection, and the main-menu
 * and sub-menu button group names. Each public method just invokes its event, so callers need only
 * Instance.
 */
using UnityEngine;
using UnityEngine.Events;

public class EventManager : MonoBehaviour
{
    [System.Serializable]
    public class TextureDelegate : UnityEvent<Texture>{}
    [System.Serializable]
    public class Room_UI_Delegate : UnityEvent<RoomUI> { }
    [System.Serializable]
    public class StringDelegate : UnityEvent<string> { }

    public static EventManager Instance;

    public TextureDelegate brickColorChange;
    public TextureDelegate frameColorChange;

    public Room_UI_Delegate roomSelectInUI;

    public StringDelegate buttonColorChanger;
    public StringDelegate subMenuColorChanger;

    /// <summary>
    /// The first Awake becomes the singleton. Other components poll until Instance is not null
    /// before they subscribe.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
            Instance = this;
        else
            Destroy(this);
    }

    public void BrickColorChange(Texture tex)
    {
        brickColorChange.Invoke(tex);
    }
    public void FrameColorChange(Texture tex)
    {
        frameColorChange.Invoke(tex);
    }

    public void RoomSelectInUI(RoomUI room)
    {
        roomSelectInUI.Invoke(room);
    }

    public void ButtonColorChanger(string controlGroup)
    {
        buttonColorChanger.Invoke(controlGroup);
    }

    public void SubMenuColorChanger(string controlGroup)
    {
        subMenuColorChanger.Invoke(controlGroup);
    }

}
