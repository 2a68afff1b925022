// Stand-in for the game's web servers (the ads admin, the portrait host, the connectivity check at google.com):
// one small static HTTP server on 127.0.0.1 serving the folder www next to the running assembly; 404 for missing files.
// The WWW stand-in reaches it through the host setting HostsSetting(port) gives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class StandInServer
{
	public const string PortraitHost = "portraits.example";

	static readonly object gate = new object();
	static readonly Dictionary<string, string> contentTypes = new Dictionary<string, string>
	{
		{ ".png", "image/png" }, { ".html", "text/html" }, { ".php", "application/json" }, { ".txt", "text/plain" }
	};
	static TcpListener listener;

	// Starts the server on a free port and returns it; a second call returns the running server's port.
	public static int Start()
	{
		lock (gate)
		{
			if (listener == null)
			{
				listener = new TcpListener(IPAddress.Loopback, 0);
				listener.Start();
				TcpListener l = listener;
				Task.Run(() => Serve(l));
			}
			return ((IPEndPoint)listener.LocalEndpoint).Port;
		}
	}

	public static void Stop()
	{
		lock (gate)
		{
			if (listener == null) return;
			listener.Stop();
			listener = null;
		}
	}

	public static string HostsSetting(int port)
	{
		string address = "=127.0.0.1:" + port;
		return "ads.example" + address + ";google.com" + address + ";" + PortraitHost + address;
	}

	static async Task Serve(TcpListener l)
	{
		while (true)
		{
			TcpClient client;
			try { client = await l.AcceptTcpClientAsync(); }
			catch (Exception) { return; }
			_ = Task.Run(() => Handle(client));
		}
	}

	static void Handle(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string requestLine = reader.ReadLine();
			while (!string.IsNullOrEmpty(reader.ReadLine())) { }
			if (requestLine == null) return;

			string target = requestLine.Split(' ')[1];
			Uri absolute;
			if (Uri.TryCreate(target, UriKind.Absolute, out absolute)) target = absolute.AbsolutePath;
			int query = target.IndexOf('?');
			if (query >= 0) target = target.Substring(0, query);

			string path = Path.Combine(AppContext.BaseDirectory, "www", Uri.UnescapeDataString(target).TrimStart('/'));
			if (Directory.Exists(path)) path = Path.Combine(path, "index.html");

			byte[] body;
			string status, type;
			if (File.Exists(path))
			{
				body = File.ReadAllBytes(path);
				status = "200 OK";
				if (!contentTypes.TryGetValue(Path.GetExtension(path), out type)) type = "application/octet-stream";
			}
			else
			{
				body = Encoding.ASCII.GetBytes("Not Found");
				status = "404 Not Found";
				type = "text/plain";
			}
			byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			stream.Write(body, 0, body.Length);
		}
	}
}
