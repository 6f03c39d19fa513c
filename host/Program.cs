using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: loads the splash and the game scene, then runs frames and turns typed commands into
/// what a tap, a drag, a button or the device would do, and prints the screen after each one.
/// </summary>
public static class Host
{
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
	static int s_deviceMark, s_logMark;
	static Touch[] s_held = new Touch[0];   // fingers kept down ("hold x y") under the next taps

	public static int Main(string[] args)
	{
		int[] ids = null;
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--stages") ids = args[i + 1].Split(',').Select(s => int.Parse(s.Trim())).ToArray();
		Start(ids);
		CUDLR.Server.Start();
		Console.Write(Screen());
		// Lines are read on their own thread. Frames keep running at about real time while no line
		// has come for 0.1 s, as on a device (the console server answers on a frame); piped input
		// never waits that long, so a file of commands plays the same each time.
		var lines = new BlockingCollection<string>();
		new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
		for (int idle = 100; ;) {
			if (!lines.TryTake(out var line, idle)) {
				if (lines.IsCompleted) break;
				StandIn.Frame();
				idle = 16;
				continue;
			}
			idle = 100;
			if (line.Trim() == "") continue;
			Console.WriteLine("> " + line.Trim());
			var output = Command(line);
			if (output == null) break;
			Console.Write(output);
		}
		CUDLR.Server.Stop();
		return 0;
	}

	/// <summary>
	/// Registers the scenes, loads the splash, plays its events and runs frames until the game
	/// scene shows Home (at most 20 s of game time).
	/// </summary>
	public static void Start(int[] stageIds = null)
	{
		SceneBuilder.Register(stageIds);
		SceneManager.LoadScene(0);
		StandIn.Frame();
		SceneBuilder.PlaySplash();
		for (int i = 0; i < 1200 && !(og.GameMgr != null && Showing(og.GameMgr.Scenes.Home)); i++) StandIn.Frame();
		StandIn.Advance(1f);
	}

	/// <summary>
	/// Runs one command line and returns the screen printed after it, or null for quit.
	/// </summary>
	public static string Command(string line)
	{
		var words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		string err = null;
		float wait = 3f;
		try {
			switch (words[0]) {
			case "quit": return null;
			case "look": wait = 0; break;
			case "wait": wait = float.Parse(words[1], Inv); break;
			case "alert": AndroidBridge.AnswerAlert(int.Parse(words[1])); break;
			case "background": StandIn.SendApplicationPause(true); break;
			case "foreground": StandIn.SendApplicationPause(false); break;
			// tilt x y z: the device's acceleration (face up is 0 0 -1, face down 0 0 1, a shake > 2.5).
			case "tilt": Input.SetAcceleration(new Vector3(float.Parse(words[1], Inv), float.Parse(words[2], Inv), float.Parse(words[3], Inv))); break;
			// hold x y: a finger kept down there while the next commands tap and drag; "hold" lifts it.
			case "hold":
				var at = words.Length > 2 ? new Vector2(float.Parse(words[1], Inv), float.Parse(words[2], Inv)) : Vector2.zero;
				s_held = words.Length > 2 ? new[] { new Touch { fingerId = 1, position = at, rawPosition = at, phase = TouchPhase.Stationary } } : new Touch[0];
				Input.SetTouches(s_held);
				break;
			case "press": err = Press(string.Join(" ", words.Skip(1))); break;
			// type <text>: types into the open on-screen keyboard and presses Done.
			case "type":
				var keyboard = TouchScreenKeyboard.Current;
				if (keyboard == null || keyboard.done) err = "no keyboard is open";
				else keyboard.Submit(string.Join(" ", words.Skip(1)));
				break;
			default:
				// A trailing *N sends the event N times, one a frame (a drag is a stream of events).
				var args = words.Skip(1).ToList();
				int times = 1;
				if (args.Count > 0 && args[args.Count - 1].StartsWith("*")) { times = int.Parse(args[args.Count - 1].Substring(1)); args.RemoveAt(args.Count - 1); }
				for (int i = 0; i < times && err == null; i++) err = Call(words[0], args);
				break;
			}
		} catch (Exception e) {
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			err = e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim();
		}
		if (wait > 0) StandIn.Advance(wait);
		return (err != null ? "! " + err + "\n" : "") + Screen();
	}

	// press <label>: the active Button whose child Text reads label; a backdoor title (a Text
	// whose own script toggles its group on click) reads its label itself.
	static string Press(string label)
	{
		Func<Text, bool> reads = t => t != null && string.Equals(t.text.Trim(), label, StringComparison.OrdinalIgnoreCase);
		var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => reads(b.GetComponentInChildren<Text>()));
		if (button != null) { button.onClick.Invoke(); return null; }
		var title = UnityEngine.Object.FindObjectsOfType<OGBackdoorTitleScript>().FirstOrDefault(t => reads(t.GetComponent<Text>()));
		if (title != null) { title.OnTitleClick(); return null; }
		return "no active button reads \"" + label + "\"";
	}

	// The objects a method command can reach, in the order they are asked.
	static IEnumerable<MonoBehaviour> Targets()
	{
		foreach (var s in Scenes().Where(Showing)) yield return s;
		var stage = CurrentStage();
		if (stage != null) yield return stage;
		if (og.GameMgr != null) yield return og.GameMgr;
		var panel = UnityEngine.Object.FindObjectOfType<OGBackdoorPanelScript>();
		if (panel != null && panel.view != null && panel.view.activeInHierarchy) yield return panel;
		var knob = UnityEngine.Object.FindObjectOfType<OGBackdoorKnobScript>();
		if (knob != null && knob.viewPanel != null && knob.viewPanel.activeInHierarchy) yield return knob;
	}

	// <Method> [x y [dx dy]] [name]: calls the first public method of that name that the words fit.
	// The numbers are where the finger is and how far it moved in the last frame; a BaseEventData
	// parameter gets them as a PointerEventData whose pressed/dragged object is the named one (else
	// the object the method is on); int, float, Vector2, string, GameObject and component
	// parameters take the numbers or the name.
	static string Call(string method, List<string> args)
	{
		var nums = new List<float>();
		// At most four numbers (x y dx dy): what follows is the name, which may start with a number.
		while (nums.Count < 4 && nums.Count < args.Count && float.TryParse(args[nums.Count], NumberStyles.Float, Inv, out var f)) nums.Add(f);
		string name = string.Join(" ", args.Skip(nums.Count));
		var pos = new Vector2(nums.ElementAtOrDefault(0), nums.ElementAtOrDefault(1));
		var delta = new Vector2(nums.ElementAtOrDefault(2), nums.ElementAtOrDefault(3));
		foreach (var target in Targets()) {
			var methods = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
				.Where(m => m.Name == method && !m.IsSpecialName && m.DeclaringType.Assembly == typeof(BaseStage).Assembly)
				.OrderBy(m => nums.Count > 0 || name != "" ? (m.GetParameters().Any(q => typeof(BaseEventData).IsAssignableFrom(q.ParameterType)) ? 0 : 1) : m.GetParameters().Length);
			foreach (var m in methods) {
				var values = Bind(m, target, nums, name, pos, delta);
				if (values == null) continue;
				// The finger is down while the event is delivered and for one frame.
				Input.SetMouse(true, pos);
				if (nums.Count > 0) Input.SetTouches(s_held.Append(new Touch { position = pos, rawPosition = pos - delta, deltaPosition = delta, phase = delta == Vector2.zero ? TouchPhase.Began : TouchPhase.Moved, tapCount = 1 }).ToArray());
				var ret = m.Invoke(target, values);
				StandIn.Frame();
				Input.SetMouse(false, pos);
				Input.SetTouches(s_held);
				return ret == null ? null : "returned " + ret;
			}
			if (methods.Any()) return "arguments do not fit " + target.GetType().Name + "." + method;
		}
		return "no " + method + " on " + string.Join(", ", Targets().Select(t => t.GetType().Name));
	}

	// The arguments for m, or null when the words do not fit.
	static object[] Bind(MethodInfo m, MonoBehaviour target, List<float> nums, string name, Vector2 pos, Vector2 delta)
	{
		var ps = m.GetParameters();
		var values = new object[ps.Length];
		int n = 0;
		bool nameUsed = false, pointer = false;
		for (int i = 0; i < ps.Length; i++) {
			var t = ps[i].ParameterType;
			if (typeof(BaseEventData).IsAssignableFrom(t)) {
				GameObject obj = name != "" ? FindObject(name) : target.gameObject;
				if (obj == null) return null;
				values[i] = Pointer(pos, delta, obj);
				nameUsed = pointer = true;
			} else if ((t == typeof(int) || t == typeof(float)) && n < nums.Count) {
				values[i] = t == typeof(int) ? (object)(int)nums[n++] : nums[n++];
			} else if ((t == typeof(Vector2) || t == typeof(Vector3)) && n + 1 < nums.Count) {
				var v = new Vector3(nums[n++], nums[n++], 0);
				values[i] = t == typeof(Vector2) ? (object)(Vector2)v : v;
			} else if (t == typeof(string) && name != "" && !nameUsed) {
				values[i] = name; nameUsed = true;
			} else if ((t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) && name != "" && !nameUsed) {
				var go = FindObject(name);
				if (go == null) return null;
				values[i] = t == typeof(GameObject) ? (object)go : go.GetComponent(t);
				nameUsed = true;
			} else return null;
		}
		// Numbers no parameter took only say where the finger is.
		bool fingerOnly = n == 0 && nums.Count <= 4;
		return (pointer || fingerOnly || n == nums.Count) && (nameUsed || name == "") ? values : null;
	}

	/// <summary>
	/// A pointer event at position with delta; the press started at position - delta, and obj is
	/// what was pressed, dragged and entered.
	/// </summary>
	public static PointerEventData Pointer(Vector2 position, Vector2 delta, GameObject obj)
	{
		var e = new PointerEventData(EventSystem.current);
		e.position = position;
		e.delta = delta;
		e.pressPosition = position - delta;
		e.pointerPress = obj; e.pointerDrag = obj; e.pointerEnter = obj;
		return e;
	}

	// An active object of that name: in the current stage's view, the showing scenes, then anywhere.
	static GameObject FindObject(string name)
	{
		var stage = CurrentStage();
		var roots = new List<Transform>();
		if (stage != null) roots.Add(stage.m_view.transform);
		roots.AddRange(Scenes().Where(Showing).Select(s => s.transform));
		foreach (var r in roots) {
			var found = Find(r, name);
			if (found != null) return found.gameObject;
		}
		return GameObject.Find(name);
	}

	static Transform Find(Transform t, string name)
	{
		if (!t.gameObject.activeInHierarchy) return null;
		if (t.name == name) return t;
		for (int i = 0; i < t.childCount; i++) {
			var f = Find(t.GetChild(i), name);
			if (f != null) return f;
		}
		return null;
	}

	/// <summary>The five scenes, topmost first.</summary>
	public static List<OGBaseScene> Scenes()
	{
		var order = new[] { typeof(SolutionScene), typeof(PauseScene), typeof(FailScene), typeof(HomeScene), typeof(GameScene) };
		return UnityEngine.Object.FindObjectsOfType<OGBaseScene>().OrderBy(s => Array.IndexOf(order, s.GetType())).ToList();
	}

	/// <summary>A scene shows while its canvas is on (Home also while its tutorial canvas is on).</summary>
	public static bool Showing(OGBaseScene s) =>
		s != null && (s.m_canvas != null && s.m_canvas.activeInHierarchy
		|| s is HomeScene h && h.m_DialogCanvas != null && h.m_DialogCanvas.activeInHierarchy);

	/// <summary>The stage at Stages.StageNum, or null before the game scene is up.</summary>
	public static BaseStage CurrentStage()
	{
		if (og.GameMgr == null) return null;
		var st = og.GameMgr.Stages;
		var pack = st.GamePanel.GetChild(0);
		return st.StageNum >= 1 && st.StageNum <= pack.childCount ? st.CurrStage : null;
	}

	/// <summary>
	/// The screen: the scenes showing, stage position and identity, question, lives and IQ (the
	/// saved values and what the labels and hearts show), the alert and its buttons, the device and
	/// error lines since the last print, and the active texts of each showing scene.
	/// </summary>
	public static string Screen()
	{
		var sb = new StringBuilder();
		var showing = Scenes().Where(Showing).ToList();
		sb.Append("--- t=" + Time.time.ToString("0.0", Inv) + "s | showing: " + string.Join(" over ", showing.Select(s => s.GetType().Name.Replace("Scene", ""))));
		var db = OG.Datastore.GameDb;
		var stage = CurrentStage();
		if (og.GameMgr != null && db != null) {
			var game = og.GameMgr.Scenes.Game;
			int hearts = 0;
			for (int i = 0; i < game.m_LifeGroup.transform.childCount; i++) {
				var slot = game.m_LifeGroup.transform.GetChild(i);
				if (slot.childCount > 0 && slot.GetChild(0).gameObject.activeSelf) hearts++;
			}
			sb.Append(" | position " + db.CurStageNum + "/" + og.GameMgr.QList.Length + " | stage " + og.GameMgr.Stages.StageNum + (stage != null ? " #" + stage.name : ""));
			sb.Append(" | lives " + db.life + " (hearts " + hearts + ") | IQ " + db.IQ + " (label \"" + game.IQ.text + "\")\n");
			var q = stage != null ? Child(Child(stage.m_view.transform, "Question Text"), "Question") : null;
			if (q != null && q.GetComponent<Text>() != null) sb.Append("question: " + q.GetComponent<Text>().text + (stage.m_view.activeInHierarchy ? "" : " (view hidden)") + "\n");
		} else sb.Append("\n");
		var alert = AndroidBridge.CurrentAlert;
		if (alert != null)
			sb.Append("alert: " + alert.title + " / " + alert.message + " " + string.Join(" ", alert.buttons.Select((b, i) => "[" + i + "] " + b)) + "\n");
		var device = StandIn.DeviceLog;
		if (s_deviceMark > device.Count) s_deviceMark = 0;   // the log was cleared (a new game in the tests)
		for (; s_deviceMark < device.Count; s_deviceMark++) sb.Append("device: " + device[s_deviceMark] + "\n");
		var logs = StandIn.Logs;
		for (; s_logMark < logs.Count; s_logMark++)
			if (logs[s_logMark].StartsWith("Error")) sb.Append("log: " + string.Join(" ", logs[s_logMark].Split('\n').Take(2).Select(l => l.Trim())) + "\n");
		foreach (var s in showing) Texts(sb, s.GetType().Name.Replace("Scene", ""), s.gameObject);
		var panel = UnityEngine.Object.FindObjectOfType<OGBackdoorPanelScript>();
		if (panel != null && panel.view != null && panel.view.activeInHierarchy) Texts(sb, "Backdoor", panel.view);
		return sb.ToString();
	}

	static void Texts(StringBuilder sb, string label, GameObject go)
	{
		var texts = go.GetComponentsInChildren<Text>().Select(t => t.text.Replace("\n", " ").Trim()).Where(t => t != "").ToList();
		if (texts.Count > 0) sb.Append(label + ": " + string.Join(" | ", texts) + "\n");
	}

	// A child by name, without asking a placeholder to make one up.
	static Transform Child(Transform t, string name)
	{
		if (t == null) return null;
		for (int i = 0; i < t.childCount; i++) if (t.GetChild(i).name == name) return t.GetChild(i);
		return null;
	}
}
