using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;

namespace ZALMERIOEngine.Managers
{
	/// <summary>
	/// The one TCP connection to the game server. Each message is one line of UTF-8 text: to the server
	/// "&lt;id&gt; &lt;RequestType&gt; &lt;json&gt;", from it "&lt;id&gt; &lt;code&gt; &lt;ResponseType&gt; &lt;json&gt;". Lines read on
	/// the reader thread wait in a queue until the main thread takes them.
	/// </summary>
	public class SocketManager : ManagerTemplate<SocketManager>
	{
		public static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		private TcpClient client;
		private StreamWriter writer;
		private ConcurrentQueue<string> received = new ConcurrentQueue<string>();

		public bool IsConnected
		{
			get { return client != null && client.Connected; }
		}

		public bool Connect(string host, int port)
		{
			Close();
			try
			{
				client = new TcpClient();
				client.NoDelay = true;
				client.Connect(host, port);
			}
			catch (SocketException e)
			{
				JZLog.LogError("SocketManager connect " + host + ":" + port + " failed: " + e.Message);
				client = null;
				return false;
			}
			NetworkStream stream = client.GetStream();
			writer = new StreamWriter(stream, new UTF8Encoding(false));
			writer.NewLine = "\n";
			writer.AutoFlush = true;
			StreamReader reader = new StreamReader(stream, Encoding.UTF8);
			TcpClient link = client;
			Thread thread = new Thread(() =>
			{
				ReadLines(reader);
				// The server closed the link: it is marked closed, so sends are dropped.
				link.Close();
			});
			thread.IsBackground = true;
			thread.Start();
			return true;
		}

		private void ReadLines(StreamReader reader)
		{
			try
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					received.Enqueue(line);
				}
			}
			catch (IOException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
		}

		public void SendMessage(int id, object msg)
		{
			if (!IsConnected)
			{
				JZLog.LogError("SocketManager not connected, message " + id + " dropped");
				return;
			}
			string type = msg == null ? "null" : msg.GetType().Name;
			string json = msg == null ? "null" : JsonSerializer.Serialize(msg, msg.GetType(), JsonOptions);
			writer.WriteLine(id + " " + type + " " + json);
		}

		/// <summary>
		/// The next line the server sent, if any.
		/// </summary>
		public bool TryReceive(out string line)
		{
			return received.TryDequeue(out line);
		}

		public void Close()
		{
			if (client != null)
			{
				client.Close();
				client = null;
			}
		}

		protected override void OnDispose()
		{
			Close();
		}
	}
}
