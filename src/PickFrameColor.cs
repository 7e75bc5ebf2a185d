/*
 * ChangeFrameColor forwards the assigned texture to EventManager.FrameColorChange, skipping the
 * call when no texture is set.
 */
using UnityEngine;

public class PickFrameColor : MonoBehaviour
{
	[SerializeField]
	private Texture newTexture;

	public void ChangeFrameColor ()
	{
		if(newTexture)
		{
			EventManager.Instance.FrameColorChange (newTexture);
		}
	}
}
