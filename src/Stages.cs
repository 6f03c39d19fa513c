/*
 * Finds stages under the child of GamePanel named "Stage" and indexes its BaseStage array from the
 * end, so StageNum n reads index childCount minus n. Each lookup first checks StageNum against the
 * child count, and it logs and returns null when the number is out of range or the container is
 * missing. The counts come from GamePanel's first child.
 */
using UnityEngine;

public class Stages : MonoBehaviour {
    public Transform GamePanel;
    public RectTransform GameGroup;
    public int StageNum = 1;

    public BaseStage CurrStage
    {
        get 
        {
            var tmpPack = GamePanel.FindChild("Stage");
            if(tmpPack == null || StageNum <= 0 || StageNum > tmpPack.childCount) 
            {
                Debug.LogError("StageIdx error StageIdx=" + StageNum);
                return null;
            }
            // Past the guard, StageNum is at least 1, so the index is childCount - StageNum. With
            // 100 children, StageNum 1 reads index 99.
            return tmpPack.GetComponentsInChildren<BaseStage>()[StageNum >= 1 ? (tmpPack.transform.childCount - StageNum) : 1];
        }
    }
    public BaseStage NextStage
    {
        get{
            var tmpPack = GamePanel.FindChild("Stage");
            if (tmpPack == null || StageNum <= 0 || StageNum > tmpPack.childCount) 
            {
                Debug.LogError("StageIdx error StageIdx=" + StageNum);
                return null;
            }
            // For the last stage the index is childCount - 1, the same index StageNum 1 uses, so
            // NextStage wraps around to the first.
            return tmpPack.GetComponentsInChildren<BaseStage>()[StageNum < tmpPack.childCount ?  (tmpPack.transform.childCount - StageNum-1) : (tmpPack.transform.childCount-1)];
        }
    }
    public BaseStage PreviousStage
    {
        get
        {
            var tmpPack = GamePanel.FindChild("Stage");
            if (tmpPack == null || StageNum <= 0 || StageNum > tmpPack.childCount) 
            {
                Debug.LogError("StageIdx error StageIdx=" + StageNum);
                return null;
            }
            // At StageNum 1 the index is childCount - 1, the same one CurrStage reads.
            return tmpPack.GetComponentsInChildren<BaseStage>()[ StageNum > 1 ?  ( tmpPack.transform.childCount - StageNum + 1) : ( tmpPack.transform.childCount - 1 ) ];
        }
    }
    /// <summary>
    /// 取消所有关卡
    /// </summary>
    public void DisableAllStages()
    {
        foreach (Transform pack in GamePanel.transform.GetChild(0))
        {
            foreach(var stage in pack.GetComponentsInChildren<BaseStage>())
            {
                stage.m_view.SetActive(false);
            }
        }
    }
    public int StageCount
    {
        get
        {
            Transform tmpPack = GamePanel.GetChild(0);
            return tmpPack.childCount;
        }
    }
    public int MenuStageCount(int packNum)
    {
        // packNum is one-based, so pack 1 is GamePanel's first child.
        return GamePanel.GetChild(packNum - 1).childCount;
    }
    public int MenuPassStage( int packNum)
    {
        return 0;
    }
}
