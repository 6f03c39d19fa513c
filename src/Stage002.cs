/*
 * Runs a lift puzzle. The lift image is dragged freely, and on release it counts as right if it
 * rose more than 125 canvas units above its starting position; otherwise it snaps back. A separate
 * button handler reports mistakes.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Stage002 : BaseStage
{
    public GameObject m_LiftImage;
    public GameObject m_LiftBtnImage;

    bool m_isInit;
    Vector2 m_LiftImagePos;

    public override string QuestionString
    {
        get
        {
            return Word.Stage_Title[2];
        }
    }

    public override string HintString
    {
        get
        {
            return "Drag the lift up";
        }
    }

    public void InitStage()
    {
        m_LiftImagePos = m_LiftImage.GetComponent<RectTransform>().anchoredPosition;
    }

    public override void ResetStage()
    {
        IsQuestionExist = true;
        // The start position is cached through InitStage on the first reset only, and every later
        // reset restores it.
        if (!m_isInit)
        {
            m_isInit = true;
            InitStage();
        }
        m_LiftImage.GetComponent<RectTransform>().anchoredPosition = m_LiftImagePos;
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    // 绑定事件  电梯 抬起事件
    public void OnDropClickUp(BaseEventData eventData)
    {
        PointerEventData Ped = (PointerEventData)eventData;
        // Rise is measured from the cached start. For example, with a start y of 0, a drop at 130
        // passes and a drop at 120 snaps back.
        float heightValue = m_LiftImage.GetComponent<RectTransform>().anchoredPosition.y - m_LiftImagePos.y;
        if (heightValue > 125)
        {
            AnswerRight(GameHelper.ToCanvasPoint(Ped.position));
            // The reset after a correct answer returns the lift to its start for the next run.
            ResetStage();
        }
        else
        {
            m_LiftImage.GetComponent<RectTransform>().anchoredPosition = m_LiftImagePos;
        }
    }

    // 绑定事件 电梯 拖拽事件
    public void OnDropLift(BaseEventData eventData)
    {
        PointerEventData Ped = (PointerEventData)eventData;
        Vector2 delta = Ped.delta;
        m_LiftImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(m_LiftImage.GetComponent<RectTransform>().anchoredPosition.x + delta.x * (2272 / (float)Screen.height),
            m_LiftImage.GetComponent<RectTransform>().anchoredPosition.y + delta.y * (2272 / (float)Screen.height));
    }

    // 绑定事件  上下按钮的回答错误
    public void OnWrongBtnClicked(BaseEventData eventData)
    {
        PointerEventData Ped = (PointerEventData)eventData;
        GameObject go = Ped.pointerPress;
        // Reports the mistake at the pressed object's anchored position, not at the converted
        // pointer position.
        AnswerWrong(go.GetComponent<RectTransform>().anchoredPosition);
    }
}
