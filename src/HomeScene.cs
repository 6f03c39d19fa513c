/*
 * Runs the home screen, the scripted first-play tutorial and the move from either into gameplay.
 * When the view is enabled the title slides in and the buttons fade up; Play fades the title and
 * starts a coroutine that lowers the camera blur in steps, resets the current stage and starts the
 * game. The tutorial is a chat-style dialog in which each answer-button handler starts the next
 * step coroutine. The steps share questionNum and answerNum as cursors into the Questions, Answers
 * and m_AnsBtn children, so they must run in order from 1 to 6, after QuestionAndAnswerHide has
 * reset the dialog. A flag set by the intro button makes the last step, or Skip, go back to the
 * home screen instead of starting play.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene controller whose OnViewEnable and OnViewDisable overrides are the entry and exit hooks of
/// OGBaseScene.
/// </summary>
public class HomeScene : OGBaseScene
{
    public float PeopleNum = 12837f;
    public float x = 12837f;

    public GameObject m_DialogCanvas = null;
    public RectTransform m_HomeGroup;
    public GameObject Dialog;
    public GameObject m_AnsBtn;
    public GameObject DisablePanel;
    public GameObject Dot;
    public RectTransform Title;
    public GameObject PlayBtn;
    public GameObject SkipBtn;
    public GameObject IntroBtn;

    /// <summary>
    /// Index of the answer button and answer entry for the current tutorial step; each step after
    /// the first shows answer answerNum and then increments it.
    /// </summary>
    private int answerNum;
    /// <summary>
    /// Index of the next hidden question in the dialog's Questions child; a question is revealed at
    /// this index and then the index is incremented, so the dot is always placed on the question
    /// about to appear.
    /// </summary>
    private int questionNum;
    /// <summary>
    /// Set only by OnIntroBtnClick; TutorialStep6 and SkipBtnClicked read it to go back home
    /// instead of starting play, then clear it.
    /// </summary>
    private bool IsIntroToHomeTransition = false;
    /// <summary>
    /// Running count of dot hops, kept between runs; taken modulo 3 it picks which of the Dot's
    /// three children hops next.
    /// </summary>
    public int DotJumpNum = 0;
    /// <summary>
    /// Resting y of an answer button after it slides up from the parked y of -1200 set in
    /// QuestionAndAnswerHide.
    /// </summary>
    private int BtnPositionY = -820;

    protected override void OnViewEnable()
    {
        
        #region "Set title and button invisible"
        
        // Parks the title above the screen at y 1200 so that ShowHome can slide it down to 730.
        Title.localPosition = new Vector3(0, 1200, 0);
        // Restores full opacity because PlayAnimation fades the title to alpha 0.
        Title.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        // These blur values (6 iterations, spread 1) are the start values that the fade-out loops
        // in HomeToStageTransition and SkipAnimation count down from.
        og.GameMgr.CameraBlur.iterations = 6; og.GameMgr.CameraBlur.blurSpread = 1f; og.GameMgr.CameraBlur.enabled = true;
        // The stage number follows the saved progress only while it is below 12; at 12 or more the
        // previous StageNum is kept.
        if (Data.GameDb.CurStageNum < 12) { og.GameMgr.Stages.StageNum = Data.GameDb.CurStageNum; }
        og.GameMgr.Stages.CurrStage.m_view.SetActive(true);
        
        m_canvas.SetActive(true);
        m_DialogCanvas.SetActive(false);
        // Deactivating and then reactivating the camera object makes Unity run its components'
        // disable and enable callbacks again.
        og.GameMgr.TutorailCamera.gameObject.SetActive(false);
        og.GameMgr.TutorailCamera.gameObject.SetActive(true);
        og.GameMgr.Scenes.Game.NoteReset();
        #endregion
        // Coroutines started by name can be stopped by the same name, so stopping first means a
        // repeated enable restarts the title animation instead of running two copies.
        StopCoroutine("ShowHome");
        StartCoroutine("ShowHome");
    }

    protected override void OnViewDisable()
    {
        OGBackdoor.Instance.HideKnob();
    }

    /// <summary>
    /// Either shows the reset alert when the save asks for a reset, or sorts the question list and,
    /// below stage 12, starts the title fade and the move into the stage.
    /// </summary>
    public void PlayButtonClicked()
    {
        if (OG.Datastore.GameDb.AskForResetGame)
        {
            og.GameMgr.Scenes.Pause.ShowResetAlert();
        }
        else
        {
            og.GameMgr.SortQuestionList();
            if (Data.GameDb.CurStageNum < 12)
            {
                OGBackdoor.Instance.HideKnob();
                StopCoroutine("PlayAnimation");
                StartCoroutine("PlayAnimation");
            }
        }

        // The analytics events are sent on both branches. ToString("000") zero-pads the stage, so
        // stage 3 gives the event name "GameScene_EnterStage003_numOfMistake". stageDatas is
        // indexed by StageNum - 1, which treats stage numbers as 1-based.
        OG.GoogleAnalytics.BasicEventOnlyOnce("GameScene_EnterStage" + og.GameMgr.Stages.StageNum.ToString("000") + "_numOfMistake", "GameScene", "EnterStage" + og.GameMgr.Stages.StageNum.ToString("000"), "numOfMistake", OG.Datastore.GameDb.stageDatas[og.GameMgr.Stages.StageNum - 1].mistake);
        OG.GoogleAnalytics.BasicEventOnlyOnce("GameScene_EnterStage" + og.GameMgr.Stages.StageNum.ToString("000") + "_AppTimeInMinutes", "GameScene", "EnterStage" + og.GameMgr.Stages.StageNum.ToString("000"), "AppTimeInMinutes", OG.Stats.AppTimeInMinutes);
    }

    /// <summary>
    /// Switches from the home canvas to the tutorial dialog, rewinds both cursors, hides every
    /// question and answer, puts the dialog back at y 0 and starts TutorialStep1.
    /// </summary>
    public void FirstPlayIntro()
    {
        OGBackdoor.Instance.HideKnob();
        og.GameMgr.CameraBlur.enabled = true;
        og.GameMgr.CameraBlur.iterations = 6; og.GameMgr.CameraBlur.blurSpread = 1f;
        
        og.GameMgr.Scenes.Game.NoteReset();
        m_DialogCanvas.SetActive(true);
        m_canvas.SetActive(false);
        og.GameMgr.TutorailCamera.gameObject.SetActive(true);
        answerNum = 0;
        questionNum = 0;
        QuestionAndAnswerHide();
        Dialog.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        FirstPlayViewEnable();
        // The stage view is hidden here, and TutorialStep1 turns it back on.
        og.GameMgr.Stages.CurrStage.m_view.SetActive(false);
    }

    public void ResetBtnClicked()
    {
        ResetGame();

    }

    /// <summary>
    /// Wipes saved progress, goes back to stage 1, rewinds the tutorial cursors and dialog, and
    /// disables all stage views; it does not start the tutorial itself.
    /// </summary>
    public void ResetGame()
    {
        Data.GameDb.ResetDb();
        og.GameMgr.Stages.StageNum = 1;
        og.GameMgr.MiddleNumInList = 1;
        m_canvas.SetActive(true);
        answerNum = 0;
        questionNum = 0;
        og.GameMgr.Stages.DisableAllStages();
        QuestionAndAnswerHide();
        Dialog.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// The flag is set after FirstPlayIntro, so it is already true by the time the player reaches
    /// step 6 or presses Skip.
    /// </summary>
    public void OnIntroBtnClick()
    {
        FirstPlayIntro();
        IsIntroToHomeTransition = true;
    }

    //////////////////
    ///   TITLE
    IEnumerator ShowHome()
    {
        // The play and intro buttons start fading in only after the 0.5 s title slide has
        // finished.
        float time = 0.5f;
        LeanTween.moveY(Title, 730, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);

        LeanTween.color(PlayBtn.GetComponent<RectTransform>(), new Color32(255,255,255,255), time).setEase(LeanTweenType.easeInOutSine);
        // The intro button appears only once saved progress is past stage 1; otherwise it is
        // hidden.
        if (OG.Datastore.GameDb.CurStageNum > 1)
        {
            IntroBtn.SetActive(true);
            LeanTween.alpha(IntroBtn.GetComponent<RectTransform>(), 1, time).setEase(LeanTweenType.easeInOutSine);
        }
        else
        {
            IntroBtn.SetActive(false);

        }
        yield return new WaitForSeconds(time);
    }

    IEnumerator PlayAnimation()
    {
        float time = 0.5f;
        LeanTween.color(Title, new Color32(255, 255, 255, 0), time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.alpha(IntroBtn.GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);
        // The stage transition starts at the same moment as the fade, not after the 0.5 s wait.
        FirstPlayBtnClicked();
        yield return new WaitForSeconds(time);

    }

    /// <summary>
    /// One pulse of the current answer button: it grows to 1.3 times its size over 0.15 s and
    /// shrinks back over 0.15 s. TutorialStep2 stops it when the player answers.
    /// </summary>
    IEnumerator BtnBreathAnimation()
    {
        float time = 0.15f;
        LeanTween.scale(m_AnsBtn.transform.GetChild(answerNum).GetComponent<RectTransform>(),new Vector3(1.3f, 1.3f, 1.3f), time).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(time);
        LeanTween.scale(m_AnsBtn.transform.GetChild(answerNum).GetComponent<RectTransform>(), Vector3.one, time).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(time);
    }

    //////////////////
    ///   Tutorial PLAY
    IEnumerator TutorialStep1()
    {
        // Skip stays hidden during the opening sequence and reappears 2 s after the first answer
        // button becomes usable.
        SkipBtn.SetActive(false);
        DisablePanel.SetActive(true);
        og.GameMgr.Stages.CurrStage.m_view.SetActive(true);
        og.GameMgr.TutorailCamera.gameObject.SetActive(false);
        og.GameMgr.TutorailCamera.gameObject.SetActive(true);

        float time = 0.3f;
        // The dot starts at a fixed y of 827 for the first question, before the dialog has any
        // offset.
        Dot.GetComponent<RectTransform>().localPosition = new Vector3(Dot.GetComponent<RectTransform>().localPosition.x, 827, 0);
        // One hop lasts 0.26 s, so the 0.6 s wait covers it before question 0 appears.
        DotJumpTimes(1);
        yield return new WaitForSeconds(0.6f);
        
        time = 0.5f;
        Dialog.transform.GetChild(0).gameObject.SetActive(true);
        Dialog.transform.FindChild("Questions").GetChild(questionNum).gameObject.SetActive(true);
        questionNum++;
        yield return new WaitForSeconds(time);

        // The dot's y is the next question's local y plus the dialog's current y, so it lines up
        // with the place where that question will appear even after the dialog has scrolled.
        Dot.GetComponent<RectTransform>().localPosition = new Vector3(Dot.GetComponent<RectTransform>().localPosition.x, Dialog.transform.FindChild("Questions").GetChild(questionNum).GetComponent<RectTransform>().localPosition.y + Dialog.GetComponent<RectTransform>().localPosition.y, 0);
        DotJumpTimes(2);
        yield return new WaitForSeconds(1.0f);
        Dialog.transform.FindChild("Questions").GetChild(questionNum).gameObject.SetActive(true);
        questionNum++;
        yield return new WaitForSeconds(0.5f);

        time = 0.3f;
        // Shows answer button 0, which slides from y -1200 up to BtnPositionY.
        m_AnsBtn.transform.GetChild(answerNum).gameObject.SetActive(true);
        LeanTween.moveY(m_AnsBtn.transform.GetChild(answerNum).GetComponent<RectTransform>(), BtnPositionY, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);
        // DisablePanel is on while a step animates and is turned off once the answer button is in
        // place.
        DisablePanel.SetActive(false);
        StopCoroutine("BtnBreathAnimation");
        StartCoroutine("BtnBreathAnimation");
        yield return new WaitForSeconds(2f);
        SkipBtn.SetActive(true);
    }

    /// <summary>
    /// Step after the first answer: shows answer 0, moves answerNum to 1, reveals question 2 after
    /// a two-hop dot and slides in answer button 1.
    /// </summary>
    IEnumerator TutorialStep2()
    {
        float time = 0.3f;
        StopCoroutine("BtnBreathAnimation");
        DisablePanel.SetActive(true);
        // The button is deactivated right after its fade starts, and its written answer is shown
        // in the dialog in its place.
        LeanTween.color(m_AnsBtn.transform.GetChild(answerNum).gameObject.GetComponent<RectTransform>(), new Color32(255,255,255,0), time).setEase(LeanTweenType.easeInOutSine);
        m_AnsBtn.transform.GetChild(answerNum).gameObject.SetActive(false);
        Dialog.transform.FindChild("Answers").GetChild(answerNum).gameObject.SetActive(true);
        answerNum++;

        yield return new WaitForSeconds(0.5f);
        Dot.GetComponent<RectTransform>().localPosition = new Vector3(Dot.GetComponent<RectTransform>().localPosition.x, Dialog.transform.FindChild("Questions").GetChild(questionNum).GetComponent<RectTransform>().localPosition.y + Dialog.GetComponent<RectTransform>().localPosition.y, 0);
        DotJumpTimes(2);
        yield return new WaitForSeconds(1.0f);
        Dialog.transform.FindChild("Questions").GetChild(questionNum).gameObject.SetActive(true);
        questionNum++;
        yield return new WaitForSeconds(0.3f);

        time = 0.3f;
        m_AnsBtn.transform.GetChild(answerNum).gameObject.SetActive(true);
        LeanTween.moveY(m_AnsBtn.transform.GetChild(answerNum).GetComponent<RectTransform>(), BtnPositionY, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);
        DisablePanel.SetActive(false);
    }

    /// <summary>
    /// Reveals questions 3, 4 and 5, scrolling the dialog up to y 197, 452 and 642 after each, then
    /// slides in answer button 2.
    /// </summary>
    IEnumerator TutorialStep3()
    {
        float time = 0.3f;
        DisablePanel.SetActive(true);
        LeanTween.color(m_AnsBtn.transform.GetChild(answerNum).gameObject.GetComponent<RectTransform>(), new Color32(255, 255, 255, 0), time).setEase(LeanTweenType.easeInOutSine);
        m_AnsBtn.transform.GetChild(answerNum).gameObject.SetActive(false);
        Dialog.transform.FindChild("Answers").GetChild(answerNum).gameObject.SetActive(true);
        answerNum++;

        yield return new WaitForSeconds(0.5f);
        Dot.GetComponent<RectTransform>().localPosition = new Vector3(Dot.GetComponent<RectTransform>().localPosition.x, Dialog.transform.FindChild("Questions").GetChild(questionNum).GetComponent<RectTransform>().localPosition.y + Dialog.GetComponent<RectTransform>().localPosition.y, 0);
        DotJumpTimes(2);
        yield return new WaitForSeconds(1.0f);
        Dialog.transform.FindChild("Questions").GetChild(questionNum).gameObject.SetActive(true);


        time = 0.2f;
        // Every dialog scroll runs for 0.2 s, within the 0.3 s wait that follows it.
        LeanTween.moveY(Dialog.GetComponent<RectTransform>(), 197, time).setEase(LeanTweenType.easeInOutSine);
        time = 0.3f;
        questionNum++;
        yield return new WaitForSeconds(time);

        // Here the dot uses fixed y values (-443, then -451) instead of the computed question
        // position used in the other steps.
        Dot.GetComponent<RectTransform>().localPosition = new Vector3(Dot.GetComponent<RectTransform>().localPosition.x, -443, 0);
        // Three hops take 0.78 s, within the 1.4 s wait.
        DotJumpTimes(3);
        yield return new WaitForSeconds(1.4f);


        Dialog.transform.FindChild("Questions").GetChild(questionNum).gameObject.SetActive(true);

        time = 0.2f;
        LeanTween.moveY(Dialog.GetComponent<RectTransform>(), 452, time).setEase(LeanTweenType.easeInOutSine);
        time = 0.3f;
        questionNum++;
        yield return new WaitForSeconds(time);

        Dot.GetComponent<RectTransform>().localPosition = new Vector3(Dot.GetComponent<RectTransform>().localPosition.x, -451, 0);
        DotJumpTimes(3);
        yield return new WaitForSeconds(1.4f);

        Dialog.transform.FindChild("Questions").GetChild(questionNum).gameObject.SetActive(true);

        time = 0.2f;
        LeanTween.moveY(Dialog.GetComponent<RectTransform>(), 642, time).setEase(LeanTweenType.easeInOutSine);
        time = 0.3f;
        questionNum++;
        yield return new WaitForSeconds(0.3f);

        time = 0.3f;
        m_AnsBtn.transform.GetChild(answerNum).gameObject.SetActive(true);
        LeanTween.moveY(m_AnsBtn.transform.GetChild(answerNum).GetComponent<RectTransform>(), BtnPositionY, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);
        DisablePanel.SetActive(false);
    }

    /// <summary>
    /// Shows answer 2 and scrolls to 877, reveals question 6 and scrolls to 1215, then slides in
    /// answer button 3.
    /// </summary>
    IEnumerator TutorialStep4()
    {
        float time = 0.3f;
        DisablePanel.SetActive(true);
        LeanTween.color(m_AnsBtn.transform.GetChild(answerNum).gameObject.GetComponent<RectTransform>(), new Color32(255, 255, 255, 0), time).setEase(LeanTweenType.easeInOutSine);
        m_AnsBtn.transform.GetChild(answerNum).gameObject.SetActive(false);
        Dialog.transform.FindChild("Answers").GetChild(answerNum).gameObject.SetActive(true);

        time = 0.2f;
        LeanTween.moveY(Dialog.GetComponent<RectTransform>(), 877, time).setEase(LeanTweenType.easeInOutSine);
        time = 0.3f;
        answerNum++;

        yield return new WaitForSeconds(0.5f);
        Dot.GetComponent<RectTransform>().localPosition = new Vector3(Dot.GetComponent<RectTransform>().localPosition.x, Dialog.transform.FindChild("Questions").GetChild(questionNum).GetComponent<RectTransform>().localPosition.y + Dialog.GetComponent<RectTransform>().localPosition.y, 0);
        DotJumpTimes(2);
        yield return new WaitForSeconds(1.0f);


        Dialog.transform.FindChild("Questions").GetChild(questionNum).gameObject.SetActive(true);

        time = 0.2f;
        LeanTween.moveY(Dialog.GetComponent<RectTransform>(), 1215, time).setEase(LeanTweenType.easeInOutSine);
        questionNum++;
        time = 0.3f;
        yield return new WaitForSeconds(0.3f);

        time = 0.3f;
        m_AnsBtn.transform.GetChild(answerNum).gameObject.SetActive(true);
        // This step waits an extra 0.3 s between activating the button and sliding it up.
        yield return new WaitForSeconds(time);
        LeanTween.moveY(m_AnsBtn.transform.GetChild(answerNum).GetComponent<RectTransform>(), BtnPositionY, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);
        DisablePanel.SetActive(false);
    }

    /// <summary>
    /// Shows answer 3 and scrolls to 1417, then reveals questions 7 to 10 with scrolls to 1693,
    /// 1911, 2100 and 2300 before sliding in answer button 4.
    /// </summary>
    IEnumerator TutorialStep5()
    {
        float time = 0.3f;
        DisablePanel.SetActive(true);
        LeanTween.color(m_AnsBtn.transform.GetChild(answerNum).gameObject.GetComponent<RectTransform>(), new Color32(255, 255, 255, 0), time).setEase(LeanTweenType.easeInOutSine);
        m_AnsBtn.transform.GetChild(answerNum).gameObject.SetActive(false);
        Dialog.transform.FindChild("Answers").GetChild(answerNum).gameObject.SetActive(true);


        time = 0.2f;
        LeanTween.moveY(Dialog.GetComponent<RectTransform>(), 1417, time).setEase(LeanTweenType.easeInOutSine);
        time = 0.3f;
        answerNum++;

        yield return new WaitForSeconds(0.5f);
        Dot.GetComponent<RectTransform>().localPosition = new Vector3(Dot.GetComponent<RectTransform>().localPosition.x, Dialog.transform.FindChild("Questions").GetChild(questionNum).GetComponent<RectTransform>().localPosition.y + Dialog.GetComponent<RectTransform>().localPosition.y, 0);
        // A single hop of 0.26 s fits within the 0.5 s wait.
        DotJumpTimes(1);
        yield return new WaitForSeconds(0.5f);

        Dialog.transform.FindChild("Questions").GetChild(questionNum).gameObject.SetActive(true);

        time = 0.2f;
        LeanTween.moveY(Dialog.GetComponent<RectTransform>(), 1693, time).setEase(LeanTweenType.easeInOutSine);
        time = 0.3f;
        questionNum++;
        yield return new WaitForSeconds(time);


        Dot.GetComponent<RectTransform>().localPosition = new Vector3(Dot.GetComponent<RectTransform>().localPosition.x, Dialog.transform.FindChild("Questions").GetChild(questionNum).GetComponent<RectTransform>().localPosition.y + Dialog.GetComponent<RectTransform>().localPosition.y, 0);
        DotJumpTimes(2);
        yield return new WaitForSeconds(1.0f);

        Dialog.transform.FindChild("Questions").GetChild(questionNum).gameObject.SetActive(true);

        time = 0.2f;
        LeanTween.moveY(Dialog.GetComponent<RectTransform>(), 1911, time).setEase(LeanTweenType.easeInOutSine);
        time = 0.3f;
        questionNum++;
        yield return new WaitForSeconds(time);


        Dot.GetComponent<RectTransform>().localPosition = new Vector3(Dot.GetComponent<RectTransform>().localPosition.x, Dialog.transform.FindChild("Questions").GetChild(questionNum).GetComponent<RectTransform>().localPosition.y + Dialog.GetComponent<RectTransform>().localPosition.y, 0);
        DotJumpTimes(3);
        yield return new WaitForSeconds(1.4f);


        Dialog.transform.FindChild("Questions").GetChild(questionNum).gameObject.SetActive(true);

        time = 0.2f;
        LeanTween.moveY(Dialog.GetComponent<RectTransform>(), 2100, time).setEase(LeanTweenType.easeInOutSine);
        time = 0.3f;
        questionNum++;
        // time is 0.3 here, so this wait is 0.6 s.
        yield return new WaitForSeconds(time*2);


        Dot.GetComponent<RectTransform>().localPosition = new Vector3(Dot.GetComponent<RectTransform>().localPosition.x, Dialog.transform.FindChild("Questions").GetChild(questionNum).GetComponent<RectTransform>().localPosition.y + Dialog.GetComponent<RectTransform>().localPosition.y, 0);
        DotJumpTimes(2);
        yield return new WaitForSeconds(1f);


        Dialog.transform.FindChild("Questions").GetChild(questionNum).gameObject.SetActive(true);

        time = 0.2f;
        LeanTween.moveY(Dialog.GetComponent<RectTransform>(), 2300, time).setEase(LeanTweenType.easeInOutSine);
        time = 0.3f;
        questionNum++;
        yield return new WaitForSeconds(0.3f);

        time = 0.3f;
        m_AnsBtn.transform.GetChild(answerNum).gameObject.SetActive(true);
        LeanTween.moveY(m_AnsBtn.transform.GetChild(answerNum).GetComponent<RectTransform>(), BtnPositionY, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);
        DisablePanel.SetActive(false);
    }

    /// <summary>
    /// Last step. In intro-replay mode it hands over to the intro-to-home animation; otherwise it
    /// shows the final answer, marks the first play as done, saves, and starts the stage
    /// transition.
    /// </summary>
    IEnumerator TutorialStep6()
    {
        float time = 0.3f;
        if (IsIntroToHomeTransition)
        {
            // This branch returns without yielding, so the coroutine ends at once after starting
            // the other animation.
            IntroToHomeTransition();
        }
        else
        {
            DisablePanel.SetActive(true);
            LeanTween.color(m_AnsBtn.transform.GetChild(answerNum).gameObject.GetComponent<RectTransform>(), new Color32(255, 255, 255, 0), time).setEase(LeanTweenType.easeInOutSine);
            m_AnsBtn.transform.GetChild(answerNum).gameObject.SetActive(false);
            Dialog.transform.FindChild("Answers").GetChild(answerNum).gameObject.SetActive(true);

            yield return new WaitForSeconds(1.5f);
            // The save is written before the game starts, so the flag is stored on disk at this
            // point.
            Data.GameDb.FirstPlay = false;
            Data.GameDb.SaveToDisk();
            m_DialogCanvas.SetActive(false);
            FirstPlayBtnClicked();
            DisablePanel.SetActive(false);
        }
        // Cleared in both branches, so the next full tutorial run ends by starting play.
        IsIntroToHomeTransition = false;
    }

    //intro to home animation
    public void IntroToHomeTransition()
    {
        StopCoroutine("IntroToHomeAnimation");
        StartCoroutine("IntroToHomeAnimation");
    }

    /// <summary>
    /// Shows the current answer, waits 1.5 s, then calls OnViewEnable again, which turns off the
    /// dialog canvas, turns on the home canvas and restarts the title animation.
    /// </summary>
    IEnumerator IntroToHomeAnimation()
    {
        float time = 0.3f;
        DisablePanel.SetActive(true);
        LeanTween.color(m_AnsBtn.transform.GetChild(answerNum).gameObject.GetComponent<RectTransform>(), new Color32(255, 255, 255, 0), time).setEase(LeanTweenType.easeInOutSine);
        m_AnsBtn.transform.GetChild(answerNum).gameObject.SetActive(false);
        Dialog.transform.FindChild("Answers").GetChild(answerNum).gameObject.SetActive(true);

        yield return new WaitForSeconds(1.5f);
        OnViewEnable();
        DisablePanel.SetActive(false);
    }

    /// <summary>
    /// Restarts the dot animation with the given number of hops; a call during an earlier run stops
    /// that run first.
    /// </summary>
    public void DotJumpTimes(int loop)
    {
        StopCoroutine("DotJumping");
        StartCoroutine("DotJumping", loop);
    }

    public void FirstPlayBtnClicked()
    {
        StopCoroutine("HomeToStageTransition");
        StartCoroutine("HomeToStageTransition");
    }

    /// <summary>
    /// Lowers the camera blur in steps, resets the current stage and starts gameplay.
    /// </summary>
    IEnumerator HomeToStageTransition()
    {


        // Sets the middle list index to the saved stage before play starts.
        og.GameMgr.MiddleNumInList = Data.GameDb.CurStageNum;
        og.GameMgr.Scenes.Game.DisablePanel.SetActive(true);
        m_DialogCanvas.SetActive(false);
        
        // i goes down by 0.1 from 1 every 0.05 s, about half a second in all. The cast truncates,
        // so i = 1 gives 6 iterations and i near 0.1 gives 0.6, which becomes 0.
        for (float i = 1f; i > 0f; i -= 0.1f)
        {
            og.GameMgr.CameraBlur.blurSpread = i;
            og.GameMgr.CameraBlur.iterations = (int)(i * 6);
            yield return new WaitForSeconds(0.05f);
        }
        m_DialogCanvas.SetActive(false);
        og.GameMgr.TutorailCamera.gameObject.SetActive(false);
        og.GameMgr.CameraBlur.enabled = false;

        og.GameMgr.Stages.CurrStage.ResetStage();

        #region "Start Game"

        og.GameMgr.Play(); 
        og.GameMgr.m_isGameActive = true;
        m_canvas.SetActive(false);
        og.GameMgr.Scenes.Game.m_QImage.SetActive(false);
        og.GameMgr.Scenes.Game.DisablePanel.SetActive(false);
        og.GameMgr.SortQuestionList();
        
        #endregion

        yield return new WaitForSeconds(0.4f);

    }

    /// <summary>
    /// Each pass colours one dot child fully opaque, lifts it to y 30 and back over 0.26 s, and
    /// dims it to alpha 130. With DotJumpNum 4 and loop 2 it hops children 1 then 2, leaving
    /// DotJumpNum at 6.
    /// </summary>
    IEnumerator DotJumping(int loop)
    {
        Dot.SetActive(true);

        float time = 0.13f;
        for(int i = 0; i < loop; i++)
        {
            Dot.transform.GetChild(DotJumpNum%3).GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            LeanTween.moveY(Dot.transform.GetChild(DotJumpNum % 3).GetComponent<RectTransform>(), 30, time).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(time);
            LeanTween.moveY(Dot.transform.GetChild(DotJumpNum % 3).GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(time);
            Dot.transform.GetChild(DotJumpNum % 3).GetComponent<Image>().color = new Color32(255, 255, 255, 130);

            DotJumpNum++;
        }


        // The dot is shown only while it hops.
        Dot.SetActive(false);
    }

    /// <summary>
    /// Returns the dialog to its empty start state: every answer button is turned on at normal
    /// scale, parked at y -1200 and made fully opaque, which undoes the alpha-0 fades from the
    /// steps. Every question and answer entry is hidden.
    /// </summary>
    public void QuestionAndAnswerHide()
    {
        for (int i = 0; i < m_AnsBtn.transform.childCount; i++)
        {
            m_AnsBtn.transform.GetChild(i).gameObject.SetActive(true);
            m_AnsBtn.transform.GetChild(i).GetComponent<RectTransform>().localScale = Vector3.one;
            m_AnsBtn.transform.GetChild(i).GetComponent<RectTransform>().localPosition = new Vector3(0, -1200, 0);
            m_AnsBtn.transform.GetChild(i).GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }

        for (int i = 0; i < Dialog.transform.FindChild("Questions").childCount; i++) { Dialog.transform.FindChild("Questions").GetChild(i).gameObject.SetActive(false); }

        for (int i = 0; i < Dialog.transform.FindChild("Answers").childCount; i++) { Dialog.transform.FindChild("Answers").GetChild(i).gameObject.SetActive(false); }
    }

    public void FirstPlayViewEnable()
    {
        // Logs the tutorial analytics event before the first step starts.
        OG.GoogleAnalytics.BasicEventOnlyOnce("HomeScene_ShowTutorial_AppTimeInMinutes", "HomeScene", "ShowTutorial", "AppTimeInMinutes", OG.Stats.AppTimeInMinutes);
        StopCoroutine("TutorialStep1");
        StartCoroutine("TutorialStep1");
    }

    /// <summary>
    /// AnsBtn1 to AnsBtn5 each start the tutorial step after the one whose button was just pressed,
    /// so each is meant to be wired to the answer button shown by the step before it.
    /// </summary>
    public void AnsBtn1()
    {
        StopCoroutine("TutorialStep2");
        StartCoroutine("TutorialStep2");
    }

    public void AnsBtn2()
    {
        StopCoroutine("TutorialStep3");
        StartCoroutine("TutorialStep3");
    }

    public void AnsBtn3()
    {
        StopCoroutine("TutorialStep4");
        StartCoroutine("TutorialStep4");
    }

    public void AnsBtn4()
    {
        StopCoroutine("TutorialStep5");
        StartCoroutine("TutorialStep5");
    }

    public void AnsBtn5()
    {
        StopCoroutine("TutorialStep6");
        StartCoroutine("TutorialStep6");
    }

    public void AnsBtn7A()
    {
        StopCoroutine("TutorialStep7A");
        StartCoroutine("TutorialStep7A");
    }

    public void AnsBtn7B()
    {
        StopCoroutine("TutorialStep7B");
        StartCoroutine("TutorialStep7B");
    }

    //Skip v v v
    public void SkipBtnClicked()
    {
        if (IsIntroToHomeTransition)
        {
            IntroToHomeTransition();
        }
        else
        {
            og.GameMgr.ShowSkipAlert();
        }
        IsIntroToHomeTransition = false;
    }
    public void SkipYes()
    {
        StopCoroutine("SkipAnimation");
        StartCoroutine("SkipAnimation");
    }

    /// <summary>
    /// Works like HomeToStageTransition but also marks the first play as done, restores the stage's
    /// question text and solution state, and shows the solution animation for a stage whose
    /// solution was already obtained.
    /// </summary>
    IEnumerator SkipAnimation()
    {
        Data.GameDb.FirstPlay = false;
        OGBackdoor.Instance.HideKnob();
        og.GameMgr.MiddleNumInList = Data.GameDb.CurStageNum;
        og.GameMgr.Scenes.Game.DisablePanel.SetActive(true);
        m_DialogCanvas.SetActive(false);

        for (float i = 1f; i > 0f; i -= 0.1f)
        {

            og.GameMgr.CameraBlur.blurSpread = i;
            og.GameMgr.CameraBlur.iterations = (int)(i * 6);

            yield return new WaitForSeconds(0.05f);
        }

        m_DialogCanvas.SetActive(false);
        og.GameMgr.TutorailCamera.gameObject.SetActive(false);
        og.GameMgr.CameraBlur.enabled = false;
        og.GameMgr.Stages.CurrStage.ResetStage();

        // stageDatas is indexed by the saved stage number minus 1; an unsolved stage has its
        // solution reset.
        if (!Data.GameDb.stageDatas[Data.GameDb.CurStageNum - 1].IsSolved) { og.GameMgr.Stages.CurrStage.SolutionReset(); }
        if (og.GameMgr.Stages.CurrStage.IsQuestionExist)
        { og.GameMgr.Stages.CurrStage.m_view.transform.FindChild("Question Text").FindChild("Question").GetComponent<Text>().text = Word.Stage_Title[og.GameMgr.Stages.CurrStage.StageNum - 1]; }

        og.GameMgr.Play(); og.GameMgr.m_isGameActive = true; m_canvas.SetActive(false);
        og.GameMgr.Scenes.Game.m_QImage.SetActive(false); og.GameMgr.Scenes.Game.DisablePanel.SetActive(false);


        og.GameMgr.SortQuestionList();

        yield return new WaitForSeconds(0.4f);

        // Runs after the 0.4 s wait, once play has started.
        if (Data.GameDb.stageDatas[Data.GameDb.CurStageNum - 1].IsGetSolution) { og.GameMgr.Stages.CurrStage.ShowSolutionAnimation(); }

        // On stage 2 only, a negative mistake count is set to 0.
        if (Data.GameDb.stageDatas[Data.GameDb.CurStageNum - 1].mistake < 0 && Data.GameDb.CurStageNum == 2) { Data.GameDb.stageDatas[Data.GameDb.CurStageNum - 1].mistake = 0; }
    }
}
