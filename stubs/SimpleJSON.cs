// Stand-in for SimpleJSON (JSON.Parse, JSONNode): JSON read through System.Text.Json.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			return JSONNode.Parse(aJSON);
		}
	}

	/// <summary>
	/// A JSON value. A missing key gives an empty node that equals null and reads as a null string;
	/// numbers and booleans read as their JSON text.
	/// </summary>
	public class JSONNode
	{
		readonly JsonElement m_value;
		readonly bool m_exists;

		JSONNode(JsonElement value, bool exists)
		{
			m_value = value;
			m_exists = exists && value.ValueKind != JsonValueKind.Null;
		}

		/// <summary>The parsed text, or null when it is not JSON.</summary>
		public static JSONNode Parse(string aJSON)
		{
			if (string.IsNullOrEmpty(aJSON)) return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(aJSON))
					return new JSONNode(doc.RootElement.Clone(), true);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		public JSONNode this[string aKey]
		{
			get
			{
				JsonElement child;
				if (m_exists && m_value.ValueKind == JsonValueKind.Object && m_value.TryGetProperty(aKey, out child))
					return new JSONNode(child, true);
				return new JSONNode(default(JsonElement), false);
			}
		}

		public string Value
		{
			get
			{
				if (!m_exists) return null;
				return m_value.ValueKind == JsonValueKind.String ? m_value.GetString() : m_value.GetRawText();
			}
		}

		public int AsInt
		{
			get
			{
				double d;
				return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0;
			}
		}

		public static implicit operator string(JSONNode d)
		{
			return d == null ? null : d.Value;
		}

		public static bool operator ==(JSONNode a, object b)
		{
			if (b == null) return ReferenceEquals(a, null) || !a.m_exists;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}
	}
}
