/*
 * Holds one house model's catalogue data, floor objects and room variants, and tracks which
 * variant of each room is shown. Awake reads the starting configuration from the first room of
 * each list. The Select methods then change it, either by asking that first Room to switch
 * configuration or, for kitchens, by toggling whole GameObjects. Once HouseManager reports an
 * active house, the component listens for brick and frame colour events and stores the latest
 * textures.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class House : MonoBehaviour
{
	/// <summary>
	/// The ID.
	/// </summary>
	[Tooltip("The id of the house in catalogue")]
	[SerializeField]
	private int _id;
	/// <summary>
	/// The name.
	/// </summary>
	[Tooltip("The name of the house to display in catalogue")]
	[SerializeField]
	private string houseName = "To Define";
	[Tooltip("Nb floor of the house")]
	[SerializeField]
	private int nbFloor;

	/// <summary>
	/// The brick color.
	/// </summary>
	[SerializeField]
	[Tooltip("Store the initial brick color from texture atlas")]
	private Texture brickColor;

	/// <summary>
	/// Active brick texture from Catalog
	/// </summary>
	private int	brickColorActive;

	/// <summary>
	/// The frame color.
	/// </summary>
	[SerializeField]
	[Tooltip("Store the initial frame color from texture atlas")]
	private Texture frameColor;
	/// <summary>
	/// Active frame texture from catalog
	/// </summary>
	private int frameColorActive = 1;

	[SerializeField]
	[Header("Floors references")]
	[Tooltip("Drag & drop this house roof refernce")]
	private GameObject roof;
	[SerializeField]
	[Tooltip("Drag & drop this house ground floor reference")]
	private GameObject groundFloor;
	[SerializeField]
	[Tooltip("Drag & drop this house first floor reference")]
	private GameObject firstFloor;
	[SerializeField]
	[Tooltip("Drag & drop this house second floor reference")]
	private GameObject secondFloor;
	[SerializeField]
	[Tooltip("Drag & drop this house attic reference")]
	private GameObject atticFloor;

	[SerializeField]
	[Header("Room List")]
	[Tooltip("Drag and drop top hierachy bathroom (need to have a Room.cs attach. Not specific config !")]
	private Room[] bathRoomList;
	[SerializeField]
	[Tooltip("Drag and drop top hierachy kitchen (need to have a Room.cs attach. Not specific config !")]
	private Room[] kitchenList;
	[SerializeField]
	[Tooltip("Drag and drop top hierachy attic (need to have a Room.cs attach. Not specific config !")]
	private Room[] atticList;

	/// <summary>
	/// Id active bathrom of 'bathroomList' array
	/// </summary>
	private int activeBathRoom;
	/// <summary>
	/// Nb active kitcehn of 'kitchenList' array
	/// </summary>
	private int activeKitchen;
	/// <summary>
	/// Nb active kitchen pos of 'kitchenPos' array
	/// </summary>
	private int activeKitchenPos;
	/// <summary>
	/// Id active attic of 'atticList' array
	/// </summary>
	private int activeAttic;

	/// <summary>
	/// Camera and floor view that HouseManager.UpdateSituation uses when the kitchen, bathroom or
	/// attic section is opened.
	/// </summary>
	[Header("Situations config.")]
	public GameObject SituationKitchenCamera;
	public EHouseSituation SituationKitchen;
	public GameObject SituationBathroomCamera;
	public EHouseSituation SituationBathroom;
	public GameObject SituationAtticCamera;
	public EHouseSituation SituationAttic;


	/// <summary>
	/// ID Getter
	/// </summary>
	/// <value>The ID.</value>
	public int ID { get { return _id; } }
	public string HouseName { get { return houseName; } }

	public int NbFloor 
	{ 
		get
		{
			return nbFloor;
		} 

		// Clamps to the range 0 to 2: setting 5 stores 2 and setting -1 stores 0. The serialized
		// field itself is not clamped.
		set
		{
			if(value < 0)
				nbFloor = 0;
			else if(value > 2)
				nbFloor = 2;
			else
				nbFloor = value;
		}
	}

	public Texture BrickColor { get { return brickColor; } }
	public int BrickColorActive { get { return brickColorActive; } set { brickColorActive = value; } }
	public Texture FrameColor { get { return frameColor; } }
	public int FrameColorActive { get { return frameColorActive; } set { frameColorActive = value; } }
	public GameObject Roof { get { return roof; } }
	public GameObject GroundFloor { get { return groundFloor; } }
	public GameObject FirstFloor { get { return firstFloor; } }
	public GameObject SecondFloor { get { return secondFloor; } }
	public GameObject AtticFloor { get { return atticFloor; } }
	public Room[] BathRoomList { get { return bathRoomList; } }
	public Room[] KitchenList { get { return kitchenList; } }
	public Room[] AtticList { get { return atticList; } }
	public int ActiveBathRoom { get { return activeBathRoom; }}
	public int ActiveKitchen { get { return activeKitchen; }}
	public int ActiveKitchenPos { get { return activeKitchenPos; }}
	public int ActiveAttic { get { return activeAttic; }}

	/// <summary>
	/// Only element 0 of each room list is read, so the first entry carries the configuration
	/// state; an empty list leaves the index at 0.
	/// </summary>
	void Awake()
	{
		if(kitchenList.Length > 0)
			activeKitchenPos = kitchenList[0].ActiveConfiguration;
		if(bathRoomList.Length > 0)
			activeBathRoom = bathRoomList[0].ActiveConfiguration;
		if(atticList.Length > 0)
			activeAttic = atticList[0].ActiveConfiguration;
	}

	/// <summary>
	/// Restarts the subscription wait each time the object is enabled, for example when
	/// HouseManager activates this house.
	/// </summary>
	void OnEnable()
	{
		StartCoroutine("WaitForHouse");
	}

	/// <summary>
	/// Waits for the end of one frame, then polls every frame until HouseManager has an active
	/// house before subscribing to colour events.
	/// </summary>
	IEnumerator WaitForHouse()
	{
		yield return new WaitForEndOfFrame();

		while(HouseManager.Instance.ActiveHouse == null)
		{
			yield return null;
		}

		// Each enable adds the listeners again; OnDisable removes both.
		EventManager.Instance.frameColorChange.AddListener (StoreNewFrameTexture);
		EventManager.Instance.brickColorChange.AddListener(StoreNewTexture);
	}
	void OnDisable()
	{
		EventManager.Instance.brickColorChange.RemoveListener(StoreNewTexture);
		EventManager.Instance.frameColorChange.RemoveListener(StoreNewFrameTexture);
	}

	/// <summary>
	/// Configuration is delegated to the first kitchen Room, and activeKitchenPos is read back from
	/// that Room rather than set from configNb, so the Room decides which index is kept.
	/// </summary>
	public void SelectKitchenPos(int configNb = 0)
	{
		if(kitchenList.Length > 0)
		{
			kitchenList[0].SelectActiveConfiguration(configNb);
			activeKitchenPos = kitchenList[0].ActiveConfiguration;
		}
		else
		{
			Debug.LogWarning("No kitchen pos found in : " + houseName + " found ! Add at least one in House.cs kitchen pos array");
		}
	}

	public void SelectKitchen(int configNb = 0)
	{
		if(kitchenList.Length > 0)
		{
			// An index outside the list hides every kitchen and keeps the previous activeKitchen.
			for(int i = 0; i < kitchenList.Length; i++)
			{
				// When configNb is in range, exactly one kitchen object stays active and
				// activeKitchen records its index.
				if(i == configNb)
				{
					kitchenList[i].gameObject.SetActive(true);
					activeKitchen = i;
				}
				else
				{
					kitchenList[i].gameObject.SetActive(false);
				}
			}
		}

		else
		{
			Debug.LogWarning("No kitchen found in : " + houseName + " found ! Add at least one in House.cs kitchenList array");
		}
	}

	/// <summary>
	/// Same delegation as SelectKitchenPos: the first bathroom Room holds the variant, and the
	/// index it reports is stored.
	/// </summary>
	public void SelectBathRoom(int configNb = 0)
	{
		if(bathRoomList.Length > 0)
		{
			bathRoomList[0].SelectActiveConfiguration(configNb);
			activeBathRoom = bathRoomList[0].ActiveConfiguration;
		}

		else
		{
			Debug.LogWarning("No bathroom found in : " + houseName + " found ! Add at least one in House.cs bathRoom array");
		}
	}

	/// <summary>
	/// Works like SelectBathRoom, but on the first attic Room.
	/// </summary>
	public void SelectAttic(int configNb = 0)
	{
		if(atticList.Length > 0)
		{
			atticList[0].SelectActiveConfiguration(configNb);
			activeAttic = atticList[0].ActiveConfiguration;
		}

		else
		{
			Debug.LogWarning("No attic found in : " + houseName + " found ! Add at least one in House.cs atticList array");
		}
	}

	/// <summary>
	/// Called by the brickColorChange event; it replaces the texture exposed by BrickColor and
	/// leaves BrickColorActive unchanged.
	/// </summary>
	public void StoreNewTexture(Texture tex)
	{
		brickColor = tex;
	}

	/// <summary>
	/// Frame counterpart of StoreNewTexture, driven by frameColorChange.
	/// </summary>
	public void StoreNewFrameTexture(Texture tex)
	{
		frameColor = tex;
	}
}
