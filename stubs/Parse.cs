// Stand-in for the Parse SDK (namespace Parse): objects keep their fields and saving completes at once; nothing is sent.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Parse
{
	public class ParseObject
	{
		readonly Dictionary<string, object> m_fields = new Dictionary<string, object>();

		public ParseObject(string className)
		{
		}

		public string ObjectId { get; set; }

		public object this[string key]
		{
			get { return m_fields[key]; }
			set { m_fields[key] = value; }
		}

		/// <summary>Completes at once; a new object gets its id here, as the backend would give it.</summary>
		public Task SaveAsync()
		{
			if (string.IsNullOrEmpty(ObjectId))
				ObjectId = Guid.NewGuid().ToString("N").Substring(0, 10);
			return Task.CompletedTask;
		}
	}

	public class ParseUser : ParseObject
	{
		public ParseUser() : base("_User")
		{
		}
	}

	/// <summary>The scene component that holds the app keys.</summary>
	public class ParseInitializeBehaviour : MonoBehaviour
	{
		public string applicationID;
		public string dotnetKey;
	}
}
