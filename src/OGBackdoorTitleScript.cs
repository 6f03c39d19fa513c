/*
 * Toggles the visibility of the items registered under a panel section title each time the title
 * is clicked.
 */
using System.Collections.Generic;
using UnityEngine;

public class OGBackdoorTitleScript : MonoBehaviour {
	public List<GameObject> m_objs;

	public void OnTitleClick(){
		if (m_objs != null && m_objs.Count > 0) {
			foreach (var item in m_objs) {
				item.SetActive (!item.activeSelf);
			}
		}
	}
}
