/*
 * Counts frames in Update. Once at least a second of unscaled time has passed, it turns the count
 * into one frames-per-second figure and restarts the count. Each figure updates the on-screen text
 * if EnableOnScreenDisplay has built it, and is stored only while recording. StopRecording
 * summarises the stored figures to the log and to the backdoor status.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Measures frames per second once a second. Between BeginRecording and StopRecording the figures
/// are kept, and StopRecording reports their average, lowest and highest; the on-screen display
/// shows the latest figure.
/// </summary>
public class OGFpsRecorder : Singleton<OGFpsRecorder>
{
	private const float SampleSeconds = 1f;

	private readonly List<float> m_samples = new List<float>();
	private bool m_isRecording;
	private int m_frames;
	private float m_sampleStartTime;
	private GameObject m_display;
	private Text m_displayText;

	public bool LogEnabled { get; set; }

	public void BeginRecording()
	{
		m_samples.Clear();
		// Also restarts the sample window, so the first stored figure counts only frames after
		// this call. Calling it again discards earlier figures.
		m_isRecording = true;
		m_frames = 0;
		m_sampleStartTime = Time.unscaledTime;
	}

	public void StopRecording()
	{
		if (!m_isRecording)
		{
			return;
		}

		m_isRecording = false;
		// Stopping before a full second has passed leaves no figures, so no report is sent.
		if (m_samples.Count == 0)
		{
			return;
		}

		float sum = 0f;
		float min = float.MaxValue;
		float max = 0f;
		foreach (float fps in m_samples)
		{
			sum += fps;
			min = Mathf.Min(min, fps);
			max = Mathf.Max(max, fps);
		}

		// For example, figures 58, 60 and 62 give "3 s: average 60.0 fps, lowest 58.0, highest
		// 62.0"; each figure covers about one second.
		string report = string.Format("[OGFpsRecorder] {0} s: average {1:0.0} fps, lowest {2:0.0}, highest {3:0.0}", m_samples.Count, sum / m_samples.Count, min, max);
		if (LogEnabled)
		{
			Debug.Log(report);
		}
		OGUtil.SendStatusToBackdoor(report);
	}

	public void EnableOnScreenDisplay(bool enable)
	{
		if (enable && m_display == null)
		{
			m_display = new GameObject("FpsDisplay");
			m_display.transform.SetParent(transform, false);
			m_display.AddComponent<Canvas>();

			GameObject textGo = new GameObject("Text");
			textGo.transform.SetParent(m_display.transform, false);
			m_displayText = textGo.AddComponent<Text>();
		}

		if (m_display != null)
		{
			m_display.SetActive(enable);
		}
	}

	void Update()
	{
		m_frames++;
		float elapsed = Time.unscaledTime - m_sampleStartTime;
		if (elapsed < SampleSeconds)
		{
			return;
		}

		// For example, 65 frames over 1.08 s give about 60.2.
		float fps = m_frames / elapsed;
		m_frames = 0;
		m_sampleStartTime = Time.unscaledTime;

		if (m_isRecording)
		{
			m_samples.Add(fps);
		}

		if (m_displayText != null)
		{
			m_displayText.text = string.Format("{0:0.0} FPS", fps);
		}
	}
}
