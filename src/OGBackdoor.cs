using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Developer panel. The knob and the panel come from engine prefabs; the knob script is the only
/// gate (a tap in debug builds, a long horizontal drag otherwise). Titles, buttons and spacing are
/// built at run time, each button a GameObject with a Button and a Text child holding its label.
/// </summary>
public class OGBackdoor : Singleton<OGBackdoor>, IOGBackdoor
{
	public delegate void OnBackdoorAuthorizedDelegate();
	public delegate void OnBackdoorShowDelegate();
	public delegate void OnBackdoorHideDelegate();

	private const string KnobPrefabName = "OGBackdoorKnob";
	private const string PanelPrefabName = "OGBackdoorPanel";

	private OGBackdoorKnobScript m_knob;
	private OGBackdoorPanelScript m_panel;
	private OGBackdoorTitleScript m_currTitle;
	private OGBackdoorDb m_db;
	private bool m_isAuthorized = false;

	public bool LogEnabled { get; set; }

	public OnBackdoorAuthorizedDelegate onBackdoorAuthorizedDelegate { get; set; }
	public OnBackdoorShowDelegate onBackdoorShowDelegate { get; set; }
	public OnBackdoorHideDelegate onBackdoorHideDelegate { get; set; }

	public OGBackdoorDb Db
	{
		get
		{
			if (m_db == null)
			{
				m_db = OG.Datastore.GetModel<OGBackdoorDb>();
			}

			return m_db;
		}
	}

	// <summary>
	// Init: knob hidden until ShowKnob, panel closed until opened from the knob
	// </summary>
	public void Init(BackdoorKnobPosition knobPosition = BackdoorKnobPosition.TopRight)
	{
		if (m_knob != null)
		{
			return;
		}

		GameObject knobGo = InstantiatePrefab(KnobPrefabName);
		m_knob = GetOrAddComponent<OGBackdoorKnobScript>(knobGo);

		// A prefab wires these in the editor; whatever is missing is built here.
		if (m_knob.canvas == null)
		{
			m_knob.canvas = AddCanvas(knobGo);
		}

		if (m_knob.viewPanel == null)
		{
			m_knob.viewPanel = NewObject("View", knobGo.transform);
		}

		if (m_knob.knobButton == null)
		{
			m_knob.knobButton = NewButton("Knob", m_knob.viewPanel.transform);
			m_knob.knobButton.onClick.AddListener(m_knob.OnClicked);
		}

		if (m_knob.text == null)
		{
			m_knob.text = m_knob.knobButton.GetComponentInChildren<Text>();
		}

		m_knob.SetViewPanelPosition(knobPosition);
		m_knob.SetViewActive(false);

		GameObject panelGo = InstantiatePrefab(PanelPrefabName);
		m_panel = GetOrAddComponent<OGBackdoorPanelScript>(panelGo);

		if (m_panel.canvas == null)
		{
			m_panel.canvas = AddCanvas(panelGo);
		}

		if (m_panel.view == null)
		{
			m_panel.view = NewObject("View", panelGo.transform);
			NewButton("Close", m_panel.view.transform).onClick.AddListener(m_panel.Hide);
		}

		if (m_panel.statusText == null)
		{
			m_panel.statusText = NewObject("Status", m_panel.view.transform).AddComponent<Text>();
		}

		if (m_panel.contentPanel == null)
		{
			m_panel.contentPanel = NewObject("Content", m_panel.view.transform).transform;
		}

		m_panel.view.SetActive(false);

		if (LogEnabled)
		{
			Debug.Log("[OGBackdoor] Init, knob at " + knobPosition);
		}
	}

	public void SetKnobTextColor(Color textColor)
	{
		if (m_knob != null)
		{
			m_knob.SetTextColor(textColor);
		}
	}

	public void SetRemoteConfigVersion(string remoteConfigSource, int remoteConfigVersion)
	{
		if (m_knob != null)
		{
			m_knob.SetRemoteConfigVersion(remoteConfigSource, remoteConfigVersion);
		}
	}

	public void ShowKnob()
	{
		if (m_knob != null)
		{
			m_knob.SetViewActive(true);
		}
	}

	public void HideKnob()
	{
		if (m_knob != null)
		{
			m_knob.SetViewActive(false);
		}
	}

	// <summary>
	// Status line of the panel (OGUtil.SendStatusToBackdoor)
	// </summary>
	public void SetStatus(string status)
	{
		if (m_panel != null)
		{
			m_panel.SetStatus(status);
		}
	}

	// <summary>
	// Panel content: a title groups the buttons and spacing added after it, which start hidden
	// until the title is clicked
	// </summary>
	public void AddTitle(string label)
	{
		if (m_panel == null)
		{
			return;
		}

		Button button = NewButton(label, m_panel.contentPanel);
		m_currTitle = button.gameObject.AddComponent<OGBackdoorTitleScript>();
		m_currTitle.m_objs = new List<GameObject>();
		button.onClick.AddListener(m_currTitle.OnTitleClick);
	}

	public void AddButton(string label, OGBackdoorPanelScript.OnClickEvent onClickMethod)
	{
		AddButton(label, (GameObject btn) => onClickMethod());
	}

	public void AddButton(string label, OGBackdoorPanelScript.OnClickEventWithButton onClickMethod)
	{
		if (m_panel == null)
		{
			return;
		}

		Button button = NewButton(label, m_panel.contentPanel);
		// As in the panel script: clearing the status stops the waiting animation first.
		button.onClick.AddListener(delegate {
			m_panel.SetStatus(string.Empty);
			OGUtil.SendStatusToBackdoor("Command Sent");
			onClickMethod(button.gameObject);
		});
		AddToCurrentTitle(button.gameObject);
	}

	public void AddSpacing()
	{
		if (m_panel == null)
		{
			return;
		}

		AddToCurrentTitle(NewObject("OGBackdoorSpacing", m_panel.contentPanel));
	}

	// <summary>
	// Knob drag: the drag itself is the check, so this device stays allowed from now on
	// </summary>
	public void _TryToOpenBackdoor()
	{
		if (!Db.backdoorAllowed)
		{
			Db.backdoorAllowed = true;
			OG.Datastore.SaveModelToDisk<OGBackdoorDb>();
		}

		_OpenBackdoorWithoutAuthenication();
	}

	public void _OpenBackdoorWithoutAuthenication()
	{
		// The knob calls again on every move after its threshold; an open panel ignores that.
		if (m_panel == null || m_panel.view.activeSelf)
		{
			return;
		}

		// The buttons are added once per run, or they would be duplicated.
		if (!m_isAuthorized)
		{
			m_isAuthorized = true;

			if (onBackdoorAuthorizedDelegate != null)
			{
				onBackdoorAuthorizedDelegate();
			}
		}

		if (LogEnabled)
		{
			Debug.Log("[OGBackdoor] Open");
		}

		m_panel.Show();

		if (onBackdoorShowDelegate != null)
		{
			onBackdoorShowDelegate();
		}
	}

	public void OnBackdoorPanelHide()
	{
		if (onBackdoorHideDelegate != null)
		{
			onBackdoorHideDelegate();
		}
	}

	// Private

	private void AddToCurrentTitle(GameObject go)
	{
		// Items added before any title stay visible for good.
		if (m_currTitle != null)
		{
			m_currTitle.m_objs.Add(go);
			go.SetActive(false);
		}
	}

	private GameObject InstantiatePrefab(string prefabName)
	{
		GameObject go = OG.Engine.InstantiateEnginePrefab(prefabName);

		if (go == null)
		{
			go = new GameObject(prefabName);
		}

		go.SetActive(true);
		// Init runs once a process (OGRoot.isInitPlugins), so the knob and panel outlive a scene load.
		DontDestroyOnLoad(go.transform.root.gameObject);
		return go;
	}

	private T GetOrAddComponent<T>(GameObject go) where T : Component
	{
		T component = go.GetComponent<T>();

		if (component == null)
		{
			component = go.AddComponent<T>();
		}

		return component;
	}

	private Canvas AddCanvas(GameObject go)
	{
		Canvas canvas = GetOrAddComponent<Canvas>(go);
		GetOrAddComponent<CanvasScaler>(go);
		return canvas;
	}

	private GameObject NewObject(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		return go;
	}

	private Button NewButton(string label, Transform parent)
	{
		GameObject go = NewObject(label, parent);
		Button button = go.AddComponent<Button>();
		NewObject("Text", go.transform).AddComponent<Text>().text = label;
		return button;
	}
}
