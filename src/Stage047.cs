/*
 * A counting stage whose answer is 20. Add, subtract and done change and check the count, and a
 * correct done locks input and tweens every fruit image in the group to its own preset position
 * before passing. The first reset records each fruit's starting position, and every reset restores
 * them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class Stage047 : BaseStage
{
    public GameObject m_countText;
    int count;
    bool isInit;
    bool isStagePass;
    public GameObject m_fruitesImageGroup;
    List<Vector2> m_fruitesImagesIniPos;
    public List<Vector2> m_fruitesImageAnimationPos;

    public override string QuestionString
    {
        get
        {
            return Word.Stage_Title[47];
        }
    }

    public override string HintString
    {
        get
        {
            return "there are 4 fruits are hided";
        }
    }

    public override void ResetStage()
    {
        // Stopping the pending pass first keeps a reset during the two-second wait from still
        // calling AnswerRight.
        StopCoroutine("PlayPassAnimation");
        if (!isInit)
        {
            isInit = true;
            m_fruitesImagesIniPos = new List<Vector2>();
            foreach (Transform child in m_fruitesImageGroup.transform)
            {
                m_fruitesImagesIniPos.Add(child.GetComponent<RectTransform>().anchoredPosition);
            }
        }
        int i = 0;
        // Saved positions are matched to children by order, so the group must keep the same
        // children in the same order after the first reset.
        foreach (Transform child in m_fruitesImageGroup.transform)
        {
            child.GetComponent<RectTransform>().anchoredPosition = m_fruitesImagesIniPos[i];
            i++;
        }
        count = 0;
        isStagePass = false;
        m_countText.GetComponent<Text>().text = count.ToString();
    }

    public override void StartStage()
    {
        base.StartStage();
    }


    public void OnAddBtnDown()
    {
        if (isStagePass)
            return;
        count++;
        m_countText.GetComponent<Text>().text = count.ToString();
    }

    public void OnSubBtnDown()
    {
        if (isStagePass)
            return;

        count--;
        m_countText.GetComponent<Text>().text = count.ToString();
    }

    public void OnDoneBtnDown()
    {
        if (isStagePass)
            return;

        if (count != 20)
            AnswerWrong();
        else
        {
            isStagePass = true;
            StartCoroutine("PlayPassAnimation");
        }
    }

    IEnumerator PlayPassAnimation()
    {
        int i = 0;
        foreach (Transform child in m_fruitesImageGroup.transform)
        {
            // The preset list is indexed the same way and needs an entry for each child of the
            // group.
            LeanTween.move(child.GetComponent<RectTransform>(), m_fruitesImageAnimationPos[i] , 1f).setEase(LeanTweenType.easeOutSine);
            i++;
        }
        yield return new WaitForSeconds(2f);
        AnswerRight();
    }
}
