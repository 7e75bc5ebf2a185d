/*
 * Steps through a list of brick paints and applies the chosen texture to the active house's
 * material. The ActivePaint setter wraps the index around paintList and reports it to
 * HouseManager; the previous and next handlers then call ChangePaint, which sets the texture,
 * records the brick code in QuoteCode and updates the sample image and label.
 */
using UnityEngine;
using UnityEngine.UI;

public class PickPaint : MonoBehaviour 
{
	[Tooltip("All house material")]
	[SerializeField]
	private Material[] houseMaterial;

	// all texture material
	[SerializeField]
	[Tooltip("All texture material")]
	private Texture[] tex;

	[Tooltip("Image UI reference for changing display sample")]
	[SerializeField]
	private Image displaySample;
	[Tooltip("Text UI reference for changing display sample label")]
	[SerializeField]
	private Text displayText;


	// Array of all used paint in the scene
	[SerializeField]
	[Tooltip("Drag & drop all needed empty gameobject with Paint.cs on it, store all needed attributes for a specific paint in an Array")]
	private Paint[] paintList;

	private int activePaint;

	public int ActivePaint
	{
		get{return activePaint;}
		set
		{
			// Wraps in both directions: with 5 paints, -1 becomes 4 and 5 becomes 0, so the left
			// and right buttons cycle endlessly.
			if(value <0)
			{
				activePaint = paintList.Length-1;
			}
			else if(value> paintList.Length-1)
			{
				activePaint = 0;
			}
			else
			{
				activePaint = value;
			}

			HouseManager.Instance.SetActiveBrickColor (activePaint);
		}
	}

	void Start ()
	{
		// Every house material starts on the first paint's texture, and the panel hides itself
		// once set up.
		for(int i=0; i<houseMaterial.Length;i++)
		{
			houseMaterial[i].mainTexture = paintList[0].PaintTexture;
		}
		displayText.text = I2.Loc.LocalizationManager.GetTermTranslation("6_T_Texture_"+paintList[activePaint].PaintName);

		gameObject.SetActive (false);
	}

	public void HouseChange()
	{
		if(!HouseManager.Instance)
		{
			return;
		}

		displaySample.sprite = paintList[HouseManager.Instance.ActiveHouse.BrickColorActive].PaintSprite;
		displayText.text = I2.Loc.LocalizationManager.GetTermTranslation("6_T_Texture_"+paintList[HouseManager.Instance.ActiveHouse.BrickColorActive].PaintName);
		// Assigning the field rather than the property avoids calling SetActiveBrickColor back
		// into HouseManager.
		activePaint = HouseManager.Instance.ActiveHouse.BrickColorActive;
	}

	// Event for button left
	public void PreviousPaint()
	{
		--ActivePaint;
		ChangePaint();
	}

	// Event for button right
	public void NextPaint()
	{
		++ActivePaint;
		ChangePaint();
	}


	/// <summary>
	/// tex uses the same wrapped index as paintList, and houseMaterial uses the active house ID, so
	/// both arrays must line up with those indices.
	/// </summary>
	private void ChangePaint()
	{
		// set new texture
		houseMaterial[HouseManager.Instance.ActiveHouse.ID].mainTexture = tex[ActivePaint];
		// set brick code for send mail code generator
		if(QuoteCode.Instance)
		{
			QuoteCode.Instance.SetBrickCode (activePaint);
		}
		// display paint sample & text
		displaySample.sprite = paintList[activePaint].PaintSprite;
		displayText.text = I2.Loc.LocalizationManager.GetTermTranslation("6_T_Texture_"+paintList[activePaint].PaintName);
	}
}
