// Stand-in for CUDLR, the in-game remote console: [Route], RequestContext and a small HTTP server on 127.0.0.1 that runs the routes on the game's main thread.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;

namespace CUDLR
{
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public class RouteAttribute : Attribute
	{
		public readonly Regex m_route;
		public readonly Regex m_methods;

		public RouteAttribute(string route, string methods = "(GET|HEAD)", bool runOnMainThread = true)
		{
			m_route = new Regex(route, RegexOptions.IgnoreCase);
			m_methods = new Regex(methods);
		}
	}

	public class RequestContext
	{
		public readonly HttpListenerContext context;

		public RequestContext(HttpListenerContext ctx)
		{
			context = ctx;
		}

		public HttpListenerResponse Response { get { return context.Response; } }
	}

	public static class ResponseExtension
	{
		public static void WriteString(this HttpListenerResponse response, string input, string type = "text/plain")
		{
			byte[] bytes = Encoding.UTF8.GetBytes(input);
			response.StatusCode = 200;
			response.ContentType = type + "; charset=utf-8";
			response.ContentLength64 = bytes.Length;
			response.OutputStream.Write(bytes, 0, bytes.Length);
		}
	}

	/// <summary>
	/// The console server. Start binds http://127.0.0.1:port/ and serves every static method marked
	/// [Route] in the loaded assemblies; a matching request waits in a queue until the next frame,
	/// when a hidden object runs the handler on the main thread and sends the response.
	/// </summary>
	public static class Server
	{
		static HttpListener s_listener;
		static List<KeyValuePair<RouteAttribute, MethodInfo>> s_routes;
		static readonly ConcurrentQueue<Action> s_queue = new ConcurrentQueue<Action>();
		static Pump s_pump;

		/// <summary>port 0 takes env CUDLR_PORT, else 8888, the port the backdoor panel names.</summary>
		public static void Start(int port = 0)
		{
			Stop();
			if (port <= 0 && !int.TryParse(Environment.GetEnvironmentVariable("CUDLR_PORT"), out port)) port = 8888;
			s_routes = FindRoutes();
			if (s_pump == null)
			{
				GameObject go = new GameObject("~CUDLR");
				UnityEngine.Object.DontDestroyOnLoad(go);
				s_pump = go.AddComponent<Pump>();
			}
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			s_listener = listener;
			new Thread(() => Listen(listener)) { IsBackground = true, Name = "CUDLR" }.Start();
		}

		public static void Stop()
		{
			if (s_listener == null) return;
			s_listener.Close();
			s_listener = null;
		}

		static List<KeyValuePair<RouteAttribute, MethodInfo>> FindRoutes()
		{
			string me = typeof(Server).Assembly.GetName().Name;
			return AppDomain.CurrentDomain.GetAssemblies()
				.Where(a => !a.IsDynamic && (a == typeof(Server).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == me)))
				.SelectMany(a => a.GetTypes())
				.SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.SelectMany(m => m.GetCustomAttributes<RouteAttribute>().Select(r => new KeyValuePair<RouteAttribute, MethodInfo>(r, m)))
				.ToList();
		}

		static void Listen(HttpListener listener)
		{
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try
				{
					ctx = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				string path = ctx.Request.Url.AbsolutePath;
				KeyValuePair<RouteAttribute, MethodInfo> route = s_routes.FirstOrDefault(r =>
					r.Key.m_methods.IsMatch(ctx.Request.HttpMethod) && r.Key.m_route.IsMatch(path));
				if (route.Value == null)
				{
					ctx.Response.StatusCode = 404;
					ctx.Response.Close();
					continue;
				}
				RequestContext request = new RequestContext(ctx);
				s_queue.Enqueue(() => Run(route.Value, request));
			}
		}

		static void Run(MethodInfo handler, RequestContext request)
		{
			try
			{
				handler.Invoke(null, new object[] { request });
			}
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				request.Response.StatusCode = 500;
				request.Response.WriteString(inner.ToString());
				request.Response.StatusCode = 500;
			}
			try
			{
				request.Response.Close();
			}
			catch (Exception)
			{
				// The client went away.
			}
		}

		/// <summary>Hidden object whose Update runs the queued requests on the main thread.</summary>
		internal class Pump : MonoBehaviour
		{
			void Update()
			{
				Action request;
				while (s_queue.TryDequeue(out request)) request();
			}
		}
	}
}
