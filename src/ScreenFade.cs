/*
 * Runs an image carousel. A coroutine adds up frame time, and once the configured interval has
 * passed it triggers the fade animation and moves to the next sprite. The sprite swap waits a
 * sixth of the current animation state's length, so the change happens partway through the fade.
 * PanelOrder wraps around the sprite array in both directions.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScreenFade : MonoBehaviour
{
 [Tooltip("Drag & drop animator blackscreen")]
 [SerializeField]
 private Animator anim;
 [SerializeField]
 [Tooltip("Drag & drop center panel to shift sprites")]
 private Image panel;

 [Tooltip("Array of sprite to loop in it")]
 [SerializeField]
 private Sprite[] spriteOfHouses;

 [Range(0f,10f)]
 [SerializeField]
 [Tooltip("Set time between two slide for carousel")]
 private float timeBeforeSlide = 3f;
 private float timeBuffer;

 private bool triggerAnim;

 private int panelOrder;
 public int PanelOrder
 {
  get
  {
   return panelOrder;
  }
  set
  {
   // With 4 sprites, setting -1 gives 3 and setting 4 gives 0; larger jumps also snap to these
   // ends, so 6 gives 0.
   if (value < 0)
    panelOrder = spriteOfHouses.Length - 1;
   else
    if (value > spriteOfHouses.Length - 1)
     panelOrder = 0;
    else
     panelOrder = value;
  }
 }


 private void Start()
 {
  StartCoroutine("TurnCarousel");
 }

 IEnumerator TurnCarousel()
 {
  while (true)
  {
   // ChangeSprite resets timeBuffer to 0, which restarts the count toward the next slide.
   if (timeBuffer >= timeBeforeSlide)
   {
    ChangeSprite(1);
   }
   else
   {
    timeBuffer += Time.deltaTime;
   }
   yield return null;
  }
 }

 IEnumerator SpriteChanger(int index)
 {
  // The delay uses the state playing on layer 0 when this coroutine starts.
  yield return new WaitForSeconds(anim.GetCurrentAnimatorStateInfo(0).length / 6);

  PanelOrder += index;
  panel.sprite = spriteOfHouses[PanelOrder];
 }

 /// <summary>
 /// Slide the sprites of exterior views, index of right or left movement
 /// </summary>
 /// <param name="index"></param>
 public void ChangeSprite(int index)
 {

  triggerAnim = true;
  anim.SetTrigger("Fade");

  StartCoroutine("SpriteChanger", index);
  timeBuffer = 0;
  triggerAnim = false;
 }
}
