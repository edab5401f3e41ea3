// Stand-in for the analytics service's server: plain stand-in, a loopback HTTP proxy that receives the track request.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class AnalyticsServer
{
    TcpListener listener;

    /// <summary>Each received event's JSON, raised on the server's thread.</summary>
    public event Action<string> Received;

    /// <summary>Listens on a free loopback port and makes it the process's web proxy; returns its URL.</summary>
    public string Start()
    {
        listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
        WebRequest.DefaultWebProxy = new WebProxy(url);
        new Thread(AcceptLoop) { IsBackground = true }.Start();
        return url;
    }

    void AcceptLoop()
    {
        try
        {
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    try { Serve(client.GetStream()); }
                    catch (Exception e) when (e is FormatException || e is IOException) { Console.WriteLine("Analytics server: bad request: " + e.Message); }
                }
            }
        }
        catch (SocketException) { }
        catch (ObjectDisposedException) { }
    }

    void Serve(NetworkStream stream)
    {
        StreamReader reader = new StreamReader(stream, Encoding.ASCII);
        string[] request = (reader.ReadLine() ?? "").Split(' ');
        while (!string.IsNullOrEmpty(reader.ReadLine())) { }
        if (request.Length > 1)
        {
            // A proxy gets the absolute URL; a direct request only the path.
            Uri uri = new Uri(new Uri("http://127.0.0.1/"), request[1]);
            // The query is read as a web server reads one: a plus is a space.
            foreach (string pair in uri.Query.TrimStart('?').Split('&'))
            {
                if (uri.AbsolutePath != "/track/" || !pair.StartsWith("data=")) continue;
                string json = Encoding.UTF8.GetString(Convert.FromBase64String(Uri.UnescapeDataString(pair.Substring(5).Replace('+', ' '))));
                Console.WriteLine("Analytics server received: " + json);
                if (Received != null) Received(json);
            }
        }
        byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 1\r\nConnection: close\r\n\r\n1");
        stream.Write(reply, 0, reply.Length);
    }
}
