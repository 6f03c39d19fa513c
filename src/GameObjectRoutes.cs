/*
 * Serves a CUDLR console route that answers GET or HEAD for /object/list.json with a JSON array of
 * the names of the GameObjects FindObjectsOfType returns.
 */
using CUDLR;
using UnityEngine;
using System;

public static class GameObjectRoutes
{
	[Route("^/object/list.json$", "(GET|HEAD)", true)]
	public static void ListGameObjects (RequestContext context)
	{
		string json = "[";

		UnityEngine.Object[] objects = UnityEngine.Object.FindObjectsOfType (typeof(GameObject));
		foreach (UnityEngine.Object o in objects)
		{
			// The name is written as an escaped JSON string, quotes included.
			json += String.Format ("{0}, ", OGAdMgr_MiniJSON.Json.Serialize (o.name));
		}
		// TrimEnd removes the trailing ", " left by the loop; with no objects the reply is "[]".
		json = json.TrimEnd (',', ' ') + "]";

		context.Response.WriteString (json, "application/json");
	}
}
