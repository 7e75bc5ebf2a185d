using UnityEngine;

/// <summary>
/// Inspector data for one brick paint: its sample sprite, texture and name.
/// </summary>
public class Paint : MonoBehaviour 
{
	// Sample for paint menu
	[Tooltip("The sample sprite to display for selection")]
	[SerializeField]
	private Sprite paintSprite;

	// Texture to change in the navigation menu
	[Tooltip("The texture to switch on 3D object who listen to the event")]
	[SerializeField]
	private Texture paintTexture;

	/// <summary>
	/// The name forms part of the localisation term "6_T_Texture_" + name.
	/// </summary>
	[SerializeField]
	private string paintName = "Test";

	public string PaintName
	{
		get{ return paintName;}
	}

	public Sprite PaintSprite
	{
		get{return paintSprite;}
	}

	public Texture PaintTexture
	{
		get{return paintTexture;}
	}
}
