// Stand-in of NativeToolkit, the device photo gallery plug-in: images are saved into the Gallery folder of
// the data folder.
using System.IO;
using UnityEngine;

public static class NativeToolkit
{
	public static void SaveImage(Texture2D texture, string fileName, string fileType = "jpg")
	{
		string folder = Path.Combine(Application.persistentDataPath, "Gallery");
		Directory.CreateDirectory(folder);
		string path = Path.Combine(folder, fileName + "." + fileType);
		File.WriteAllBytes(path, texture.EncodeToJPG());
		Debug.Log("NativeToolkit: saved " + path);
	}
}
