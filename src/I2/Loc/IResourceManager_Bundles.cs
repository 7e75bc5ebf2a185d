/*
 * Contract for loading a typed Unity object from a bundle by path.
 */
using System;
using UnityEngine;


namespace I2.Loc
{
    #region Localization
    public interface IResourceManager_Bundles
    {
	    T LoadFromBundle<T> (string path) where T : UnityEngine.Object;
    }
	
    #endregion
}
