/*
 * Checks the engine core from start-up through a live loopback TCP link, event dispatch and config
 * table loading. The socket test sends protocol lines through ProtocolManager and SocketManager
 * and reads them on the server side. It then writes server lines back and runs PlayerLoop frames
 * by hand between short sleeps until the registered listener has fired. The event test records
 * what it receives in the received field, which its OnEvent handler writes.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Config;
using NetProtocol;
using UnityEngine;
using Xunit;
using ZALMERIOEngine.Managers;

public class EngineCoreTests
{
	[Fact]
	public void StartReachesSdkState()
	{
		World.StartEngine();
		Assert.True(StateMachine.Instance.IsCurrentState<SdkState>());
	}

	[Fact]
	public void ServerMessageRoundTrip()
	{
		World.StartEngine();
		// Port 0 lets the OS choose a free port, and LocalEndpoint then supplies the actual port
		// to Connect.
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		Assert.True(SocketManager.instance.Connect("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port));
		using (TcpClient client = server.AcceptTcpClient())
		{
			StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
			// UTF8Encoding(false) writes no byte-order mark, so the first line starts with the
			// message id; AutoFlush sends each WriteLine at once.
			StreamWriter writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };

			AccountLoginReq req = new AccountLoginReq();
			req.user_name = "张三";
			ProtocolManager.instance.SendMessage(MsgId.ACCOUNT_LOGIN, req);
			// An outgoing line is "<id> <type name> <json>", and fields that were never set are
			// written as null.
			Assert.Equal("10001 AccountLoginReq {\"user_name\":\"张三\",\"login_key\":null,\"password\":null,\"agent_id\":null}", reader.ReadLine());

			object[] got = null;
			EventListener listener = args => got = args;
			ProtocolManager.instance.AddProtocolListent(4242, listener);
			// Incoming lines carry an extra number after the id, and the listener gets it as
			// args[0] (3 here), with the decoded object as args[1].
			writer.WriteLine("4242 3 ServerInfo {\"server_id\":7,\"server_name\":\"一区\"}");
			// This polls for at most 200 × 5 ms, about one second.
			for (int i = 0; i < 200 && got == null; i++)
			{
				System.Threading.Thread.Sleep(5);
				PlayerLoop.RunFrame();
			}
			Assert.Equal(3, got[0]);
			ServerInfo info = Assert.IsType<ServerInfo>(got[1]);
			Assert.Equal(7, info.server_id);
			Assert.Equal("一区", info.server_name);

			got = null;
			// A new lambda is a different delegate from listener, so it matches no registration;
			// only the removal on the next line stops delivery.
			ProtocolManager.instance.RemoveProtocolListent(4242, args => got = args);
			ProtocolManager.instance.RemoveProtocolListent(4242, listener);
			writer.WriteLine("4242 0 ServerInfo {}");
			writer.WriteLine(MsgId.ACCOUNT_LOGIN + " 0 null null");
			System.Threading.Thread.Sleep(50);
			// Two frames give both queued lines a chance to be handled before checking that
			// nothing reached got.
			PlayerLoop.RunFrames(2);
			Assert.Null(got);
		}
		server.Stop();

		// Once the server has closed the link, a send is dropped rather than written.
		for (int i = 0; i < 100 && SocketManager.instance.IsConnected; i++)
			System.Threading.Thread.Sleep(5);
		// Capture returns the log text written while the action runs.
		Assert.Contains("message 10001 dropped", World.Capture(() => ProtocolManager.instance.SendMessage(MsgId.ACCOUNT_LOGIN, new AccountLoginReq())));
	}

	private object[] received;

	private void OnEvent(params object[] args)
	{
		received = args;
	}

	[Fact]
	public void EventsReachListenersUntilRemoved()
	{
		object target = new object();
		// Dispatch is matched on the target object as well as the event name, so the dispatch from
		// a fresh object on the next line must not arrive.
		EventManager.instance.AddEventListener(target, "SOME_EVENT", OnEvent);
		EventManager.instance.DispatchEvent(new object(), "SOME_EVENT", 1);
		Assert.Null(received);
		EventManager.instance.DispatchEvent(target, "SOME_EVENT", 1, "two");
		Assert.Equal(new object[] { 1, "two" }, received);

		received = null;
		EventManager.instance.RemoveEventListener(target, "SOME_EVENT", OnEvent);
		EventManager.instance.DispatchEvent(target, "SOME_EVENT", 1);
		Assert.Null(received);
	}

	[Fact]
	public void TablesLoadFromTheirFiles()
	{
		TipsDataTbl tips = DataManager.instance.GetData<TipsDataTbl>("Config.TipsDataTbl");
		Assert.Contains(tips.data, row => row.tipsId == 232 && row.content == "元宝不足");
		// A table name with no data yields null rather than throwing.
		Assert.Null(DataManager.instance.GetData<TipsDataTbl>("Config.NoSuchTbl"));
	}
}
