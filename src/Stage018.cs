/*
 * Passes the stage when a word is dragged onto PassPanel. OnDragWord moves whichever object is
 * being dragged, and OnEndDragWord checks the release point against the panel, snapping the word
 * into it before AnswerRight. m_canMove blocks all dragging from a successful drop until the next
 * ResetStage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage018 : BaseStage {
    public RectTransform PassPanel;
    public GameObject m_QuestionText2;

    private bool m_canMove;
    private bool m_isInit;
    private Vector2 m_QuestionTextPos;
    #region extand method

    public override string QuestionString {
        get {
            return Word.Stage_Title[18];
        }
    }

    public override string HintString {
        get {
            return "Complete the statement!";
        }
    }
    public void InitStage() {
        m_QuestionTextPos = m_QuestionText2.GetComponent<RectTransform>().anchoredPosition;
    }
    #endregion
    public override void ResetStage() {
        m_canMove = true;
        // InitStage runs on the first reset only, capturing the word's start position before any
        // drag; later resets move only m_QuestionText2 back there.
        if (!m_isInit) {
            m_isInit = true;
            InitStage();
        }
        m_QuestionText2.GetComponent<RectTransform>().anchoredPosition = m_QuestionTextPos;
    }

    public override void StartStage() {
        base.StartStage();
    }

    public void OnDragWord(BaseEventData eventData) {
        if (!m_canMove) {
            return;
        }
        PointerEventData pointdata = (PointerEventData)eventData;
        Vector2 delta = pointdata.delta;


        GameObject obj = pointdata.pointerDrag;
        obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(obj.GetComponent<RectTransform>().anchoredPosition.x + delta.x * (2272f / Screen.height), obj.GetComponent<RectTransform>().anchoredPosition.y + delta.y * (2272f / Screen.height));

    }

    public void OnEndDragWord(BaseEventData eventData) {
        if (!m_canMove) {
            return;
        }
        PointerEventData pointdata = (PointerEventData)eventData;
        GameObject obj = pointdata.pointerDrag;
        RectTransform rt = obj.GetComponent<RectTransform>();
        // A release outside the panel leaves the object where it was dropped.
        if (RectTransformUtility.RectangleContainsScreenPoint(PassPanel, pointdata.position, Camera.main)) {
            m_canMove = false;
            // The right answer is reported after the 0.3 s snap finishes, at the canvas point of
            // the release.
            LeanTween.move(rt, PassPanel.anchoredPosition, 0.3f).setOnComplete(() => {
                AnswerRight(GameHelper.ToCanvasPoint(pointdata.position));
            });
        }
    }
}
