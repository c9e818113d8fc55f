// Stand-in for the Unity player loop: the object registry, Find, Instantiate's cloning, Destroy,
// the frame order (Start, FixedUpdate, Update, coroutines, OnGUI, destroys, scene loads), mouse
// input, and the registered scene builders. Engine.Step runs one frame; the player and the tests
// call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	/// <summary>
	/// Keeps every GameObject in one list and calls scripts' message methods by name through
	/// reflection, caching each lookup per type. Each Step turns the pointer into mouse flags and
	/// handles UI presses. It then sends Start, FixedUpdate, Update, the coroutines, LateUpdate and
	/// OnGUI to the scripts that were live at its start. Last, it runs the destroys that are due
	/// and any requested scene load. Clone copies a hierarchy and then its serialized fields,
	/// pointing references inside the hierarchy at the copies.
	/// </summary>
	public static class Engine
	{
		public const float FixedStep = 0.02f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messageCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static float fixedAccumulator;
		static string pendingScene;
		static bool building;
		static Thread mainThread;

		internal static string activeScene = "";
		internal static bool mouseHeld;
		internal static bool mouseDown;
		internal static bool mouseUp;
		internal static Vector3 mousePosition;
		static bool pointerPressed;
		static Vector3 pointerPosition;
		static Object uiPressed;

		/// <summary>The IMGUI field or UI input field that has the keyboard, and text typed since the last frame.</summary>
		internal static int focusedGuiField = -1;
		internal static string focusedGuiText;
		internal static string pendingTyped;
		internal static Component focusedUi;
		internal static int guiFieldCounter;

		/// <summary>Every message that reached Debug.Log, Debug.LogError or an exception, in order (the tests read it).</summary>
		public static readonly List<string> Log = new List<string>();

		public static void RegisterScene(string name, Action builder) { sceneBuilders[name] = builder; }

		/// <summary>Builds a scene at once (the player's start); in a frame, SceneManager.LoadScene waits for its end.</summary>
		public static void LoadScene(string name)
		{
			mainThread = Thread.CurrentThread;
			foreach (GameObject g in objects.ToList()) {
				if (!g.keptOnLoad && g.transform.parent == null && !IsPrefab(g)) {
					DestroyNow(g);
				}
			}
			activeScene = name;
			Action builder;
			if (!sceneBuilders.TryGetValue(name, out builder)) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			building = true;
			int before = objects.Count;
			try {
				builder();
			}
			finally {
				building = false;
			}
			foreach (GameObject g in objects.Skip(before).ToList()) {
				if (!IsPrefab(g)) {
					AwakeHierarchy(g);
				}
			}
		}

		/// <summary>Makes a built object an asset: never found, updated or destroyed by a load; Instantiate copies it.</summary>
		public static T Prefab<T>(T go) where T : Object
		{
			prefabs.Add(GameObjectOf(go));
			return go;
		}
		static readonly HashSet<GameObject> prefabs = new HashSet<GameObject>();
		internal static bool IsPrefab(GameObject g) { return prefabs.Contains(g.transform.root.gameObject); }

		/// <summary>Forgets every object, coroutine and scene load (a test's fresh start); PlayerPrefs are reloaded.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) {
				g.destroyed = true;
			}
			objects.Clear();
			prefabs.Clear();
			coroutines.Clear();
			pendingDestroys.Clear();
			pendingScene = null;
			fixedAccumulator = 0;
			Time.time = 0;
			pointerPressed = mouseHeld = mouseDown = mouseUp = false;
			uiPressed = null;
			focusedGuiField = -1;
			focusedGuiText = pendingTyped = null;
			focusedUi = null;
			lock (Log) {
				Log.Clear();
			}
			PlayerPrefs.Load();
		}

		// ---- input, fed by the player ----

		/// <summary>Sets the pointer (pixels, origin bottom left) and whether it is pressed, for the next frame.</summary>
		public static void SetPointer(Vector3 pixels, bool pressed)
		{
			pointerPosition = pixels;
			pointerPressed = pressed;
		}

		/// <summary>Text typed on the keyboard: goes into the focused field.</summary>
		public static void Type(string text)
		{
			UI.InputField field = focusedUi as UI.InputField;
			if (field != null) {
				field.text = field.text + text;
				field.onValueChanged.Invoke(field.text);
			}
			else {
				pendingTyped = (pendingTyped ?? "") + text;
			}
		}

		/// <summary>The focused dropdown takes option n.</summary>
		public static bool Choose(int n)
		{
			UI.Dropdown dropdown = focusedUi as UI.Dropdown;
			if (dropdown == null || n < 0 || n >= dropdown.options.Count) {
				return false;
			}
			dropdown.value = n;
			return true;
		}

		/// <summary>The focused field, as "name: text", or null.</summary>
		public static string FocusedField
		{
			get {
				if (focusedUi != null) {
					UI.InputField f = focusedUi as UI.InputField;
					return focusedUi.name + ": " + (f != null ? f.text : ((UI.Dropdown)focusedUi).captionText.text);
				}
				return focusedGuiField >= 0 ? "text field " + focusedGuiField + ": " + focusedGuiText : null;
			}
		}

		// ---- the frame ----

		/// <summary>Runs one frame of deltaTime seconds.</summary>
		public static void Step(float deltaTime)
		{
			mainThread = Thread.CurrentThread;
			Time.time += deltaTime;
			mouseDown = pointerPressed && !mouseHeld;
			mouseUp = !pointerPressed && mouseHeld;
			mouseHeld = pointerPressed;
			mousePosition = pointerPosition;

			HandleUI();

			List<MonoBehaviour> live = Behaviours().ToList();
			foreach (MonoBehaviour b in live) {
				if (!b.started && Alive(b)) {
					b.started = true;
					Send(b, "Start");
				}
			}

			fixedAccumulator += deltaTime;
			// Unity caps the time a frame may add with its maximum delta time, but this loop runs
			// every whole 0.02 s step that has built up, so one long Step runs many FixedUpdates
			// in a row.
			while (fixedAccumulator >= FixedStep) {
				fixedAccumulator -= FixedStep;
				Time.deltaTime = FixedStep;
				foreach (MonoBehaviour b in live) {
					if (b.started && Alive(b)) {
						Send(b, "FixedUpdate");
					}
				}
			}

			Time.deltaTime = deltaTime;
			foreach (MonoBehaviour b in live) {
				if (b.started && Alive(b)) {
					Send(b, "Update");
				}
			}
			RunCoroutines();
			foreach (MonoBehaviour b in live) {
				if (b.started && Alive(b)) {
					Send(b, "LateUpdate");
				}
			}

			guiFieldCounter = 0;
			bool guiPress = mouseDown;
			int focusBefore = focusedGuiField;
			GUI.pressClaimed = false;
			// Unity may call OnGUI several times a frame, once for each GUI event. Here each live
			// script gets one call per Step, which reads this frame's press and typed text.
			foreach (MonoBehaviour b in live) {
				if (b.started && Alive(b)) {
					Send(b, "OnGUI");
				}
			}
			if (guiPress && !GUI.pressClaimed && focusBefore == focusedGuiField) {
				focusedGuiField = -1;
			}
			pendingTyped = null;

			for (int i = 0; i < pendingDestroys.Count; i++) {
				if (pendingDestroys[i].Value <= Time.time) {
					Object o = pendingDestroys[i].Key;
					pendingDestroys.RemoveAt(i--);
					DestroyNow(o);
				}
			}

			if (pendingScene != null) {
				string scene = pendingScene;
				pendingScene = null;
				LoadScene(scene);
			}
		}

		/// <summary>Ends the app as a phone would: OnApplicationQuit, then the prefs are saved.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour b in Behaviours().ToList()) {
				Send(b, "OnApplicationQuit");
			}
			PlayerPrefs.Save();
		}

		/// <summary>Tells every live script that the app has (or lost) the focus.</summary>
		public static void Focus(bool focused)
		{
			foreach (MonoBehaviour b in Behaviours().ToList()) {
				Send(b, "OnApplicationFocus", focused);
			}
		}

		internal static void RequestScene(string name) { pendingScene = name; }

		static bool Alive(MonoBehaviour b) { return !b.IsFakeNull() && b.enabled && b.gameObject.activeInHierarchy; }

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed);
		}

		// ---- UI buttons, input fields and dropdowns ----

		static void HandleUI()
		{
			if (!mouseDown && !mouseUp) {
				return;
			}
			// Unity's event system raycasts the UI to choose a target. Here the pick is the
			// enabled Selectable on an active object with the smallest z whose Collider2D, or else
			// RectTransform, holds the point.
			Vector2 world = Camera.main != null ? (Vector2)Camera.main.ScreenToWorldPoint(mousePosition) : new Vector2(0, 0);
			Component hit = null;
			float bestZ = float.MaxValue;
			foreach (GameObject g in Objects().Where(g => g.activeInHierarchy)) {
				foreach (Component c in g.components) {
					if (!(c is UI.Selectable) || !((Behaviour)c).enabled) {
						continue;
					}
					Collider2D col = g.GetComponent<Collider2D>();
					bool inside = col != null ? col.OverlapPoint(world) : (g.transform is RectTransform && ((RectTransform)g.transform).WorldContains(world));
					if (inside && g.transform.position.z < bestZ) {
						bestZ = g.transform.position.z;
						hit = c;
					}
				}
			}
			if (mouseDown) {
				uiPressed = hit;
				if (hit is UI.InputField || hit is UI.Dropdown) {
					focusedUi = hit;
				}
				else {
					focusedUi = null;
				}
			}
			else {
				if (hit != null && hit == uiPressed && hit is UI.Button) {
					((UI.Button)hit).onClick.Invoke();
				}
				uiPressed = null;
			}
		}

		// ---- messages ----

		internal static void Send(Object target, string message, params object[] args)
		{
			MethodInfo m = Message(target.GetType(), message);
			if (m == null || m.GetParameters().Length != args.Length) {
				return;
			}
			try {
				object result = m.Invoke(target, args);
				if (result is IEnumerator && target is MonoBehaviour) {
					StartCoroutine((MonoBehaviour)target, (IEnumerator)result, message);
				}
			}
			catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
		}

		static MethodInfo Message(Type type, string name)
		{
			lock (messageCache) {
				Dictionary<string, MethodInfo> byName;
				if (!messageCache.TryGetValue(type, out byName)) {
					messageCache[type] = byName = new Dictionary<string, MethodInfo>();
				}
				MethodInfo m;
				if (!byName.TryGetValue(name, out m)) {
					for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
						m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
					}
					byName[name] = m;
				}
				return m;
			}
		}

		internal static void Awake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && !b.awoken) {
				b.awoken = true;
				Send(b, "Awake");
			}
		}

		internal static void AwakeHierarchy(GameObject root)
		{
			if (building || IsPrefab(root) || !root.activeInHierarchy) {
				return;
			}
			foreach (GameObject g in Hierarchy(root).Where(x => x.activeInHierarchy).ToList()) {
				foreach (Component c in g.components.ToList()) {
					Awake(c);
				}
			}
		}

		internal static bool CanAwake(GameObject g) { return !building && !IsPrefab(g) && g.activeInHierarchy; }

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { routine = routine, owner = owner, methodName = methodName };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && (methodName == null || c.methodName == methodName))) {
				c.done = true;
			}
		}

		static void Advance(Coroutine c)
		{
			try {
				if (c.routine.MoveNext()) {
					object y = c.routine.Current;
					if (y is WaitForSeconds) {
						c.waiting = Time.time + ((WaitForSeconds)y).seconds;
					}
					else if (y is IEnumerator) {
						c.waiting = StartCoroutine(c.owner, (IEnumerator)y, null);
					}
					else {
						c.waiting = y;
					}
				}
				else {
					c.done = true;
				}
			}
			catch (Exception e) {
				c.done = true;
				Debug.LogException(e);
			}
		}

		static void RunCoroutines()
		{
			// A coroutine started during this frame's Update is in this list too, since
			// StartCoroutine has already run it to its first yield. So after a yield of null it
			// goes on in the same frame, where Unity would wait for the next one.
			foreach (Coroutine c in coroutines.ToList()) {
				if (c.done) {
					continue;
				}
				if (c.owner.IsFakeNull() || !c.owner.gameObject.activeInHierarchy) {
					c.done = true;
					continue;
				}
				if (c.waiting is float && (float)c.waiting > Time.time + 1e-4f) {
					continue;
				}
				if (c.waiting is Coroutine && !((Coroutine)c.waiting).done) {
					continue;
				}
				Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- objects ----

		internal static void Register(GameObject g) { objects.Add(g); }

		/// <summary>Every object in the scene (not prefabs, not destroyed), in creation order.</summary>
		public static IEnumerable<GameObject> Objects() { return objects.Where(g => !g.destroyed && !IsPrefab(g)); }

		internal static IEnumerable<Component> AllComponents() { return Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components); }

		/// <summary>The object and all below it, depth first.</summary>
		public static IEnumerable<GameObject> Hierarchy(GameObject root)
		{
			yield return root;
			foreach (Transform child in root.transform.children.ToList()) {
				foreach (GameObject g in Hierarchy(child.gameObject)) {
					yield return g;
				}
			}
		}

		internal static GameObject Find(string name)
		{
			if (mainThread != null && Thread.CurrentThread != mainThread) {
				throw new UnityException("Find can only be called from the main thread.");
			}
			foreach (GameObject g in objects) {
				if (g.name == name && g.activeInHierarchy && !IsPrefab(g)) {
					return g;
				}
			}
			return null;
		}

		internal static GameObject GameObjectOf(Object o)
		{
			return o is GameObject ? (GameObject)o : ((Component)o).gameObject;
		}

		internal static void Destroy(Object o, float delay)
		{
			if (ReferenceEquals(o, null) || o.destroyed) {
				return;
			}
			pendingDestroys.Add(new KeyValuePair<Object, float>(o, Time.time + delay));
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) {
				return;
			}
			Component component = o as Component;
			if (component != null) {
				component.destroyed = true;
				if (component is MonoBehaviour && ((MonoBehaviour)component).awoken) {
					Send(component, "OnDestroy");
				}
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject root = (GameObject)o;
			List<GameObject> all = Hierarchy(root).ToList();
			foreach (GameObject g in all) {
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) {
					if (b.awoken) {
						Send(b, "OnDestroy");
					}
				}
			}
			foreach (GameObject g in all) {
				g.destroyed = true;
				foreach (Component c in g.components) {
					c.destroyed = true;
				}
				objects.Remove(g);
			}
			if (root.transform.parent_ != null) {
				root.transform.parent_.children.Remove(root.transform);
			}
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = GameObjectOf(original);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneObject(source, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToList()) {
				if (pair.Key is Component) {
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
				}
			}
			if (position.HasValue) {
				copy.transform.localPosition = position.Value;
				copy.transform.localRotation = rotation.Value;
			}
			AwakeHierarchy(copy);
			return map[original];
		}

		static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			map[source] = copy;
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.activeSelf_ = source.activeSelf_;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed)) {
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject_ = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children) {
				GameObject childCopy = CloneObject(child.gameObject, map);
				childCopy.transform.parent_ = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		static readonly Assembly engineAssembly = typeof(Engine).Assembly;

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Object); t = t.BaseType) {
				bool engineType = t.Assembly == engineAssembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (t == typeof(MonoBehaviour) || (t == typeof(Transform) && f.Name == "children") || f.Name == "parent_") {
						continue;
					}
					bool serialized = engineType || (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute))) || f.IsDefined(typeof(SerializeField));
					// Unlike Unity, an app field whose type is its own [Serializable] class or
					// struct keeps its default in the copy. Here only primitives, enums, strings,
					// Objects, engine structs, and arrays or Lists of them count as serializable.
					if (!serialized || (!engineType && !Serializable(f.FieldType))) {
						continue;
					}
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) {
				return Serializable(t.GetElementType());
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				return Serializable(t.GetGenericArguments()[0]);
			}
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsValueType && t.Assembly == engineAssembly);
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) {
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array array = value as Array;
			if (array != null) {
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) {
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				}
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) {
					copy.Add(Remap(item, map));
				}
				return copy;
			}
			Events.UnityEventBase unityEvent = value as Events.UnityEventBase;
			if (unityEvent != null) {
				return unityEvent.CloneWith(x => (Object)Remap(x, map));
			}
			return value;
		}
	}
}
