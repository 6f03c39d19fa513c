/*
 * Steps a "do the opposite" tap stage through a script kept in m_playIndex. Every accepted tap
 * calls ChangeIndex, which advances the index, shows the next instruction sprite and decides which
 * targets accept taps. The word text and there panel are gated by two flags, and a tap on a locked
 * one is a wrong answer. The bottom and right panels are gated by their raycastTarget, so they
 * only receive taps in the steps that enable them. Finishing the seventh step reports a right
 * answer and resets the script.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage016 : BaseStage {
    public GameObject m_TherePanel;
    public GameObject m_WordImage;
    public GameObject m_BottomPanel;
    public GameObject m_RightPanel;
    public Sprite TapLaterSprite;
    public Sprite TapNowSprite;
    public Sprite TapHereSprite;
    public Sprite TapThereSprite;
    public Sprite TapNotSprite;
    public Sprite TapTopSprite;
    public Sprite TapLeftSideSprite;

    public Vector2 pointposi;
    int m_playIndex;
    bool m_canTouchWordText;
    bool m_canTouchTherePanel;

    #region extand method

    public override string QuestionString {
        get {
            return Word.Stage_Title[16];
        }
    }

    public override string HintString {
        get {
            return "Do the opposite.";
        }
    }

    #endregion
    /// <summary>
    /// Clears the timer and both panel raycast targets, so a new attempt starts at the first
    /// instruction with only the word text and there panel tappable.
    /// </summary>
    public override void ResetStage() {
        StopCoroutine("TapLater");
        m_playIndex = 0;
        m_WordImage.SetActive(true);
        m_WordImage.GetComponent<Image>().sprite = TapLaterSprite;
        m_WordImage.GetComponent<Image>().SetNativeSize();
        m_canTouchWordText = true;
        m_canTouchTherePanel = true;
        m_BottomPanel.GetComponent<Image>().raycastTarget = false;
        m_RightPanel.GetComponent<Image>().raycastTarget = false;
    }

    public override void StartStage() {
        base.StartStage();
        m_WordImage.GetComponent<Image>().SetNativeSize();
    }

    public void OnClickUpWordText(BaseEventData eventData) {

        PointerEventData pointdata = (PointerEventData)eventData;
        if (m_canTouchWordText) {
            ChangeIndex(pointdata.position);
        } else {
            AnswerWrong(GameHelper.ToCanvasPoint(pointdata.position));
        }
    }

    public void OnClickTherePanel(BaseEventData eventData) {

        PointerEventData pointdata = (PointerEventData)eventData;
        if (m_canTouchTherePanel) {
            ChangeIndex(pointdata.position);
        } else {
            AnswerWrong(GameHelper.ToCanvasPoint(pointdata.position));
        }
    }

    /// <summary>
    /// These handlers advance without checking the flags; in the script, m_BottomPanel and
    /// m_RightPanel are raycast targets only at steps 5 and 6 respectively.
    /// </summary>
    public void OnClickTopPanel(BaseEventData eventData) {
        ChangeIndex(((PointerEventData)eventData).position);
    }

    public void OnClickRightPanel(BaseEventData eventData) {
        ChangeIndex(((PointerEventData)eventData).position);
    }

    public void ChangeIndex(Vector2 pos) {
        m_playIndex++;
        // Step 1 shows TapNowSprite but locks both targets, so tapping during the next 2 s is
        // wrong. TapLater then hides the sprite and unlocks them.
        if (m_playIndex == 1) {
            m_WordImage.GetComponent<Image>().sprite = TapNowSprite;
            m_WordImage.GetComponent<Image>().SetNativeSize();
            m_canTouchTherePanel = false;
            m_canTouchWordText = false;
            m_BottomPanel.GetComponent<Image>().raycastTarget = false;
            m_RightPanel.GetComponent<Image>().raycastTarget = false;
            StopCoroutine("TapLater");
            StartCoroutine("TapLater");
        }

        // Each step accepts the target its sprite does not name: with TapHereSprite only the there
        // panel is open, and with TapThereSprite only the word text is.
        if (m_playIndex == 2) {
            m_WordImage.SetActive(true);
            m_WordImage.GetComponent<Image>().sprite = TapHereSprite;
            m_WordImage.GetComponent<Image>().SetNativeSize();
            m_canTouchTherePanel = true;
            m_canTouchWordText = false;
            m_BottomPanel.GetComponent<Image>().raycastTarget = false;
            m_RightPanel.GetComponent<Image>().raycastTarget = false;
        }

        if (m_playIndex == 3) {
            m_WordImage.GetComponent<Image>().sprite = TapThereSprite;
            m_WordImage.GetComponent<Image>().SetNativeSize();
            m_canTouchTherePanel = false;
            m_canTouchWordText = true;
            m_BottomPanel.GetComponent<Image>().raycastTarget = false;
            m_RightPanel.GetComponent<Image>().raycastTarget = false;
        }

        // With TapNotSprite both targets are open, so any tap continues.
        if (m_playIndex == 4) {
            m_WordImage.GetComponent<Image>().sprite = TapNotSprite;
            m_WordImage.GetComponent<Image>().SetNativeSize();
            m_canTouchTherePanel = true;
            m_canTouchWordText = true;
            m_BottomPanel.GetComponent<Image>().raycastTarget = false;
            m_RightPanel.GetComponent<Image>().raycastTarget = false;
        }

        // Steps 5 and 6 close both flag targets and turn on one side panel each: the bottom panel
        // under TapTopSprite, and the right panel under TapLeftSideSprite.
        if (m_playIndex == 5) {
            m_WordImage.GetComponent<Image>().sprite = TapTopSprite;
            m_WordImage.GetComponent<Image>().SetNativeSize();
            m_canTouchTherePanel = false;
            m_canTouchWordText = false;
            m_BottomPanel.GetComponent<Image>().raycastTarget = true;
            m_RightPanel.GetComponent<Image>().raycastTarget = false;
        }

        if (m_playIndex == 6) {
            m_WordImage.GetComponent<Image>().sprite = TapLeftSideSprite;
            m_WordImage.GetComponent<Image>().SetNativeSize();
            m_canTouchTherePanel = false;
            m_canTouchWordText = false;
            m_BottomPanel.GetComponent<Image>().raycastTarget = false;
            m_RightPanel.GetComponent<Image>().raycastTarget = true;
        }

        // After AnswerRight the script is reset at once, so the index and panels return to step 0.
        if (m_playIndex >= 7) {
            AnswerRight();
            ResetStage();
        }

    }

    IEnumerator TapLater() {
        yield return new WaitForSeconds(2);
        m_WordImage.SetActive(false);
        m_canTouchTherePanel = true;
        m_canTouchWordText = true;
    }

}
