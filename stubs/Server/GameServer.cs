// Stand-in for the game's server: a small HTTP server on 127.0.0.1 (any free port).
// GET GetServerTimer answers with this machine's clock; any other path serves an asset bundle
// stand-in file from the Bundles folder next to it.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public sealed class GameServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	public string Url { get; private set; }
	public string BundleFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Bundles");
	// What the next GetServerTimer replies carry as msgcode (10000 is success).
	public string MsgCode { get; set; } = "10000";
	public int TimeRequests { get; private set; }

	public GameServer()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Url = "http://127.0.0.1:" + port + "/";
		listener.Prefixes.Add(Url);
		listener.Start();
		Task.Run(Serve);
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			try { Answer(context); }
			catch (Exception e) { Console.WriteLine("[GameServer] " + e.Message); }
			finally { context.Response.Close(); }
		}
	}

	void Answer(HttpListenerContext context)
	{
		string path = context.Request.Url.AbsolutePath.Trim('/');
		byte[] body;
		if (path == "GetServerTimer")
		{
			TimeRequests++;
			string json = "{\"Item\":[{\"msgcode\":\"" + MsgCode + "\",\"msg\":\"" + (MsgCode == "10000" ? "success" : "error")
				+ "\",\"servertime\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"}]}";
			body = Encoding.UTF8.GetBytes(json);
			context.Response.ContentType = "application/json";
		}
		else
		{
			string file = Path.Combine(BundleFolder, Path.GetFileName(path));
			if (path.Length == 0 || !File.Exists(file))
			{
				context.Response.StatusCode = 404;
				return;
			}
			body = File.ReadAllBytes(file);
		}
		context.Response.OutputStream.Write(body, 0, body.Length);
	}

	public void Dispose()
	{
		listener.Stop();
		listener.Close();
	}
}
