/*
 * Runs an owl-counting puzzle. Owls are dragged aside, the count is set with add and subtract
 * buttons, and Done checks it. ResetStage keeps the Owls template inactive and replaces any
 * earlier copy with a fresh instance, so the dragged owls return to their start positions on every
 * reset.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage010 : BaseStage
{
    public GameObject Owls;
    public Text NumText;

    private GameObject OwlsCopy;

    public override string QuestionString
    {
        get
        {
            return Word.Stage_Title[10];
        }
    }

    public override string HintString
    {
        get
        {
            return "Drag and move all the owls to reveal the  hidden owls. There are 8 owls altogether.";
        }
    }

    public override void ResetStage()
    {
        Owls.SetActive(false);

        // Destroy takes effect at the end of the frame, so the old copy can still exist while the
        // new one is created.
        if (OwlsCopy != null)
            Object.Destroy(OwlsCopy);

        OwlsCopy = Instantiate(Owls);
        OwlsCopy.transform.SetParent(m_view.transform);
        OwlsCopy.transform.localPosition = Owls.transform.localPosition;
        OwlsCopy.transform.localScale = Vector3.one;
        OwlsCopy.name = "OwlsCopy";
        
        OwlsCopy.SetActive(true);
        NumText.text = "0";
    }
    public override void StartStage()
    {
        base.StartStage();
    }

    // 绑定事件  减少点击   一次减少1
    public void OnSubTextClick(Text numText)
    {
        int num = int.Parse(numText.text);
        // The count never goes below 0: a subtract at 0 leaves it at 0.
        if (num > 0)
        {
            num--;
        }
        numText.text = string.Format("{0:D}", num);
    }

    // 绑定事件  增加点击   一次增加1
    public void OnAddTextClick(Text numText)
    {
        int num = int.Parse(numText.text);
        num++;
        numText.text = string.Format("{0:D}", num);
    }

    // 绑定事件  答案完成按钮 抬起事件
    public void OnDoneBtnClick(Text numText)
    {
        int num =  int.Parse(numText.text);
        // Only an exact count of 10 passes; any other value reports wrong at the label's position.
        if (num == 10) {
            AnswerRight(numText.GetComponent<RectTransform>().anchoredPosition3D);
        }
        else {
            AnswerWrong(numText.GetComponent<RectTransform>().anchoredPosition3D);
        }
    }

    // 绑定事件  猫头鹰 拖拽事件
    public void OnOwlDrop(BaseEventData eventData)
    {
        PointerEventData Ped = (PointerEventData)eventData;
        Vector2 delta = Ped.delta;
        GameObject go = Ped.pointerDrag;
		// Moves the dragged owl to the end of its parent's children so it draws over the others.
		// Because it uses pointerDrag, the owl that moves is whichever one the drag began on.
		go.transform.SetSiblingIndex (9999);
		 RectTransform trans = go.GetComponent<RectTransform>();
        trans.anchoredPosition = new Vector2(trans.anchoredPosition.x + delta.x * (2272 / (float)Screen.height), trans.anchoredPosition.y + delta.y * (2272 / (float)Screen.height));

    }
}
