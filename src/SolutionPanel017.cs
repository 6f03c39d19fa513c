/*
 * Text-only solution panel for stage 17: SolutionScene shows the sentence returned here, and the
 * coroutine just waits one frame and ends.
 */
using UnityEngine;
using System.Collections;

public class SolutionPanel017 : SolutionStagePanel
{
  public override string GetSolutionText() {
    return "Put everything into the box, including the instruction itself!";
  }

  public override void PlaySolutionAnimation() {
    StartCoroutine ("PlayAnimation");
  }

  public override void StopSolutionAnimation() {
    StopCoroutine ("PlayAnimation");
  }

  IEnumerator PlayAnimation() {
    yield return new WaitForEndOfFrame ();
  }
}
