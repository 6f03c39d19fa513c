/*
 * Returns this puzzle's solution text. The play and stop hooks manage, by string name, a coroutine
 * that only waits for one frame end.
 */
using UnityEngine;
using System.Collections;

public class SolutionPanel081 : SolutionStagePanel
{
    public override string GetSolutionText()
    {
        return "There are 3 holes. One hole on top and two holes below.";
    }
	
	public override void PlaySolutionAnimation()
	{
		this.StartCoroutine("PlayAnimation");
	}
	
	public override void StopSolutionAnimation()
	{
		this.StopCoroutine("PlayAnimation");
	}
	
	private IEnumerator PlayAnimation() 
	{
		yield return new WaitForEndOfFrame();
	}
}
