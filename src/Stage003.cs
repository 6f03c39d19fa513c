/*
 * Runs a word-dragging puzzle. The elephant word follows the pointer, and the answer is right as
 * soon as the pointer enters the fridge's rectangle. isStageOver then freezes the word and blocks
 * the return tween until ResetStage clears it and puts the word back at its first-seen position.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Stage003 : BaseStage
{
    public GameObject m_ElephantText;
    public GameObject m_Fridge;

    bool isInit;
    bool isStageOver;

    Vector2 m_ElephantTextInitPos;

    public override string QuestionString
    {
        get
        {
            return Word.Stage_Title[3];
        }
    }

    public override string HintString
    {
        get
        {
            return "Drag the word ‘elephant’ into the fridge. Don’t touch the picture.";
        }
    }

    public override void ResetStage()
    {
        if (!isInit)
        {
            isInit = true;
            m_ElephantTextInitPos = m_ElephantText.GetComponent<RectTransform>().anchoredPosition;
        }
        isStageOver = false;
        m_ElephantText.GetComponent<RectTransform>().anchoredPosition = m_ElephantTextInitPos;
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    // 绑定事件  大象字 拖拽事件
    public void OnDropElephantWord(BaseEventData eventData)
    {
        if (isStageOver)
            return;
        RectTransform tr_fridge = m_Fridge.GetComponent<RectTransform>();
        PointerEventData Ped = (PointerEventData)eventData;
        Vector2 delta = Ped.delta;
        m_ElephantText.GetComponent<RectTransform>().anchoredPosition = new Vector2(m_ElephantText.GetComponent<RectTransform>().anchoredPosition.x + delta.x * (2272 / (float)Screen.height),
            m_ElephantText.GetComponent<RectTransform>().anchoredPosition.y + delta.y * (2272 / (float)Screen.height));
        // The hit test uses the pointer's screen position, not the word's rectangle.
        if (RectTransformUtility.RectangleContainsScreenPoint(tr_fridge, Ped.position, Camera.main))
        {
            // This is set before AnswerRight so that later drag events in the same gesture return
            // at once.
            isStageOver = true;
            AnswerRight( GameHelper.ToCanvasPoint( Ped.position ) );
        }
    }

    // 绑定事件  大象字 抬起事件
    public void OnElephantWordUp()
    {
        if (isStageOver)
            return;
        // A release before reaching the fridge glides the word back to its start over 0.25
        // seconds.
        LeanTween.move(m_ElephantText.GetComponent<RectTransform>(), m_ElephantTextInitPos, 0.25f).setEase(LeanTweenType.easeInOutSine);
        
    }
}
