using UnityEngine;

/// <summary>
/// Base of the five scenes. A scene shows and hides through its canvas, not its own GameObject, so
/// its coroutines keep running and FindObjectsOfType keeps finding it while it is hidden.
/// </summary>
public abstract class OGBaseScene : MonoBehaviour
{
	public GameObject m_canvas;

	/// <summary>
	/// Called once by OGSceneMgr.Init.
	/// </summary>
	public virtual void Init()
	{
	}

	/// <summary>
	/// Runs OnViewEnable or OnViewDisable on every call, also when the canvas already has that
	/// state (OGSceneMgr hides every scene on each switch).
	/// </summary>
	public void SetViewActive(bool active)
	{
		if (active)
		{
			m_canvas.SetActive(true);
			OnViewEnable();
		}
		else
		{
			OnViewDisable();
			m_canvas.SetActive(false);
		}
	}

	protected virtual void OnViewEnable()
	{
	}

	protected virtual void OnViewDisable()
	{
	}
}
