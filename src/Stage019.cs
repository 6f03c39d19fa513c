/*
 * Runs a counting stage where the player sets a number with add and subtract buttons and submits
 * it; only 7 passes. A correct submit sets isStagePass, which freezes the count buttons. It also
 * plays a pass animation that reveals count labels one by one, flips the cloth image, shows the
 * last label and then reports the right answer. The turn button flips the cloth at any time with
 * the same squash-and-restore tween. The solution animation reveals seven children of
 * m_SolutionGroup in turn.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class Stage019 : BaseStage {
    public GameObject m_countTextGroup;
    public GameObject m_clothImage;
    public Transform m_SolutionGroup;
    private int count;
    private bool isStagePass;

    #region extand method

    public override string QuestionString {
        get {
            return Word.Stage_Title[19];
        }
    }

    public override string HintString {
        get {
            return "7 holes";
        }
    }

    #endregion

    public override void ResetStage() {
        IsShowPassExplain = true;
        IsShowPassAimation = true;
        isStagePass = false;
        count = 0;
        m_countTextGroup.SetActive(false);
        // Hides every count label so the pass animation can reveal them from the start.
        foreach (Transform obj in m_countTextGroup.transform) {
            obj.gameObject.SetActive(false);
        }
        m_clothImage.GetComponent<RectTransform>().localScale = Vector3.one;
        m_clothImage.GetComponent<Image>().SetNativeSize();
        SolutionReset();
    }
    public override void StartStage() {
        base.StartStage();
    }

    public void OnAddBtnDown() {
        if (isStagePass) {
            return;
        }

        // The count has no bounds: subtracting from 0 makes it negative, which Done treats as any
        // other wrong number.
        count++;
    }

    public void OnSubBtnDown() {
        if (isStagePass) {
            return;
        }
        count--;
    }

    public void OnDoneBtnDown() {
        if (isStagePass) {
            return;
        }

        if (count != 7) {
            AnswerWrong();
            return;
        } else {
            isStagePass = true;
            StartCoroutine("PlayPassAnimation");
            return;
        }
    }

    public void OnTurnBtnDown() {
        // Stopping first means only the latest press's sequence keeps issuing tweens.
        StopCoroutine("TurnCloth");
        StartCoroutine("TurnCloth");
    }

    IEnumerator PlayPassAnimation() {
        m_countTextGroup.SetActive(true);
        // Labels 0 to 5 appear 0.4 s apart, and label 6 is held back until after the flip, so
        // m_countTextGroup needs at least seven children.
        for (int i = 0; i < 6; i++) {
            yield return new WaitForSeconds(0.4f);
            m_countTextGroup.transform.GetChild(i).gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(0.4f);
        for (int i = 0; i < 6; i++) {
            m_countTextGroup.transform.GetChild(i).gameObject.SetActive(false);
        }
        // The flip squashes the cloth to 5% width over 0.5 s, resizes it to its sprite's native
        // size while edge-on, then restores scale one. The whole animation takes 6×0.4 + 0.4 + 0.5
        // + 0.9 + 0.2 = 4.4 s before AnswerRight.
        LeanTween.scale(m_clothImage.GetComponent<RectTransform>(), new Vector3(0.05f, 1.2f, 1f), 0.5f).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(0.5f);
        m_clothImage.GetComponent<Image>().SetNativeSize();
        LeanTween.scale(m_clothImage.GetComponent<RectTransform>(), Vector3.one, 0.5f).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(0.9f);
        m_countTextGroup.transform.GetChild(6).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);

        AnswerRight();
    }

    IEnumerator TurnCloth() {
        LeanTween.scale(m_clothImage.GetComponent<RectTransform>(), new Vector3(0.05f, 1.2f, 1f), 0.5f).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(0.5f);
        m_clothImage.GetComponent<Image>().SetNativeSize();
        LeanTween.scale(m_clothImage.GetComponent<RectTransform>(), Vector3.one, 0.5f).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(0.9f);
    }

    public override void ShowSolutionAnimation() {
        StopCoroutine("SolutionAni");
        StartCoroutine("SolutionAni");
    }

    private IEnumerator SolutionAni() {
        float time = 0.4f;
        // The first child appears after 0.3 s and each of the other six 0.4 s after the one
        // before, 2.7 s in all.
        yield return new WaitForSeconds(0.3f);
        m_SolutionGroup.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(time);
        m_SolutionGroup.GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(time);
        m_SolutionGroup.GetChild(2).gameObject.SetActive(true);
        yield return new WaitForSeconds(time);
        m_SolutionGroup.GetChild(3).gameObject.SetActive(true);
        yield return new WaitForSeconds(time);
        m_SolutionGroup.GetChild(4).gameObject.SetActive(true);
        yield return new WaitForSeconds(time);
        m_SolutionGroup.GetChild(5).gameObject.SetActive(true);
        yield return new WaitForSeconds(time);
        m_SolutionGroup.GetChild(6).gameObject.SetActive(true);
    }
    public override void SolutionReset() {
        m_SolutionGroup.GetChild(0).gameObject.SetActive(false);
        m_SolutionGroup.GetChild(1).gameObject.SetActive(false);
        m_SolutionGroup.GetChild(2).gameObject.SetActive(false);
        m_SolutionGroup.GetChild(3).gameObject.SetActive(false);
        m_SolutionGroup.GetChild(4).gameObject.SetActive(false);
        m_SolutionGroup.GetChild(5).gameObject.SetActive(false);
        m_SolutionGroup.GetChild(6).gameObject.SetActive(false);
    }
}
