/*
 * Runs a drag stage in which objects must be dropped into a box; the fifth object to land passes.
 * OnObjectDrag moves the object and, once the pointer is over the box, shrinks it into the box
 * through PlayObjectInBoxAnimation, which counts it. An object's scale doubles as its state: only
 * objects at scale one can be dragged or trigger a wrong answer. The solution animation recolours
 * the stage text and fills a highlight and an arrow.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class Stage017 : BaseStage {
    public GameObject m_boxImage;
    public GameObject m_HighLight;
    public GameObject Arrow;
    private int objectCount;
    private bool isInit = false;
    private List<Vector2> initPos;
    #region extand method

    public override string QuestionString {
        get {
            return Word.Stage_Title[17];
        }
    }

    public override string HintString {
        get {
            return "Inculding question text";
        }
    }

    #endregion

    public override void ResetStage() {
        IsQuestionExist = false;
        // Positions of all children of m_view are recorded on the first reset and restored by
        // index on every reset, so their count and order must stay the same.
        if (!isInit) {
            isInit = true;
            initPos = new List<Vector2>();
            foreach (Transform obj in m_view.transform) {
                initPos.Add(obj.GetComponent<RectTransform>().anchoredPosition);
            }
        }
        int count = 0;
        foreach (Transform obj in m_view.transform) {
            obj.GetComponent<RectTransform>().anchoredPosition = initPos[count];
            obj.GetComponent<RectTransform>().localScale = Vector3.one;
            count++;
        }

        objectCount = 0;
        SolutionReset();
    }

    public override void StartStage() {
        base.StartStage();
    }

    public void OnObjectDrag(BaseEventData eventData) {
        PointerEventData pointdata = (PointerEventData)eventData;
        // Objects scaled to 0.95 or zero are moving into the box or already in it, and they ignore
        // further drags.
        if (pointdata.pointerDrag.GetComponent<RectTransform>().localScale != Vector3.one) {
            return;
        }


        Vector2 delta = pointdata.delta;
        pointdata.pointerDrag.GetComponent<RectTransform>().anchoredPosition = new Vector2(pointdata.pointerDrag.GetComponent<RectTransform>().anchoredPosition.x + delta.x * (2272f / Screen.height), pointdata.pointerDrag.GetComponent<RectTransform>().anchoredPosition.y + delta.y * (2272f / Screen.height));

        if (RectTransformUtility.RectangleContainsScreenPoint(m_boxImage.GetComponent<RectTransform>(), Input.mousePosition, Camera.main)) {
            // Setting 0.95 at once stops later drag events from starting the box animation a
            // second time for the same object.
            pointdata.pointerDrag.GetComponent<RectTransform>().localScale = Vector3.one * 0.95f;
            StartCoroutine("PlayObjectInBoxAnimation", pointdata.pointerDrag);
        }
    }

    public void OnObjectUp(BaseEventData eventData) {
        PointerEventData pointdata = (PointerEventData)eventData;

        if (pointdata.pointerPress.GetComponent<RectTransform>().localScale != Vector3.one) {
            return;
        }

        // A press released exactly where it began, with no drag, is a tap on an object and counts
        // as wrong.
        if (pointdata.pressPosition.Equals(pointdata.position)) {
            AnswerWrong(eventData);
        }
    }

    IEnumerator PlayObjectInBoxAnimation(GameObject objectImage) {
        LeanTween.move(objectImage.GetComponent<RectTransform>(), m_boxImage.GetComponent<RectTransform>().anchoredPosition, 0.2f);
        LeanTween.scale(objectImage.GetComponent<RectTransform>(), Vector3.zero, 0.2f);
        yield return new WaitForSeconds(0.2f);
        // Counting happens after the 0.2 s tween, so AnswerRight comes only once the fifth object
        // has reached the box.
        objectCount++;
        if (objectCount == 5) {
            AnswerRight();
        }
    }
    public override void ShowSolutionAnimation() {
        StopCoroutine("SolutionAni");
        StartCoroutine("SolutionAni");
    }
    private IEnumerator SolutionAni() {
        m_view.transform.FindChild("Stage Text").GetComponent<Text>().text = "<color=#FFB607FF>Put everything into the box.</color>";
        // Each fill grows by 0.03 per wait, so it takes 34 steps to reach 1 (33 steps give 0.99).
        while (m_HighLight.GetComponent<Image>().fillAmount < 1) {
            m_HighLight.GetComponent<Image>().fillAmount += 0.03f;
            yield return new WaitForSeconds(0.001f);
        }
        while (Arrow.GetComponent<Image>().fillAmount < 1) {
            Arrow.GetComponent<Image>().fillAmount += 0.03f;
            yield return new WaitForSeconds(0.001f);
        }

        yield return new WaitForSeconds(0.2f);
    }

    public override void SolutionReset() {
        m_view.transform.FindChild("Stage Text").GetComponent<Text>().text = "Put everything into the box.";
        m_HighLight.GetComponent<Image>().fillAmount = 0;
        Arrow.GetComponent<Image>().fillAmount = 0;
    }

}
