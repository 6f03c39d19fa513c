/*
 * Shows a version label on an on-screen knob button and places that button at a chosen screen
 * corner or edge. Start fits the canvas to the orientation and writes the base label, which later
 * calls rewrite, extend or mark. Clicks open OGBackdoor directly only in the editor or debug
 * builds, while horizontal dragging goes through _TryToOpenBackdoor.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class OGBackdoorKnobScript : MonoBehaviour {
	public Text text;
	public Button knobButton;
	public GameObject viewPanel;
	public Canvas canvas;

	/// <summary>
	/// Marker kept on the label while a pointer is down; Replace strips every # in the label, not
	/// only the appended one.
	/// </summary>
	private const string PointerDownString = "#";
	private float totalDistanceMoved;
	private const float totalDistanceMovedRequired = 3000;

	void Start(){
		CanvasScaler canvasScaler = canvas.GetComponent<CanvasScaler> ();
		if (OGKeyTech.isPortrait) {
			canvasScaler.referenceResolution = new Vector2 (640, 1136);
		} else {
			canvasScaler.referenceResolution = new Vector2 (1136, 640);
		}

		text.text = string.Format ("Unity {0}, App v{1}, OGEngine-v{2}",
			OGUtil.UnityVersion, OGKeyTech.AppVersion, OGEngine.EngineVersion);
	}

	public void SetRemoteConfigVersion(string remoteConfigSource, int remoteConfigVersion){
		text.text = string.Format ("Unity {0}, App v{1}, OGEngine-v{2}, Config {3}-v{4}",
			OGUtil.UnityVersion, OGKeyTech.AppVersion, OGEngine.EngineVersion, remoteConfigSource, remoteConfigVersion);
	}

	public void AddText(string addedText){
		text.text += addedText;
	}

	public void SetTextColor(Color color){
		text.color = color;
	}

	public void OnClicked(){
		if (Application.isEditor || OGKeyTech.IsDebug) {
			Singleton<OGBackdoor>.Instance._OpenBackdoorWithoutAuthenication ();
		}
	}

	/// <summary>
	/// Removing first keeps at most one marker at the end, even after repeated downs without an up.
	/// </summary>
	public void OnPointerDown(){
		text.text = text.text.Replace (PointerDownString, string.Empty);
		text.text += PointerDownString;
	}

	public void OnPointerUp(){
		text.text = text.text.Replace (PointerDownString, string.Empty);
	}

	/// <summary>
	/// Once the OGBackdoor data allows it, every move tries to open at once. Otherwise the first
	/// touch's absolute x movement is added until the sum passes 3000, e.g. 43 moves of 70 px reach
	/// 3010 and open, while 42 reach 2940 and do not; the sum is never reset here.
	/// </summary>
	public void OnMoved(){
		if (Singleton<OGBackdoor>.Instance.Db.backdoorAllowed) {
			Singleton<OGBackdoor>.Instance._TryToOpenBackdoor ();
			return;
		}

		if (Input.touches.Length == 0) {
			return;
		}

		if (totalDistanceMoved < totalDistanceMovedRequired) {
			totalDistanceMoved += Mathf.Abs (Input.touches [0].deltaPosition.x);
		}

		if (totalDistanceMoved > totalDistanceMovedRequired) {
			Singleton<OGBackdoor>.Instance._TryToOpenBackdoor ();
		}
	}

	public void SetViewActive(bool active){
		viewPanel.SetActive (active);
	}

	/// <summary>
	/// Pivot and both anchors share one normalized point, pinning the button flush to that spot,
	/// e.g. BottomRight gives (1, 0); an unlisted value keeps (0, 0) and the old alignment.
	/// </summary>
	public void SetViewPanelPosition(BackdoorKnobPosition knobPosition){
		RectTransform rectTransform = knobButton.GetComponent<RectTransform>();
		float xPos = 0;
		float yPos = 0;
		if (knobPosition == BackdoorKnobPosition.BottomLeft) {
			xPos = 0;
			yPos = 0;
			text.alignment = TextAnchor.MiddleLeft;
		} else if (knobPosition == BackdoorKnobPosition.BottomMiddle) {
			xPos = 0.5f;
			yPos = 0;
			text.alignment = TextAnchor.MiddleCenter;
		} else if (knobPosition == BackdoorKnobPosition.BottomRight) {
			xPos = 1;
			yPos = 0;
			text.alignment = TextAnchor.MiddleRight;
		} else if (knobPosition == BackdoorKnobPosition.TopLeft) {
			xPos = 0;
			yPos = 1;
			text.alignment = TextAnchor.MiddleLeft;
		} else if (knobPosition == BackdoorKnobPosition.TopMiddle) {
			xPos = 0.5f;
			yPos = 1;
			text.alignment = TextAnchor.MiddleCenter;
		} else if (knobPosition == BackdoorKnobPosition.TopRight) {
			xPos = 1;
			yPos = 1;
			text.alignment = TextAnchor.MiddleRight;
		}

		rectTransform.pivot = new Vector2(xPos, yPos);
		rectTransform.anchorMin = new Vector2(xPos, yPos);
		rectTransform.anchorMax = new Vector2(xPos, yPos);
	}
}
