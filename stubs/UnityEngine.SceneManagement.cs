// Stand-in for UnityEngine.SceneManagement (SceneManager, Scene) and AsyncOperation: a scene is a builder the host registers with StandIn.RegisterScene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A scene load: done once the scene is built, which waits while allowSceneActivation is false.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal int m_scene = -1;
		internal bool m_done;

		public bool isDone => m_done;
		public bool allowSceneActivation { get; set; } = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	/// <summary>
	/// LoadScene happens at the end of the current frame (or at the start of the next frame when asked
	/// outside one): every root object not kept by DontDestroyOnLoad is destroyed, the builder runs with
	/// Awake/OnEnable held back, then each script of an active object gets Awake and OnEnable, in creation order.
	/// </summary>
	public class SceneManager
	{
		internal static readonly Dictionary<int, (string name, Action build)> s_builders = new Dictionary<int, (string, Action)>();
		static readonly List<AsyncOperation> s_async = new List<AsyncOperation>();
		static Scene s_active = new Scene { name = "" };
		static int s_pending = -1;

		public static Scene GetActiveScene() => s_active;
		public static void LoadScene(int sceneBuildIndex) { s_pending = sceneBuildIndex; }

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			var op = new AsyncOperation { m_scene = sceneBuildIndex };
			s_async.Add(op);
			return op;
		}

		/// <summary>The asked-for load; at the end of a frame also the async loads allowed to activate.</summary>
		internal static void RunPending(bool endOfFrame)
		{
			if (s_pending != -1) {
				int i = s_pending;
				s_pending = -1;
				Load(i);
			}
			if (!endOfFrame) return;
			foreach (var op in s_async.ToArray())
				if (op.allowSceneActivation) {
					s_async.Remove(op);
					Load(op.m_scene);
					op.m_done = true;
				}
		}

		static void Load(int index)
		{
			if (!s_builders.TryGetValue(index, out var scene)) {
				Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been registered");
				return;
			}
			foreach (var g in StandIn.s_objects.ToArray())
				if (!g.m_destroyed && (object)g.m_tr.m_parent == null && g.m_inScene && !g.m_keep) StandIn.Kill(g);
			s_active = new Scene { name = scene.name };
			StandIn.s_defer++;
			try {
				scene.build();
			} finally {
				StandIn.s_defer--;
			}
			StandIn.RefreshAll();
		}
	}
}
