/*
 * A drag-and-drop stage: pressing a match raises and enlarges it, and dragging moves it with the
 * pointer while a dot shows whether the pointer is over PassPanel. Releasing either swaps the
 * question image for the answer image and passes after a one-second delay, or fails and sends the
 * question image back. isPassing, set by that delay, makes every handler ignore input until the
 * next reset.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage049 : BaseStage {
    bool isInit;
    Vector2 matchPos;
    public GameObject m_QusImage;
    public GameObject m_AnsImage;
    public RectTransform PassPanel;
    public GameObject m_DotImage;
    bool isPassing;

    public override string QuestionString
    {
        get
        {
            return Word.Stage_Title[49];
        }
    }

    public override string HintString
    {
        get
        {
            return "Happy_New_Year_2016";
        }
    }

    public override void ResetStage()
    {
        if (!isInit)
        {
            isInit = true;
            matchPos = m_QusImage.GetComponent<RectTransform>().anchoredPosition;
        }
        m_QusImage.SetActive(true);
        m_AnsImage.SetActive(false);
        m_DotImage.SetActive(false);
        m_QusImage.GetComponent<RectTransform>().anchoredPosition = matchPos;
        // This puts the question image back at sibling slot 4, undoing the raise made when it was
        // pressed.
        m_QusImage.transform.SetSiblingIndex(4);
        StopCoroutine("DelayToPass");
        isPassing = false;
    }
    public override void StartStage()
    {
        base.StartStage();
    }

    public void OnClickDownMatch(BaseEventData eventData)
    {
        if (isPassing)
            return;

        PointerEventData data = (PointerEventData)eventData;

        // pointerEnter is the object under the pointer, while the drag handler moves pointerDrag
        // instead.
        RectTransform changeTf = data.pointerEnter.GetComponent<RectTransform>();
        changeTf.transform.SetSiblingIndex(999);
        changeTf.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
    }

    public void OnMoveMatch(BaseEventData eventData)
    {
        if (isPassing)
            return;


        PointerEventData data = (PointerEventData)eventData;
        RectTransform moveTf = data.pointerDrag.GetComponent<RectTransform>();

        Vector2 moveDis = data.delta;

        // The pixel delta is scaled by 2272 over the screen height; on a 1136-pixel-tall screen, a
        // 10-pixel drag moves the match 20 units.
        moveTf.anchoredPosition = new Vector2(moveTf.anchoredPosition.x + moveDis.x * (2272f/ Screen.height), moveTf.anchoredPosition.y + moveDis.y * (2272f / Screen.height));

        if (RectTransformUtility.RectangleContainsScreenPoint(PassPanel, data.position, Camera.main))
        {
            m_DotImage.SetActive(true);
        }
        else
        {
            m_DotImage.SetActive(false);
        }
        
    }

    public void OnClickUpMatch(BaseEventData eventData)
    {
        if (isPassing)
            return;

        PointerEventData data = (PointerEventData)eventData;
        RectTransform changeTf = data.pointerEnter.GetComponent<RectTransform>();

        changeTf.transform.localScale = Vector3.one;
        // The dot's visibility, set during the last drag step, is the only record of whether the
        // drop was over PassPanel.
        if (m_DotImage.activeSelf)
        {
            m_QusImage.SetActive(false);
            m_DotImage.SetActive(false);
            m_AnsImage.SetActive(true);
            StopCoroutine("DelayToPass");
            StartCoroutine("DelayToPass");
        }
        else
        {
            AnswerWrong(eventData);
            m_QusImage.transform.SetSiblingIndex(4);
            m_QusImage.GetComponent<RectTransform>().anchoredPosition = matchPos;
        }

    }

    IEnumerator DelayToPass()
    {
        isPassing = true;
        yield return new WaitForSeconds(1f);
        // AnswerRight is called only if m_view is still active after the wait.
        if (m_view.activeSelf)
            AnswerRight();

    }

    public void OnPointerUpImage(BaseEventData eventData)
    {
        if (isPassing)
            return;

        AnswerWrong(eventData);
    }
}
