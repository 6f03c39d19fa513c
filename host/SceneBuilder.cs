using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds what the missing scene files held: scene 0 (the splash) and scene 1 (the game scene) with
/// its objects and the links between them. Every other field a script expects from the editor gets a
/// blank placeholder named after the field. Nothing here decides a game result.
/// </summary>
public static class SceneBuilder
{
	/// <summary>The stages that have a solution panel, in play order (position 1 first).</summary>
	public static readonly int[] DefaultStages = { 9, 17, 19, 21, 24, 31, 32, 37, 56, 80, 81 };

	/// <summary>The identities scene 1 is built with, in play order.</summary>
	public static int[] StageIds = DefaultStages;

	static readonly Assembly GameAsm = typeof(BaseStage).Assembly;

	// Stages whose question is part of their view (their ResetStage sets IsQuestionExist=false).
	static readonly int[] NoQuestionText = { 17, 35, 37 };

	// An on-screen keyboard: "Button X" keys whose child 0 reads X, plus Enter and Back.
	static readonly string[] Keys = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ".Select(c => "m_view/Button " + c + "/Text=" + c)
		.Concat(new[] { "m_view/Button Enter/Text=Enter", "m_view/Button Back/Text=Back" }).ToArray();

	// Scene content the stage scripts walk by name or child order, which a placeholder cannot make
	// up on demand: "field/child[/child...][=text]", "field/#N" for N blank children, "...@x,y" placed
	// at anchoredPosition (x, y). "m_view" entries are made before the stage's own fields, so they
	// come first among the view's children. Number labels are named "Num N", not "N": a command's
	// numbers are the finger's position, so an object named by a number could not be named in one.
	static readonly Dictionary<int, string[]> StageContent = new Dictionary<int, string[]> {
		{ 5, new[] { "m_view/Num 20=20", "m_view/Num 14=14", "m_view/Num 9=9", "m_view/Num 43=43", "m_view/Num 45=45", "m_view/Num 10=10" } },
		{ 17, new[] { "m_view/Stage Text=Put everything into the box.", "m_view/Object 1", "m_view/Object 2", "m_view/Object 3", "m_view/Object 4" } },
		{ 19, new[] { "m_countTextGroup/#7", "m_SolutionGroup/#7" } },
		{ 24, new[] { "SolutionNumberGroup/#6" } },
		{ 25, new[] { "m_view/Num 0=0", "m_view/Num 1=1" } },
		{ 28, new[] { "m_view/Num 5 Text=5", "m_view/Num 3 Text=3", "m_view/Num 4 Text=4" } },
		{ 29, new[] { "m_view/Cake Image", "m_view/Candle 1/Fire", "m_view/Candle 2/Fire" } },
		{ 31, new[] { "m_view/Num 3/Text=3", "m_view/Num 4/Text=4", "m_view/Num 5/Text=5", "m_hideAppleImageGroup/#2", "m_AppleTreeImageGroup/#2" } },
		{ 32, new[] { "m_view/Green Button", "m_view/Yellow Button" } },
		{ 39, Keys }, { 46, Keys }, { 48, Keys }, { 50, Keys }, { 52, Keys }, { 54, Keys },
		{ 41, new[] { "m_view/#5" } },
		{ 55, new[] { "m_WordGroup/1 Tile", "m_WordGroup/3 Tile", "m_WordGroup/A Tile", "m_WordGroup/V Tile", "m_FrameGroup/#6" } },
		{ 56, new[] { "m_KiwiGroup/A Kiwi 1", "m_KiwiGroup/A Kiwi 2", "m_KiwiGroup/Kiwi 3", "m_DotGroup/#3", "m_AnsPanelRight@400,0" } },
		{ 71, "123456789".Select(c => "NumberGroup/Num " + c + "=" + c).ToArray() },
		{ 73, new[] { "m_view/B=B", "m_view/C=C", "m_view/D=D" } },
		{ 81, new[] { "SolutionGroup/#3" } },
	};

	/// <summary>Registers scene 0 (splash) and scene 1 (game) with the engine stand-in.</summary>
	public static void Register(int[] stageIds = null)
	{
		StageIds = stageIds ?? DefaultStages;
		StandIn.RegisterScene(0, "Splash", BuildSplash);
		StandIn.RegisterScene(1, "Game", () => BuildGame(StageIds));
	}

	/// <summary>Scene 0: the splash object with its animation-event script and its animator.</summary>
	public static void BuildSplash()
	{
		var splash = new GameObject("OGSplash");
		splash.AddComponent<Animator>();
		var events = splash.AddComponent<OGSplashAnimationEvents>();
		events.OGSplash = splash;
		var tween = splash.AddComponent<OGSplashLeanTweenEvents>();
		tween.enabled = false;
		StandIn.Fill(events, splash.transform);
		StandIn.Fill(tween, splash.transform);
	}

	/// <summary>
	/// Plays the splash clip's events in place of the animator: the click and explosion sounds,
	/// then LoadScene(1), ActivateScene (which holds the animator at speed 0 until the game scene is
	/// up) and SetDisable. Returns when the splash has gone.
	/// </summary>
	public static void PlaySplash()
	{
		var ev = UnityEngine.Object.FindObjectOfType<OGSplashAnimationEvents>();
		if (ev == null) return;
		StandIn.Advance(1.1f);                 // WaitSeconds(1) sets "animation" to 1: the clip starts
		ev.PlayClickSFX(); StandIn.Advance(0.3f);
		ev.StopClickSFX(); ev.PlayExplosionSFX(); StandIn.Advance(0.5f);
		ev.StopExplosionSFX();
		ev.LoadScene(1); StandIn.Advance(0.5f);
		ev.ActivateScene();
		var animator = ev.GetComponent<Animator>();
		for (int i = 0; i < 600 && animator.speed == 0; i++) StandIn.Frame();
		ev.SetDisable();
		StandIn.Frame();
	}

	/// <summary>Scene 1: cameras, scenes, stages, the game manager and OGRoot, all wired.</summary>
	public static void BuildGame(int[] ids)
	{
		var cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();

		var game = Scene<GameScene>("GameScene");
		var home = Scene<HomeScene>("HomeScene");
		var pause = Scene<PauseScene>("PauseScene");
		var fail = Scene<FailScene>("FailScene");
		var solution = Scene<SolutionScene>("SolutionScene");
		Transform gameCanvas = game.m_canvas.transform;

		// Home's tutorial lives on its second canvas; the rest of Home on m_canvas.
		home.m_DialogCanvas = StandIn.Placeholder("m_DialogCanvas", home.transform);
		foreach (var f in new[] { "Dialog", "m_AnsBtn", "Dot", "SkipBtn", "DisablePanel" })
			StandIn.FillField(home, home.GetType().GetField(f), home.m_DialogCanvas.transform);
		Kids(home.Dialog, "Questions", 11);
		Kids(home.Dialog, "Answers", 5);
		Kids(home.m_AnsBtn, "", 5, "AnsBtn");
		Kids(home.Dot, "", 3, "Dot");
		StandIn.FillField(game, game.GetType().GetField("m_LifeGroup"), gameCanvas);
		for (int i = 0; i < 5; i++) Kids(Kids(game.m_LifeGroup, "", 1, "Life " + (i + 1))[0], "", 1, "Heart");

		var stagesGo = new GameObject("Stages");
		var stages = stagesGo.AddComponent<Stages>();
		var panel = new GameObject("GamePanel");
		panel.transform.SetParent(stagesGo.transform, false);
		stages.GamePanel = panel.transform;
		var pack = new GameObject("Stage");
		pack.transform.SetParent(panel.transform, false);
		var group = StandIn.Placeholder("GameGroup", gameCanvas);
		stages.GameGroup = group.GetComponent<RectTransform>();
		for (int i = ids.Length - 1; i >= 0; i--) BuildStage(ids[i], pack.transform, group.transform);

		var sceneMgr = new GameObject("OGSceneMgr").AddComponent<OGSceneMgr>();
		sceneMgr.Game = game; sceneMgr.Home = home; sceneMgr.Pause = pause; sceneMgr.Fail = fail;

		var audios = new GameObject("Audios").AddComponent<Audios>();
		StandIn.Fill(audios, audios.transform);

		var mgr = new GameObject("GameMgr").AddComponent<GameMgr>();
		mgr.Scenes = sceneMgr; mgr.Audio = audios; mgr.Stages = stages;
		mgr.QList = new GameObject[ids.Length];
		var strip = StandIn.Placeholder("QList", gameCanvas);
		for (int i = 0; i < ids.Length; i++) mgr.QList[i] = Kids(strip, "", 1, "Q" + (i + 1))[0];
		StandIn.Fill(mgr, gameCanvas);

		StandIn.Fill(game, gameCanvas);
		StandIn.Fill(home, home.m_canvas.transform);
		StandIn.FillField(fail, fail.GetType().GetField("SpinChoicesGroup"), fail.m_canvas.transform);
		Kids(fail.SpinChoicesGroup.gameObject, "", 4, "Choice");
		StandIn.FillField(fail, fail.GetType().GetField("m_LineGroup"), fail.m_canvas.transform);
		Kids(fail.m_LineGroup, "", 3, "Line");
		StandIn.Fill(fail, fail.m_canvas.transform);
		StandIn.Fill(pause, pause.m_canvas.transform);
		StandIn.Fill(solution, solution.m_canvas.transform);

		new GameObject("OGRoot").AddComponent<OGRoot>();   // last: its Awake starts the game
	}

	static T Scene<T>(string name) where T : OGBaseScene
	{
		var scene = new GameObject(name).AddComponent<T>();
		scene.m_canvas = StandIn.Placeholder(name.Replace("Scene", "") + " Canvas", scene.transform);
		return scene;
	}

	static void BuildStage(int id, Transform pack, Transform group)
	{
		string name = id.ToString("000");
		var type = GameAsm.GetType("Stage" + name) ?? throw new ArgumentException("no stage class Stage" + name);
		var root = new GameObject(name);
		root.transform.SetParent(pack, false);
		var stage = (BaseStage)root.AddComponent(type);
		var view = StandIn.Placeholder(name + " View", group);
		view.SetActive(false);
		stage.m_view = view;
		StageContent.TryGetValue(id, out var content);
		content = content ?? new string[0];
		foreach (var c in content.Where(c => c.StartsWith("m_view/"))) Content(stage, c);
		if (!NoQuestionText.Contains(id))
			Text(Kids(Kids(view, "Question Text", 0)[0], "Question", 0)[0], Word.Stage_Title[id - 1]);
		StandIn.Fill(stage, view.transform);
		foreach (var c in content.Where(c => !c.StartsWith("m_view/"))) Content(stage, c);
	}

	static void Content(MonoBehaviour mb, string spec)
	{
		var at = spec.Split('@');
		spec = at[0];
		var eq = spec.IndexOf('=');
		var parts = (eq < 0 ? spec : spec.Substring(0, eq)).Split('/');
		var v = mb.GetType().GetField(parts[0]).GetValue(mb);
		var go = v is Component c ? c.gameObject : (GameObject)v;
		if (parts.Length > 1 && parts[1].StartsWith("#")) {
			// Side by side, 120 apart, as a group of images is laid out (not stacked).
			var kids = Kids(go, "", int.Parse(parts[1].Substring(1)), parts[0]);
			for (int i = 0; i < kids.Length; i++) kids[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(120 * i, 0);
			return;
		}
		for (int i = 1; i < parts.Length; i++) go = Kids(go, parts[i], 0)[0];
		if (eq >= 0) Text(go, spec.Substring(eq + 1));
		if (at.Length > 1) go.GetComponent<RectTransform>().anchoredPosition = new Vector2(float.Parse(at[1].Split(',')[0]), float.Parse(at[1].Split(',')[1]));
	}

	static void Text(GameObject go, string text)
	{
		(go.GetComponent<Text>() ?? go.AddComponent<Text>()).text = text;
	}

	/// <summary>
	/// Under parent: with name, the child of that name (made if missing) followed by n blank
	/// children of it; without name, n blank children of parent named prefix+" "+index. Returns
	/// the children made (or the named child when n is 0).
	/// </summary>
	static GameObject[] Kids(GameObject parent, string name, int n, string prefix = "")
	{
		if (name != "") {
			Transform t = null;
			foreach (Transform k in parent.transform) if (k.name == name) t = k;
			var named = t != null ? t.gameObject : StandIn.Placeholder(name, parent.transform);
			if (n == 0) return new[] { named };
			parent = named; prefix = name;
		}
		var made = new GameObject[n];
		for (int i = 0; i < n; i++) made[i] = StandIn.Placeholder(n == 1 && prefix != "" ? prefix : prefix + " " + (i + 1), parent.transform);
		return made;
	}
}
