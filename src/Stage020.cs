/*
 * Passes the stage after four rightward swipes on the lever, each lowering the bulb a little, with
 * the fourth dropping it away. The bulb's start position is cached on the first reset and restored
 * on every reset.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage020 : BaseStage {
    public GameObject m_bulbImage;
    private int answerCount;
    private bool isInit;
    private Vector2 m_bulbImageInitPos;

    #region extand method

    public override string QuestionString {
        get {
            return Word.Stage_Title[20];
        }
    }

    public override string HintString {
        get {
            return "Rotate the bulb to turn it off. Don’t touch the lever.";
        }
    }

    #endregion

    public override void ResetStage() {
        answerCount = 0;
        if (!isInit){
            isInit = true;
            m_bulbImageInitPos = m_bulbImage.GetComponent<RectTransform>().anchoredPosition;
        }
        m_bulbImage.GetComponent<RectTransform>().anchoredPosition = m_bulbImageInitPos;
    }

    public override void StartStage() {
        base.StartStage();
    }

    public void OnLeverImageUp(BaseEventData eventData) {
        PointerEventData pointdata = (PointerEventData)eventData;
        // A swipe counts only if it ends more than 100 screen pixels right of where it was
        // pressed; each one nudges the bulb 10 units down over 0.2 s.
        if (pointdata.position.x - pointdata.pressPosition.x > 100) {
            answerCount++;
            LeanTween.move(m_bulbImage.GetComponent<RectTransform>(), m_bulbImage.GetComponent<RectTransform>().anchoredPosition + Vector2.down * 10, 0.2f);
            // Only the fourth swipe drops the bulb 1136 units with an overshooting ease and
            // passes; later swipes still nudge it but never equal 4 again.
            if (answerCount == 4) {
                LeanTween.move(m_bulbImage.GetComponent<RectTransform>(), m_bulbImage.GetComponent<RectTransform>().anchoredPosition + Vector2.down * 1136, 0.5f).setEase(LeanTweenType.easeOutBack);
                AnswerRight();
            }
        }
    }
}
