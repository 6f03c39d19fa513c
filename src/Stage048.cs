/*
 * A number-entry stage with an on-screen keypad and the answer "1505". Key releases go to
 * OnKeyboardUp, which submits, deletes the last character or appends a digit. A correct submit
 * sets isStagePass, which makes every handler ignore further input, and starts a coroutine that
 * slides two match images and then passes. ResetStage saves both images' starting positions on its
 * first call, then restores them, clears the entry and stops a pending pass each time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.UI;

public class Stage048 : BaseStage
{
    const string Answer = "1505";
    public GameObject m_inputText;
    public GameObject m_matchImage1;
    public GameObject m_matchImage2;
    bool isStagePass;
    bool isInit;
    Vector2 m_moveFromMatchImageInitPos1;
    Vector2 m_moveFromMatchImageInitPos2;
    public override string QuestionString
    {
        get
        {
            return Word.Stage_Title[48];
        }
    }

    public override string HintString
    {
        get
        {
            return "Maximum nunber is 1505";
        }
    }

    public override void ResetStage()
    {
        IsShowPassExplain = true;
        if (!isInit)
        {
            isInit = true;
            m_moveFromMatchImageInitPos1 = m_matchImage1.GetComponent<RectTransform>().anchoredPosition;
            m_moveFromMatchImageInitPos2 = m_matchImage2.GetComponent<RectTransform>().anchoredPosition;
        }
       
        m_matchImage1.GetComponent<RectTransform>().anchoredPosition = m_moveFromMatchImageInitPos1;
        m_matchImage2.GetComponent<RectTransform>().anchoredPosition = m_moveFromMatchImageInitPos2;
        isStagePass = false;
        StopCoroutine("PlayPassAnimation");
        m_inputText.GetComponent<Text>().text = string.Empty;
    }
    public override void StartStage()
    {
        base.StartStage();
    }

    public void OnDoneBtnImageDown(BaseEventData eventData)
    {
        if (isStagePass)
            return;

        if (m_inputText.GetComponent<Text>().text == Answer)
        {
            isStagePass = true;
            StartCoroutine("PlayPassAnimation", eventData);
        }
        else
        {
            // The event data is passed along here, as it is to AnswerRight after the animation.
            AnswerWrong(eventData);
        }
    }

    public void OnKeyboardUp(BaseEventData eventData)
    {
        if (isStagePass)
            return;
        PointerEventData data = (PointerEventData)eventData;
        GameObject inputObj = data.pointerPress;


        if (inputObj.name == "Button Enter")
        {
            OnDoneBtnImageDown(eventData);
        }
        else if (inputObj.name == "Button Back")
        {
            string inputString = m_inputText.GetComponent<Text>().text;
            if (inputString.Length > 0)
            {
                m_inputText.GetComponent<Text>().text = inputString.Substring(0, inputString.Length - 1);
            }
            return;
        }
        else
        {
            string inputString = m_inputText.GetComponent<Text>().text;

            // Four characters is the limit, exactly the length of "1505": keys 1, 5, 0, 5 build
            // it, and a fifth key is dropped.
            if (inputString.Length < 4)
            {
                // A text of exactly "0" is replaced by the next nonzero digit, so no leading zero
                // can remain.
                if (m_inputText.GetComponent<Text>().text == "0")
                {
                    if (inputObj.GetComponentInChildren<Text>().text != "0")
                        m_inputText.GetComponent<Text>().text = inputObj.GetComponentInChildren<Text>().text;
                }
                else
                {
                    m_inputText.GetComponent<Text>().text = inputString + inputObj.GetComponentInChildren<Text>().text;
                }
            }
        }
    }

    IEnumerator PlayPassAnimation(BaseEventData eventData)
    {
        // The two images move to points mirrored about the horizontal axis, one above and one
        // below.
        LeanTween.move(m_matchImage1.GetComponent<RectTransform>(), new Vector2(-1315f, 111f), 1f).setEase(LeanTweenType.easeInOutSine);

        LeanTween.move(m_matchImage2.GetComponent<RectTransform>(), new Vector2(-1315f, -111f), 1f).setEase(LeanTweenType.easeInOutSine);
        // Each slide takes one second; the pass follows a second after they stop.
        yield return new WaitForSeconds(2f);
        AnswerRight(eventData);
    }
}
