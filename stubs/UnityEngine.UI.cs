// Stand-in for UnityEngine.UI (Graphic, Image, Text, Selectable, Button, CanvasScaler, SpriteState): plain UI state, nothing is drawn.
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		Coroutine m_fade;

		public virtual Color color { get; set; } = Color.white;
		public bool raycastTarget { get; set; } = true;
		public RectTransform rectTransform => (RectTransform)transform;
		public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>();

		// A graphic always comes with its CanvasRenderer.
		internal override void OnAdded()
		{
			if (GetComponent<CanvasRenderer>() == null) gameObject.AddComponent<CanvasRenderer>();
		}
		internal override void OnCloned() { m_fade = null; }

		/// <summary>Moves the CanvasRenderer's alpha to alpha over duration (at once when the object is not active).</summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			var cr = canvasRenderer;
			if (cr == null) return;
			if (m_fade != null) StopCoroutine(m_fade);
			m_fade = null;
			if (duration <= 0f || !gameObject.activeInHierarchy) { cr.SetAlpha(alpha); return; }
			m_fade = StartCoroutine(Fade(cr, cr.GetAlpha(), alpha, duration, ignoreTimeScale));
		}

		IEnumerator Fade(CanvasRenderer cr, float from, float to, float duration, bool unscaled)
		{
			for (float t = 0f; t < duration; ) {
				t += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
				cr.SetAlpha(Mathf.Lerp(from, to, t / duration));
				yield return null;
			}
		}
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		float m_fill = 1f;

		public Sprite sprite { get; set; }
		public float fillAmount { get { return m_fill; } set { m_fill = Mathf.Clamp01(value); } }

		/// <summary>Sizes the rectangle to the sprite (when it has a size).</summary>
		public void SetNativeSize()
		{
			if (sprite != null && sprite.rect.width > 0f && sprite.rect.height > 0f) rectTransform.sizeDelta = sprite.rect.size;
		}
	}

	public class Text : MaskableGraphic
	{
		string m_text = "";

		/// <summary>Null reads back as "".</summary>
		public string text { get { return m_text ?? ""; } set { m_text = value; } }
		public TextAnchor alignment { get; set; }
	}

	public struct SpriteState
	{
		public Sprite pressedSprite { get; set; }
	}

	public class Selectable : UIBehaviour
	{
		public SpriteState spriteState { get; set; }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
		internal override void OnCloned() { onClick = new ButtonClickedEvent(); }
	}

	public class CanvasScaler : UIBehaviour
	{
		public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
	}
}
