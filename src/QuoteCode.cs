/*
 * Builds a text code from the active house's configuration. GenerateCode refreshes most fields
 * from HouseManager, so only kitchenTypeNb keeps the value its setter gave, then writes each
 * number after a two-letter prefix.
 */
using UnityEngine;

public class QuoteCode : MonoBehaviour
{
	public static QuoteCode Instance;

	private int houseNb;
	private int brickNb;
	private int atticNb;
	private int sdbNb;
	private int kitchenPosNb;
	private int kitchenTypeNb;
	private int frameNb=1;

	public int CheckActiveAttic = 0;

	private void Awake ()
	{
		if(!Instance)
		{
			Instance = this;
		}
		else
		{
			Destroy (this);
		}
	}

	public string GenerateCode()
	{
		houseNb = HouseManager.Instance.ActiveHouseNb;
		kitchenPosNb = HouseManager.Instance.ActiveHouse.ActiveKitchenPos;
		sdbNb = HouseManager.Instance.ActiveHouse.ActiveBathRoom;
		atticNb = HouseManager.Instance.ActiveHouse.ActiveAttic;
		brickNb = HouseManager.Instance.ActiveHouse.BrickColorActive;
		frameNb = HouseManager.Instance.ActiveHouse.FrameColorActive;

		// House numbers above 9 shift up by one, so house 10 is written as 11 while 0 to 9 pass
		// unchanged; for example, house 3, brick 2, frame 1 and zeros elsewhere give
		// MM3MU2CC1GR0SB0CP0CT0.
		if(houseNb>9)
		{
			houseNb++;
		}

		string quoteCode = "MM"+houseNb.ToString()+"MU"+brickNb.ToString()+"CC"+frameNb.ToString()+"GR" + atticNb.ToString()+"SB"+sdbNb.ToString()+"CP" + kitchenPosNb.ToString()+"CT" + kitchenTypeNb.ToString();

		return quoteCode;
	}

	public void SetBrickCode(int n)
	{
		brickNb = n;
	}

	public void SetFrameNb(int n)
	{
		frameNb = n;
	}

	public void SetAtticNb(int n)
	{
		atticNb = n;
	}

	public void SetBathroomNb(int n)
	{
		sdbNb = n;
	}

	public void SetKitchenPosNb(int n)
	{
		kitchenPosNb = n;
	}

	public void SetKitchenTypeNb(int n)
	{
		kitchenTypeNb = n;
	}

}
