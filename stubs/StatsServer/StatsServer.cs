// Stand-in for the stats / ad-configuration server (not the real service): it answers every
// version.php request with its own ad provider and frequency, one a line, and counts the requests
// by their "do" value (new, visit).
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace StatsServer
{
	public sealed class StatsServer : IDisposable
	{
		private readonly HttpListener listener = new HttpListener();
		public readonly ConcurrentDictionary<string, int> Counts = new ConcurrentDictionary<string, int>();
		public int Provider;
		public int Frequency;
		public readonly int Port;

		public StatsServer(int provider, int frequency)
		{
			Provider = provider;
			Frequency = frequency;
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
			listener.Start();
			Task.Run(Serve);
		}

		private async Task Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = await listener.GetContextAsync(); }
				catch (Exception) { return; }
				string kind = context.Request.QueryString["do"] ?? "";
				Counts.AddOrUpdate(kind, 1, (k, n) => n + 1);
				byte[] body = Encoding.UTF8.GetBytes(context.Request.Url.AbsolutePath.EndsWith("/version.php") ? Provider + "\n" + Frequency : "");
				context.Response.StatusCode = body.Length > 0 ? 200 : 404;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}

		public void Dispose() { listener.Close(); }
	}
}
