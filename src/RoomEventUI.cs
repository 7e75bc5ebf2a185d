/*
 * Shows or hides one room-customisation button's highlight line and submenu when the shared
 * room-selection event fires. On enable, a coroutine waits frame by frame until the event manager
 * singleton exists and then subscribes ButtonPress; on disable the listener is removed. Each
 * instance compares the broadcast room with its own type, so only the matching button stays
 * highlighted.
 */
using UnityEngine;
using System.Collections;

public class RoomEventUI : MonoBehaviour
{
 [Tooltip("Type of UI el to show for room customisation")]
 [SerializeField]
 private RoomUI selectType;

 [Tooltip("The gameobject orange line reference above this button")]
 [SerializeField]
 private GameObject orangeLine;

 [SerializeField]
 [Tooltip("The submenu for this button")]
 private GameObject subMenu;

 #region Public properties

 public RoomUI SelectType
 {
  get
  {
   return selectType;
  }
 }

 public GameObject OrangeLineComponent
 {
  get
  {
   return orangeLine;
  }
 }
 public GameObject SubMenuUIGameObject
 {
  get
  {
   return subMenu;
  }
 }
 public SubMenuUI SubMenu
 {
  get
  {
   // The component is looked up on every read, and the result is null if the submenu object has no
   // SubMenuUI.
   return subMenu.GetComponent<SubMenuUI>();
  }
 }

 #endregion
 #region Function

 private void OnEnable()
 {
  // Subscription is deferred to the coroutine because the event manager may not exist yet when
  // this object is enabled.
  StartCoroutine("WaitForEventManager");
 }
 private void OnDisable()
 {
  EventManager.Instance.roomSelectInUI.RemoveListener(ButtonPress);
 }
 public void ButtonPress(RoomUI room)
 {
  if(room == selectType)
  {
   orangeLine.SetActive(true);
   subMenu.SetActive(true);
  }
  else
  {
   orangeLine.SetActive(false);
   subMenu.SetActive(false);
  }
 }
 #endregion
 #region Coroutine

 IEnumerator WaitForEventManager()
 {
  while(EventManager.Instance == null)
  {
   yield return null;
  }
  EventManager.Instance.roomSelectInUI.AddListener(ButtonPress);
 }
 #endregion
}
