/*
 * Builds and runs a scrolling debug panel of collapsible sections. Callers add a title, then the
 * buttons and spacers under it; each new item is parented to contentPanel, hidden, and registered
 * with the latest OGBackdoorTitleScript so clicking the title reveals it. Button clicks clear the
 * status line, report the command through OGUtil.SendStatusToBackdoor and then run the caller's
 * callback, while SetStatusWaiting animates a wait message until the next SetStatus.
 */
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OGBackdoorPanelScript : MonoBehaviour
{
    public delegate void OnClickEvent();
    public delegate void OnClickEventWithButton(GameObject btn);

    public Canvas canvas;
	public Transform contentPanel;
	public GameObject view;
	public Text statusText;

	/// <summary>
	/// Section that receives items added after the last AddTitle; AddButton needs it set, while
	/// AddSpacing tolerates null.
	/// </summary>
	private OGBackdoorTitleScript m_currTitle;

    void Start()
    {
	    CanvasScaler canvasScaler = canvas.GetComponent<CanvasScaler> ();
		if (OGKeyTech.isPortrait) {
			canvasScaler.referenceResolution = new Vector2 (640, 1136);
		} else {
			canvasScaler.referenceResolution = new Vector2 (1136, 640);
		}
    }

	private string GetLocalIPv4()
	{
		string output = null;

		try
		{
			foreach (NetworkInterface item in NetworkInterface.GetAllNetworkInterfaces())
			{
				IPInterfaceProperties adapterProperties = item.GetIPProperties();
				foreach (UnicastIPAddressInformation ip in adapterProperties.UnicastAddresses)
				{
					if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
					{
						output = ip.Address.ToString();
					}
				}
			}
		}
		catch (Exception ex)
		{
			Debug.Log("in GetLocalIPv4: Exception = " + ex);
		}

		return output;
	}

	public void Show(){
		view.SetActive(true);

		// The status line shows a URL built from the device's network address as reported by
		// Network.player.
		string ipAddress = Network.player.ipAddress;
		statusText.text = string.Format("Open [ http://{0}:8888 ] in Macbook", ipAddress);
	}

	public void Hide(){
		view.SetActive(false);
		// Notifies OGBackdoor after the view has been deactivated.
		Singleton<OGBackdoor>.Instance.OnBackdoorPanelHide ();
	}

	public void AddButton(string label, OnClickEvent onClickMethod){
		GameObject go = Singleton<OGEngine>.Instance.InstantiateEnginePrefab("OGBackdoorButton");
		Button button = go.GetComponent<Button> ();
		Text text = button.GetComponentInChildren<Text> ();
		text.text = label;
		// Clearing the status first also stops any running wait animation before the callback may
		// start a new one.
		button.onClick.AddListener (delegate {
			SetStatus(string.Empty);
			OGUtil.SendStatusToBackdoor ("Command Sent");
			onClickMethod();
		});
		go.transform.SetParent (contentPanel, false);
		go.SetActive (false);
		m_currTitle.m_objs.Add (go);
	}

	/// <summary>
	/// Same as the other overload, except the callback receives the button's own GameObject.
	/// </summary>
	public void AddButton(string label, OnClickEventWithButton onClickMethod){
		GameObject go = Singleton<OGEngine>.Instance.InstantiateEnginePrefab("OGBackdoorButton");
		Button button = go.GetComponent<Button> ();
		Text text = button.GetComponentInChildren<Text> ();
		text.text = label;
		button.onClick.AddListener (delegate {
			SetStatus(string.Empty);
			OGUtil.SendStatusToBackdoor ("Command Sent");
			onClickMethod(button.gameObject);
		});
		go.transform.SetParent (contentPanel, false);
		go.SetActive (false);
		m_currTitle.m_objs.Add (go);
	}

	public void AddTitle(string label){
		GameObject go = Singleton<OGEngine>.Instance.InstantiateEnginePrefab("OGBackdoorTitle");
		Text text = go.GetComponent<Text> ();
		text.text = label;
		go.transform.SetParent (contentPanel, false);
		// Items added from now on belong to this title until the next AddTitle call.
		m_currTitle = go.GetComponent<OGBackdoorTitleScript> ();
	}

	public void AddSpacing(){
		GameObject go = Singleton<OGEngine>.Instance.InstantiateEnginePrefab("OGBackdoorSpacing");
		go.transform.SetParent (contentPanel, false);
		// Spacing added before any title stays visible and belongs to no section.
		if (m_currTitle != null) {
			m_currTitle.m_objs.Add (go);
			go.SetActive (false);
		}
	}

	public void SetStatus(string text){
		// Stopping by name works because SetStatusWaiting starts the coroutine with the same name
		// string.
		StopCoroutine ("SetStatusWaitingCoroutine");
	 	statusText.text = text;
	}

	public void SetStatusWaiting(){
		StartCoroutine ("SetStatusWaitingCoroutine");
	}

	/// <summary>
	/// Steps through one to five dots every 0.2 s, a one-second cycle, and loops until SetStatus
	/// stops it.
	/// </summary>
	IEnumerator SetStatusWaitingCoroutine(){
		string text = "PLEASE WAIT";
		float timing = 0.2f;
		while (true) {
			statusText.text = text + " .";
			yield return new WaitForSeconds (timing);
			statusText.text = text + " ..";
			yield return new WaitForSeconds (timing);
			statusText.text = text + " ...";
			yield return new WaitForSeconds (timing);
			statusText.text = text + " ....";
			yield return new WaitForSeconds (timing);
			statusText.text = text + " .....";
			yield return new WaitForSeconds (timing);
		}
	}
}
