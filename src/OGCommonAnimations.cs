using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Animations shared by the scenes.
/// </summary>
public class OGCommonAnimations : Singleton<OGCommonAnimations>
{
	/// <summary>
	/// Set by ShakeGameObject and cleared when the last shake ends; callers also set it.
	/// </summary>
	public bool IsShaking;

	private readonly Dictionary<GameObject, float> m_shakeEndTimes = new Dictionary<GameObject, float>();

	/// <summary>
	/// Jolts the object around its place every frame for duration seconds, by up to amount world
	/// units and less as the time runs out, then puts it back. A second shake of an object that
	/// is shaking only makes that shake last longer.
	/// </summary>
	public void ShakeGameObject(GameObject target, float amount, float duration)
	{
		IsShaking = true;

		float endTime;
		if (m_shakeEndTimes.TryGetValue(target, out endTime))
		{
			m_shakeEndTimes[target] = Mathf.Max(endTime, Time.time + duration);
			return;
		}

		m_shakeEndTimes[target] = Time.time + duration;
		StartCoroutine(Shake(target, amount, duration));
	}

	IEnumerator Shake(GameObject target, float amount, float duration)
	{
		Transform tf = target.transform;
		Vector3 origin = tf.position;

		while (target != null && Time.time < m_shakeEndTimes[target])
		{
			float strength = amount * Mathf.Clamp01((m_shakeEndTimes[target] - Time.time) / duration);
			tf.position = origin + new Vector3(Random.Range(-strength, strength), Random.Range(-strength, strength), 0f);
			yield return null;
		}

		if (target != null)
		{
			tf.position = origin;
		}

		m_shakeEndTimes.Remove(target);
		IsShaking = m_shakeEndTimes.Count > 0;
	}
}
