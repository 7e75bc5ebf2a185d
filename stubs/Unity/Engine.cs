// Stand-in of the Unity engine: the player loop (messages, coroutines, destruction, scene loads) and the
// host calls that the example uses to play the user's part. Not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();
		static bool building, inEndOfFrame;
		static int frame;
		static AsyncOperation loading;
		static int loadingScene, loadingStart;

		// ---- host side ----

		public static void RegisterScene(int buildIndex, Action build) { scenes[buildIndex] = build; }

		/// <summary>Sets the data folder and the screen, then loads scene 0 as the player loads the first scene.</summary>
		public static void Boot(string dataPath, int width, int height, float dpi)
		{
			Application.persistentDataPath = dataPath;
			System.IO.Directory.CreateDirectory(dataPath);
			PlayerPrefs.Load();
			Screen.width = width;
			Screen.height = height;
			Screen.dpi = dpi;
			Build(0);
		}

		/// <summary>Runs frames for that many seconds of real time, about 60 a second.</summary>
		public static void Run(double seconds)
		{
			var clock = Stopwatch.StartNew();
			double last = 0, step = 1.0 / 60;
			do
			{
				double now = clock.Elapsed.TotalSeconds;
				Frame((float)(last == 0 ? step : now - last));
				last = now;
				int sleep = (int)((last + step - clock.Elapsed.TotalSeconds) * 1000);
				if (sleep > 0) Thread.Sleep(sleep);
			} while (clock.Elapsed.TotalSeconds < seconds);
		}

		public static string Click(string name)
		{
			var go = Find(name, out string why);
			if (go == null) return why;
			var button = go.GetComponent<UI.Button>();
			var toggle = go.GetComponent<UI.Toggle>();
			if (button == null && toggle == null) return name + " is not a button";
			if (!((UI.Selectable)button ?? toggle).interactable) return name + " is not interactable";
			if (button != null) button.onClick.Invoke();
			else toggle.isOn = !toggle.isOn;
			return null;
		}

		public static string Type(string name, string text)
		{
			var go = Find(name, out string why);
			var field = go == null ? null : go.GetComponent<UI.InputField>();
			if (field == null) return why ?? name + " is not an input field";
			if (!field.interactable) return name + " is not interactable";
			field.text = text;
			field.onEndEdit.Invoke(text);
			return null;
		}

		public static string Choose(string name, int option)
		{
			var go = Find(name, out string why);
			var dropdown = go == null ? null : go.GetComponent<UI.Dropdown>();
			if (dropdown == null) return why ?? name + " is not a dropdown";
			dropdown.value = option;
			return null;
		}

		/// <summary>Pressed on the next frame, released on the one after.</summary>
		public static void PressKey(string key) { Input.pending.Add(key); }

		public static string Describe(string name)
		{
			var go = Objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();
			if (go == null) return "no object " + name;
			var parts = new List<string> { name + ":", go.activeInHierarchy ? "active" : go.activeSelf ? "inactive (parent hidden)" : "inactive" };
			var at = go.transform.position;
			if (at.x != 0 || at.y != 0 || at.z != 0) parts.Add("at " + at);
			foreach (var c in go.components.Where(c => c))
			{
				if (c is UI.Text t) parts.Add("text=\"" + t.text + "\" color=" + t.color);
				if (c is UI.Image i) parts.Add("sprite=" + (i.sprite ? i.sprite.name : "none") + " color=" + i.color + " fill=" + F(i.fillAmount) + (i.enabled ? "" : " disabled"));
				if (c is UI.InputField f) parts.Add("input=\"" + f.text + "\"");
				if (c is UI.Dropdown d) parts.Add("value=" + d.value + " caption=\"" + d.captionText.text + "\"");
				if (c is UI.Toggle o) parts.Add("isOn=" + o.isOn);
				if (c is UI.Selectable s) parts.Add("interactable=" + s.interactable);
				if (c is Renderer r) parts.Add("texture=" + (r.CurrentMaterial.mainTexture ? r.CurrentMaterial.mainTexture.name : "none") + " color=" + r.CurrentMaterial.color);
				if (c is Animator a) parts.Add("animator " + string.Join(" ", a.bools.Select(kv => kv.Key + "=" + kv.Value)));
				if (c is Light l) parts.Add("intensity=" + F(l.intensity));
				if (c is TBOrbit) parts.Add("orbit=" + (TBOrbit.Interrupteur ? "on" : "off"));
			}
			return string.Join(" ", parts);
		}

		internal static string F(float v) { return v.ToString("0.##", CultureInfo.InvariantCulture); }

		static GameObject Find(string name, out string why)
		{
			var go = Objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();
			why = go == null ? "no object " + name : go.activeInHierarchy ? null : name + " is not active";
			return why == null ? go : null;
		}

		// ---- the player loop ----

		static void Frame(float realDelta)
		{
			frame++;
			// There is no upper bound here, so a slow frame passes on its whole real delta, while
			// Unity clamps deltaTime to Time.maximumDeltaTime.
			Time.deltaTime = realDelta * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.NextFrame();

			if (loading != null)
			{
				// Every load here takes three frames whatever the scene holds: progress reads 0.3
				// and then 0.6, and on the third frame the scene is built and progress set to 1.
				// In Unity, load time and progress follow the scene's content.
				loading.progress = Math.Min(0.9f, (frame - loadingStart) * 0.3f);
				if (frame - loadingStart >= 3) LoadScene();
			}

			List<MonoBehaviour> pending;
			while ((pending = Behaviours().Where(b => b.onEnabled && !b.started).ToList()).Count > 0)
				foreach (var b in pending)
				{
					b.started = true;
					Send(b, "Start");
				}

			// Only Start and Update are sent in the frame. LateUpdate and FixedUpdate, which Unity
			// also calls, never run here.
			foreach (var b in Behaviours().Where(b => b.started).ToList())
				if (b.onEnabled && !b.pendingDestroy) Send(b, "Update");

			foreach (var co in coroutines.ToList())
			{
				if (!co.done && co.ready != null && (!Alive(co.owner) || co.ready()))
				{
					co.ready = null;
					Step(co);
				}
			}

			foreach (var o in toDestroy.ToList()) DestroyNow(o);
			toDestroy.Clear();

			inEndOfFrame = true;
			foreach (var co in coroutines.ToList())
			{
				if (!co.done && co.endOfFrame >= 0 && co.endOfFrame <= frame)
				{
					co.endOfFrame = -1;
					Step(co);
				}
			}
			inEndOfFrame = false;
			coroutines.RemoveAll(c => c.done);
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return Objects.ToList().SelectMany(g => g.components.ToList()).OfType<MonoBehaviour>().Where(b => !b.destroyed);
		}

		static void Build(int index)
		{
			int first = Objects.Count;
			building = true;
			try { scenes[index](); }
			finally { building = false; }
			foreach (var go in Objects.Skip(first).ToList()) RefreshOne(go);
		}

		static void LoadScene()
		{
			foreach (var go in Objects.Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(go);
			var op = loading;
			loading = null;
			Build(loadingScene);
			op.progress = 1;
			op.isDone = true;
		}

		internal static AsyncOperation LoadSceneAsync(int index)
		{
			loading = new AsyncOperation();
			loadingScene = index;
			loadingStart = frame;
			return loading;
		}

		// ---- lifecycle ----

		internal static void Refresh(GameObject go)
		{
			if (building) return;
			RefreshOne(go);
			foreach (var child in go.transform.children.ToList()) Refresh(child.gameObject);
		}

		static void RefreshOne(GameObject go)
		{
			foreach (var c in go.components.ToList())
			{
				if (!(c is MonoBehaviour b)) continue;
				bool live = go.activeInHierarchy && !b.destroyed && !b.pendingDestroy;
				if (live && !b.awoken)
				{
					b.awoken = true;
					Send(b, "Awake");
					live = go.activeInHierarchy && !b.pendingDestroy;
				}
				if (live && b.enabled && !b.onEnabled)
				{
					b.onEnabled = true;
					Send(b, "OnEnable");
				}
				else if (!(live && b.enabled) && b.onEnabled)
				{
					b.onEnabled = false;
					Send(b, "OnDisable");
				}
				if (!live) StopCoroutines(b, null);
			}
		}

		/// <summary>
		/// An IEnumerator Start is called here, but the routine it returns is never stepped,
		/// whereas Unity runs it as a coroutine.
		/// </summary>
		static void Send(MonoBehaviour b, string message)
		{
			var m = FindMethod(b.GetType(), message);
			if (m == null || m.GetParameters().Length != 0) return;
			try { m.Invoke(b, null); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
		}

		internal static MethodInfo FindMethod(System.Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var found)) return found;
			for (var t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name);
			return methods[(type, name)] = found;
		}

		internal static void Catch(Action action)
		{
			try { action(); }
			catch (Exception e) { LogException(e); }
		}

		static void LogException(Exception e)
		{
			var at = (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim();
			Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + at);
		}

		/// <summary>Gives public and [SerializeField] fields what Unity's serializer gives them.</summary>
		internal static void InitSerializedFields(Component c)
		{
			for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsNotSerialized || f.GetValue(c) != null) continue;
					var ft = f.FieldType;
					if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft == typeof(string)) f.SetValue(c, "");
					else if (ft.IsClass && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(System.Type.EmptyTypes) != null)
						f.SetValue(c, Activator.CreateInstance(ft));
				}
			}
		}

		internal static void Destroy(Object o, bool immediate)
		{
			if (!(o is GameObject) && !(o is Component)) { o.destroyed = true; return; }
			if (immediate) DestroyNow(o);
			else
			{
				if (o is Component c) c.pendingDestroy = true;
				toDestroy.Add(o);
			}
		}

		/// <summary>
		/// No OnDestroy message is sent. Destroying here only runs OnDisable through the refresh
		/// and stops coroutines, while Unity also calls OnDestroy on each behaviour that was awake.
		/// </summary>
		static void DestroyNow(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			if (o is GameObject go)
			{
				go.destroyed = true;
				Refresh(go);
				foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (var c in go.components) c.destroyed = true;
				go.transform.parent?.children.Remove(go.transform);
				Objects.Remove(go);
			}
			else if (o is Component c)
			{
				c.pendingDestroy = true;
				RefreshOne(c.gameObject);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		/// <summary>
		/// This walks up to the root and marks it kept, so passing a child keeps its whole tree.
		/// Unity's DontDestroyOnLoad acts only on root objects and only warns for others.
		/// </summary>
		internal static void Keep(Object o)
		{
			var t = (o as GameObject)?.transform ?? (o as Component)?.transform;
			while (t.parent != null) t = t.parent;
			t.gameObject.kept = true;
		}

		static bool Alive(MonoBehaviour b) { return b && !b.pendingDestroy && b.gameObject.activeInHierarchy; }

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!Alive(owner))
			{
				Debug.LogWarning("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, methodName = name };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (var co in coroutines)
				if (co.owner == (object)owner && (name == null || co.methodName == name)) co.done = true;
		}

		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				if (!Alive(co.owner)) { co.done = true; return; }
				var top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { LogException(e); co.done = true; return; }
				if (co.done) return;
				if (!moved)
				{
					co.stack.Pop();
					co.done = co.stack.Count == 0;
					continue;
				}
				int f = frame;
				switch (top.Current)
				{
					case IEnumerator nested: co.stack.Push(nested); continue;
					case WaitForSeconds w: float until = Time.time + w.seconds; co.ready = () => Time.time >= until; break;
					case WaitForEndOfFrame _: co.endOfFrame = inEndOfFrame ? frame + 1 : frame; break;
					case CustomYieldInstruction y: co.ready = () => !y.keepWaiting; break;
					case Coroutine other: co.ready = () => other.done; break;
					default: co.ready = () => frame > f; break;
				}
				return;
			}
		}
	}
}
