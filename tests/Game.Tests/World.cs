using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;
using ZALMERIOEngine.Managers;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the player does: a fresh Engine object, then frames.
/// </summary>
public static class World
{
	public static Engine StartEngine()
	{
		GameObject old = GameObject.Find("Engine");
		if (old != null)
			UnityEngine.Object.Destroy(old);
		GameObject go = new GameObject("Engine");
		Engine engine = go.AddComponent<Engine>();
		PlayerLoop.RunFrames(2);
		return engine;
	}

	/// <summary>
	/// What the game writes to the log while the action runs (the Android side's calls among it).
	/// </summary>
	public static string Capture(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	/// <summary>
	/// The game started, signed in and in the town as the player info (PlayerAllInfo's json); what the
	/// game asked for on entering is taken off the line.
	/// </summary>
	public static TestServer InTown(string info)
	{
		StartEngine();
		TestServer server = new TestServer();
		StateMachine.Instance.Init<GameState>();
		Assert.Equal(new[] { "13001 null null" }, server.Sent());
		server.Reply("13001 0 PlayerResponsePlayerInfoResp {\"info\":" + info + "}");
		server.Sent();
		return server;
	}

	/// <summary>
	/// Runs frames, a few milliseconds apart, until done or the frames run out.
	/// </summary>
	public static void RunUntil(Func<bool> done, int frames = 500)
	{
		for (int i = 0; i < frames && !done(); i++)
		{
			Thread.Sleep(5);
			PlayerLoop.RunFrame();
		}
	}

	public static void Click(GameObject go)
	{
		go.SendMessage("OnClick");
	}

	public static void Click(Component c)
	{
		Click(c.gameObject);
	}

	public static void Click(string path)
	{
		Click(GameObject.Find(path));
	}

	/// <summary>
	/// The texts of the tips on screen, oldest first.
	/// </summary>
	public static List<string> Tips()
	{
		return GameObject.Find("Camera").transform.Cast<Transform>().Where(t => t.name == "Tip")
			.Select(t => t.GetComponentInChildren<UILabel>().text).ToList();
	}
}

/// <summary>
/// The game server's end of the connection: the lines the game sent, and reply lines handed to the
/// game through SocketManager and ProtocolManager.
/// </summary>
public class TestServer : IDisposable
{
	private TcpListener listener;
	private TcpClient client;
	private StreamWriter writer;
	private ConcurrentQueue<string> sent = new ConcurrentQueue<string>();

	public TestServer()
	{
		listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Assert.True(SocketManager.instance.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
		client = listener.AcceptTcpClient();
		writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
		StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
		new Thread(() =>
		{
			try
			{
				string line;
				while ((line = reader.ReadLine()) != null)
					sent.Enqueue(line);
			}
			catch (Exception)
			{
			}
		}) { IsBackground = true }.Start();
	}

	/// <summary>
	/// The lines the game sent since the last call: waits up to half a second for the first, then
	/// until no more come.
	/// </summary>
	public List<string> Sent()
	{
		List<string> lines = new List<string>();
		string line;
		for (int i = 0; i < 50; i++)
		{
			Thread.Sleep(10);
			int before = lines.Count;
			while (sent.TryDequeue(out line))
				lines.Add(line);
			if (lines.Count > 0 && lines.Count == before)
				break;
		}
		return lines;
	}

	/// <summary>
	/// Sends a reply line and runs frames until the game has handed it to its listeners.
	/// </summary>
	public void Reply(string line)
	{
		int id = int.Parse(line.Split(' ')[0]);
		bool done = false;
		EventListener handed = args => done = true;
		ProtocolManager.instance.AddProtocolListent(id, handed);
		writer.WriteLine(line);
		for (int i = 0; i < 500 && !done; i++)
		{
			Thread.Sleep(2);
			PlayerLoop.RunFrame();
		}
		ProtocolManager.instance.RemoveProtocolListent(id, handed);
		Assert.True(done, "not handed out: " + line);
	}

	public void Dispose()
	{
		client.Close();
		listener.Stop();
	}
}
