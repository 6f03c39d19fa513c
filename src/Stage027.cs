using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Stage_27 : The smallest cup and the biggest cup.
/// </summary>
public class Stage027 : BaseStage
{
	public override string QuestionString
	{
		get { return Word.Stage_Title[27]; }
	}

	public override string HintString
	{
		get { return "Don't put too much thought in that. The answer is the biggest cup filled with tea."; }
	}
	
	/// <summary>
	/// 加载关卡前触发          
	/// 第一步
	/// </summary>
	public override void ResetStage()
	{
	}
	
	/// <summary>
	/// 关卡开始时触发
	/// </summary>
	public override void StartStage()
	{
		base.StartStage();
	}
}
