/*
 * Base for solution panels, with empty text and do-nothing animation hooks for subclasses to
 * override.
 */
using UnityEngine;

public class SolutionStagePanel : MonoBehaviour {
    public virtual string GetSolutionText()
    {
        return string.Empty;
    }

    public virtual void PlaySolutionAnimation()
    {

    }

    public virtual void StopSolutionAnimation()
    {

    }
}
