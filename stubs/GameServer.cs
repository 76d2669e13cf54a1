// Stand-in for the game's server (not rebuilt): serves the files under server/ beside the program
// over HTTP on 127.0.0.1, on a free port, and prints each POST it receives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

public class GameServer
{
	readonly HttpListener listener = new HttpListener();
	readonly string root = Path.Combine(AppContext.BaseDirectory, "server");
	public string url { get; }
	public List<string> posts { get; } = new List<string>();

	public GameServer()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		url = "http://127.0.0.1:" + port + "/";
		listener.Prefixes.Add(url);
		listener.Start();
		listener.BeginGetContext(Answer, null);
	}

	void Answer(IAsyncResult result)
	{
		if (!listener.IsListening) return;
		var context = listener.EndGetContext(result);
		listener.BeginGetContext(Answer, null);
		var request = context.Request;
		byte[] body;
		if (request.HttpMethod == "POST")
		{
			var form = new StreamReader(request.InputStream).ReadToEnd();
			lock (posts) posts.Add(request.Url.AbsolutePath + " " + form);
			Console.WriteLine("server: POST " + request.Url.AbsolutePath + " " + form);
			body = Encoding.UTF8.GetBytes("ok");
		}
		else
		{
			var file = Path.GetFullPath(Path.Combine(root, request.Url.AbsolutePath.TrimStart('/')));
			if (File.Exists(file)) body = File.ReadAllBytes(file);
			else
			{
				context.Response.StatusCode = 404;
				body = Encoding.UTF8.GetBytes("not found");
			}
		}
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}

	public void Stop() => listener.Close();
}
