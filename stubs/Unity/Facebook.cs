// Stand-in of the Facebook SDK (sign-in and Graph API), a sign-in service that is not rebuilt here: signing in
// always succeeds, and a photo posted to me/photos is written into the Facebook folder of the data folder with
// its caption beside it.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod { GET, POST, DELETE }

	public interface IResult
	{
		string Error { get; }
		string RawResult { get; }
	}
	public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
	public interface IGraphResult : IResult { }

	class Result : ILoginResult, IGraphResult
	{
		public string Error { get; set; }
		public string RawResult { get; set; }
		public AccessToken AccessToken { get; set; }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }
	}

	public static class FB
	{
		static int posts;

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
		{
			IsInitialized = true;
			onInitComplete?.Invoke();
		}

		public static void ActivateApp() { }

		/// <summary>
		/// The callback runs inside this call, unlike the SDK, which calls back after its sign-in
		/// dialog.
		/// </summary>
		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			AccessToken.CurrentAccessToken = new AccessToken();
			Debug.Log("Facebook: signed in with " + string.Join(", ", permissions));
			callback(new Result { RawResult = "{\"access_token\":\"local\"}", AccessToken = AccessToken.CurrentAccessToken });
		}

		/// <summary>
		/// Every query, whatever its method, is stored as a local post. The SDK instead sends the
		/// request to the Graph API and calls back when it answers.
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData)
		{
			string folder = Path.Combine(Application.persistentDataPath, "Facebook");
			Directory.CreateDirectory(folder);
			string id = (++posts).ToString();
			while (File.Exists(Path.Combine(folder, "post" + id + ".txt"))) id = (++posts).ToString();
			foreach (var file in formData.files) File.WriteAllBytes(Path.Combine(folder, "post" + id + ".jpg"), file.Value);
			formData.fields.TryGetValue("name", out string caption);
			File.WriteAllText(Path.Combine(folder, "post" + id + ".txt"), method + " " + query + "\n" + caption);
			Debug.Log("Facebook: " + method + " " + query + " -> post " + id);
			callback(new Result { RawResult = "{\"id\":\"" + id + "\"}" });
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
			Debug.Log("Facebook: signed out");
		}
	}
}
