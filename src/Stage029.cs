/*
 * Passes when two candles are held down at once, counting presses up and releases down; releasing
 * a candle before the second press lands counts as wrong. The first child of each candle's parent
 * is the flame shown while it is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Stage_29 : Click two candle at same time.
/// </summary>
public class Stage029 : BaseStage
{
    int touchCount;
    bool isStagePass;

    public override string QuestionString
    {
        get { return Word.Stage_Title[29]; }
    }

    public override string HintString
    {
        get { return "Your phone has multi-touch"; }
    }

    /// <summary>
	/// 加载关卡前触发          
	/// 第一步
	/// </summary>
	public override void ResetStage()
    {
        touchCount = 0;
        isStagePass = false;
        foreach (Transform childTsf in m_view.transform)
        {
            if (childTsf.name != "Cake Image")
            {
                // Every child but the cake is treated as a candle holder, and its first child is
                // hidden here.
                childTsf.GetChild(0).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 关卡开始时触发
    /// </summary>
    public override void StartStage()
    {
        base.StartStage();
    }

    public void OnCandleImageDown(BaseEventData eventData)
    {
        if (isStagePass)
        {
            return;
        }
        touchCount++;
        PointerEventData pointerData = (PointerEventData)eventData;
        pointerData.pointerEnter.transform.parent.GetChild(0).gameObject.SetActive(true);
        // With one candle held the count is 1; a second simultaneous press makes it 2 and passes,
        // after which both handlers ignore input.
        if (touchCount == 2)
        {
            AnswerRight(eventData);
            isStagePass = true;
        }
    } 

    public void OnCandleImageUp(BaseEventData eventData)
    {
        if (isStagePass)
        {
            return;
        }
        touchCount--;
        PointerEventData pointerData = (PointerEventData)eventData;
        pointerData.pointerPress.transform.parent.GetChild(0).gameObject.SetActive(false);
        AnswerWrong(eventData);
    }
}
