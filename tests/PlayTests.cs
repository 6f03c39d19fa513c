using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// The player's jobs from launch to the finish: play, right and wrong answers, the fail wheel, pause,
/// music, the tutorial, the finish and resetting, driven through the host's commands.
/// </summary>
public class PlayTests : GameTest
{
	// Stage 009's own right answer: rubbing the cigarette out (about 24 drag events), then 0.6 s.
	const string Rub = "OnDropCigarettesOff 100 100 5 0 *30";

	static GameMgr Mgr => og.GameMgr;

	static bool Shows<T>() where T : OGBaseScene => Host.Showing(UnityEngine.Object.FindObjectOfType<T>());

	// The save game as it is on disk.
	static GameDb Saved(string dataDir = null)
	{
		string file = Path.Combine(dataDir ?? Application.persistentDataPath, "OGDatastore", "GameDb.xml");
		using (var s = File.OpenRead(file)) return (GameDb)new XmlSerializer(typeof(GameDb)).Deserialize(s);
	}

	// A returning player who has done the tutorial and stands at position pos, playing it.
	static void PlayAt(int pos)
	{
		Db.CurStageNum = Db.HighestStageNum = pos;
		Db.FirstPlay = false;
		Do("PlayButtonClicked");
	}

	[Fact]
	public void Launch_NewPlayerGetsDefaults_ReturningPlayerComesBackWhereStopped()
	{
		NewGame();
		Assert.Null(UnityEngine.Object.FindObjectOfType<OGSplashAnimationEvents>());
		Assert.True(Shows<HomeScene>());
		Assert.Equal(new object[] { 5, 200, 1, true, true, true, true, true, true },
			new object[] { Db.life, Db.IQ, Db.CurStageNum, Db.musicEnabled, Db.FirstPlay, Db.SpinTraining, Db.SolutionTraining, Db.ClueTraining, Db.PreviousSolutionTraining });

		// A real restart: the host program run twice on one data folder.
		string dir = Path.Combine(Path.GetTempPath(), "play-restart-" + Guid.NewGuid().ToString("N"));
		try {
			string first = RunHost(dir, "PlayButtonClicked", "OnPointerUpNoSign 100 100", Rub, "wait 3", "SkipBtnClicked", "alert 1",
				"PauseBtnClicked", "MusicBtnClicked", "BackBtnClicked");
			Assert.Contains("position 2/11 | stage 2 #017 | lives 4", first);
			Assert.False(Saved(dir).musicEnabled);
			// The second run comes up on the saved position, lives and IQ, with the music off: one
			// press of the music button turns it back on.
			string second = RunHost(dir, "PlayButtonClicked", "PauseBtnClicked", "MusicBtnClicked");
			Assert.Contains("showing: Home over Game | position 2/11 | stage 2 #017 | lives 4", second.Split('\n')[0]);
			Assert.Contains("showing: Game | position 2/11 | stage 2 #017 | lives 4 (hearts 4) | IQ 199 (label \"199\")", second);
			var saved = Saved(dir);
			Assert.True(saved.musicEnabled);
			Assert.False(saved.FirstPlay);
			Assert.True(saved.stageDatas[0].IsSolved);
		} finally {
			if (Directory.Exists(dir)) Directory.Delete(dir, true);
		}
	}

	[Fact]
	public void Play_FromHome_StartsTheStageAtThePositionWithQuestionLivesAndIQ()
	{
		NewGame();
		string screen = Do("PlayButtonClicked");
		Assert.Contains("showing: Game | position 1/11 | stage 1 #009 | lives 5 (hearts 5) | IQ 200 (label \"200\")", screen);
		Assert.Contains("question: " + Word.Stage_Title[8] + "\n", screen);
		Assert.True(Host.CurrentStage().m_view.activeSelf);

		NewGame();
		PlayAt(3);
		Assert.Equal("019", Host.CurrentStage().name);
		Assert.True(Shows<GameScene>() && !Shows<HomeScene>());
		Assert.Contains("question: " + Word.Stage_Title[18] + "\n", Host.Screen());
	}

	[Fact]
	public void AnswerRight_PassAnimationThenNextStage_ProgressSaved_ExplanationSkipped()
	{
		NewGame(21, 80, 81);
		PlayAt(1);
		Do("AnswerRight");
		// Stage 021 explains its answer under a 5 s timer after the clapping; the touch panel ends it.
		Assert.True(Mgr.Scenes.Game.PassTimer.gameObject.activeSelf);
		Assert.True(Mgr.SkipExplainTouchPanel.activeSelf);
		Assert.Equal(1, Mgr.Stages.StageNum);
		Do("PassPanelClicked");
		Assert.Equal("080", Host.CurrentStage().name);
		Assert.True(Host.CurrentStage().m_view.activeSelf);
		Assert.False(Mgr.Scenes.Game.PassTimer.gameObject.activeSelf);
		var saved = Saved();
		Assert.Equal(new object[] { 2, 2, true, false }, new object[] { saved.CurStageNum, Db.HighestStageNum, saved.stageDatas[0].IsSolved, saved.stageDatas[1].IsSolved });
	}

	[Fact]
	public void AnswerWrong_CostsALifeAndAnIQPoint_CountsTheMistake()
	{
		NewGame();
		string screen = Do("PlayButtonClicked", "OnPointerUpNoSign 100 100");
		Assert.Contains("showing: Game | position 1/11 | stage 1 #009 | lives 4 (hearts 4) | IQ 199 (label \"199\")", screen);
		Assert.Equal(1, Db.stageDatas[0].mistake);
		Assert.Equal(1, Saved().stageDatas[0].mistake);
		// Replaying position 1 with 4 reached: out of lives, then resumed from the pause, 4 stays.
		Db.HighestStageNum = 4;
		Db.life = 1;
		Do("OnPointerUpNoSign 100 100", "background", "foreground", "BackBtnClicked");
		Assert.True(Shows<FailScene>());
		Assert.Equal(4, Db.HighestStageNum);
	}

	// The wheel's frame moves on every 0.1 s (0 rewind 3, 1 free lives, 2 video, 3 rewind 2); Stop is
	// pressed on the frame where it stands on the outcome. Rewind 2 from position 6 lands on 4
	// (issue 8, slip 1: it used to put the player on 3).
	[Theory]
	[InlineData(1, 6)]
	[InlineData(2, 6)]
	[InlineData(0, 3)]
	[InlineData(3, 4)]
	public void OutOfLives_FailWheel_EachOutcome(int outcome, int landsOn)
	{
		NewGame();
		PlayAt(6);
		Db.life = 1;
		Do("NumBtnClicked 10 10 Num 3");
		var fail = Mgr.Scenes.Fail;
		Assert.True(Shows<FailScene>());
		Do("SpinBtnClicked");
		Assert.False(Saved().SpinTraining);
		for (int i = 0; i < 60 && fail.spinItem != outcome; i++) StandIn.Frame();
		Assert.True(fail.StopBtn.activeSelf);
		Do("StopBtnClicked", "wait 3");
		Assert.True(Shows<GameScene>() && !Shows<FailScene>());
		Assert.Equal(new object[] { 5, landsOn, landsOn }, new object[] { Db.life, Db.CurStageNum, Mgr.Stages.StageNum });
		Assert.Equal(landsOn, Saved().CurStageNum);
		Assert.True(Host.CurrentStage().m_view.activeSelf);
		if (outcome == 2) Assert.Contains(StandIn.DeviceLog, l => l.StartsWith("ad video"));
	}

	[Fact]
	public void Pause_ByButtonBackgroundAndBanner_ResumeAndGoHome()
	{
		NewGame();
		PlayAt(1);
		Do("PauseBtnClicked");
		Assert.True(Shows<PauseScene>());
		Do("BackBtnClicked");
		Assert.False(Shows<PauseScene>());
		Do("background", "foreground");
		Assert.True(Shows<PauseScene>());
		// Resumed, the stage is live again: a wrong answer costs a life.
		Do("BackBtnClicked", "OnPointerUpNoSign 100 100");
		Assert.False(Shows<PauseScene>());
		Assert.Equal(4, Db.life);
		// A banner click comes back from the ad network as "OnBannerAdOpened".
		Singleton<OGAdMgr>.Instance.__AdmobAdDelegate("OnBannerAdOpened");
		Do("wait 1");
		Assert.True(Shows<PauseScene>());
		Do("HomeButtonClicked");
		Assert.True(Shows<HomeScene>() && !Shows<PauseScene>());
		Assert.False(Mgr.m_isGameActive);
	}

	[Fact]
	public void Music_TurnedOffAndOnFromPause()
	{
		NewGame();
		Do("PlayButtonClicked", "PauseBtnClicked", "MusicBtnClicked");
		Assert.False(Db.musicEnabled);
		Assert.False(Saved().musicEnabled);
		Assert.False(BgmPlaying());
		Do("MusicBtnClicked");
		Assert.True(Saved().musicEnabled);
		Assert.True(BgmPlaying());
	}

	static bool BgmPlaying() => Array.Exists(Singleton<OGAudioMgr>.Instance.GetComponents<AudioSource>(), a => a.clip == Mgr.Audio.BGM && a.isPlaying);

	[Fact]
	public void Tutorial_AfterStageOne_AnsweredToTheEnd_StartsStageTwo()
	{
		NewGame();
		Do("PlayButtonClicked", Rub, "wait 3");
		var home = Mgr.Scenes.Home;
		Assert.True(home.m_DialogCanvas.activeSelf);
		Assert.True(Db.FirstPlay);
		Do("AnsBtn1", "AnsBtn2", "wait 3", "AnsBtn3", "AnsBtn4", "wait 4", "AnsBtn5");
		var answers = home.Dialog.transform.FindChild("Answers");
		for (int i = 0; i < 5; i++) Assert.True(answers.GetChild(i).gameObject.activeSelf);
		Assert.False(Saved().FirstPlay);
		Assert.True(Shows<GameScene>() && !Shows<HomeScene>());
		Assert.Equal("017", Host.CurrentStage().name);
	}

	[Fact]
	public void Tutorial_Skipped_ThenReplayedFromHome()
	{
		NewGame();
		Do("PlayButtonClicked", Rub, "wait 5", "SkipBtnClicked");
		Assert.Equal("Skip Intro?", AndroidBridge.CurrentAlert.title);
		Do("alert 0");
		Assert.True(Db.FirstPlay && Shows<HomeScene>());
		Do("SkipBtnClicked", "alert 1");
		Assert.False(Saved().FirstPlay);
		Assert.True(Shows<GameScene>() && !Shows<HomeScene>());
		Assert.Equal("017", Host.CurrentStage().name);

		Do("PauseBtnClicked", "HomeButtonClicked");
		var home = Mgr.Scenes.Home;
		Assert.True(home.IntroBtn.activeSelf);
		Do("OnIntroBtnClick");
		Assert.True(home.m_DialogCanvas.activeSelf && !home.m_canvas.activeSelf);
		var alert = AndroidBridge.CurrentAlert;
		Do("SkipBtnClicked");
		Assert.Same(alert, AndroidBridge.CurrentAlert);
		Assert.True(home.m_canvas.activeSelf && !home.m_DialogCanvas.activeSelf);
		Assert.Equal(2, Db.CurStageNum);
		Assert.False(Db.FirstPlay);
	}

	[Fact]
	public void Finish_AlertWithThePlayersIQ_RateLink_ThenResetOfferOnPlay()
	{
		NewGame();
		PlayAt(11);
		Do("AnswerWrong", "AnswerRight", "PassPanelClicked");
		// The player's IQ, not a fixed 123 (issue 8, slip 3).
		var alert = AndroidBridge.CurrentAlert;
		Assert.Equal("Congratulation!", alert.title);
		Assert.Contains("an IQ of 199!", alert.message);
		Do("alert 0");
		Assert.Contains("OpenURL " + OGKeyTech.GooglePlayLinkForAndroidDevice, StandIn.DeviceLog);
		Assert.True(Shows<HomeScene>());
		Do("PlayButtonClicked");
		Assert.Equal("Reset Game", AndroidBridge.CurrentAlert.title);
		Assert.Equal(11, Db.CurStageNum);
		Do("alert 1");
		Assert.Equal(new object[] { 1, 5, 200, true, false }, new object[] { Db.CurStageNum, Db.life, Db.IQ, Db.FirstPlay, Db.AskForResetGame });
		Assert.Equal(1, Saved().CurStageNum);
	}

	[Fact]
	public void Reset_FromPauseAndFromHome_BringsBackANewPlayer()
	{
		NewGame();
		PlayAt(4);
		Do("OnWrongBtnClicked 10 10", "PauseBtnClicked", "ResetButtonClicked", "alert 0");
		Assert.Equal(new object[] { 4, 4 }, new object[] { Db.CurStageNum, Db.life });
		Do("ResetButtonClicked", "alert 1");
		Assert.Equal(new object[] { 1, 5, 200, true }, new object[] { Db.CurStageNum, Db.life, Db.IQ, Db.FirstPlay });
		Assert.Equal(1, Saved().CurStageNum);

		NewGame();
		PlayAt(3);
		Do("PauseBtnClicked", "HomeButtonClicked", "ResetBtnClicked");
		Assert.Equal(new object[] { 1, 1, true }, new object[] { Saved().CurStageNum, Mgr.Stages.StageNum, Db.FirstPlay });
		Assert.True(Shows<HomeScene>() && !Mgr.m_isGameActive);
	}

	// After a solution is bought with a video and closed the plain way (training done), or when no
	// video was there, the stage is live again (issue 8, slip 2): a wrong answer costs a life and a
	// right one moves on. "No video" is the Unity Ads stand-in not ready (never initialised).
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void SolutionBoughtWithVideo_StageStaysLive(bool videoReady)
	{
		NewGame(21, 80, 81);
		PlayAt(1);
		Db.SolutionTraining = false;
		var ready = typeof(Advertisement).GetProperty("isInitialized");
		bool wasReady = Advertisement.isInitialized;
		ready.SetValue(null, videoReady && wasReady);
		try {
			Do("SolutionPointerDown 100 100", "SolutionPointerUp 300 100", "alert 1");
			if (videoReady) {
				Do("wait 2");
				Assert.True(Shows<SolutionScene>());
				Do("OnOKButtonDown");
				Assert.True(!Shows<SolutionScene>() && !Shows<PauseScene>());
				Assert.True(Db.stageDatas[0].IsGetSolution);
			} else {
				Assert.Equal(Word.Alert.NoAdTitle, AndroidBridge.CurrentAlert.title);
				Do("alert 1");
			}
		} finally {
			ready.SetValue(null, wasReady);
		}
		Do("OnWrongBtnClicked 10 10");
		Assert.Equal(4, Db.life);
		Do("AnswerRight", "PassPanelClicked");
		Assert.Equal(2, Mgr.Stages.StageNum);
	}

	// Runs the host program on a data folder with commands on its input; returns what it printed.
	static string RunHost(string dataDir, params string[] commands)
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		var psi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(Path.GetDirectoryName(typeof(Host).Assembly.Location), "Host.dll") + "\"") {
			RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
		psi.Environment["GAME_DATA_DIR"] = dataDir;
		psi.Environment["CUDLR_PORT"] = port.ToString();
		using (var p = Process.Start(psi)) {
			var output = p.StandardOutput.ReadToEndAsync();
			p.StandardInput.Write(string.Join("\n", commands) + "\n");
			p.StandardInput.Close();
			Assert.True(p.WaitForExit(60000), "host did not end");
			return output.Result;
		}
	}
}
