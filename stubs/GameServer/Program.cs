// Plain stand-in for the game server: prints what it receives and replies from a script and from standard input; it holds no game rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// Listens on loopback at the given port and serves each client on its own thread. A script's 'key
/// =&gt; reply' lines are read before any client connects: replies with an empty key go to each
/// client on connect, and the rest go to a client whose received line has that key as its first
/// word. Lines typed on standard input go to every connected client, with Lock held around each
/// write.
/// </summary>
public static class Program
{
    static readonly object Lock = new object();
    static readonly List<StreamWriter> Clients = new List<StreamWriter>();
    static readonly Dictionary<string, List<string>> Replies = new Dictionary<string, List<string>>();
    static readonly List<string> OnConnect = new List<string>();

    public static int Main(string[] args)
    {
        int port;
        if (args.Length < 1 || !int.TryParse(args[0], out port))
        {
            Console.Error.WriteLine("usage: dotnet run --project stubs/GameServer -- <port> [script-file]");
            return 2;
        }
        if (args.Length > 1) LoadScript(args[1]);

        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Print("listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);

        new Thread(ReadStdin) { IsBackground = true }.Start();
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    static void LoadScript(string path)
    {
        foreach (string raw in File.ReadAllLines(path))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            int arrow = line.IndexOf("=>");
            if (arrow < 0) { Console.Error.WriteLine("script: skipped line without '=>': " + raw); continue; }
            string key = line.Substring(0, arrow).Trim();
            string reply = line.Substring(arrow + 2).Trim();
            if (key.Length == 0) { OnConnect.Add(reply); continue; }
            List<string> list;
            if (!Replies.TryGetValue(key, out list)) Replies[key] = list = new List<string>();
            list.Add(reply);
        }
    }

    static void Serve(TcpClient client)
    {
        Print("client connected");
        StreamWriter writer = null;
        try
        {
            NetworkStream stream = client.GetStream();
            UTF8Encoding utf8 = new UTF8Encoding(false);
            writer = new StreamWriter(stream, utf8) { NewLine = "\n", AutoFlush = true };
            StreamReader reader = new StreamReader(stream, utf8);
            lock (Lock)
            {
                Clients.Add(writer);
                foreach (string line in OnConnect) Send(writer, line);
            }
            string received;
            while ((received = reader.ReadLine()) != null)
            {
                Print("recv: " + received);
                string id = received.Trim().Split(' ')[0];
                List<string> list;
                if (!Replies.TryGetValue(id, out list)) continue;
                lock (Lock) foreach (string line in list) Send(writer, line);
            }
        }
        catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
        {
        }
        finally
        {
            lock (Lock) Clients.Remove(writer);
            client.Close();
            Print("client closed");
        }
    }

    static void ReadStdin()
    {
        string line;
        while ((line = Console.In.ReadLine()) != null)
        {
            if (line.Length == 0) continue;
            lock (Lock) foreach (StreamWriter writer in Clients.ToArray()) Send(writer, line);
        }
        // EOF on standard input: keep serving until killed.
    }

    // Called with Lock held.
    static void Send(StreamWriter writer, string line)
    {
        try
        {
            writer.WriteLine(line);
            Print("sent: " + line);
        }
        catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
        {
            Print("send failed: " + e.Message);
        }
    }

    static void Print(string text)
    {
        lock (Console.Out)
        {
            Console.Out.WriteLine(text);
            Console.Out.Flush();
        }
    }
}
