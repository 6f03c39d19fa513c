/*
 * Integration tests that play the game through text host commands. They check scene objects, the
 * saved model XML, the device log, analytics hits and the backdoor status line. Run sends each
 * command through Do, fails on any screen starting with "!" and returns the last screen.
 * FramesUntil steps frames for work finishing on other threads, and Free picks an unused loopback
 * port. Each test starts from NewGame, and tests that change shared singletons or start servers
 * undo this in finally blocks so later tests are unaffected.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The clue and solution notes, the backdoor, the console server and the services started with the
/// game (issue 9 jobs 6, 7, 13, 15, 16; issues 5 and 6).
/// </summary>
public class ServiceTests : GameTest
{
	// Runs host commands, failing on any command the host could not carry out.
	static string Run(params string[] lines)
	{
		// Starts empty, so a call with no lines returns "" without running anything.
		string screen = "";
		foreach (string line in lines)
		{
			screen = Do(line);
			// The failing command and its screen form the assertion message.
			Assert.False(screen.StartsWith("!"), line + "\n" + screen);
		}
		return screen;
	}

	static SolutionScene Solution => UnityEngine.Object.FindObjectOfType<SolutionScene>();
	static OGBackdoorPanelScript Panel => UnityEngine.Object.FindObjectOfType<OGBackdoorPanelScript>();

	static int Free()
	{
		// Port 0 lets the OS pick a free loopback port, which is then released for the server
		// under test.
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	// Frames run until done (the game answers on a frame), at most 10 s of real time.
	static void FramesUntil(Func<bool> done)
	{
		// Sleeps 2 ms between frames so background tasks such as an HTTP request get time to
		// finish. After 10 s the assertion below reports the timeout.
		for (var end = DateTime.Now.AddSeconds(10); !done() && DateTime.Now < end; Thread.Sleep(2)) StandIn.Frame();
		Assert.True(done());
	}

	// Peels the solution note of the stage in play to the right.
	static string PeelSolution() => Run("SolutionPointerDown 100 100 SolutionNote", "SolutionPointerUp 200 100 100 0 SolutionNote");

	[Fact]
	public void Clue_PeelShowsHint_OkKeepsIt_PauseShowsItAgainAndReportsOnce()
	{
		NewGame();
		string hint = Word.Stage_Hint[8][0];
		Run("PlayButtonClicked", "CluePointerDown 100 100 ClueNote");
		Assert.Contains(hint, Run("CluePointerUp 200 100 100 0 ClueNote"));
		Assert.Equal(hint, og.GameMgr.Scenes.Game.m_ClueText.text);
		Assert.True(og.GameMgr.Scenes.Game.m_ClueText.gameObject.activeInHierarchy);
		Run("OKBtnClicked");
		Assert.True(Db.stageDatas[0].IsGetClue);
		Assert.False(Db.ClueTraining);
		var pause = og.GameMgr.Scenes.Pause;
		Assert.True(Host.Showing(pause));   // the first clue flies to pause
		Assert.True(pause.ClueBtn.gameObject.activeSelf);
		// The clue is opened from pause twice with an OK between, so the analytics check can prove
		// that the unique event went out only once.
		Run("ClueBtnClicked", "ClueOKClicked", "ClueBtnClicked");
		Assert.Equal(hint, pause.ClueText.text);
		// Alpha is compared to two decimal places: the clue text must be fully visible on the
		// second opening.
		Assert.Equal(1f, pause.ClueText.color.a, 2);
		// Analytics: the pause clue key was sent once for two openings.
		Assert.Single(GoogleAnalyticsV4.Hits, h => h.Contains("action=(Unique) ClueBtnClicked"));
	}

	[Fact]
	public void Solution_PeelAlertVideoPanelOk_ThenAgainFromPause()
	{
		NewGame();
		Run("PlayButtonClicked");
		string screen = PeelSolution();
		Assert.Contains("alert: See Solution?", screen);
		// "alert 1" below picks button index 1, "Sure!", which starts the rewarded video.
		Assert.Equal(new[] { "No", "Sure!" }, AndroidBridge.CurrentAlert.buttons);
		var ads = Singleton<OGAdMgr>.Instance;
		Assert.True(ads.HasVideo());
		// The rewarded video through OGAdMgr and the Unity Ads stand-in; its completion reaches
		// OGEngineDmz (subscribed at start) and GameMgr.OnVideoComplete, which drops the solution.
		Assert.Contains(ads.OnVideoComplete.GetInvocationList(), d => d.Target == (object)OG.EngineDmz);
		screen = Run("alert 1");
		Assert.Contains("device: ad video \"rewardedVideo\" played to the end", screen);
		Assert.DoesNotContain(ads.OnVideoComplete.GetInvocationList(), d => d.Target == (object)og.GameMgr);
		Assert.True(Host.Showing(Solution));
		var panel = Solution.m_solutionStagePanel.GetComponentInChildren<SolutionStagePanel>();
		Assert.IsType<SolutionPanel009>(panel);
		Assert.Equal("SOLUTION", Solution.m_solutionTitleText.text);
		// The text on screen must be the stage panel's own GetSolutionText.
		Assert.Equal(panel.GetSolutionText(), Solution.m_solutionText.GetComponent<Text>().text);
		Assert.Contains("Rub off the tip", screen);
		// OK in the solution tutorial sends the solution to pause, kept and saved.
		Run("OnOKButtonDown");
		Assert.False(Host.Showing(Solution));
		Assert.True(Host.Showing(og.GameMgr.Scenes.Pause));
		Assert.True(Db.stageDatas[0].IsGetSolution);
		Assert.False(Db.SolutionTraining);
		// Reads the saved XML back to prove the flag reached disk, not only memory.
		Assert.Contains("<IsGetSolution>true</IsGetSolution>", OG.Datastore.__ReadModelFromDiskAsXmlString<GameDb>());
		Run("SolutionBtnClicked");
		Assert.True(Host.Showing(Solution));
		Assert.IsType<SolutionPanel009>(Solution.m_solutionStagePanel.GetComponentInChildren<SolutionStagePanel>());
		Run("OnOKButtonDown");
		Assert.True(Host.Showing(og.GameMgr.Scenes.Pause) && !Host.Showing(Solution));
	}

	[Fact]
	public void Solution_PreviousStageFromPause_ForcedAtPosition7()
	{
		NewGame();
		// With stage 7 current and FirstPlay off, Play goes straight to pause with the
		// previous-solution hint showing.
		Db.CurStageNum = Db.HighestStageNum = 7;
		Db.FirstPlay = false;
		Run("PlayButtonClicked");
		var pause = og.GameMgr.Scenes.Pause;
		Assert.True(Host.Showing(pause));
		Assert.True(pause.PreviousSolutionTrainingImage.activeSelf);
		Assert.False(Db.PreviousSolutionTraining);
		Run("OnPreviousBtnClick");
		Assert.False(pause.PreviousSolutionTrainingImage.activeSelf);
		Assert.True(Host.Showing(Solution));
		Assert.Equal("PREVIOUS SOLUTION", Solution.m_solutionTitleText.text);
		var panel = Solution.m_solutionStagePanel.GetComponentInChildren<SolutionStagePanel>();
		Assert.IsType<SolutionPanel031>(panel);   // position 6
		Assert.Equal(panel.GetSolutionText(), Solution.m_solutionText.GetComponent<Text>().text);
		Run("OnOKButtonDown");
		Assert.True(Host.Showing(pause) && !Host.Showing(Solution));
		// Viewing a previous solution does not mark that stage's solution as got.
		Assert.False(Db.stageDatas[6].IsGetSolution);
	}

	[Fact]
	public void NativeAlert_ShownOnTheDevice_AnswerReachesTheGame()
	{
		NewGame();
		Run("PlayButtonClicked");
		PeelSolution();
		// The device log lists the title and numbered buttons, so "alert 0" below answers "No".
		Assert.Contains(StandIn.DeviceLog, l => l.StartsWith("alert \"See Solution?\"") && l.EndsWith("[0] No [1] Sure!"));
		// "No": the note folds back and no video plays.
		Run("alert 0");
		Assert.Null(AndroidBridge.CurrentAlert);
		Assert.DoesNotContain(StandIn.DeviceLog, l => l.StartsWith("ad video"));
		// After folding back, the solution triangle's scale x must be 0.7, to two places.
		Assert.Equal(0.7f, og.GameMgr.Scenes.Game.m_SolutionTriangle.localScale.x, 2);
		Assert.False(Host.Showing(Solution));
	}

	[Fact]
	public void Backdoor_KnobDragOpensPanel_GoToStage_GameHackRightAndWrong()
	{
		NewGame();
		Run("PlayButtonClicked", "PauseBtnClicked");
		// The knob shows with pause; a long horizontal touch drag on it opens the panel.
		string screen = Run("OnMoved 300 40 4000 0");
		Assert.True(Panel.view.activeInHierarchy);
		Assert.Contains("Backdoor: ", screen);
		// Pressing a group title opens it. GoTo Stage ? sets CurStageNum to 2, saves it and shows
		// stage "017".
		Run("press [ Game Hack ]", "press GoTo Stage ?");
		Assert.Equal(2, Db.CurStageNum);
		Assert.Equal("017", Host.CurrentStage().name);
		Assert.True(Host.CurrentStage().m_view.activeSelf);
		Assert.Contains("<CurStageNum>2</CurStageNum>", OG.Datastore.__ReadModelFromDiskAsXmlString<GameDb>());
		Assert.Equal("GoTo Stage 2", Panel.statusText.text);
		Run("press Enable Game Hack");
		Assert.True(og.GameMgr.hack_IsPluginEnable);
		// Closing the panel and going back leaves the hack plugin active during play.
		Run("press [ Game Hack ]", "press Close", "BackBtnClicked");
		Assert.False(Panel.view.activeInHierarchy);
		Assert.True(og.GameMgr.Plugin.activeInHierarchy);
		// The hack panel's buttons answer the stage in play.
		Run("PluginAnswerRight", "wait 5");
		Assert.Equal(3, Db.CurStageNum);
		Run("PluginAnswerWrong", "wait 3");
		Assert.Equal(new[] { 4, 199, 1 }, new[] { Db.life, Db.IQ, Db.stageDatas[2].mistake });
		// Turned off at the end so the hack plugin does not carry into other tests.
		og.GameMgr.hack_IsPluginEnable = false;
	}

	[Fact]
	public void Backdoor_EachModulesButtonsRun()
	{
		NewGame();
		Run("PlayButtonClicked", "PauseBtnClicked", "OnMoved 300 40 4000 0");
		// Each tuple holds a module's backdoor title, one of its buttons and text expected in the
		// status line after pressing it.
		var checks = new[]
		{
			("[ OGStarterKit ]", "Print OGConstant", "OG constants printed to log"),
			("[ OGDatastore ]", "Save All Models", " models saved"),
			("[ OGRemote ]", "Print Config", "Config source ["),
			("[ OGNativeHelper ]", "Take Screenshot & Share", "Screenshot Taken and Shared"),
			("[ OGGoogleAnalytics ]", "Enable/Disable Logs", "OGGoogleAnalytics Log Enabled = "),
			("[ OGCrossSell ]", "Show Full Ad", "CrossSell Full Ad Shown = False"),
			("[ OGRateUs ]", "Show Incent Rate Us", "RateUs Shown = False"),
			("[ OGIap ]", "Restore", "Command Sent"),
			("[ OGAdMgr ]", "Show Video Unity", "Command Sent"),
			("[ OGUpgrade ]", "Enable/Disable Log", "[OGUpgrade] Enable log"),
			("[ OGFacebook ]", "Print Login State", "Facebook Logged In = False"),
			("[ OGParse ]", "Enable/Disable Logs", "Parse Log Enabled = "),
			("[ OGGeoip ]", "Country Iso Code", "No Detect Country"),
			("[ OGVideo ]", "Enable/Disable Logs", "OGVideo Log Enabled = "),
		};
		foreach (var (title, button, status) in checks)
		{
			Run("press " + title, "press " + button, "press " + title);
			Assert.Contains(status, Panel.statusText.text);
		}
		// The device side: the share with its screenshot, the rewarded video.
		Assert.Contains(StandIn.DeviceLog, l => l.StartsWith("share \"") && l.EndsWith("with image " + Application.persistentDataPath + "/Screenshot.png"));
		Assert.True(System.IO.File.Exists(Application.persistentDataPath + "/Screenshot.png"));
		Assert.Contains("ad video \"rewardedVideo\" played to the end", StandIn.DeviceLog);
		// The native helper's sample alert: each answer reaches its callback, which names the button.
		Run("press [ OGNativeHelper ]", "press Show Alert", "alert 1");
		Assert.Equal("You tap the [ ★Let's do it!★ ] button", AndroidBridge.CurrentAlert.message);
		Run("alert 0");
		Assert.Equal("You tap the [ No ] button", AndroidBridge.CurrentAlert.message);
		Run("alert 1");
		// Typing on the keyboard that a button opens: the callback gets the text.
		Run("press Enable/Disable Logs", "press Show Keyboard", "type hello", "press Enable/Disable Logs", "press [ OGNativeHelper ]");
		Assert.Contains(StandIn.Logs, l => l.Contains("OnKeyboardDone callback received\nText=[hello]"));
		// A typed app version below the built-in config's latest (1.0) offers the upgrade.
		Run("press [ OGUpgrade ]", "press Change Current AppVersion", "type 0.5");
		Assert.Equal("[OGUpgrade] Change Curr AppVersion:0.5", Panel.statusText.text);
		Run("press Check Option Upgrade", "alert 1", "press [ OGUpgrade ]", "press Close");
		Assert.Contains(StandIn.DeviceLog, l => l.StartsWith("alert \"New Version Available\""));
		Assert.Equal("OpenURL market://details?id=com.example.sampleapp", StandIn.DeviceLog.Last());
		Assert.Null(AndroidBridge.CurrentAlert);
	}

	[Fact]
	public void AdMgr_AdmobInterstitialNoFill_LoadsAgainAfterTheWait()
	{
		NewGame();
		// AdMob named in the remote enable list; the device has no fill.
		var admob = Singleton<OGAdMgr>.Instance.GetComponentInChildren<OGAdAdmob>();
		admob.EnableAd = true;
		OG.AdMgr.LogEnabled = true;
		int logs = StandIn.Logs.Count;
		// EnableAd and LogEnabled belong to shared singletons, so finally turns both off and stops
		// the reload coroutines.
		try
		{
			Run("PlayButtonClicked", "PauseBtnClicked", "OnMoved 300 40 4000 0", "press [ OGAdMgr ]", "press Load Interstitial", "press [ OGAdMgr ]", "press Close", "wait 1");
			// Only logs written after the test began are counted, and exactly one no-fill failure
			// must follow the first load.
			Assert.Single(StandIn.Logs.Skip(logs), l => l.Contains("OGAdAdmob OnInterstitialAdFailedToLoad error: No fill"));
			// Waiting the configured reload interval triggers a second load on its own, which
			// fails the same way.
			Run("wait " + OGKeyTech.InterstitialFailReloadTimeIntervalInSecs);
			Assert.Equal(2, StandIn.Logs.Skip(logs).Count(l => l.Contains("OGAdAdmob OnInterstitialAdFailedToLoad")));
		}
		finally
		{
			admob.EnableAd = OG.AdMgr.LogEnabled = false;
			admob.StopAllCoroutines();
		}
	}

	[Fact]
	public void AdMgr_PauseAndResumeBeforeInit()
	{
		NewGame();
		var go = new GameObject("UninitAdMgr");
		try
		{
			var ads = go.AddComponent<OGAdMgr>();
			// Pausing and resuming an OGAdMgr that was never initialised must not throw; there are
			// no asserts, so any exception fails the test.
			ads._OnApplicationPause(true);
			ads._OnApplicationPause(false);
		}
		finally
		{
			UnityEngine.Object.Destroy(go);
		}
	}

	[Fact]
	public void ConsoleServer_ListsTheSceneObjects()
	{
		NewGame();
		int port = Free();
		CUDLR.Server.Start(port);
		try
		{
			using var http = new HttpClient();
			// The request runs on a task while FramesUntil advances frames, since the console
			// server answers on a frame.
			var get = Task.Run(() => http.GetStringAsync("http://127.0.0.1:" + port + "/object/list.json"));
			FramesUntil(() => get.IsCompleted);
			string json = get.Result;
			// The answer must be a JSON array naming objects from the running scene.
			Assert.StartsWith("[", json);
			Assert.Contains("\"GameMgr\"", json);
			Assert.Contains("\"HomeScene\"", json);
			Assert.Contains("\"OGRoot\"", json);
		}
		finally
		{
			CUDLR.Server.Stop();
		}
	}

	[Fact]
	public void StartServices_GeoFailsCleanly_UpgradePromptFromServedConfigOpensStore()
	{
		NewGame();
		// The geo lookup with no network: an error, nothing kept or saved.
		int logs = StandIn.Logs.Count;
		OG.Geoip.LogEnabled = true;
		OG.Geoip.Init();
		// Only log lines written after the lookup started are searched for its error.
		FramesUntil(() => StandIn.Logs.Skip(logs).Any(l => l.Contains("DetectCountry - www.error")));
		OG.Geoip.LogEnabled = false;
		Assert.Null(OG.Geoip.CountryIsoCode);
		Assert.Null(OG.Geoip.CountryName);
		// The saved GeoipDb must not record a successful detection.
		Assert.DoesNotContain("true</isDetectSuccess>", OG.Datastore.__ReadModelFromDiskAsXmlString<OGGeoip.GeoipDb>());
		// The failure shows only in the module's own log lines, never as a line starting with
		// Error.
		Assert.DoesNotContain(StandIn.Logs.Skip(logs), l => l.StartsWith("Error"));

		// The remote config, served by an OG server on 127.0.0.1, names version 2.0.
		int port = Free();
		using var server = new HttpListener();
		server.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.Start();
		string query = null;
		// A one-shot listener answers a single request with RemoteConfig XML and records that
		// request's path and query.
		var serve = Task.Run(() =>
		{
			var ctx = server.GetContext();
			query = ctx.Request.Url.PathAndQuery;
			byte[] body = Encoding.UTF8.GetBytes("<RemoteConfig><ConfigSource>remote</ConfigSource><ConfigVersion>7</ConfigVersion>"
				+ "<OGUpgradeAndroidLatestAppVersion>2.0</OGUpgradeAndroidLatestAppVersion></RemoteConfig>");
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.Close();
		});
		OG.Remote.Init(OGKey.Sku, "http://127.0.0.1:" + port);
		// ConfigVersion 7 comes only from the served body, so reaching it proves the config was
		// fetched and applied.
		FramesUntil(() => OG.Remote.Config.ConfigVersion == 7);
		// The request names the sku, the platform and the current app version 1.0 in its query.
		Assert.StartsWith("/remoteconfig?sku=thinkharder&platform=android&appVersion=1.0", query);
		Assert.Equal("2.0", OG.Remote.Config.OGUpgradeAndroidLatestAppVersion);
		// The start-up upgrade check with that config: the prompt, and its store button.
		OG.Upgrade.Init();
		Assert.Equal(new[] { "No", "Go to Store" }, AndroidBridge.CurrentAlert.buttons);
		Assert.Contains(StandIn.DeviceLog, l => l.StartsWith("alert \"New Version Available\""));
		Run("alert 1");
		Assert.Equal("OpenURL market://details?id=com.rentelor.thinkharder", StandIn.DeviceLog.Last());
	}

	[Fact]
	public void Analytics_OnceOnlyKeyInsideAnEarlierKey_IsStillSentOnce()
	{
		NewGame();
		// "Level10_Time" contains "Level1", so the two calls below check that the once-only record
		// matches whole keys. The trailing space in the Contains pins the action to exactly
		// Level1.
		OG.GoogleAnalytics.BasicEventOnlyOnce("Level10_Time", "Game", "Level10", "Time", 1);
		OG.GoogleAnalytics.BasicEventOnlyOnce("Level1", "Game", "Level1", "Time", 1);
		OG.GoogleAnalytics.BasicEventOnlyOnce("Level1", "Game", "Level1", "Time", 1);
		Assert.Single(GoogleAnalyticsV4.Hits, h => h.Contains("action=(Unique) Level1 "));
	}

	[Fact]
	public void Keyboard_CallbackThatOpensAnotherKeyboard_GetsItsResult()
	{
		NewGame();
		string second = null;
		// The first keyboard's callback opens a second keyboard from inside itself. Each type
		// command answers the keyboard open at that moment, so "two" must reach the inner
		// callback.
		OG.NativeHelper.OpenKeyboard("", first => OG.NativeHelper.OpenKeyboard(first, text => second = text));
		Run("type one", "type two");
		Assert.Equal("two", second);
	}

	[Fact]
	public void Splash_LeanTweenVersion_GoesOnceTheGameIsUp()
	{
		NewGame();
		UnityEngine.SceneManagement.SceneManager.LoadScene(0);
		StandIn.Frame();
		var ev = UnityEngine.Object.FindObjectOfType<OGSplashAnimationEvents>();
		// The LeanTween splash events are wired to the animation events by hand before being
		// enabled.
		ev.GetComponent<OGSplashLeanTweenEvents>().aniEvents = ev;
		ev.GetComponent<OGSplashLeanTweenEvents>().enabled = true;
		// After 8 s of game time the splash must have started the game, and its events object must
		// be gone.
		StandIn.Advance(8f);
		Assert.NotNull(og.GameMgr);
		Assert.Null(UnityEngine.Object.FindObjectOfType<OGSplashAnimationEvents>());
	}
}
