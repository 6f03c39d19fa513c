/*
 * Runs a memory puzzle in which numbers must be tapped in the order held in m_ansIdx, with m_idx
 * marking how far the player got. Each right tap hides that number and the order text, and the
 * last one completes the stage. Any wrong tap reports a mistake and starts over.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stage005 : BaseStage
{
    public GameObject m_OrderText;

    int m_idx = 0;
    int[] m_ansIdx = { 20, 14, 9, 43, 45, 10 };

    public override string QuestionString
    {
        get
        {
            return Word.Stage_Title[5];
        }
    }

    public override string HintString
    {
        get
        {
            return "Just remember the order, then tap in order.";
        }
    }

    public override void ResetStage()
    {
        m_idx = 0;

        // Reactivates every direct child of the view, bringing back the numbers that were hidden.
        foreach (Transform child in m_view.transform)
            child.gameObject.SetActive(true);
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    public void OnClickNum(GameObject obj)
    {
        int num = int.Parse(obj.GetComponent<Text>().text);
        // Example: after 20 and 14, m_idx is 2 and expects 9, so a tap on 43 reports wrong and
        // resets m_idx to 0.
        if (m_idx >= m_ansIdx.Length)
        {
            Debug.Log("Not thing");
        }
        else if (m_ansIdx[m_idx] == num)
        {
            m_idx++;
            if (m_idx >= m_ansIdx.Length)
            {
                AnswerRight();
                ResetStage();
            }
            else
            {
                m_OrderText.SetActive(false);
                obj.SetActive(false);
            }
        }
        else
        {
            AnswerWrong(obj.GetComponent<RectTransform>().anchoredPosition);
            ResetStage();
        }
    }
}
