/*
 * Opens and closes the solution popup for one stage. OnViewEnable loads the stage's panel prefab
 * from Resources, parents it, copies its sentence and starts the show coroutine, which fades or
 * slides the popup in before starting the panel's own animation. OnOKButtonDown runs the hide
 * coroutine, which either fades out or flies a highlight onto the pause menu's solution button. It
 * then unlocks the stage's solution, clears the training and previous-solution flags, saves and
 * destroys the panel. PauseScene.PreviousSolutionOn decides throughout whether the current or
 * previous stage is used.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SolutionScene : OGBaseScene
{
  public GameObject m_BackgroungImage;
  public GameObject m_solutionText;
  public GameObject m_solutionStagePanel;
  public GameObject m_solutionPanel;
  public GameObject m_solutionBgImage;
  public Text       m_solutionTitleText;
  /// <summary>
  /// The panel instantiated for the open popup; destroyed at the end of the hide coroutine.
  /// </summary>
  private GameObject currentStagePanel;

  public override void Init()
  {
    m_solutionPanel.SetActive(false);
  }
  
  protected override void OnViewEnable()
  {
    // Prefab names pad the stage number to three digits, so stage 9 loads
    // Prefabs/SolutionScene/SolutionPanel009.
    if(!og.GameMgr.Scenes.Pause.PreviousSolutionOn) {
      currentStagePanel = GameObject.Instantiate(Resources.Load("Prefabs/SolutionScene/SolutionPanel" + og.GameMgr.Stages.CurrStage.StageNum.ToString("000"))) as GameObject;
    } else {
      currentStagePanel = GameObject.Instantiate(Resources.Load("Prefabs/SolutionScene/SolutionPanel" + og.GameMgr.Stages.PreviousStage.StageNum.ToString("000"))) as GameObject;
    }
    if(!og.GameMgr.Scenes.Pause.PreviousSolutionOn) {
      m_solutionTitleText.text = "SOLUTION";
    } else {
      m_solutionTitleText.text = "PREVIOUS SOLUTION";
    }
    // Zero offsets put the panel's edges on its anchors inside the host, and scale one undoes any
    // scale picked up from reparenting.
    currentStagePanel.transform.SetParent(m_solutionStagePanel.transform);
    currentStagePanel.transform.localScale = Vector3.one;
    currentStagePanel.GetComponent<RectTransform>().offsetMin = Vector2.zero;
    currentStagePanel.GetComponent<RectTransform>().offsetMax = Vector2.zero;
    currentStagePanel.SetActive(true);
    m_BackgroungImage.GetComponent<Image>().color = new Color32 (0, 0, 0, 0);
    m_BackgroungImage.SetActive (true);
    m_solutionText.GetComponent<Text>().text = currentStagePanel.GetComponent<SolutionStagePanel>().GetSolutionText();
    // Cancels a show or hide still in progress so only the new show drives the popup.
    StopAllCoroutines();
    StartCoroutine("PlayShowSolutionPanelAnimation");
  }
  
  protected override void OnViewDisable()
  {
  }

  IEnumerator PlayShowSolutionPanelAnimation() {
    yield return new WaitForEndOfFrame();
    og.GameMgr.Scenes.Game.m_SolutionTextBg.gameObject.SetActive(false);
    LeanTween.alpha(m_BackgroungImage.GetComponent<RectTransform>(), 0.8f, 0.4f).setEase(LeanTweenType.easeInOutSine);
    m_solutionPanel.SetActive(true);
    // An unlocked or previous solution fades in place. Each Image and Text is set to alpha 0,
    // whatever a last close left, and then tweened back to 1 over 0.4 s.
    if(Data.GameDb.stageDatas[Data.GameDb.CurStageNum - 1].IsGetSolution || og.GameMgr.Scenes.Pause.PreviousSolutionOn) {
      float time = 0.4f;
      foreach(Image image in m_solutionPanel.GetComponentsInChildren<Image>()) {
        image.color = new Color(image.color.r, image.color.g, image.color.b, 0f);
        LeanTween.alpha(image.GetComponent<RectTransform>(), 1f, time);
      }
      foreach(Text text in m_solutionPanel.GetComponentsInChildren<Text>()) {
        text.color = new Color(text.color.r, text.color.g, text.color.b, 0f);
        LeanTween.textAlpha(text.GetComponent<RectTransform>(), 1f, time);
      }
      foreach(Image image in m_solutionPanel.GetComponents<Image>()) {
        image.color = new Color(image.color.r, image.color.g, image.color.b, 0f);
        LeanTween.alpha(image.GetComponent<RectTransform>(), 1f, time);
      }
      foreach(Text text in m_solutionPanel.GetComponents<Text>()) {
        text.color = new Color(text.color.r, text.color.g, text.color.b, 0f);
        LeanTween.textAlpha(text.GetComponent<RectTransform>(), 1f, time);
      }
      yield return new WaitForSeconds(time);
    } else {
      // Not yet unlocked: a past fade-out can leave graphics at alpha 0, so alpha goes back to 1
      // first, then the panel rises from 1149 units below to y = 0 over 0.4 s.
      SolutionReset();
      m_solutionPanel.GetComponent<RectTransform>().localPosition = new Vector3(0, -1149, 0);
      float time = 0.4f;
      m_solutionPanel.GetComponent<RectTransform>().anchoredPosition = Vector3.down * 1149;
      LeanTween.moveLocalY( m_solutionPanel, 0, time).setEase(LeanTweenType.easeInOutSine);
      yield return new WaitForSeconds(0.5f);
    }
    // The stage panel's animation starts only once the popup is in place.
    currentStagePanel.GetComponent<SolutionStagePanel>().PlaySolutionAnimation();
    yield return new WaitForEndOfFrame();
  }

  /// <summary>
  /// Only the backdrop fade runs in every case; with training on for a stage already unlocked,
  /// neither branch runs and the popup is removed after one frame.
  /// </summary>
  IEnumerator PlayHideSolutionPanelAnimation() {
    LeanTween.alpha(m_BackgroungImage.GetComponent<RectTransform>(), 0f, 0.4f).setEase(LeanTweenType.easeInOutSine);
    if(!Data.GameDb.SolutionTraining || og.GameMgr.Scenes.Pause.PreviousSolutionOn) {
      float time = 0.4f;
      foreach(Image image in m_solutionPanel.GetComponentsInChildren<Image>()) {
        LeanTween.alpha(image.GetComponent<RectTransform>(), 0f, time);
      }
      foreach(Text text in m_solutionPanel.GetComponentsInChildren<Text>()) {
        LeanTween.textAlpha(text.GetComponent<RectTransform>(), 0f, time);
      }
      foreach(Image image in m_solutionPanel.GetComponents<Image>()) {
        LeanTween.alpha(image.GetComponent<RectTransform>(), 0f, time);
      }
      foreach(Text text in m_solutionPanel.GetComponents<Text>()) {
        LeanTween.textAlpha(text.GetComponent<RectTransform>(), 0f, time);
      }
      yield return new WaitForSeconds(time);
      // Closed over the game rather than over pause: the stage is the player's again.
      if(!og.GameMgr.Scenes.Pause.m_canvas.activeSelf) {
        og.GameMgr.m_isGameActive = true;
      }
    } else if(!Data.GameDb.stageDatas[Data.GameDb.CurStageNum - 1].IsGetSolution && Data.GameDb.SolutionTraining) {
      float time = 0.4f;
      m_solutionBgImage.GetComponent<RectTransform>().localScale = new Vector3 (5.4f, 7.55f, 0f);
      m_solutionBgImage.GetComponent<Image>().color = new Color32 (255, 182, 7, 0);
      m_solutionBgImage.SetActive (true);
      LeanTween.alpha(m_solutionBgImage.GetComponent<RectTransform>(), 1f, time).setEase(LeanTweenType.easeInOutSine);
      yield return new WaitForSeconds (time);
      m_solutionPanel.SetActive(false);
      m_BackgroungImage.SetActive (false);
      og.GameMgr.GoToPauseScene ();
      // Kept active after switching to pause so the amber card stays visible while it flies onto
      // the menu.
      m_canvas.SetActive (true);
      // The card shrinks to 2 x 1, moves to (-229, -894.5), then shrinks to 1 x 0.5 in 0.15 s and
      // is hidden after 0.25 s.
      LeanTween.scale(m_solutionBgImage.GetComponent<RectTransform>(), new Vector3(2f, 1f, 0f), time).setEase(LeanTweenType.easeInOutSine);
      yield return new WaitForSeconds (time);
      LeanTween.move(m_solutionBgImage.GetComponent<RectTransform>(), new Vector2(-229f, -894.5f), time).setEase(LeanTweenType.easeInOutSine);
      yield return new WaitForSeconds (time);
      LeanTween.scale(m_solutionBgImage.GetComponent<RectTransform>(), new Vector3(1f, 0.5f, 0f), 0.15f).setEase(LeanTweenType.easeInOutSine);
      yield return new WaitForSeconds (0.25f);
      m_solutionBgImage.SetActive (false);
      og.GameMgr.Scenes.Pause.SolutionBtn.GetComponent<Image>().color = new Color32 (255, 255, 255, 0);
      og.GameMgr.Scenes.Pause.SolutionBtn.gameObject.SetActive(true);
      m_solutionBgImage.SetActive(false);
      LeanTween.color(og.GameMgr.Scenes.Pause.SolutionBtn.GetComponent<RectTransform>(), new Color32 (255, 255, 255, 255), time).setEase(LeanTweenType.easeInOutSine);
      yield return new WaitForSeconds (time);
      // Two pulses to 1.1 and back at 0.15 s per step, 0.6 s in total.
      time = 0.15f;
      LeanTween.scale(og.GameMgr.Scenes.Pause.SolutionBtn.GetComponent<RectTransform>(), new Vector3(1.1f, 1.1f, 1.1f), time).setEase(LeanTweenType.easeInOutSine);
      yield return new WaitForSeconds (time);
      LeanTween.scale(og.GameMgr.Scenes.Pause.SolutionBtn.GetComponent<RectTransform>(), Vector3.one, time).setEase(LeanTweenType.easeInOutSine);
      yield return new WaitForSeconds (time);
      LeanTween.scale(og.GameMgr.Scenes.Pause.SolutionBtn.GetComponent<RectTransform>(), new Vector3(1.1f, 1.1f, 1.1f), time).setEase(LeanTweenType.easeInOutSine);
      yield return new WaitForSeconds (time);
      LeanTween.scale(og.GameMgr.Scenes.Pause.SolutionBtn.GetComponent<RectTransform>(), Vector3.one, time).setEase(LeanTweenType.easeInOutSine);
      yield return new WaitForSeconds (time);
    }
    // A previous-stage view unlocks nothing; otherwise the current stage's entry, at its number
    // minus one, is marked as unlocked.
    if(!og.GameMgr.Scenes.Pause.PreviousSolutionOn) {
      Data.GameDb.stageDatas[Data.GameDb.CurStageNum - 1].IsGetSolution = true;
    }
    // Both flags are cleared on every close, so the next popup opens in normal mode; SaveToDisk
    // persists the unlock.
    Data.GameDb.SolutionTraining = false;
    og.GameMgr.Scenes.Pause.PreviousSolutionOn = false;
    Data.GameDb.SaveToDisk();
    yield return new WaitForEndOfFrame();
    m_solutionPanel.SetActive(false);
    m_canvas.SetActive(false);
    // The instance is destroyed first so the prefab loaded in OnViewEnable is no longer in use
    // when unused assets are unloaded.
    Destroy(currentStagePanel);
    Resources.UnloadUnusedAssets();
  }

  public void OnOKButtonDown() {
    // Stops a show coroutine still running, so its fades or its late PlaySolutionAnimation call
    // cannot overlap the hide.
    StopAllCoroutines();
    StartCoroutine("PlayHideSolutionPanelAnimation");
  }

  /// <summary>
  /// Restores full alpha to each active Image and Text on the popup and its children, keeping their
  /// colours.
  /// </summary>
  public void SolutionReset() {
    foreach(Image image in m_solutionPanel.GetComponentsInChildren<Image>()) {
      image.color = new Color(image.color.r, image.color.g, image.color.b, 1f);
    }
    foreach(Text text in m_solutionPanel.GetComponentsInChildren<Text>()) {
      text.color = new Color(text.color.r, text.color.g, text.color.b, 1f);
    }
    foreach(Image image in m_solutionPanel.GetComponents<Image>()) {
      image.color = new Color(image.color.r, image.color.g, image.color.b, 1f);
    }
    foreach(Text text in m_solutionPanel.GetComponents<Text>()) {
      text.color = new Color(text.color.r, text.color.g, text.color.b, 1f);
    }
  }
}
