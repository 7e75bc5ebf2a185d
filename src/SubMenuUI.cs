/*
 * Shows or hides a room sub-menu's buttons to match the active house. On Start, CheckNeededButton
 * reads the room list for roomType from HouseManager's active house. If that list is empty, it
 * shows the no-option object and hides every button. Otherwise it copies the rooms into an array
 * and hands them to RoomConfiguration. That method gathers every configuration object from all the
 * rooms and hides all buttons. It then turns on each button whose controlName entry matches a
 * configuration name, allowing one extra trailing space on either side. subMenuButtonList and
 * controlName are parallel arrays matched by index.
 */
using System.Collections.Generic;
using UnityEngine;

public class SubMenuUI : MonoBehaviour
{
    /// <summary>
    /// Index j here pairs with controlName[j]; a button stays hidden unless its paired name matches
    /// a configuration.
    /// </summary>
    [SerializeField]
    [Tooltip("Drag & drop all of the child (buttons) of the component it's on")]
    private GameObject[] subMenuButtonList;

    [SerializeField]
    [Tooltip("Select Room type")]
    private RoomType roomType;

    /// <summary>
    /// Must not hold more entries than subMenuButtonList, because each index j used here also
    /// indexes a button.
    /// </summary>
    [SerializeField]
    [Tooltip("Write the name of every possible configuration for concern room, the gameobject name must be the same and you should follow the same order than subMenuButtonList")]
    private string[] controlName;

    /// <summary>
    /// Active only when the active house has no room of roomType.
    /// </summary>
    [Tooltip("Drag & drop No Options Text references")]
    [SerializeField]
    private GameObject noOption;

    public GameObject[] OptionList
    {
        get { return subMenuButtonList; }
    }

    public RoomType RoomType
    {
        get { return roomType; }
    }

    void Start()
    {
        CheckNeededButton();
    }

    /// <summary>
    /// Each call rebuilds every button's state from the current active house, so it can be run
    /// again after Start to refresh the menu.
    /// </summary>
    public void CheckNeededButton()
    {
        // With no HouseManager the method returns early, leaving the buttons and noOption as they
        // are in the scene.
        if (!HouseManager.Instance)
        {
            Debug.Log("HouseManager Instance");
            return;
        }

        Room[] rooms;

        switch (roomType)
        {
            // The three cases follow the same pattern and differ only in which list of the active
            // house they read.
            case RoomType.Bathroom:
                if (HouseManager.Instance.ActiveHouse.BathRoomList.Length > 0)
                {
                    noOption.SetActive(false);

                    rooms = new Room[HouseManager.Instance.ActiveHouse.BathRoomList.Length];
                    HouseManager.Instance.ActiveHouse.BathRoomList.CopyTo(rooms, 0);
                    RoomConfiguration(rooms);
                }
                else
                {
                        // With no rooms, every button is hidden and only the no-option object
                        // shows.
                        noOption.SetActive(true);

                        for (int i = 0; i < subMenuButtonList.Length; i++)
                        {
                         subMenuButtonList[i].SetActive(false);
                        }
                }
                break;

            case RoomType.Kitchen:
                if (HouseManager.Instance.ActiveHouse.KitchenList.Length > 0)
                {
                    noOption.SetActive(false);

                    rooms = new Room[HouseManager.Instance.ActiveHouse.KitchenList.Length];
                    HouseManager.Instance.ActiveHouse.KitchenList.CopyTo(rooms, 0);
                    RoomConfiguration(rooms);
                }
                else
                {
                        noOption.SetActive(true);

                        for (int i = 0; i < subMenuButtonList.Length; i++)
                        {
                         subMenuButtonList[i].SetActive(false);
                        }

                }
                break;

            case RoomType.Attic:
                if (HouseManager.Instance.ActiveHouse.AtticList.Length > 0)
                {
                    noOption.SetActive(false);

                    rooms = new Room[HouseManager.Instance.ActiveHouse.AtticList.Length];
                    HouseManager.Instance.ActiveHouse.AtticList.CopyTo(rooms, 0);
                    RoomConfiguration(rooms);
                }
                else
                {
                        noOption.SetActive(true);

                        for (int i = 0; i < subMenuButtonList.Length; i++)
                        {
                         subMenuButtonList[i].SetActive(false);
                        }

                }
                break;
            // Reached only for a RoomType value outside the three named members, such as a cast
            // integer; no button or label changes then.
            default:
                rooms = new Room[0];
                Debug.LogWarning("Unassigned config type array - need at least one room");
                break;
        }
    }

    /// <summary>
    /// Flattens the configurations in room order, keeping duplicates. For example, rooms holding
    /// [A, B] and [C] give [A, B, C]. A duplicate only switches the same button on twice.
    /// </summary>
    void RoomConfiguration(Room[] rooms)
    {
        GameObject[] roomConfig;
        List<GameObject> roomConfigTmp = new List<GameObject>();

        for (int i = 0; i < rooms.Length; i++)
        {
            for (int j = 0; j < rooms[i].RoomConfiguration.Length; j++)
            {
                roomConfigTmp.Add(rooms[i].RoomConfiguration[j]);
            }
        }

        roomConfig = new GameObject[roomConfigTmp.Count];

        roomConfigTmp.CopyTo(roomConfig);
        roomConfigTmp.Clear();

        // Reset every button first, so a button stays on only if some configuration matches during
        // this call.
        for (int i = 0; i < subMenuButtonList.Length; i++)
        {
            subMenuButtonList[i].SetActive(false);
        }

        for (int i = 0; i < roomConfig.Length; i++)
        {
            for (int j = 0; j < controlName.Length; j++)
            {
                // Comparisons are exact and case-sensitive. For example, control "Shower" matches
                // configuration "Shower" or "Shower ", and "Shower " matches "Shower". A
                // configuration whose name matches no control turns nothing on.
                if (controlName[j] == roomConfig[i].name)
                {
                    subMenuButtonList[j].SetActive(true);
                }
                else if (controlName[j] == roomConfig[i].name + " ")
                {
                    subMenuButtonList[j].SetActive(true);
                }
                else if (controlName[j] + " " == roomConfig[i].name)
                {
                    subMenuButtonList[j].SetActive(true);
                }
                else if (controlName[j] + " " == roomConfig[i].name + " ")
                {
                    subMenuButtonList[j].SetActive(true);
                }
            }
        }
    }
}
