/*
 * Replaces the main texture of a renderer's material when a texture event fires. Objects tagged
 * "Chassis" listen to frameColorChange and all others listen to brickColorChange. Subscription
 * waits in WaitForHouse, for one frame end on the first enable and then until
 * HouseManager.Instance exists. newOne holds the last texture applied.
 */
using UnityEngine;
using System.Collections;

public class ChangeMaterials : MonoBehaviour {

    [SerializeField]
    [Tooltip("The game object renderer reference. Drag & drop it")]
    private Renderer render;
    [SerializeField]
    private Texture newOne;
    
    private bool isFirstTime = true;

    private void OnEnable()
    {
		if (!render)
        {
			render = GetComponent<Renderer>();
        }

        if (!newOne)
        {
            // Renderer.material gives this renderer its own material instance, so the texture
            // change affects only this object.
            newOne = render.material.mainTexture;
        }
        

        StartCoroutine("WaitForHouse");
    }

    private void OnDisable()
    {
        if (gameObject.tag == "Chassis")
        {

            EventManager.Instance.frameColorChange.RemoveListener(ChangeTexture);
            return;
        }
        EventManager.Instance.brickColorChange.RemoveListener(ChangeTexture);
    }

    public void ChangeTexture(Texture tex)
    {
        render.material.mainTexture = tex;
        newOne = tex;
    }

    IEnumerator WaitForHouse()
    {
        // The end-of-frame wait happens only on the first enable.
        if (isFirstTime)
        {
            yield return new WaitForEndOfFrame();
            isFirstTime = false;
        }
        
        while (!HouseManager.Instance)
        {
            yield return null;
        }

        if (gameObject.tag == "Chassis")
        {
           
                  EventManager.Instance.frameColorChange.AddListener(ChangeTexture);
           
            
        }
        else
        {
          EventManager.Instance.brickColorChange.AddListener(ChangeTexture);
        }
    }
}
