using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Background music on one AudioSource and each sound effect on an AudioSource of its own, so
/// StopSFX stops just that clip. Music plays only while GameDb.musicEnabled is set.
/// </summary>
public class OGAudioMgr : Singleton<OGAudioMgr>
{
	private AudioSource m_bgmSource;
	private readonly Dictionary<AudioClip, AudioSource> m_sfxSources = new Dictionary<AudioClip, AudioSource>();

	/// <summary>
	/// The music already playing goes on instead of restarting.
	/// </summary>
	public void PlayBgm(AudioClip clip, bool loop)
	{
		if (!OG.Datastore.GameDb.musicEnabled)
		{
			return;
		}

		if (m_bgmSource == null)
		{
			m_bgmSource = gameObject.AddComponent<AudioSource>();
		}

		m_bgmSource.loop = loop;
		if (m_bgmSource.clip == clip && m_bgmSource.isPlaying)
		{
			return;
		}

		m_bgmSource.clip = clip;
		m_bgmSource.Play();
	}

	public void StopBgm()
	{
		if (m_bgmSource != null)
		{
			m_bgmSource.Stop();
		}
	}

	/// <summary>
	/// Playing a clip again starts it over.
	/// </summary>
	public void PlaySfx(AudioClip clip)
	{
		if (clip == null)
		{
			return;
		}

		AudioSource source;
		if (!m_sfxSources.TryGetValue(clip, out source))
		{
			source = gameObject.AddComponent<AudioSource>();
			source.clip = clip;
			m_sfxSources[clip] = source;
		}

		source.Play();
	}

	public void StopSFX(AudioClip clip)
	{
		AudioSource source;
		if (clip != null && m_sfxSources.TryGetValue(clip, out source))
		{
			source.Stop();
		}
	}
}
