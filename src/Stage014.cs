/*
 * Steps a tap-by-instruction stage through a fixed script held in m_playIndex. Each accepted tap
 * on the word image or the there panel calls ChangeIndex, which advances the index, swaps the
 * instruction sprite and sets which of the two targets may be tapped. A tap on a locked target is
 * a wrong answer. Two steps are timed by coroutines: one unlocks both targets after 2 s, the other
 * advances the script by itself after 2 s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage014 : BaseStage {
    public GameObject m_TherePanel;
    public Image WordImage;
    public Sprite TapNowSprite;
    public Sprite TapHereSprite;
    public Sprite TapThereSprite;
    public Sprite TapLaterSprite;
    public Sprite TapNotSprite;
    public Sprite TapALotSprite;

    int m_playIndex;
    bool m_canTouchWordText;
    bool m_canTouchTherePanel;

    #region extand method

    public override string QuestionString {
        get {
            return Word.Stage_Title[14];
        }
    }

    public override string HintString {
        get {
            return "Follow the instructions.";
        }
    }

    #endregion


    public override void ResetStage() {
        // Both timers are cancelled so a coroutine from a previous attempt cannot unlock targets
        // or advance the restarted script.
        StopCoroutine("ChangeIndexCoroutine");
        StopCoroutine("TapLater");
        m_playIndex = 0;
        WordImage.gameObject.SetActive(true);
        WordImage.sprite = TapNowSprite;
        WordImage.SetNativeSize();
        m_canTouchWordText = true;
        m_canTouchTherePanel = true;
    }

    public override void StartStage() {
        base.StartStage();
    }

    public void OnClickUpWordText(BaseEventData eventData) {
        if (m_canTouchWordText) {
            ChangeIndex(((PointerEventData)eventData).position);
        } else {
            AnswerWrong(GameHelper.ToCanvasPoint(((PointerEventData)eventData).position));
        }
    }

    public void OnClickTherePanel(BaseEventData eventData) {
        if (m_canTouchTherePanel) {
            ChangeIndex(((PointerEventData)eventData).position);
        } else {
            AnswerWrong(GameHelper.ToCanvasPoint(((PointerEventData)eventData).position));
        }
    }

    /// <summary>
    /// Worked path: index 1 allows only the word, and 2 allows only the there panel. At 3 both are
    /// locked until TapLater unlocks them, and at 4 both stay locked while ChangeIndexCoroutine
    /// moves to 5. At 5 both are open, and three more taps reach 8 and pass.
    /// </summary>
    public void ChangeIndex(Vector2 pos) {
        m_playIndex++;
        if (m_playIndex == 1) {
            WordImage.gameObject.SetActive(true);
            WordImage.sprite = TapHereSprite;
            WordImage.SetNativeSize();
            m_canTouchTherePanel = false;
        }

        if (m_playIndex == 2) {
            WordImage.gameObject.SetActive(true);
            WordImage.sprite = TapThereSprite;
            WordImage.SetNativeSize();
            m_canTouchTherePanel = true;
            m_canTouchWordText = false;
        }

        if (m_playIndex == 3) {
            WordImage.gameObject.SetActive(true);
            WordImage.sprite = TapLaterSprite;
            WordImage.SetNativeSize();
            m_canTouchTherePanel = false;
            m_canTouchWordText = false;
            StopCoroutine("TapLater");
            StartCoroutine("TapLater");
        }

        if (m_playIndex == 4) {
            WordImage.gameObject.SetActive(true);
            WordImage.sprite = TapNotSprite;
            WordImage.SetNativeSize();
            m_canTouchTherePanel = false;
            m_canTouchWordText = false;
            StopCoroutine("ChangeIndexCoroutine");
            StartCoroutine("ChangeIndexCoroutine");
        }

        if (m_playIndex == 5) {
            WordImage.gameObject.SetActive(true);
            WordImage.sprite = TapALotSprite;
            WordImage.SetNativeSize();
            m_canTouchTherePanel = true;
            m_canTouchWordText = true;
        }

        // Indices 6 and 7 match no step and only count taps; any tap at 8 or above calls
        // AnswerRight with that tap's canvas point.
        if (m_playIndex >= 8) {
            AnswerRight(GameHelper.ToCanvasPoint(pos));
        }

    }

    IEnumerator TapLater() {
        yield return new WaitForSeconds(2);
        WordImage.gameObject.SetActive(false);
        m_canTouchTherePanel = true;
        m_canTouchWordText = true;
    }

    IEnumerator ChangeIndexCoroutine() {
        yield return new WaitForSeconds(2f);
        // This moves the script from 4 to 5 without a tap, so the zero position passed here never
        // reaches AnswerRight.
        ChangeIndex(Vector2.zero);
    }
}
