// Stand-in for the publisher's web server, whose pages the game fetches (the privacy policy):
// an HTTP proxy on this machine that answers every GET with a plain placeholder page. Point
// http_proxy at its url before the first fetch.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class WebServer {
	readonly TcpListener listener = new TcpListener (IPAddress.Loopback, 0);

	// While false, connections are dropped without an answer, as on a network error.
	public bool online = true;

	public string url { get { return "http://localhost:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/"; } }

	public static WebServer Start () {
		WebServer server = new WebServer ();
		server.listener.Start ();
		new Thread (server.Serve) { IsBackground = true }.Start ();
		return server;
	}

	void Serve () {
		while (true) {
			using (TcpClient client = listener.AcceptTcpClient ()) {
				try {
					Answer (client.GetStream ());
				} catch (IOException) {
				}
			}
		}
	}

	void Answer (NetworkStream stream) {
		StreamReader reader = new StreamReader (stream, Encoding.ASCII);
		string request = reader.ReadLine () ?? "";
		while (!string.IsNullOrEmpty (reader.ReadLine ())) { }
		if (!online) return;
		string[] parts = request.Split (' ');
		string page = parts.Length > 1 ? parts[1] : "/";
		byte[] body = Encoding.UTF8.GetBytes ("<html><body>Placeholder page for " + page + "</body></html>");
		byte[] head = Encoding.ASCII.GetBytes ("HTTP/1.1 200 OK\r\nContent-Type: text/html; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
		stream.Write (head, 0, head.Length);
		stream.Write (body, 0, body.Length);
	}
}
