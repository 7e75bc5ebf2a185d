// Stand-in of the standard assets' first-person controller: it holds how far the player walked, which Reset
// clears. There are no joysticks here, so nothing walks.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
	public class FirstPersonController : MonoBehaviour
	{
		Vector3 walked;

		public void Reset()
		{
			walked = new Vector3(0, 0, 0);
			Debug.Log("FirstPersonController: reset at " + transform.position);
		}
	}
}
