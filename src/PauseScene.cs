/*
 * Runs the in-game pause menu. On enable it syncs the stage, shows the stage view behind the menu
 * and picks which buttons appear from the current stage's saved data. It then fills the clue text,
 * pauses the game and slides the menu panel in. Button handlers either animate local overlays (the
 * clue card, the menu slide-out) with LeanTween inside named coroutines, or hand off to GameMgr to
 * open the solution scene, go home or reset. PreviousSolutionOn is shared with SolutionScene,
 * which reads it to choose its panel and clears it on close.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.Xml.Serialization;
using System.Collections.Generic;

public class PauseScene : OGBaseScene
{
  public RectTransform SolutionBtn;
  public RectTransform ClueBtn;
  public RectTransform PreviousSolutionBtn;
  public Text ClueText;
  public GameObject ClueImage;
  /// <summary>
  /// Set when the clue card is opened; nothing in this class clears it.
  /// </summary>
  [HideInInspector]
  public bool IsClueBtnClicked;
  public GameObject PauseBlackBg;
  public RectTransform PauseBg;
  public GameObject BackBtn;
  [HideInInspector]
  public bool PreviousSolutionOn = false;
  public GameObject PreviousSolutionTrainingImage;
  public GameObject PreviousSolutionBlackBgImage;
  public GameObject ShowingCardBlackBg;

  protected override void OnViewEnable()
  {
    og.GameMgr.Stages.StageNum = Data.GameDb.CurStageNum;
    og.GameMgr.Stages.CurrStage.m_view.SetActive(true);
    // Parks the menu panel at x = -1500, the point ShowPause slides it from.
    PauseBg.localPosition = new Vector3(-1500, -94, 0);
    BackBtn.SetActive(false);
    PauseBlackBg.SetActive(true);
    // stageDatas is zero-based while stage numbers start at 1, so stage 3 reads entry 2; the
    // solution and clue buttons show only once unlocked for that stage.
    if(Data.GameDb.stageDatas[Data.GameDb.CurStageNum - 1].IsGetSolution) {
      SolutionBtn.gameObject.SetActive(true);
    } else {
      SolutionBtn.gameObject.SetActive(false);
    }
    if(Data.GameDb.stageDatas[Data.GameDb.CurStageNum - 1].IsGetClue) {
      ClueBtn.gameObject.SetActive(true);
    } else {
      ClueBtn.gameObject.SetActive(false);
    }
    // Stage 1 has no earlier stage, so the previous-solution button is hidden there.
    if(Data.GameDb.CurStageNum < 2) {
      PreviousSolutionBtn.gameObject.SetActive(false);
    } else {
      PreviousSolutionBtn.gameObject.SetActive(true);
    }
    ClueText.text = Word.Stage_Hint[og.GameMgr.Stages.CurrStage.StageNum - 1][0];
    og.GameMgr.PauseGameIfActive();

    // when dev mode, Test code *************
    if (og.GameMgr.hack_IsPluginEnable) {
      og.GameMgr.Plugin.SetActive(og.GameMgr.hack_IsPluginEnable);
    }
    // when dev mode, Test code *************
    ShowPauseScene();
  }

  public void ShowPauseScene()
  {
    // Stopping by name first makes a repeat call restart the slide instead of running two
    // coroutines on one panel.
    StopCoroutine("ShowPause");
    StartCoroutine("ShowPause");
  }
  
  protected override void OnViewDisable()
  { }
  
  /// <summary>
  /// Resumes with false, unlike HidePause which passes true, then defers to the game scene's home
  /// handler and calls StopRecording.
  /// </summary>
  public void HomeButtonClicked()
  {
    og.GameMgr.ResumeGame( false );
	og.GameMgr.Scenes.Game.HomeBtnClicked();
	Singleton<OGVideo>.Instance.StopRecording();
  }
  
  public void ResetButtonClicked()
  {
    ShowResetAlert();
  }
  
  /// <summary>
  /// Pointer-event overload: flips the pressed button's first-child label, and any label other than
  /// MUSIC ON becomes MUSIC ON. It changes text only, while the parameterless overload toggles the
  /// audio.
  /// </summary>
  public void MusicBtnClicked( BaseEventData eventData )
  {
    PointerEventData pointerEventData = eventData as PointerEventData;
    GameObject btn = pointerEventData.pointerPress;
    
    if( btn.transform.GetChild( 0 ).GetComponent<Text>().text == "MUSIC ON" ) {
      btn.transform.GetChild( 0 ).GetComponent<Text>().text = "MUSIC OFF";
    } else {
      btn.transform.GetChild( 0 ).GetComponent<Text>().text = "MUSIC ON";
    }
  }
  
  /// <summary>
  /// Order matters: the training overlay is closed first, and PreviousSolutionOn is set before
  /// PopupSolutionScene so that SolutionScene, which reads it in OnViewEnable, loads the previous
  /// stage.
  /// </summary>
  public void OnPreviousBtnClick() {
    OG.GoogleAnalytics.BasicEventOnlyOnce("PauseScene_OnPreviousBtnClick_AppTimeInMinutes", "PauseScene", "OnPreviousBtnClick", "AppTimeInMinutes", OG.Stats.AppTimeInMinutes);
    TeachSolutionOKBtnClicked();
    PreviousSolutionOn = true;
    og.GameMgr.PopupSolutionScene();
  }

  public void BackBtnClicked() {
    StopCoroutine("HidePause");
    StartCoroutine("HidePause");
  }

  public void SolutionBtnClicked() {
    OG.GoogleAnalytics.BasicEventOnlyOnce("PauseScene_SolutionBtnClicked_AppTimeInMinutes", "PauseScene", "SolutionBtnClicked", "AppTimeInMinutes",  OG.Stats.AppTimeInMinutes);
    og.GameMgr.PopupSolutionScene();
  }

  public void ClueBtnClicked() {
    OG.GoogleAnalytics.BasicEventOnlyOnce("PauseScene_ClueBtnClicked_AppTimeInMinutes", "PauseScene", "ClueBtnClicked", "AppTimeInMinutes",  OG.Stats.AppTimeInMinutes);
    IsClueBtnClicked = true;
    StopCoroutine("ClueOpen");
    StartCoroutine("ClueOpen");
  }

  public void ClueOKClicked() {
    StopCoroutine("ClueClose");
    StartCoroutine("ClueClose");
  }

  /// <summary>
  /// Toggles the saved music flag, then stops or starts the background music to match, and writes
  /// GameDb to disk in either case.
  /// </summary>
  public void MusicBtnClicked()
  {
    if(OG.Datastore.GameDb.musicEnabled){
      OG.Datastore.GameDb.musicEnabled = false;
      Singleton<OGAudioMgr>.Instance.StopBgm();
    }else{
      OG.Datastore.GameDb.musicEnabled = true;
      Singleton<OGAudioMgr>.Instance.PlayBgm(og.GameMgr.Audio.BGM, true);
    }
    OG.Datastore.SaveGameDbToDisk();
  }

  public void TeachSolutionOKBtnClicked()
  {
    PreviousSolutionTrainingImage.SetActive(false);
    PreviousSolutionBlackBgImage.SetActive(false);
    og.GameMgr.IsTeachSolution = false;
  }

  /// <summary>
  /// Two 0.3 s steps: the backdrop fades from alpha 0 to 0.8, then the card, clue text, first-child
  /// text and OK label fade in, about 0.6 s in total.
  /// </summary>
  IEnumerator ClueOpen() {
    float time = 0.3f;
    ShowingCardBlackBg.GetComponent<Image>().color = new Color32(0, 0, 0, 0);
    ShowingCardBlackBg.SetActive(true);
    LeanTween.alpha(ShowingCardBlackBg.GetComponent<RectTransform>(), 0.8f, time).setEase(LeanTweenType.easeInOutSine);
    yield return new WaitForSeconds(time);
    ClueImage.SetActive(true);
    LeanTween.color(ClueImage.GetComponent<RectTransform>(), new Color32(255, 255, 255, 255), time).setEase(LeanTweenType.easeInOutSine);
    LeanTween.textAlpha(ClueText.GetComponent<RectTransform>(), 1f, time).setEase(LeanTweenType.easeInOutSine);
    LeanTween.textAlpha(ClueImage.transform.GetChild(0).GetComponent<RectTransform>(), 1f, time).setEase(LeanTweenType.easeInOutSine);
    LeanTween.textAlpha(ClueImage.transform.FindChild("OK Btn Panel").GetChild(0).GetComponent<RectTransform>(), 1f, time).setEase(LeanTweenType.easeInOutSine);
    yield return new WaitForSeconds(time);
  }

  /// <summary>
  /// Runs all fades of ClueOpen in reverse at once, deactivating the backdrop and card only after
  /// they reach alpha 0.
  /// </summary>
  IEnumerator ClueClose() {
    float time = 0.3f;
    LeanTween.alpha(ShowingCardBlackBg.GetComponent<RectTransform>(), 0f, time).setEase(LeanTweenType.easeInOutSine);
    LeanTween.color(ClueImage.GetComponent<RectTransform>(), new Color32(255, 255, 255, 0), time).setEase(LeanTweenType.easeInOutSine);
    LeanTween.textAlpha(ClueText.GetComponent<RectTransform>(), 0f, time).setEase(LeanTweenType.easeInOutSine);
    LeanTween.textAlpha(ClueImage.transform.GetChild(0).GetComponent<RectTransform>(), 0f, time).setEase(LeanTweenType.easeInOutSine);
    LeanTween.textAlpha(ClueImage.transform.FindChild("OK Btn Panel").GetChild(0).GetComponent<RectTransform>(), 0f, time).setEase(LeanTweenType.easeInOutSine);
    yield return new WaitForSeconds(time);
    ShowingCardBlackBg.SetActive(false);
    ClueImage.SetActive(false);
  }

  IEnumerator ShowPause() {
    float time = 0.4f;
    BackBtn.SetActive(true);
    LeanTween.moveX (PauseBg, -650, time).setEase (LeanTweenType.easeInOutSine);
    yield return new WaitForSeconds (time);
  }

  /// <summary>
  /// The game resumes only after the 0.4 s slide back to x = -1500; once back in the game scene,
  /// zero or fewer lives goes straight to the fail scene.
  /// </summary>
  IEnumerator HidePause() {
    float time = 0.4f;
    LeanTween.moveX (PauseBg, -1500, time).setEase (LeanTweenType.easeInOutSine);
    yield return new WaitForSeconds (time);
    BackBtn.SetActive (false);
    PauseBlackBg.SetActive (false);
    og.GameMgr.ResumeGame(true);
    og.GameMgr.GoToGameScene();
    og.GameMgr.Stages.CurrStage.m_view.SetActive (true);
    og.GameMgr.TutorailCamera.gameObject.SetActive(false);
    og.GameMgr.CameraBlur.enabled = false;
    if ( Data.GameDb.life <= 0 ) {
      og.GameMgr.GoToFailScene ();
    }
  }


  public void ShowResetAlert()
  {
    string title = "Reset Game";
    string message = "Are you sure to reset game?";
    string closeBtnText = "Cancel";
    string okBtnText = "OK";
    
    // Index 0 changes nothing; any other index calls the home scene's ResetGame and
    // PlayButtonClicked, then GoToHomeScene.
    OnAlertDismissedDelegate resetAlertCallback = ( int btnIdx ) =>
    {
      if( btnIdx == 0 )
        return;
      
      og.GameMgr.Scenes.Home.ResetGame();
      og.GameMgr.Scenes.Home.PlayButtonClicked();
      og.GameMgr.GoToHomeScene();
    };
    OG.NativeHelper.ShowAlert( title, message, closeBtnText, okBtnText, resetAlertCallback);
  }

  public void ShowPREVSolutionTraining() {
    PreviousSolutionTrainingImage.SetActive(true);
    PreviousSolutionBlackBgImage.SetActive(true);
  }

}
