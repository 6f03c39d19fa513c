/*
 * Drives the in-game UI for one stage. Play resets the shared game group and the current stage,
 * then starts it. Pointer handlers on a clue note and a solution note react to a rightward swipe:
 * the clue note plays its drop animation, and the solution note calls ShowVideoAlert. The drop
 * animations and the OK-button follow-ups are coroutines built from LeanTween tweens and fixed
 * waits; when a training flag is set, the OK follow-up flies a Mail graphic into a pause-scene
 * button. Per-stage progress lives in Data.GameDb.stageDatas, which Play, NoteReset and the clue
 * OK path index with the one-based stage number minus one. Coroutines are started and stopped by
 * name, so a repeated tap restarts an animation instead of stacking a second copy.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameScene : OGBaseScene
{
    public GameObject m_LifeGroup;
    public GameObject m_UIGroup;
    public Canvas UICanvas;
    public GameObject DisablePanel;

    public GameObject m_QImage;

    public Text m_ClueText;
    public Graphic m_SolutionText;
    public RectTransform m_ClueTriangle;
    public RectTransform m_SolutionTriangle;
    public RectTransform SolutionNote, ClueNote;
    /// <summary>
    /// Screen position recorded on pointer down; SolutionPointerDown and CluePointerDown both write
    /// it, and each pointer-up handler compares its release position with it to detect a rightward
    /// swipe.
    /// </summary>
    public Vector3 pointPosi;

    /// <summary>
    /// Frames shown one after another while the solution note drops; SolutionDrop reads indices 0
    /// and 1, so the array needs at least two entries.
    /// </summary>
    public RectTransform[] SolutionNoteArray;
    /// <summary>
    /// Same role as SolutionNoteArray for the clue note; ClueDrop reads indices 0 and 1, so it also
    /// needs at least two entries.
    /// </summary>
    public RectTransform[] ClueNoteArray;

    public RectTransform m_QImageCheck;
    public RectTransform m_QImageRewind;
    public RectTransform m_QImageCircle;

    public Text IQ;

    public RectTransform SubOne;

    public RectTransform m_SolutionTextBg;
    public RectTransform m_ClueTextBg;
    public GameObject m_ClueBlackBg;
    public GameObject m_SolutionBlackBg;
    public RectTransform Mail;

    public RectTransform PassTimer;

    public GameObject SText, CText;

    [HideInInspector]
    bool IsHintShowed;

    [HideInInspector]
    bool solutionSwipeStarted;

    [HideInInspector]
    public bool ClueClose = false;

    /// <summary>
    /// ////////////////////////////////////////////////////////////////////////////여기서부터 GameScene 함수들입니다.
    /// </summary>


    protected override void OnViewEnable()
    {

    }

    protected override void OnViewDisable()
    {

    }

    public override void Init()
    {
        if (OGKey.EnableGameLogs) Debug.Log("GameScene.Init() completed.");
    }

    public void ShowGameWorld()
    {

    }
    public void HideGameWorld()
    {

    }

    void Update()
    {
        // Only ever activates the plugin object; when the flag is false, this method leaves the
        // object's active state as it is.
        if (og.GameMgr.hack_IsPluginEnable)
        {
            og.GameMgr.Plugin.SetActive(og.GameMgr.hack_IsPluginEnable);
        }
    }





    void SetupNewGame()
    {


  
    }
    #region gui 
    public void Idle()
    {

    }

    public void SetHighscoreLabel(int highscore)
    {

    }

    public void SetCoinsTotalLabel(int coinsTotal)
    {

    }

    public void SetInUseCharacter(CharacterDb character)
    {

    }



    #endregion


    /// <summary>
    /// Hides overlays and every stage first, then resets the group transform and the stage, and
    /// only then activates the group and calls StartStage, so the stage starts from a clean pose.
    /// </summary>
    public void Play()
    {
        ResetBeforeResumeNotActive();
        // Rotation, scale and position are zeroed so that a transform left over from an earlier
        // animation does not carry into the new run.
        og.GameMgr.Stages.GameGroup.localRotation = Quaternion.Euler(Vector3.zero);
        og.GameMgr.Stages.GameGroup.localScale = Vector3.one;
        og.GameMgr.Stages.GameGroup.localPosition = Vector3.zero;

        og.GameMgr.Stages.CurrStage.ResetStage();

        // stageDatas is zero-based while CurStageNum is one-based. For example, stage 7 reads
        // index 6, and a CurStageNum of 0 would index -1 and throw.
        if (Data.GameDb.stageDatas[Data.GameDb.CurStageNum - 1].IsSolved == false)
            og.GameMgr.Stages.CurrStage.SolutionReset();

        og.GameMgr.Stages.GameGroup.gameObject.SetActive(true);

        // The RectTransform positions of the game group and the UI group are reset after
        // activation, so both panels sit at their parent's origin.
        og.GameMgr.Stages.GameGroup.GetComponent<RectTransform>().localPosition = Vector2.zero;
        og.GameMgr.Scenes.Game.m_UIGroup.GetComponent<RectTransform>().localPosition = Vector2.zero;





        og.GameMgr.Stages.CurrStage.StartStage();

        // This training runs once: the flag is cleared right after, so replaying stage 7 skips it.
        if (Data.GameDb.CurStageNum==7 && Data.GameDb.PreviousSolutionTraining == true)
        {
            PreviousSolutionTraining();
            Data.GameDb.PreviousSolutionTraining = false;
        }
    }

    /// <summary>
    /// Hides the same overlays as ResetBeforeResume, and also hides the skip-explain panel and
    /// disables every stage; Play relies on this before enabling the current stage again.
    /// </summary>
    public void ResetBeforeResumeNotActive()
    {
        DisablePanel.SetActive(false);
        og.GameMgr.Wrong.gameObject.SetActive(false);
        og.GameMgr.Finger.gameObject.SetActive(false);
        og.GameMgr.LeftHand.gameObject.SetActive(false);
        og.GameMgr.RightHand.gameObject.SetActive(false);
        PassTimer.gameObject.SetActive(false);
        og.GameMgr.SkipExplainTouchPanel.SetActive(false);
        og.GameMgr.Stages.DisableAllStages();

    }

    /// <summary>
    /// The lighter reset: overlays only, leaving stages and the skip-explain panel as they are.
    /// </summary>
    public void ResetBeforeResume()
    {
        DisablePanel.SetActive(false);
        og.GameMgr.Wrong.gameObject.SetActive(false);
        og.GameMgr.Finger.gameObject.SetActive(false);
        og.GameMgr.LeftHand.gameObject.SetActive(false);
        og.GameMgr.RightHand.gameObject.SetActive(false);
        PassTimer.gameObject.SetActive(false);
    }

    public void OnPauseGame()
    {
        DisableTouches();
    }

    public void OnResumeGame()
    {
        EnableTouches();
        DisablePanel.SetActive(false);
    }

    void EnableTouches()
    {
    }

    void DisableTouches()
    {
    }


    /// <summary>
    /// Both plugin answers pass Vector2.zero as the position given to the GameMgr answer handlers.
    /// </summary>
    public void PluginAnswerRight()
    {
        og.GameMgr.AnswerCorrect(Vector2.zero);
    }

    public void PluginAnswerWrong()
    {
        og.GameMgr.AnswerMistake(Vector2.zero);
    }

    /// <summary>
    /// Turns on the first child of every life slot under m_LifeGroup; each slot must have at least
    /// one child, or GetChild(0) throws.
    /// </summary>
    public void Revive()
    {
        for (int i = 0; i < m_LifeGroup.transform.childCount; i++)
        {
            m_LifeGroup.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// The game is marked inactive and the stage view hidden before EndStage and the scene change,
    /// so nothing sees an active game while the home scene loads.
    /// </summary>
    public void HomeBtnClicked()
    {
        og.GameMgr.m_isGameActive = false;
        og.GameMgr.Stages.CurrStage.m_view.SetActive(false);
        og.GameMgr.Stages.CurrStage.EndStage();

        og.GameMgr.GoToHomeScene();
    }

    public void PauseBtnClicked()
    {
        og.GameMgr.GoToPauseScene();
    }
    
    /// <summary>
    /// The cast assumes the event comes from a pointer; any other BaseEventData makes the cast
    /// throw.
    /// </summary>
    public void SolutionPointerDown(BaseEventData eventData)
    {
        PointerEventData _data = (PointerEventData)eventData;

        pointPosi = _data.position;

        solutionSwipeStarted = true;

        // Stops a shrink already running so that it doesn't fight a new drag on the triangle.
        StopCoroutine("TriangleReset");
    }

    public void SolutionPointerUp(BaseEventData eventData)
    {
        PointerEventData _data = (PointerEventData)eventData;

        // A rightward swipe is any release to the right of the press point: pressing at x 100 and
        // releasing at x 101 counts. Any other release springs the triangle back.
        if (pointPosi.x < _data.position.x && solutionSwipeStarted == true)
        {
            og.GameMgr.ShowVideoAlert();
            solutionSwipeStarted = false;
        }
        else 
        {
            StopCoroutine("TriangleReset");
            // StopCoroutine with a string only stops coroutines started with the string overload,
            // so every start of TriangleReset here uses the name form.
            StartCoroutine("TriangleReset", m_SolutionTriangle);
        }
    }

    public void SolutionTriangleReset()
    {
        StopCoroutine("TriangleReset");
        StartCoroutine("TriangleReset", m_SolutionTriangle);

    }

    /// <summary>
    /// The candidate scale is tested with delta/20 but applied with delta/50. Example: scale 1.0
    /// and delta.x 10 tests 1.5, which is inside the 0.7 to 1.66 range, so the scale becomes 1.2.
    /// If the tested value is above 3, the scale snaps to 1.66. Tested values between 1.66 and 3,
    /// or below 0.7, leave the scale unchanged.
    /// </summary>
    public void DragOnNote(BaseEventData eventData)
    {
        PointerEventData _data = (PointerEventData)eventData;

        Vector2 dragDelta = _data.delta;

        RectTransform shape = _data.pointerDrag.GetComponent<RectTransform>();

        if ( shape.localScale.x + dragDelta.x / 20 <= 1.66 && shape.localScale.x + dragDelta.x / 20>= 0.7f)
        {
            // The x scale drives all three axes, so the note keeps a uniform scale however it was
            // set before.
            shape.localScale = new Vector3(shape.localScale.x + dragDelta.x / 50, shape.localScale.x + dragDelta.x / 50, shape.localScale.x + dragDelta.x / 50);
        }
        else if (shape.localScale.x + dragDelta.x / 20 > 3)
        {
            shape.localScale = new Vector3(1.66f, 1.66f, 1.66f);
        }
        // The clue note's second child is hidden while dragging; TriangleReset and the clue note
        // animations show it again.
        ClueNote.transform.GetChild(1).gameObject.SetActive(false);
    }
    /// <summary>
    /// Shrinks the given triangle to 0.7 over one second. Whichever triangle is passed, it also
    /// shows the clue note's second child and moves it to (-420, -60). The final wait only keeps
    /// the coroutine alive until the tweens finish.
    /// </summary>
    IEnumerator TriangleReset(RectTransform Tri)
    {
        LeanTween.scale(Tri, new Vector3(0.7f, 0.7f, 0.7f), 1f).setEase(LeanTweenType.easeInOutSine);
        ClueNote.transform.GetChild(1).gameObject.SetActive(true);
        LeanTween.move(ClueNote.transform.GetChild(1).GetComponent<RectTransform>(), new Vector3(-420, -60, 0), 1f).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(1f);
    }

    public void CluePointerDown(BaseEventData eventData)
    {
        PointerEventData _data = (PointerEventData)eventData;

        pointPosi = _data.position;

        StopCoroutine("TriangleReset");

    }

    public void CluePointerUp(BaseEventData eventData)
    {
        PointerEventData _data = (PointerEventData)eventData;

        // A fast flick counts as well: a final-frame delta above one pixel to the right opens the
        // clue even if the release point lies left of the press point.
        if (_data.delta.x > 1)
        {
            ClueDropAni();
        }
        else if (pointPosi.x < _data.position.x)
        {
            ClueDropAni();
        }
        else
        {
            StopCoroutine("TriangleReset");
            StartCoroutine("TriangleReset", m_ClueTriangle);
        }

    }

    /// <summary>
    /// Restores both notes, triangles and text backgrounds to their starting look, then hides the
    /// parts already taken for this stage. The clue check runs first; a taken solution hides the
    /// clue parts too and then the solution parts.
    /// </summary>
    public void NoteReset()
    {
        SText.SetActive(true);
        CText.SetActive(true);

        SolutionNote.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        m_SolutionTriangle.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        // 0.7 is the resting triangle scale, the same value the reset and shrink tweens return to.
        m_SolutionTriangle.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        m_SolutionTriangle.gameObject.SetActive(true);

        ClueNote.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        m_ClueTriangle.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        m_ClueTriangle.localScale = new Vector3(0.7f, 0.7f, 0.7f);

        m_ClueTriangle.gameObject.SetActive(true);

        ClueNote.gameObject.SetActive(true);
        SolutionNote.gameObject.SetActive(true);
        
        m_ClueText.gameObject.SetActive(true);
        SolutionNote.gameObject.SetActive(true);

        Mail.gameObject.SetActive(false);
        Mail.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        // Mail starts hidden at y 1000, and each OK animation moves it to the centre before
        // showing it.
        Mail.localPosition = new Vector3(0f, 1000f, 0f);

        m_ClueBlackBg.SetActive(false);
        m_SolutionBlackBg.SetActive(false);

        // Text backgrounds go back to their resting heights (-350 for the clue, -490 for the
        // solution); ClueDrop later moves the clue background to y 1000.
        m_ClueTextBg.localPosition = new Vector3(0f, -350f, 0f);
        m_ClueTextBg.gameObject.SetActive(true);
        m_ClueTextBg.GetComponent<Image>().color = new Color32(255, 255, 255, 255);

        m_SolutionTextBg.localPosition = new Vector3(0f, -490f, 0f);
        m_SolutionTextBg.gameObject.SetActive(true);
        m_SolutionTextBg.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        ClueNote.transform.GetChild(1).gameObject.SetActive(false);

        og.GameMgr.SolutionRemind.SetActive(false);

        // This reads CurStageNum, while ClueDrop and the analytics keys use the stage manager's
        // StageNum; both are expected to name the same stage.
        if (Data.GameDb.stageDatas[Data.GameDb.CurStageNum - 1].IsGetClue == true)
        {
            CText.SetActive(false);
            ClueNote.gameObject.SetActive(false);
            m_ClueTextBg.gameObject.SetActive(false);
        }

        if (Data.GameDb.stageDatas[Data.GameDb.CurStageNum - 1].IsGetSolution == true)
        {
            ClueNote.gameObject.SetActive(false);
            CText.SetActive(false);
            SText.SetActive(false);

            m_ClueTextBg.gameObject.SetActive(false);
            SolutionNote.gameObject.SetActive(false);
            m_SolutionTextBg.gameObject.SetActive(false);
        }

    }
    #region Note
   

    public void SolutionDropAni()
    {
        StopCoroutine("SolutionDrop");
        StartCoroutine("SolutionDrop");
    }

    /// <summary>
    /// Timeline: the triangle grows for 0.5 s, the note fades while frame 0 fades in (0.5 s), frame
    /// 0 crossfades to frame 1 (0.5 s), frame 1 fades out (0.5 s), and the text recolours for 0.4
    /// s. That is 2.4 s before the analytics events and the solution popup.
    /// </summary>
    IEnumerator SolutionDrop()
    {
        float time = 0.5f;

        SText.SetActive(false);

        m_SolutionTextBg.gameObject.SetActive(true);
        // Child 0 of the solution text background is its image and child 1 its text; the later
        // tweens rely on the same order.
        m_SolutionTextBg.transform.GetChild(0).GetComponent<Image>().color = Color.white;
        m_SolutionTextBg.transform.GetChild(1).GetComponent<Text>().color = new Color32(44, 44, 44, 255);

        LeanTween.scale(m_SolutionTriangle, new Vector3(1.66f, 1.66f, 1.66f), time).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(time);
        
        // Every frame is first made transparent and then activated, so none of them flashes at
        // full alpha before its fade begins.
        for (int i = 0; i < SolutionNoteArray.Length; i++)
        {
            SolutionNoteArray[i].GetComponent<Image>().color = new Color32(255, 255, 255, 0);

            SolutionNoteArray[i].gameObject.SetActive(true);
        }

        LeanTween.color(SolutionNote, new Color32(255, 255, 255, 0), time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.color(m_SolutionTriangle, new Color32(255, 255, 255, 0), time).setEase(LeanTweenType.easeInOutSine);
        // The triangle is deactivated in the same frame its fade starts.
        m_SolutionTriangle.gameObject.SetActive(false);
        LeanTween.color(SolutionNoteArray[0], new Color32(255, 255, 255, 255), time).setEase(LeanTweenType.easeInOutSine);


        yield return new WaitForSeconds(time);

        SolutionNote.gameObject.SetActive(false);

        LeanTween.color(SolutionNoteArray[0], new Color32(255, 255, 255, 0), time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.color(SolutionNoteArray[1], new Color32(255, 255, 255, 255), time).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(time);

        LeanTween.color(SolutionNoteArray[1], new Color32(255, 255, 255, 0), time).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(time);

        for (int i = 0; i < SolutionNoteArray.Length; i++)
        {
            SolutionNoteArray[i].gameObject.SetActive(false);
        }


        time = 0.4f;

        LeanTween.textColor(m_SolutionTextBg.transform.GetChild(1).GetComponent<RectTransform>(), new Color32(255, 182, 7, 255), time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.alpha(m_SolutionTextBg.transform.GetChild(0).GetComponent<RectTransform>(), 0f, time).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(time);

        OG.GoogleAnalytics.BasicEventOnlyOnce("GameScene_ShowSolution_AppTimeInMinutes", "GameScene", "ShowSolution", "AppTimeInMinutes", OG.Stats.AppTimeInMinutes);
        // The stage number is padded to three digits, so stage 7 gives the key
        // GameScene_ShowSolution007_AppTimeInMinutes. BasicEventOnlyOnce is called with a distinct
        // key per stage.
        OG.GoogleAnalytics.BasicEventOnlyOnce("GameScene_ShowSolution" + og.GameMgr.Stages.StageNum.ToString("000") + "_AppTimeInMinutes", "GameScene", "ShowSolution" + og.GameMgr.Stages.StageNum.ToString("000"), "AppTimeInMinutes", OG.Stats.AppTimeInMinutes);

        og.GameMgr.PopupSolutionScene();
    }

    public void SolutionOKBtnClicked()
    {
        StopCoroutine("SolutionOKBtnAnimation");
        StartCoroutine("SolutionOKBtnAnimation");
    }

    /// <summary>
    /// DisablePanel stays on for the whole animation and is turned off only on the last line. If a
    /// repeated click stops this run, the new run turns it off when it finishes.
    /// </summary>
    IEnumerator SolutionOKBtnAnimation()
    {
        float time = 0.3f;

        DisablePanel.SetActive(true);


        // The training branch shows the pause scene, shrinks Mail and moves it to (-225, -894),
        // then fades in the pause scene's solution button and pulses it twice to 1.1 at 0.15 s per
        // step. The non-training branch only fades out the text background.
        if (Data.GameDb.SolutionTraining == true)
        {
            Mail.GetComponent<Image>().color = new Color32(255, 182, 7, 0);
            // Mail is stretched large at the centre first, so the shrink that follows reads as the
            // note folding into mail.
            Mail.GetComponent<RectTransform>().localScale = new Vector3(5.413502f, 5.858108f, 0f);
            Mail.gameObject.SetActive(true);
            LeanTween.color(Mail, new Color32(255, 182, 7, 255), time).setEase(LeanTweenType.easeInOutSine);
            Mail.localPosition = Vector3.zero;
            m_SolutionBlackBg.SetActive(false);

            yield return new WaitForSeconds(time);

            m_SolutionTextBg.gameObject.SetActive(false);

            time = 0.4f;

            // The pause canvas is activated before GoToPauseScene, and the solution button is
            // faded in after the move.
            og.GameMgr.Scenes.Pause.m_canvas.SetActive(true);
            og.GameMgr.GoToPauseScene();

            LeanTween.scale(Mail, new Vector3(2.3f, 0.9f, 0), time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(time);

            LeanTween.color(Mail, new Color32(255, 182, 7, 0), time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.move(Mail, new Vector3(-225, -894, 0), time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(time);

            Mail.gameObject.SetActive(false);
            // Scale goes back to one once Mail is hidden, so the other OK animation starts from
            // the same base.
            Mail.GetComponent<RectTransform>().localScale = Vector3.one;


            og.GameMgr.Scenes.Pause.SolutionBtn.GetComponent<Image>().color = new Color32(255, 255, 255, 0);
            og.GameMgr.Scenes.Pause.SolutionBtn.gameObject.SetActive(true);
            LeanTween.color(og.GameMgr.Scenes.Pause.SolutionBtn.GetComponent<RectTransform>(), new Color32(255, 255, 255, 255), time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(time);

            time = 0.15f;

            LeanTween.scale(og.GameMgr.Scenes.Pause.SolutionBtn.GetComponent<RectTransform>(), new Vector3(1.1f, 1.1f, 1.1f), time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(time);

            LeanTween.scale(og.GameMgr.Scenes.Pause.SolutionBtn.GetComponent<RectTransform>(), Vector3.one, time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(time);

            LeanTween.scale(og.GameMgr.Scenes.Pause.SolutionBtn.GetComponent<RectTransform>(), new Vector3(1.1f, 1.1f, 1.1f), time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(time);

            LeanTween.scale(og.GameMgr.Scenes.Pause.SolutionBtn.GetComponent<RectTransform>(), Vector3.one, time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(time);
        }
        else
        {
            m_SolutionBlackBg.SetActive(false);
            LeanTween.color(m_SolutionTextBg, new Color(1f, 1f, 1f, 0f), time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(time);

            m_SolutionTextBg.gameObject.SetActive(false);
        }
        // The training flag is cleared on both branches, so the Mail sequence plays once per time
        // the flag is set.
        Data.GameDb.SolutionTraining = false;
        DisablePanel.SetActive(false);
    }

    /// <summary>
    /// peel true grows the solution triangle to 1.5 and false shrinks it back to 0.7. Each
    /// direction has its own coroutine name, so each click stops only the previous run of the same
    /// direction.
    /// </summary>
    public void SolutionNoteAni(bool peel)
    {
        if (peel == true)
        {
            StopCoroutine("SolutionNoteAnimation");
            StartCoroutine("SolutionNoteAnimation", peel);
        }
        else
        {
            StopCoroutine("SolutionNoteAnimationX");
            StartCoroutine("SolutionNoteAnimationX", peel);
        }
    }

    IEnumerator SolutionNoteAnimation(bool disappear)
    {
        float time = 0.5f;

        LeanTween.scale(m_SolutionTriangle, new Vector3(1.5f, 1.5f, 1.5f), time).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(time);


    }

    IEnumerator SolutionNoteAnimationX(bool disappear)
    {
        float time = 0.5f;

        LeanTween.scale(m_SolutionTriangle, new Vector3(0.7f, 0.7f, 0.7f), time).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(time);
    }

    /// <summary>
    /// The clue version of SolutionNoteAni. It also shows the note's second child and moves it to
    /// (-270, 100) when peeling, or back to (-420, -60) when closing.
    /// </summary>
    public void ClueNoteAni(bool peel)
    {
        if (peel == true)
        {
            StopCoroutine("NoteAnimation");
            StartCoroutine("NoteAnimation");
        }
        else
        {
            StopCoroutine("NoteAnimationX");
            StartCoroutine("NoteAnimationX");
        }
    }

    IEnumerator NoteAnimation()
    {
        float time = 0.5f;

        LeanTween.scale(m_ClueTriangle, new Vector3(1.5f, 1.5f, 1.5f), time).setEase(LeanTweenType.easeInOutSine);
        ClueNote.transform.GetChild(1).gameObject.SetActive(true);
        LeanTween.move(ClueNote.transform.GetChild(1).GetComponent<RectTransform>(), new Vector3(-270, 100, 0), time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);

    }

    IEnumerator NoteAnimationX()
    {
        float time = 0.5f;

        LeanTween.scale(m_ClueTriangle, new Vector3(0.7f, 0.7f, 0.7f), time).setEase(LeanTweenType.easeInOutSine);
        ClueNote.transform.GetChild(1).gameObject.SetActive(true);
        LeanTween.move(ClueNote.transform.GetChild(1).GetComponent<RectTransform>(), new Vector3(-420, -60, 0), time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);

    }

    /// <summary>
    /// The analytics events fire before the animation starts, and they follow the same key pattern
    /// as the solution events, for example ShowClue007 for stage 7.
    /// </summary>
    public void ClueDropAni()
    {
        OG.GoogleAnalytics.BasicEventOnlyOnce("GameScene_ShowClue_AppTimeInMinutes", "GameScene", "ShowClue", "AppTimeInMinutes", OG.Stats.AppTimeInMinutes);
        OG.GoogleAnalytics.BasicEventOnlyOnce("GameScene_ShowClue" + og.GameMgr.Stages.StageNum.ToString("000") + "_AppTimeInMinutes", "GameScene", "ShowClue" + og.GameMgr.Stages.StageNum.ToString("000"), "AppTimeInMinutes", OG.Stats.AppTimeInMinutes);


        StopCoroutine("ClueDrop");
        StartCoroutine("ClueDrop");
    }

    /// <summary>
    /// Follows the SolutionDrop timeline, then waits 0.5 s, fades a black backdrop in to 0.8 alpha
    /// and moves the clue text background to y 1000 over 0.4 s. This method does not open a popup.
    /// </summary>
    IEnumerator ClueDrop()
    {
        ClueNote.transform.GetChild(1).gameObject.SetActive(false);
        CText.SetActive(false);

        float time = 0.5f;

        // The clue text and the text background's child 3 get their starting colours here, and
        // child 3 is tweened to the clue text's colour later in this method.
        m_ClueText.GetComponent<Graphic>().color = new Color32(68, 199, 248, 255);
        m_ClueTextBg.GetChild(3).GetComponent<Text>().color = new Color32(44, 44, 44, 255);
        m_ClueTextBg.GetChild(2).GetComponent<Image>().color = Color.white;

        // The first hint string of the stage is used; Stage_Hint is indexed with StageNum minus
        // one, like stageDatas.
        m_ClueText.gameObject.GetComponent<Text>().text = Word.Stage_Hint[og.GameMgr.Stages.CurrStage.StageNum - 1][0];

        LeanTween.scale(m_ClueTriangle, new Vector3(1.66f, 1.66f, 1.66f), time).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(time);

        for (int i = 0; i < ClueNoteArray.Length; i++)
        {
            ClueNoteArray[i].GetComponent<Image>().color = new Color32(255, 255, 255, 0);

            ClueNoteArray[i].gameObject.SetActive(true);
        }

        LeanTween.color(ClueNote, new Color32(255, 255, 255, 0), time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.color(m_ClueTriangle, new Color32(255, 255, 255, 0), time).setEase(LeanTweenType.easeInOutSine);
        m_ClueTriangle.gameObject.SetActive(false);
        LeanTween.color(ClueNoteArray[0], new Color32(255, 255, 255, 255), time).setEase(LeanTweenType.easeInOutSine);


        yield return new WaitForSeconds(time);

        ClueNote.gameObject.SetActive(false);

        LeanTween.color(ClueNoteArray[0], new Color32(255, 255, 255, 0), time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.color(ClueNoteArray[1], new Color32(255, 255, 255, 255), time).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(time);

        LeanTween.color(ClueNoteArray[1], new Color32(255, 255, 255, 0), time).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(time);

        for (int i = 0; i < ClueNoteArray.Length; i++)
        {
            ClueNoteArray[i].gameObject.SetActive(false);
        }

        time = 0.4f;

        LeanTween.textColor(m_ClueTextBg.GetChild(3).GetComponent<RectTransform>(), new Color32(68, 199, 248, 255), time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.color(m_ClueTextBg.GetChild(2).GetComponent<RectTransform>(), new Color(1f, 1f, 1f, 0f), time).setEase(LeanTweenType.easeInOutSine);



        yield return new WaitForSeconds(0.5f);
        // The backdrop is made fully transparent before it is activated, so the alpha tween fades
        // it in from zero.
        m_ClueBlackBg.GetComponent<Image>().color = new Color32(0, 0, 0, 0);
        m_ClueBlackBg.SetActive(true);

        LeanTween.alpha(m_ClueBlackBg.GetComponent<RectTransform>(), 0.8f, time).setEase(LeanTweenType.easeInOutSine);

        LeanTween.moveY(m_ClueTextBg, 1000f, time).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(time);

    }

    public void OKBtnClicked()
    {
        StopCoroutine("OKBtnClickedAnimation");
        StartCoroutine("OKBtnClickedAnimation");
    }
    /// <summary>
    /// IsGetClue is set on both branches, so NoteReset hides the clue note the next time it runs
    /// for this stage. DisablePanel blocks input until the last line.
    /// </summary>
    IEnumerator OKBtnClickedAnimation()
    {
        DisablePanel.SetActive(true);

        float time = 0.3f;

        // The training branch moves Mail to (-229, -595) and squashes it, then fades in the pause
        // scene's clue button and pulses it twice like the solution path.
        if (Data.GameDb.ClueTraining == true)
        {
            Mail.GetComponent<Image>().color = new Color32(68, 199, 248, 0);
            Mail.GetComponent<RectTransform>().localScale = new Vector3(5.413502f, 5.858108f, 0f);
            Mail.gameObject.SetActive(true);
            LeanTween.color(Mail, new Color32(68, 199, 248, 255), time).setEase(LeanTweenType.easeInOutSine);
            Mail.localPosition = Vector3.zero;
            // The backdrop is deactivated in the same frame its alpha tween starts.
            LeanTween.alpha(m_ClueBlackBg.GetComponent<RectTransform>(), 0f, time).setEase(LeanTweenType.easeInOutSine);
            m_ClueBlackBg.SetActive(false);

            yield return new WaitForSeconds(time);

            m_ClueTextBg.gameObject.SetActive(false);

            time = 0.4f;

            og.GameMgr.Scenes.Pause.m_canvas.SetActive(true);
            og.GameMgr.GoToPauseScene();

            LeanTween.scale(Mail, new Vector3(2f, 1f, 0), time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(time);

            LeanTween.move(Mail, new Vector3(-229, -595, 0), time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(time);

            LeanTween.scale(Mail, new Vector3(1f, 0.5f, 0), 0.15f).setEase(LeanTweenType.easeInOutSine);

            // The wait is 0.25 s while the squash tween lasts 0.15 s, which leaves a short pause
            // before Mail is hidden.
            yield return new WaitForSeconds(0.25f);

            Mail.gameObject.SetActive(false);
            Mail.GetComponent<RectTransform>().localScale = Vector3.one;

            Data.GameDb.stageDatas[Data.GameDb.CurStageNum - 1].IsGetClue = true;

            og.GameMgr.Scenes.Pause.ClueBtn.GetComponent<Image>().color = new Color32(255, 255, 255, 0);
            og.GameMgr.Scenes.Pause.ClueBtn.gameObject.SetActive(true);
            LeanTween.color(og.GameMgr.Scenes.Pause.ClueBtn.GetComponent<RectTransform>(), new Color32(255, 255, 255, 255), time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(time);

            time = 0.15f;

            LeanTween.scale(og.GameMgr.Scenes.Pause.ClueBtn.GetComponent<RectTransform>(), new Vector3(1.1f, 1.1f, 1.1f), time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(time);

            LeanTween.scale(og.GameMgr.Scenes.Pause.ClueBtn.GetComponent<RectTransform>(), Vector3.one, time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(time);

            LeanTween.scale(og.GameMgr.Scenes.Pause.ClueBtn.GetComponent<RectTransform>(), new Vector3(1.1f, 1.1f, 1.1f), time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(time);

            LeanTween.scale(og.GameMgr.Scenes.Pause.ClueBtn.GetComponent<RectTransform>(), Vector3.one, time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(time);
        }
        else
        {
            LeanTween.alpha(m_ClueBlackBg.GetComponent<RectTransform>(), 0f, time).setEase(LeanTweenType.easeInOutSine);
            m_ClueBlackBg.SetActive(false);
            LeanTween.color(m_ClueTextBg, new Color(1f, 1f, 1f, 0f), time).setEase(LeanTweenType.easeInOutSine);
            // The clue text itself is faded along with its background so that no text is left
            // floating.
            LeanTween.textAlpha(m_ClueText.GetComponent<RectTransform>(), 0f, time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(time);

            Data.GameDb.stageDatas[Data.GameDb.CurStageNum - 1].IsGetClue = true;

            m_ClueTextBg.gameObject.SetActive(false);
        }
        Data.GameDb.ClueTraining = false;
        DisablePanel.SetActive(false);
    }


    /// <summary>
    /// Opens the pause scene through the normal pause path, then asks it to show the
    /// previous-solution training. Play calls this only on stage 7 while the training flag is set.
    /// </summary>
    public void PreviousSolutionTraining()
    {
        PauseBtnClicked();
        og.GameMgr.Scenes.Pause.ShowPREVSolutionTraining();
    }
    #endregion Note
}
