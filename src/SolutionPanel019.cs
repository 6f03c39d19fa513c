/*
 * Stage 19's panel gives a written answer only; PlayAnimation yields a single end-of-frame, so
 * stopping it has nothing left to halt.
 */
using UnityEngine;
using System.Collections;

public class SolutionPanel019 : SolutionStagePanel
{
  public override string GetSolutionText() {
    return "6 holes. The shirt has originally 4 holes, plus one in front and one more at the back.";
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
