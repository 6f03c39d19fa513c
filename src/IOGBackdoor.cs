/*
 * Panel contract built around an on-screen knob: Init places the knob, TopRight unless told
 * otherwise. Callers add buttons, titles and spacing and toggle the knob, and they can only read,
 * not assign, the authorize, show and hide callbacks.
 */
using UnityEngine;

public interface IOGBackdoor
{
	void Init(BackdoorKnobPosition knobPosition = BackdoorKnobPosition.TopRight);
	void SetKnobTextColor(Color textColor);

	bool LogEnabled {get; set;}

	void AddButton(string label, OGBackdoorPanelScript.OnClickEvent onClickMethod);
	void AddTitle(string label);
	void AddSpacing();
	void ShowKnob();
	void HideKnob();

	OGBackdoor.OnBackdoorAuthorizedDelegate onBackdoorAuthorizedDelegate { get; }
	OGBackdoor.OnBackdoorShowDelegate onBackdoorShowDelegate { get; }
	OGBackdoor.OnBackdoorHideDelegate onBackdoorHideDelegate { get; }
}
