/*
 * Sets one material colour and the sun's intensity from matching array entries, starting with
 * entry 0.
 */
using UnityEngine;

public class LightingManager : MonoBehaviour 
{
	public	Material	MatWW;
	public	Color[]		ColWW;
	public	Light		Sun;
	public	float[]		LightIntensity;

	void Start () 
	{
		SwapMode(0);
	}

	public	void	SwapMode(int id)
	{
		MatWW.color = ColWW[id];
		Sun.intensity = LightIntensity[id];
	}
}
