// Stand-in of TBOrbit, the orbit camera of a touch-gesture package: it keeps where its camera started and
// puts it back there on Reset. There are no touches here, so the camera never orbits away by itself.
using UnityEngine;

public class TBOrbit : MonoBehaviour
{
	/// <summary>Orbiting is allowed while true.</summary>
	public static bool Interrupteur = true;

	Vector3 startPosition;

	void Awake()
	{
		startPosition = transform.position;
	}

	public void Reset()
	{
		transform.position = startPosition;
		Debug.Log("TBOrbit: camera reset");
	}
}
