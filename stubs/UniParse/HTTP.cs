// Stand-in for UniWeb's HTTP.Request, HTTP.Response and HTTP.URL: requests sent with System.Net.Http; the reply's
// callback runs on the engine's main loop (in Update of a hidden dispatcher object) during the next Engine.Step.
using System;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace HTTP
{
	/// <summary>
	/// Sends the request on a thread-pool task through one shared HttpClient and queues the
	/// callback for the dispatcher's next Update. Unlike UniWeb's Request, it sends no headers or
	/// body.
	/// </summary>
	public class Request
	{
		static HttpClient client = new HttpClient();

		string method;
		public Uri uri;
		public Response response;

		public Request(string method, string uri)
		{
			this.method = method;
			this.uri = new Uri(uri);
		}

		public void Send(Action<Request> requestDelegate)
		{
			ResponseCallbackDispatcher.Ensure();
			Task.Run(async () => {
				try {
					using (HttpResponseMessage reply = await client.SendAsync(new HttpRequestMessage(new HttpMethod(method), uri)))
						response = new Response((int)reply.StatusCode, await reply.Content.ReadAsByteArrayAsync());
				} catch (Exception e) {
					// No reply: status 0 and an empty body.
					Debug.LogWarning("HTTP " + method + " " + uri + " failed: " + e.Message);
					response = new Response(0, new byte[0]);
				}
				ResponseCallbackDispatcher.Post(() => requestDelegate(this));
			});
		}
	}

	public class Response
	{
		public int status;

		public byte[] Bytes { get; private set; }

		internal Response(int status, byte[] bytes)
		{
			this.status = status;
			Bytes = bytes;
		}
	}

	public class URL
	{
		public static string Encode(string value)
		{
			return Uri.EscapeDataString(value);
		}
	}

	class ResponseCallbackDispatcher : MonoBehaviour
	{
		static ResponseCallbackDispatcher instance;
		static ConcurrentQueue<Action> pending = new ConcurrentQueue<Action>();

		internal static void Ensure()
		{
			if (instance == null)
				instance = new GameObject("ResponseCallbackDispatcher").AddComponent(typeof(ResponseCallbackDispatcher)) as ResponseCallbackDispatcher;
		}

		internal static void Post(Action callback)
		{
			pending.Enqueue(callback);
		}

		void Update()
		{
			Action callback;
			while (pending.TryDequeue(out callback))
				callback();
		}
	}
}
