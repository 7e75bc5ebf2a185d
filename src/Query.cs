/*
 * Holds a URL string fixed at construction and exposes it read-only through Url.
 */
using UnityEngine.UI;
using UnityEngine;

[System.Serializable]
public class Query
{
	private string urlForWWW;

	public Query (string url) 
	{
		urlForWWW = url;
	}

	public string Url
	{
		get{return urlForWWW;}
	}
}
