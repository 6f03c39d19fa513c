/*
 * Supplies this puzzle's solution text. Play and Stop start and stop, by its string name, a
 * coroutine that only waits for the end of one frame.
 */
using UnityEngine;
using System.Collections;

public class SolutionPanel056 : SolutionStagePanel
{
    public override string GetSolutionText()
    {
        return "Arrange the highlighted oranges accordingly.\nThink outside the box :)";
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
