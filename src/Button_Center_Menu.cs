/*
 * Parses a button's string argument into a RoomUI value and raises the room-selection event.
 */
using UnityEngine;

public class Button_Center_Menu : MonoBehaviour {

    public void CallRoomEventUI(string type)
    {
        // Enum.Parse is case-sensitive and throws ArgumentException when no member matches the
        // string.
        EventManager.Instance.RoomSelectInUI((RoomUI)System.Enum.Parse(typeof(RoomUI), type));
    }
}
