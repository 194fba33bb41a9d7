// Stand-in for the content and ads server (the game's server). It listens on 127.0.0.1 and takes the
// requests that http_proxy sends it for the code's hosts: content.php?t=ID answers data/content/ID.json, or
// an error answer for an id it doesn't know; ads.php?c=CHANNEL answers data/ads/CHANNEL.json; any other
// path is a file of data/ (pictures, audio, video, bundles, feeds).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;

public static class ContentServer
{
	public static void Start(int port, string dataFolder)
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Task.Run(async () =>
		{
			while (true)
			{
				TcpClient client = await listener.AcceptTcpClientAsync();
				_ = Task.Run(() => Serve(client, dataFolder));
			}
		});
	}

	static void Serve(TcpClient client, string dataFolder)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream);
			string[] request = reader.ReadLine().Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine())) { }
			byte[] body = Answer(new Uri(request[1]), dataFolder);
			string status = body == null ? "404 Not Found" : "200 OK";
			body = body ?? new byte[0];
			stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
			stream.Write(body);
		}
	}

	static byte[] Answer(Uri uri, string dataFolder)
	{
		var query = HttpUtility.ParseQueryString(uri.Query);
		bool content = uri.AbsolutePath.EndsWith("/content.php");
		string file = content ? "content/" + query["t"] + ".json"
			: uri.AbsolutePath.EndsWith("/ads.php") ? "ads/" + query["c"] + ".json"
			: uri.AbsolutePath.TrimStart('/');
		string path = Path.Combine(dataFolder, file);
		if (File.Exists(path)) return File.ReadAllBytes(path);
		return content ? Encoding.UTF8.GetBytes("{\"error\":\"1\"}") : null;
	}
}
