/*
 * Runs the flow of a stage-based puzzle game. Init registers this object in og, lays out the strip
 * of stage numbers and opens the home scene; Play sets up the current stage's lives, IQ and number
 * and hands off to GameScene. AnswerCorrect and AnswerMistake start coroutines that animate
 * feedback and update the saved GameDb: stage number, lives, IQ, mistakes and solved flags.
 * m_isGameActive gates those coroutines: it is cleared on a correct answer and set again when
 * FieldEffectAnimation finishes moving to the next stage. Stage numbers in GameDb.CurStageNum
 * start at 1, while QList and stageDatas start at 0, so index CurStageNum-1 is the current stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityStandardAssets.ImageEffects;
using System;

public class GameMgr : MonoBehaviour {
	/// <summary>
	/// Scenes.Game is assigned in Init, so anything that uses it must run after Init.
	/// </summary>
	public OGSceneMgr Scenes;
	public Audios Audio;
	public Stages Stages;

	/// <summary>
	/// True while the current stage accepts answers. AnswerRightAnimation and AnswerWrongAnimation
	/// do nothing when it is false. It is cleared by a correct answer and while a video ad is
	/// offered, and set again by FieldEffectAnimation, ResumeGame and the no-video alert.
	/// </summary>
	public bool m_isGameActive;
	/// <summary>
	/// Set by PauseGameIfActive so that repeated pause calls are ignored until ResumeGame clears
	/// it.
	/// </summary>
	bool m_isPaused;

	/// <summary>
	/// Captured when pausing and written back to Time.timeScale when ResumeGame resumes a game.
	/// </summary>
	float m_timeScaleBeforePause = 1.0f;

	public MonoBehaviour CameraMotionBlur;
	public Blur CameraBlur;

	public Camera TutorailCamera;

	public RectTransform Wrong;
	public RectTransform Finger;

	public GameObject Plugin;

	/// <summary>
	/// Whatever the inspector holds is replaced in Init by the child count of the GamePanel's
	/// "Stage" object.
	/// </summary>
	public int TotalStageNum;
	/// <summary>
	/// One entry per stage, where entry i is stage i+1. Each entry's child 0 must carry a Text, and
	/// stageDatas must have at least QList.Length entries, because SortQuestionList reads
	/// stageDatas[i] for every i.
	/// </summary>
	public GameObject[] QList;
	/// <summary>
	/// The stage number that is currently centred in the strip. FieldEffectAnimation slides the
	/// strip only when CurStageNum has moved past it.
	/// </summary>
	public int MiddleNumInList;
	/// <summary>
	/// Solved entries use dark text and unplayed entries white text. The centred ("Middle")
	/// variants use alpha 255 and the side entries alpha 153.
	/// </summary>
	[HideInInspector]
	public Color32 PassedColor = new Color32(44,44,44,153);
	[HideInInspector]
	public Color32 MiddlePassedColor = new Color32(44,44,44,255);
	[HideInInspector]
	public Color32 NotPlayColor = new Color32(255,255,255,153);
	[HideInInspector]
	public Color32 MiddleNotPlayColor = new Color32(255,255,255,255);
	public RectTransform RightHand;
	public RectTransform LeftHand;
    public GameObject m_confetti;
    public GameObject SkipExplainTouchPanel;
    public GameObject SolutionRemind;
    public Text StageTotalNum;

    public float ClickSfxTime;

    [HideInInspector]
    public bool IsPassPanelClicked;
    [HideInInspector]
    public bool hack_IsPluginEnable = false;
    [HideInInspector]
    public bool AnswerRight;
    [HideInInspector]
    public bool IsTeachSolution;

    [HideInInspector]
    public float GameDbAddTime;

    public void Init() {
		// The global reference must be set first, because the next lines read the stages through
		// og.GameMgr.
		og.GameMgr = this;

		og.SceneMgr = FindObjectOfType<OGSceneMgr>();

		og.GameMgr.TotalStageNum = og.GameMgr.Stages.GamePanel.FindChild("Stage").childCount;

		// The scene manager must be initialised before GetScene can return the game scene.
		og.SceneMgr.Init();
		Scenes.Game = og.SceneMgr.GetScene<GameScene>() as GameScene;
		Scenes.Game.ShowGameWorld();
		Scenes.Game.Idle();
		// The strip starts centred on the saved stage, so FieldEffectAnimation will not slide it
		// until the player advances past that stage.
		MiddleNumInList = Data.GameDb.CurStageNum;
		SortQuestionList();
		GoToHomeScene();
        if(OG.Datastore.GameDb.musicEnabled) { Singleton<OGAudioMgr>.Instance.PlayBgm(Audio.BGM, true); }
	}

	/// <summary>
	/// Every press of the left button or a touch plays the click sound, whether or not it lands on
	/// a control.
	/// </summary>
	void Update() {

        if(Input.GetMouseButtonDown(0)){
            Singleton<OGAudioMgr>.Instance.PlaySfx(og.GameMgr.Audio.BtnClickSFX);
        }

        // Play time is added only while the player is on the highest stage reached, so replaying
        // earlier stages adds no time. Time.deltaTime is scaled, so nothing is added while
        // timeScale is 0.
        if(OG.Datastore.GameDb.CurStageNum == OG.Datastore.GameDb.HighestStageNum){
            OG.Datastore.GameDb.stageDatas[OG.Datastore.GameDb.CurStageNum-1].StageTime += Time.deltaTime;
        }
		
	}

	/// <summary>
	/// Does nothing if the game is already paused. Called from OnApplicationPause right after
	/// StopAllCoroutines, so an answer or transition animation may have been cut off halfway.
	/// </summary>
	public void PauseGameIfActive()
	{
		// Normal case: the stage is live, so the game is frozen under the pause popup.
		if (m_isGameActive && !m_isPaused) {
            og.GameMgr.Scenes.Game.ResetBeforeResume();
            m_isPaused = true;
			Scenes.Game.OnPauseGame ();
			og.SceneMgr.PopupScene<PauseScene> ();
			m_timeScaleBeforePause = Time.timeScale;
		}
        else if(!m_isGameActive && !m_isPaused){
            og.GameMgr.Scenes.Game.ResetBeforeResumeNotActive();
            m_isPaused = true;
            SortQuestionList();
            // Uses the same stage threshold as AnswerCorrect, where stages above 10 run the
            // finishing animation instead of advancing.
            if (OG.Datastore.GameDb.CurStageNum > 10) {
                GoToHomeScene();
            }
            Stages.StageNum = OG.Datastore.GameDb.CurStageNum;
            og.GameMgr.Scenes.Game.Play();
            m_timeScaleBeforePause = Time.timeScale;
        }
	}
	/// <summary>
	/// GameSc chooses whether to return to the game scene or the home scene. HighestStageNum only
	/// ever grows, through Mathf.Max, so resuming on an older stage never lowers it.
	/// </summary>
	public void ResumeGame(bool GameSc)
	{
        // m_isPaused is cleared here, before the checks, so the branch for a paused active game
        // reads the flag as it was.
        bool wasPaused = m_isPaused;
        m_isPaused = false;
        // Running out of lives wins over every other case and sends the player to the fail scene.
        if (Data.GameDb.life <= 0)
		{
			GoToFailScene();
            Data.GameDb.HighestStageNum = Mathf.Max(Data.GameDb.HighestStageNum, Data.GameDb.CurStageNum);
        }
        else if(m_isGameActive && wasPaused)
        {
            m_isPaused = false;
            if (GameSc) { 
                og.SceneMgr.GoToScene<GameScene>();
                // Only this branch calls Play, which reloads the stage, resets the life icons and
                // saves. The else branch below only switches scenes.
                Play();
            } else {
                og.SceneMgr.GoToScene<HomeScene>();
            }
            Time.timeScale = m_timeScaleBeforePause;
            Scenes.Game.OnResumeGame ();
            Data.GameDb.HighestStageNum = Mathf.Max(Data.GameDb.HighestStageNum, Data.GameDb.CurStageNum);
        }
		else
		{
			// Also covers resuming after PauseGameIfActive took its inactive branch, where the
			// stage was restarted but m_isGameActive was left false.
			m_isGameActive = true;
			// First-time players always go back home and the scene is not switched by GameSc. The
			// pause flag was already cleared above.
			if (Data.GameDb.FirstPlay) {
				GoToHomeScene();
			} else {
                m_isPaused = false;
                if (GameSc) { 
                    og.SceneMgr.GoToScene<GameScene>();
                } else {
                    og.SceneMgr.GoToScene<HomeScene>();
                }
                Time.timeScale = m_timeScaleBeforePause;
                Data.GameDb.HighestStageNum = Mathf.Max(Data.GameDb.HighestStageNum, Data.GameDb.CurStageNum);
                Scenes.Game.OnResumeGame ();
            }
		}
        
        // Runs on every branch, including the fail path.
        OG.EngineDmz.SettingScene_OnClose();
    }

    /// <summary>
    /// Resets the in-stage UI, repairs a stage number of 0, redraws the life icons and then starts
    /// the stage or goes to the fail scene. FieldEffectAnimation calls it partway through the stage
    /// transition.
    /// </summary>
    public void Play()
    {
        Singleton<OGVideo>.Instance.StartRecording();
        IsPassPanelClicked = false;
        Scenes.Game.m_ClueText.gameObject.SetActive(true);
        Scenes.Game.NoteReset();
        Scenes.Game.m_SolutionTriangle.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        Scenes.Game.m_ClueTriangle.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        Scenes.Game.DisablePanel.SetActive(true);
        Stages.GameGroup.gameObject.SetActive(false);
        Scenes.Game.IQ.text = Data.GameDb.IQ.ToString();

        // A stage number of 0 would index stageDatas[-1] and QList[-1] elsewhere, so it is raised
        // to stage 1 before anything uses it.
        if (Data.GameDb.CurStageNum == 0){
            Data.GameDb.CurStageNum = 1;
        }

        if(hack_IsPluginEnable){
            Plugin.SetActive(hack_IsPluginEnable);
        }

        // Five life slots, where slot i shows its icon when life > i. For example, life 3 shows
        // slots 0 to 2 and hides 3 and 4. Colour and position are reset because
        // AnswerWrongAnimation slides the lost icon down and fades it. m_LifeGroup needs at least
        // five children.
        for (int i = 0; i < 5; i++) {
            if (Data.GameDb.life > i)        {
                Scenes.Game.m_LifeGroup.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
                Scenes.Game.m_LifeGroup.transform.GetChild(i).GetChild(0).GetComponent<Image>().color = Color.white;
            }
            else {
                Scenes.Game.m_LifeGroup.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
            }
            Scenes.Game.m_LifeGroup.transform.GetChild(i).GetChild(0).GetComponent<RectTransform>().localPosition = Vector3.zero;
        }

        if (Data.GameDb.life <= 0) {
            GoToFailScene();
        }
        else {
            Stages.StageNum = Data.GameDb.CurStageNum;
            // Saves after the stage-number repair above, so a 0 never stays on disk.
            Data.GameDb.SaveToDisk();
            og.GameMgr.Scenes.Game.Play();
            Data.GameDb.HighestStageNum = Mathf.Max(Data.GameDb.HighestStageNum, Data.GameDb.CurStageNum);
            OG.EngineDmz.GameScene_GameStart();
        }
    }

    public void PlayNextStage() {
        // Stopping by name first makes sure only one transition runs; StopCoroutine with a string
        // stops coroutines that were started with that string.
        StopCoroutine("FieldEffectAnimation");
        StartCoroutine("FieldEffectAnimation");
        Data.GameDb.SaveToDisk();
    }

    /// <summary>
    /// Sends analytics, ends the stage for the engine and starts either the normal success
    /// animation or the finishing animation. tickPos is passed through to AnswerRightAnimation.
    /// </summary>
    public void AnswerCorrect(Vector2 tickPos)
    {
        Singleton<OGAudioMgr>.Instance.PlaySfx(og.GameMgr.Audio.RightSFX);
        // Stage numbers are zero-padded to three digits, so stage 7 gives the event name
        // "GameScene_PassStage007_numOfMistake".
        OG.GoogleAnalytics.BasicEventOnlyOnce("GameScene_PassStage" + og.GameMgr.Stages.StageNum.ToString("000") + "_numOfMistake", "GameScene", "PassStage" + og.GameMgr.Stages.StageNum.ToString("000"), "numOfMistake", OG.Datastore.GameDb.stageDatas[og.GameMgr.Stages.StageNum-1].mistake);

        OG.GoogleAnalytics.BasicEventOnlyOnce("GameScene_PassStage" + og.GameMgr.Stages.StageNum.ToString("000") + "_AppTimeInMinutes", "GameScene", "PassStage" + og.GameMgr.Stages.StageNum.ToString("000"), "AppTimeInMinutes", OG.Stats.AppTimeInMinutes);

        OG.ParseAnalytics.SaveGameDataToServer();

        // Stops any wrong-answer or transition animation still running so it cannot overlap the
        // success animation.
        StopAllCoroutines();
        OG.EngineDmz.GameScene_OnGameEnd();

        Scenes.Game.SubOne.gameObject.SetActive(false);

        // This check runs before AnswerRightAnimation increments CurStageNum, so it is the stage
        // just answered that is compared with 10.
        if (Data.GameDb.CurStageNum > 10) {
            StopCoroutine("FinishedGameAnimation");
            StartCoroutine("FinishedGameAnimation");
        }
        else {
            StopCoroutine("AnswerRightAnimation");
            StartCoroutine("AnswerRightAnimation", tickPos);
        }

        Singleton<OGVideo>.Instance.StopRecording();
    }

	/// <summary>
	/// Life icons and the IQ label are first redrawn from the values before the deduction.
	/// AnswerWrongAnimation then takes the icon at index life after decrementing, which is the last
	/// visible one. For example, life 3 shows slots 0 to 2; after the decrement life is 2 and slot
	/// 2 slides away.
	/// </summary>
	public void AnswerMistake(Vector2 tickPos)
    {
        StopAllCoroutines();
        for (int i = 0; i < 5; i++) {
            if (Data.GameDb.life > i) {
                Scenes.Game.m_LifeGroup.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
            }
            else {
                Scenes.Game.m_LifeGroup.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
            }
        }
        Scenes.Game.IQ.text = Data.GameDb.IQ.ToString();
        StopCoroutine("AnswerWrongAnimation");
        StartCoroutine("AnswerWrongAnimation",  tickPos);
	}

	public void GoToGameScene()
	{
		og.SceneMgr.GoToScene<GameScene> ();
	}

	public void GoToHomeScene()
	{
		og.SceneMgr.GoToScene<HomeScene> ();
        OG.EngineDmz.HomeScene_OnShow();
    }

	/// <summary>
	/// The engine is told the game ended before the scene changes, matching the order used in
	/// AnswerCorrect.
	/// </summary>
	public void GoToFailScene()
	{
        OG.EngineDmz.GameScene_OnGameEnd();
        og.SceneMgr.GoToScene<FailScene> ();
	}

	public void GoToPauseScene()
	{
		og.SceneMgr.GoToScene<PauseScene> ();
        OG.EngineDmz.SettingScene_OnShow();
    }

	public void PopupSolutionScene()
	{
		og.SceneMgr.PopupScene<SolutionScene> ();
    }

    /// <summary>
    /// In the callback, button index 0 is the button passed third to ShowAlert, here "No", which
    /// only resets the solution triangle.
    /// </summary>
    public void ShowVideoAlert() {
        string title = "See Solution?";
        string message = "Still can't figure out? Watch a video ad and get a free solution?";
        string cancelButton = "No";
        string okButton = "Sure!";

        OnAlertDismissedDelegate videoAlertCallback = (btnIdx) => {
            if (btnIdx == 0)
            {
                Scenes.Game.SolutionTriangleReset();
            }
            else
            {
                // The stage is set inactive while the ad plays, so answer animations are ignored
                // until the solution closes or the no-ad alert is dismissed.
                m_isGameActive = false;
                if (Singleton<OGAdMgr>.Instance.HasVideo())
                {
                    // Removing the handler before adding it keeps exactly one subscription even if
                    // the alert is accepted several times; OnVideoComplete also removes itself
                    // when it runs.
                    Singleton<OGAdMgr>.Instance.OnVideoComplete -= this.OnVideoComplete;
                    Singleton<OGAdMgr>.Instance.OnVideoComplete += this.OnVideoComplete;
                    Singleton<OGAdMgr>.Instance.ShowVideo();
                }
                else
                {
                    string No_Video_Title_string = Word.Alert.NoAdTitle;
                    string No_Video_Message_string = Word.Alert.NoAdMessage;
                    string No_Video_Button_string = Word.Alert.NoAdButton;

                    // The no-video alert has a single button, so any dismissal makes the stage
                    // live again.
                    OnAlertDismissedDelegate noVideoAlertCallback = (btnIdx_) =>
                    {
                        m_isGameActive = true;
                        Scenes.Game.SolutionTriangleReset();
                    };

                    OG.NativeHelper.ShowAlert(No_Video_Title_string, No_Video_Message_string, No_Video_Button_string, noVideoAlertCallback);

                }
                
            }

        };

        OG.NativeHelper.ShowAlert(title, message, cancelButton, okButton, videoAlertCallback);
    }

    /// <summary>
    /// Unsubscribes first, so one finished ad drops the solution exactly once. m_isGameActive is
    /// not restored here.
    /// </summary>
    private void OnVideoComplete()
    {
        Singleton<OGAdMgr>.Instance.OnVideoComplete -= this.OnVideoComplete;
        Scenes.Game.m_ClueText.gameObject.SetActive(false);
        Scenes.Game.SolutionDropAni();
    }


    /// <summary>
    /// Index 0 is the button passed third, here "Rate us!", which opens the store page. The editor
    /// uses the web link instead of the device link. Either button then returns to the home scene.
    /// </summary>
    public void ShowFinishGameAlert() {
        string title = "Congratulation!";
        string message = "You have completed our Puzzle with an IQ of " + Data.GameDb.IQ + "! We are already working on new questions, so stay tuned for updates! Leave us a feedback to help us make this game better!";
        string okButton = "Rate us!";
        string cancelButton = "OK";


        OnAlertDismissedDelegate finishAlertCallback = (btnIdx) => {
            if (btnIdx == 0)
            {
                string storeUrl;
                if (Application.isEditor)
                {
                    storeUrl = OGKeyTech.GooglePlayLinkForWeb;
                }
                else
                {
                    storeUrl = OGKeyTech.GooglePlayLinkForAndroidDevice;
                }


                Application.OpenURL(storeUrl);
            }
            GoToHomeScene();
        };

        OG.NativeHelper.ShowAlert(title, message, okButton, cancelButton, finishAlertCallback);
    }

   
    /// <summary>
    /// Index 0 is "Cancel", which leaves the intro as it is. "OK" clears FirstPlay, which
    /// ResumeGame and AnswerRightAnimation both check, saves it and closes the home dialog.
    /// </summary>
    public void ShowSkipAlert() {
        string title = "Skip Intro?";
        string message = "You can always revisit this intro in Home Screen.";
        string cancelButton = "Cancel";
        string okButton = "OK";

        OnAlertDismissedDelegate skipAlertCallback = (btnIdx) => {
            if (btnIdx == 0)
            {
                return;
            }
            OG.GoogleAnalytics.BasicEventOnlyOnce("HomeScene_SkipTutorial_AppTimeInMinutes", "HomeScene", "SkipTutorial", "AppTimeInMinutes", OG.Stats.AppTimeInMinutes);


            Data.GameDb.FirstPlay = false;
            Data.GameDb.SaveToDisk();
            Scenes.Home.m_DialogCanvas.SetActive(false);
            Scenes.Home.SkipYes();
            Scenes.Home.DisablePanel.SetActive(false);
            Scenes.Home.DisablePanel.SetActive(false);
           
        };

        OG.NativeHelper.ShowAlert(title, message, cancelButton, okButton, skipAlertCallback);

    }

    /// <summary>
    /// Lays out the strip instantly around CurStageNum, which must be between 1 and QList.Length.
    /// The current entry is centred at (0,-105) with scale 3. Earlier entries are placed leftwards
    /// from x = -400 and later ones rightwards from x = 400, 200 apart, at y = -85 and scale 1. For
    /// example, with stage 3: QList[2] is centred, QList[1] is at -400, QList[0] at -600, QList[3]
    /// at 400 and QList[4] at 600.
    /// </summary>
    public void SortQuestionList() {
		int posX = -400;

		QList[Data.GameDb.CurStageNum-1].GetComponent<RectTransform>().localPosition = new Vector3(0,-105,0);
		QList[Data.GameDb.CurStageNum-1].GetComponent<RectTransform>().localScale = new Vector3(3,3,3);
		if (Data.GameDb.stageDatas[Data.GameDb.CurStageNum-1].IsSolved)	{
			QList[Data.GameDb.CurStageNum-1].transform.GetChild(0).GetComponent<Text>().color = MiddlePassedColor;
		}
		else {
			QList[Data.GameDb.CurStageNum-1].transform.GetChild(0).GetComponent<Text>().color = MiddleNotPlayColor;
		}
		

		// Walks outwards from the entry left of centre, so posX decreases by 200 each step.
		for (int i = Data.GameDb.CurStageNum-2; i >= 0 ; i--){
			QList[i].GetComponent<RectTransform>().localPosition = new Vector3(posX,-85,0);
			QList[i].GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
			if (Data.GameDb.stageDatas[i].IsSolved)	{
				QList[i].transform.GetChild(0).GetComponent<Text>().color = PassedColor;
			}
			else {
				QList[i].transform.GetChild(0).GetComponent<Text>().color = NotPlayColor;
			}
			posX = posX-200;
		}

		posX = 400;
		// Starts at index CurStageNum, the first stage after the current one.
		for (int i = Data.GameDb.CurStageNum; i < QList.Length; i++){
			QList[i].GetComponent<RectTransform>().localPosition = new Vector3(posX,-85,0);
			QList[i].GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
			if (Data.GameDb.stageDatas[i].IsSolved)	{
				QList[i].transform.GetChild(0).GetComponent<Text>().color = PassedColor;
			}
			else {
				QList[i].transform.GetChild(0).GetComponent<Text>().color = NotPlayColor;
			}
			posX = posX+200;
		}
	}

    /// <summary>
    /// Going to the background stops every coroutine, then pauses. Returning does nothing here, so
    /// the game stays paused until ResumeGame runs.
    /// </summary>
    void OnApplicationPause(bool pauseStatus) 
    {
        if(pauseStatus)
        {
			StopAllCoroutines();
			PauseGameIfActive();
        }
        else
        {
            
        }
    }

    public void XSolutionRemindBtnClicked() {
        SolutionRemind.SetActive(false);
    }


	/// <summary>
	/// Plays only when the stage is live, and clears m_isGameActive at once so a second correct tap
	/// cannot advance twice. CurStageNum is incremented and saved before any animation, so from
	/// then on the stage just finished is at index CurStageNum-2. For example, finishing stage 4
	/// makes CurStageNum 5 and the stage data stageDatas[3].
	/// </summary>
	IEnumerator AnswerRightAnimation(Vector2 imgpos)
	{
		
		if(m_isGameActive){
			m_isGameActive = false;

			Stages.CurrStage.EndStage();

			Data.GameDb.CurStageNum++;
			Data.GameDb.SaveToDisk();

			float time = 0.3f;

			AnswerRight = true;

			Scenes.Game.DisablePanel.SetActive(true);

			// IsSolved is still false on a first-time solve, because it is set only at the end. A
			// first solve gets 12 clap cycles of 2 × 0.05 s, about 1.2 s; a replayed stage skips
			// the clapping.
			if(!Data.GameDb.stageDatas[Data.GameDb.CurStageNum-2].IsSolved){
				time = 0.05f;
				RightHand.gameObject.SetActive(true);
				LeftHand.gameObject.SetActive(true);
                Singleton<OGAudioMgr>.Instance.PlaySfx(og.GameMgr.Audio.ClappingSFX);
				for (int i = 0; i < 12; i++){
					LeanTween.moveX(RightHand, 155f, time).setEase(LeanTweenType.easeInOutSine);
					LeanTween.moveX(LeftHand, -155f, time).setEase(LeanTweenType.easeInOutSine);
					yield return new WaitForSeconds(time);
					LeanTween.moveX(RightHand, 200f, time).setEase(LeanTweenType.easeInOutSine);
					LeanTween.moveX(LeftHand, -200f, time).setEase(LeanTweenType.easeInOutSine);
					yield return new WaitForSeconds(time);
				}
				RightHand.gameObject.SetActive(false);
				LeftHand.gameObject.SetActive(false);
			}

			og.GameMgr.Scenes.Game.ClueNote.transform.GetChild(1).gameObject.SetActive(false);

			time = 0.5f;
			yield return new WaitForSeconds(0.2f);

            SkipExplainTouchPanel.SetActive(true);

            if (!Data.GameDb.stageDatas[Data.GameDb.CurStageNum-2].IsSolved) {
                if (Stages.CurrStage.IsShowPassAimation) {
                    Scenes.Game.PassTimer.gameObject.SetActive(true);
                    Stages.CurrStage.ShowSolutionAnimation();
                    // The countdown takes 0.01 off the fill every 0.05 s until the panel is tapped
                    // or the fill reaches 0. Starting from the 0.99 set at the end of this
                    // coroutine, that is roughly 100 steps, about 5 seconds.
                    while (!IsPassPanelClicked && (Scenes.Game.PassTimer.transform.GetChild(0).GetComponent<Image>().fillAmount > 0)) {
                        Scenes.Game.PassTimer.transform.GetChild(0).GetComponent<Image>().fillAmount -= 1 / 100f;
                        yield return new WaitForSeconds(0.05f);
                    }
                }
            }
            else {
                // A replayed stage skips the pass animation, and the timer is emptied directly.
                Scenes.Game.PassTimer.transform.GetChild(0).GetComponent<Image>().fillAmount = 0f;
            }

            Scenes.Game.PassTimer.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            yield return new WaitForSeconds(0.2f);

			Data.GameDb.SaveToDisk();
			
            SkipExplainTouchPanel.SetActive(false);
            
			// Marked solved only after the first-solve checks above have read the old value.
			Data.GameDb.stageDatas[Data.GameDb.CurStageNum-2].IsSolved = true;
            // CurStageNum 2 here means stage 1 was just finished; a first-time player is taken to
            // the intro instead of the next stage.
            if (Data.GameDb.FirstPlay && Data.GameDb.CurStageNum == 2)
            {
                IsTeachSolution = true;
                Stages.NextStage.m_view.SetActive(true);
                Scenes.Home.FirstPlayIntro();
            }
            else
            {
                Scenes.Game.m_QImageCheck.localPosition = new Vector3(0, -300, 0);
                og.GameMgr.PlayNextStage();
                Scenes.Game.DisablePanel.SetActive(false);
            }
            // Puts the timer back for the next stage's countdown.
            Scenes.Game.PassTimer.transform.GetChild(0).GetComponent<Image>().fillAmount = 0.99f;
            Scenes.Game.PassTimer.gameObject.SetActive(false);
            Scenes.Game.PassTimer.GetComponent<Image>().color = new Color32(238, 238, 238, 255);
			Stages.CurrStage.SolutionReset();
		}
	}

    public void PassPanelClicked() {
        IsPassPanelClicked = true;
    }

	/// <summary>
	/// Plays only when the stage is live. It places a cross at the tapped position, wobbles a
	/// finger next to it, then charges one mistake, one life and one IQ point and saves them before
	/// animating the lost life icon.
	/// </summary>
	IEnumerator AnswerWrongAnimation(Vector2 imgpos)
    {
		if(m_isGameActive){
            Singleton<OGAudioMgr>.Instance.PlaySfx(og.GameMgr.Audio.WrongSFX);
            Scenes.Game.DisablePanel.SetActive(true);

            Scenes.Game.SubOne.gameObject.SetActive(false);
            Scenes.Game.SubOne.localPosition = new Vector3(0,-44,0);
            Scenes.Game.SubOne.GetComponent<Text>().color = new Color32(203,43,18,255);

            float time = 0.4f;

            Wrong.gameObject.SetActive(true);
            Finger.gameObject.SetActive(true);
            Wrong.localPosition = imgpos;
            // The finger sits 300 units towards the centre and 400 below the cross. For example, a
            // tap at (-200, 100) puts it at (100, -300), and a tap at (200, 100) puts it at (-100,
            // -300).
            Finger.GetComponent<RectTransform>().localPosition = new Vector2(imgpos.x < 0 ? Wrong.localPosition.x + 300 : Wrong.localPosition.x- 300, Wrong.localPosition.y-400);
			LeanTween.rotateZ(Finger.gameObject, -20f, 0.2f).setEase(LeanTweenType.easeInOutSine);
			Singleton<OGCommonAnimations>.Instance.ShakeGameObject(Stages.GameGroup.gameObject, 0.3f, time);
			Singleton<OGCommonAnimations>.Instance.IsShaking = true;
			time = 0.2f;
			yield return new WaitForSeconds(time);
			Singleton<OGCommonAnimations>.Instance.IsShaking = false;
			// Three more rotations of 0.2 s each finish the finger wobble.
			LeanTween.rotateZ(Finger.gameObject, 20, time).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(time);
			LeanTween.rotateZ(Finger.gameObject, -20f, time).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(time);
			LeanTween.rotateZ(Finger.gameObject, 20, time).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(time);
			Wrong.gameObject.SetActive(false);
            Finger.gameObject.SetActive(false);

			Data.GameDb.stageDatas[Data.GameDb.CurStageNum-1].mistake++;
			Data.GameDb.life--;
            Data.GameDb.IQ--;
			Data.GameDb.SaveToDisk();
			int LifeNum = Data.GameDb.life;
            // Input stays blocked when no lives remain, since the fail scene follows.
            if (Data.GameDb.life > 0) {
                og.GameMgr.Scenes.Game.DisablePanel.SetActive(false);
            }

            time = 0.5f;
			// Uses the life count after the decrement as the slot index, which is the slot of the
			// icon just lost.
			Transform LifeObj = Scenes.Game.m_LifeGroup.transform.GetChild(LifeNum);

            yield return new WaitForSeconds(0.3f);
            LeanTween.moveY(LifeObj.GetChild(0).GetComponent<RectTransform>(), -120f, time).setEase(LeanTweenType.easeInOutSine);
			Scenes.Game.SubOne.gameObject.SetActive(true);
			LeanTween.moveY(Scenes.Game.SubOne, -120f, time).setEase(LeanTweenType.easeInOutSine);
			Scenes.Game.IQ.text = Data.GameDb.IQ.ToString();
            yield return new WaitForSeconds(1f);
			LeanTween.textAlpha(Scenes.Game.SubOne, 0, time).setEase(LeanTweenType.easeInOutSine);
			LeanTween.color(LifeObj.GetChild(0).GetComponent<RectTransform>(), new Color32(255,255,255,0), time).setEase(LeanTweenType.easeInOutSine);
			Scenes.Game.SubOne.gameObject.SetActive(false);
			yield return new WaitForSeconds(time);
			LifeObj.GetChild(0).gameObject.SetActive(false);
			LifeObj.GetChild(0).GetComponent<Image>().color = new Color32(255,255,255,255);
			// The icon is hidden and reset to full alpha and y = 0, so Play can show it again
			// later.
			LifeObj.GetChild(0).GetComponent<RectTransform>().localPosition = new Vector3(LifeObj.GetChild(0).GetComponent<RectTransform>().localPosition.x, 0, 0);
			
			if (Data.GameDb.life < 1) {
				og.GameMgr.GoToFailScene();
			}
            yield return new WaitForSeconds(1f);
            og.GameMgr.Scenes.Game.DisablePanel.SetActive(false);

            // Without a clue or solution yet, the clue note flashes twice. With a clue but no
            // solution, the solution reminder is shown instead.
            if (!Data.GameDb.stageDatas[Data.GameDb.CurStageNum-1].IsGetClue && !Data.GameDb.stageDatas[Data.GameDb.CurStageNum-1].IsGetSolution) {
                og.GameMgr.Scenes.Game.ClueNote.transform.GetChild(1).gameObject.SetActive(true);
                Scenes.Game.ClueNoteAni(true);
                yield return new WaitForSeconds(0.5f);
                Scenes.Game.ClueNoteAni(false);
                yield return new WaitForSeconds(0.5f);
                Scenes.Game.ClueNoteAni(true);
                yield return new WaitForSeconds(0.5f);
                Scenes.Game.ClueNoteAni(false);
                yield return new WaitForSeconds(0.5f);
            }
            else if (Data.GameDb.stageDatas[Data.GameDb.CurStageNum - 1].IsGetClue && !Data.GameDb.stageDatas[Data.GameDb.CurStageNum - 1].IsGetSolution) {
                SolutionRemind.SetActive(true);
            }
        }
	}


	/// <summary>
	/// Moves from the finished stage to the new one. Play runs early, so the new stage is set up
	/// behind the strip animation, while m_isGameActive stays false until the end so taps during
	/// the transition are ignored.
	/// </summary>
	IEnumerator FieldEffectAnimation()
	{
		float time = 0.3f;

		QImageFadeIn();

		time = 0.5f;

		Stages.CurrStage.ResetStage();
		Stages.NextStage.ResetStage();
        if (Stages.NextStage.IsQuestionExist)
        {
            Stages.NextStage.m_view.transform.FindChild("Question Text").FindChild("Question").GetComponent<Text>().text = Word.Stage_Title[Stages.NextStage.StageNum - 1];
        }
        
		Stages.CurrStage.m_view.SetActive(false);
		Play();

		// Play has already set Stages.StageNum to the new stage, so this event is named after the
		// stage being entered.
		OG.GoogleAnalytics.BasicEventOnlyOnce("GameScene_EnterStage" + og.GameMgr.Stages.StageNum.ToString("000") + "_AppTimeInMinutes", "GameScene", "EnterStage" + og.GameMgr.Stages.StageNum.ToString("000"), "AppTimeInMinutes", OG.Stats.AppTimeInMinutes);

		yield return new WaitForSeconds(time);

		// Only a transition started by a correct answer shows the check mark on the previous
		// entry, at index CurStageNum-2.
		if (AnswerRight){
			time = 0.3f;

			LeanTween.textColor(QList[Data.GameDb.CurStageNum-2].transform.GetChild(0).GetComponent<RectTransform>(), MiddlePassedColor, time).setEase(LeanTweenType.easeInOutSine);
            Scenes.Game.m_QImageCheck.gameObject.SetActive(true);
            LeanTween.scale(Scenes.Game.m_QImageCheck, Vector3.one, time).setEase(LeanTweenType.easeInOutSine);

			yield return new WaitForSeconds(0.5f);
		}
		AnswerRight = false;
		

        time = 0.18f;

        // Slides the strip one slot left only when MiddleNumInList is behind CurStageNum. The
        // previous centre entry shrinks to scale 1 and moves to -400, and the other earlier
        // entries move 200 further left. For example, going from stage 4 to 5, QList[3] moves from
        // the centre to -400 and QList[2] from -400 to -600.
        for (int i = 0; i < Data.GameDb.CurStageNum-1; i++){
			if (MiddleNumInList < Data.GameDb.CurStageNum) {
				if (i == Data.GameDb.CurStageNum-2) {
					LeanTween.scale(QList[i].GetComponent<RectTransform>(), Vector3.one, time).setEase(LeanTweenType.easeInOutSine);
					LeanTween.move(QList[i].GetComponent<RectTransform>(),new Vector3(-400,-85,0), time).setEase(LeanTweenType.easeInOutSine);
                    LeanTween.moveX(Scenes.Game.m_QImageCheck, -400, time).setEase(LeanTweenType.easeInOutSine);
                    LeanTween.scale(Scenes.Game.m_QImageCheck, new Vector3(0.6f, 0.6f, 0.6f), time).setEase(LeanTweenType.easeInOutSine);

					LeanTween.textColor(QList[i].transform.GetChild(0).GetComponent<RectTransform>(), PassedColor, time).setEase(LeanTweenType.easeInOutSine);
				}
				else {
					LeanTween.moveX(QList[i].GetComponent<RectTransform>(),QList[i].GetComponent<RectTransform>().localPosition.x-200, time).setEase(LeanTweenType.easeInOutSine);
				}
			}
		}
		// Includes the new current entry, which is moved to the centre at scale 3; later entries
		// move 200 left, so QList[5] goes from 600 to 400. The result matches SortQuestionList's
		// layout for the new stage.
		for (int i = QList.Length-1; i >= Data.GameDb.CurStageNum-1; i--){

			if (MiddleNumInList < Data.GameDb.CurStageNum) {
				if (i == Data.GameDb.CurStageNum-1) {
					LeanTween.move(QList[i].GetComponent<RectTransform>(),new Vector3(0,-105,0), time).setEase(LeanTweenType.easeInOutSine);
					LeanTween.scale(QList[i].GetComponent<RectTransform>(), new Vector3(3,3,3), time).setEase(LeanTweenType.easeInOutSine);
					LeanTween.textAlpha(QList[i].transform.GetChild(0).GetComponent<RectTransform>(), 1f, time).setEase(LeanTweenType.easeInOutSine);
				}
				else {
					LeanTween.moveX(QList[i].GetComponent<RectTransform>(),QList[i].GetComponent<RectTransform>().localPosition.x-200, time).setEase(LeanTweenType.easeInOutSine);
				}
			}
		}

		// Records the new centre so a later transition to the same stage does not slide the strip
		// again.
		if (MiddleNumInList < Data.GameDb.CurStageNum){
			MiddleNumInList = Data.GameDb.CurStageNum;
		}



		yield return new WaitForSeconds(0.3f);

		time = 0.3f;
		LeanTween.color(Scenes.Game.m_QImage.GetComponent<RectTransform>(), new Color32(44,44,44,255), time).setEase(LeanTweenType.easeInOutSine);
		// The new current entry turns orange while all the others fade out.
		for (int i = 0; i < QList.Length; i++){
			if (i == Data.GameDb.CurStageNum-1) {
				LeanTween.textColor(QList[i].transform.GetChild(0).GetComponent<RectTransform>(), new Color32(255,182,7,255), time).setEase(LeanTweenType.easeInOutSine);
			}
			else {
                QList[i].transform.GetChild(0).GetComponent<Text>().CrossFadeAlpha(0, time, true);
                LeanTween.color(QList[i].GetComponent<RectTransform>(), new Color32(255,255,255,0), time).setEase(LeanTweenType.easeInOutSine);
			}
		}
        LeanTween.textAlpha(StageTotalNum.GetComponent<RectTransform>(), 0.6f, time).setEase(LeanTweenType.easeInOutSine);
        Scenes.Game.m_QImageCheck.gameObject.SetActive(false);


        yield return new WaitForSeconds(0.7f);
        time = 0.5f;
        QImageFadeOut();
        yield return new WaitForSeconds(0.2f);

        QList[Data.GameDb.CurStageNum-1].transform.GetChild(0).GetComponent<Text>().CrossFadeAlpha(0, 0.3f, true);
        LeanTween.color(QList[Data.GameDb.CurStageNum-1].GetComponent<RectTransform>(), new Color32(255, 255, 255, 0), time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.color(Scenes.Game.m_QImageCheck.GetComponent<RectTransform>(), new Color32(255, 255, 255, 0), time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time + 0.2f);
        Scenes.Game.m_QImage.GetComponent<Image>().color = new Color32(255, 182, 7, 255);

        // Only entries from the current one onwards get their text alpha and background (alpha 51)
        // back, and the current entry's text colour is set by whether it is solved.
        for (int i = QList.Length - 1; i >= Data.GameDb.CurStageNum - 1; i--) {
            if (i != Data.GameDb.CurStageNum - 1) {
                QList[i].transform.GetChild(0).GetComponent<CanvasRenderer>().SetAlpha(1);
                QList[i].GetComponent<Image>().color = new Color32(255, 255, 255, 51);
            }
            else if (Data.GameDb.stageDatas[Data.GameDb.CurStageNum - 1].IsSolved) {
                QList[i].transform.GetChild(0).GetComponent<Text>().color = new Color32(44, 44, 44, 255);
            }
            else {
                QList[i].transform.GetChild(0).GetComponent<Text>().color = new Color32(255, 255, 255, 255);
            }
        }

        // The new stage starts accepting answers only here, after every tween has been started.
        m_isGameActive = true;

		Scenes.Game.m_QImage.SetActive(false);
		Scenes.Game.DisablePanel.SetActive(false);

		

		if (Data.GameDb.stageDatas[Data.GameDb.CurStageNum-1].mistake < 0 && Data.GameDb.CurStageNum != 2) {
			Data.GameDb.stageDatas[Data.GameDb.CurStageNum-1].mistake = 0;
		}

		if (Data.GameDb.life <= 0) {
			GoToFailScene();
		}
    }

    /// <summary>
    /// Fades the backdrop, the total-count label and every strip entry except the current one to
    /// transparent over 0.5 s.
    /// </summary>
    public void QImageFadeOut() {
        float time = 0.5f;
        LeanTween.color(Scenes.Game.m_QImage.GetComponent<RectTransform>(), new Color32(44, 44, 44, 0), time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.textAlpha(StageTotalNum.GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);
        for (int i = 0; i < QList.Length; i++) {
            if (i != Data.GameDb.CurStageNum - 1) {
                QList[i].transform.GetChild(0).GetComponent<Text>().CrossFadeAlpha(0, 0.3f, true);
                LeanTween.color(QList[i].GetComponent<RectTransform>(), new Color32(255, 255, 255, 0), time).setEase(LeanTweenType.easeInOutSine);
            }
        }
    }

    /// <summary>
    /// Resets the check mark to scale 0 so FieldEffectAnimation can scale it up to 1. Each entry's
    /// text alpha is set to 0 and then cross-faded to 1 over 0.3 s, and each background is tweened
    /// to alpha 51.
    /// </summary>
    public void QImageFadeIn() {
        Scenes.Game.m_QImageCheck.localScale = Vector3.zero;
        Scenes.Game.m_QImageCheck.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        StageTotalNum.GetComponent<Text>().color = new Color(1, 1, 1, 0);
        Scenes.Game.m_QImage.GetComponent<Image>().color = new Color32(255, 182, 7, 255);
        Scenes.Game.m_QImage.SetActive(true);
        float time = 0.3f;
        for (int i = 0; i < QList.Length; i++) {
            QList[i].transform.GetChild(0).GetComponent<CanvasRenderer>().SetAlpha(0);
            QList[i].transform.GetChild(0).GetComponent<Text>().CrossFadeAlpha(1, 0.3f, true);
            LeanTween.color(QList[i].GetComponent<RectTransform>(), new Color32(255, 255, 255, 51), time).setEase(LeanTweenType.easeInOutSine);
        }
    }

    /// <summary>
    /// The same clap as in the success animations, but with a narrower swing (105 and 150) and a
    /// chosen number of cycles, taking loop × 0.1 s.
    /// </summary>
    IEnumerator ClapHands(int loop){
		float time = 0.05f;
		RightHand.gameObject.SetActive(true);
		LeftHand.gameObject.SetActive(true);
		for (int i = 0; i < loop; i++) {
			LeanTween.moveX(RightHand, 105f, time).setEase(LeanTweenType.easeInOutSine);
			LeanTween.moveX(LeftHand, -105f, time).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(time);
			LeanTween.moveX(RightHand, 150f, time).setEase(LeanTweenType.easeInOutSine);
			LeanTween.moveX(LeftHand, -150f, time).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(time);
		}
		RightHand.gameObject.SetActive(false);
		LeftHand.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clones the confetti template under the same parent, with random colour channels from 1 to
    /// 254 (the int Random.Range excludes its max), a random rotation, a random x from -630 up to
    /// 630 at y = 1200, and a negative y velocity.
    /// </summary>
    private void ConfettiAnimation() {
        GameObject flower = Instantiate(m_confetti);
        flower.GetComponent<Image>().color = new Color32((byte)UnityEngine.Random.Range(1, 255), (byte)UnityEngine.Random.Range(1, 255), (byte)UnityEngine.Random.Range(1, 255), 255);
        flower.transform.SetParent(m_confetti.transform.parent);
        flower.GetComponent<RectTransform>().localScale = Vector3.one;
        flower.GetComponent<RectTransform>().localRotation = UnityEngine.Random.rotation;
        flower.GetComponent<RectTransform>().localPosition = new Vector3(UnityEngine.Random.Range(-630, 630), 1200);
        flower.GetComponent<Rigidbody2D>().velocity = new Vector2(UnityEngine.Random.Range(3, -3), UnityEngine.Random.Range(-5, -11));
    }

    /// <summary>
    /// Skips child 0, so the template survives only when it is the parent's first child. Destroy is
    /// deferred to the end of the frame, so childCount does not shrink while the loop runs.
    /// </summary>
    void DestroyAllFlower() {
        for (int i = 1; i < m_confetti.transform.parent.childCount; i++) {
            Destroy(m_confetti.transform.parent.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Used for stages above 10. It claps, always runs the pass countdown, then shows the finish
    /// alert and flags that a game reset should be offered. Unlike AnswerRightAnimation it neither
    /// checks nor clears m_isGameActive and does not advance CurStageNum.
    /// </summary>
    IEnumerator FinishedGameAnimation() {
		float time = 0.3f;

        time = 0.05f;
        RightHand.gameObject.SetActive(true);
        LeftHand.gameObject.SetActive(true);
        Singleton<OGAudioMgr>.Instance.PlaySfx(og.GameMgr.Audio.ClappingSFX);
        for (int i = 0; i < 12; i++) {
            LeanTween.moveX(RightHand, 155f, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.moveX(LeftHand, -155f, time).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(time);
            LeanTween.moveX(RightHand, 200f, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.moveX(LeftHand, -200f, time).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(time);
        }
        RightHand.gameObject.SetActive(false);
        LeftHand.gameObject.SetActive(false);



        if (Stages.CurrStage.IsShowPassAimation) {
            Scenes.Game.PassTimer.gameObject.SetActive(true);
            Stages.CurrStage.ShowSolutionAnimation();
            while (!IsPassPanelClicked && (Scenes.Game.PassTimer.transform.GetChild(0).GetComponent<Image>().fillAmount > 0)) {
                Scenes.Game.PassTimer.transform.GetChild(0).GetComponent<Image>().fillAmount -= 1 / 100f;
                yield return new WaitForSeconds(0.05f);
            }
        }

        ShowFinishGameAlert();

        OG.Datastore.GameDb.AskForResetGame = true;

        Singleton<OGVideo>.Instance.StopRecording();
    }

}
