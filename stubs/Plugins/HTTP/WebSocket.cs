// Stand-in of the UniWeb HTTP library's WebSocket client: handed to System.Net.WebSockets.ClientWebSocket, its events raised on the main thread.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace HTTP
{
	public class WebSocket
	{
		// Close codes of the WebSocket protocol; GetCloseEventCode gives 0 while the socket is open.
		public enum CloseEventCode
		{
			// The connection dropped without a close frame.
			Abnormal = 1006,
		}

		public delegate void OnPingRecvHandler();
		public delegate void OnTextMessageHandler(string message);
		public delegate void OnBinaryMessageHandler(byte[] message);

		// Raised from the engine's frame loop, never from the socket's own threads.
		public event OnPingRecvHandler OnPingRecv;
		public event OnTextMessageHandler OnTextMessageRecv;
		public event OnBinaryMessageHandler OnBinaryMessageRecv;

		readonly ClientWebSocket socket = new ClientWebSocket();
		readonly object sendLock = new object();
		Task sendChain = Task.FromResult(0);
		volatile bool done;
		volatile bool open;
		CloseEventCode closeCode = 0;

		// True once the connection attempt has ended, whether or not it succeeded.
		public bool isDone { get { return done; } }

		public bool connected { get { return open; } }

		// Set on the main thread, after the messages that came before the close were raised.
		public CloseEventCode GetCloseEventCode()
		{
			return closeCode;
		}

		// Starts connecting to the URL as EngineHost.MapUrl places it; isDone tells when it is over.
		public void Connect(string url)
		{
			WebSocketDispatcher.Ensure();
			Uri uri = new Uri(EngineHost.MapUrl(url));
			socket.ConnectAsync(uri, CancellationToken.None).ContinueWith(task =>
			{
				open = !task.IsFaulted && !task.IsCanceled && socket.State == WebSocketState.Open;
				done = true;
				if (open)
				{
					Receive();
				}
			});
		}

		async void Receive()
		{
			byte[] buffer = new byte[8192];
			try
			{
				while (true)
				{
					MemoryStream message = new MemoryStream();
					WebSocketReceiveResult result;
					do
					{
						result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None).ConfigureAwait(false);
						message.Write(buffer, 0, result.Count);
					}
					while (!result.EndOfMessage);

					if (result.MessageType == WebSocketMessageType.Close)
					{
						CloseEventCode code = (CloseEventCode)(int)(socket.CloseStatus ?? WebSocketCloseStatus.Empty);
						open = false;
						WebSocketDispatcher.Post(() => closeCode = code);
						try
						{
							await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None).ConfigureAwait(false);
						}
						catch (Exception)
						{
						}
						return;
					}
					byte[] bytes = message.ToArray();
					// an empty text frame is the server stand-in's ping (ClientWebSocket answers real pings itself and does not tell)
					if (result.MessageType == WebSocketMessageType.Text && bytes.Length == 0)
					{
						WebSocketDispatcher.Post(() =>
						{
							OnPingRecvHandler handler = OnPingRecv;
							if (handler != null) handler();
						});
					}
					else if (result.MessageType == WebSocketMessageType.Text)
					{
						string text = Encoding.UTF8.GetString(bytes);
						WebSocketDispatcher.Post(() =>
						{
							OnTextMessageHandler handler = OnTextMessageRecv;
							if (handler != null) handler(text);
						});
					}
					else
					{
						WebSocketDispatcher.Post(() =>
						{
							OnBinaryMessageHandler handler = OnBinaryMessageRecv;
							if (handler != null) handler(bytes);
						});
					}
				}
			}
			catch (Exception)
			{
				open = false;
				WebSocketDispatcher.Post(() => closeCode = CloseEventCode.Abnormal);
			}
		}

		public void Send(string message)
		{
			Send(Encoding.UTF8.GetBytes(message), WebSocketMessageType.Text);
		}

		public void Send(byte[] message)
		{
			Send(message, WebSocketMessageType.Binary);
		}

		// Frames go out one after another in the order of the calls; a send on a closed socket is dropped.
		void Send(byte[] payload, WebSocketMessageType type)
		{
			lock (sendLock)
			{
				sendChain = sendChain.ContinueWith(previous =>
				{
					try
					{
						socket.SendAsync(new ArraySegment<byte>(payload), type, true, CancellationToken.None).Wait();
					}
					catch (Exception)
					{
					}
				});
			}
		}

		// The only code is Abnormal: the connection drops without a close frame (the protocol does
		// not let that code be sent).
		public void Close(CloseEventCode code, string reason)
		{
			open = false;
			socket.Abort();
		}
	}

	// Runs the socket events queued by the receiving threads, once a frame, on the main thread.
	class WebSocketDispatcher : MonoBehaviour
	{
		static readonly ConcurrentQueue<Action> pending = new ConcurrentQueue<Action>();
		static WebSocketDispatcher instance;

		public static void Ensure()
		{
			if (instance == null)
			{
				GameObject go = new GameObject("HTTP.WebSocket");
				UnityEngine.Object.DontDestroyOnLoad(go);
				instance = go.AddComponent<WebSocketDispatcher>();
			}
		}

		public static void Post(Action action)
		{
			pending.Enqueue(action);
		}

		void Update()
		{
			Action action;
			while (pending.TryDequeue(out action))
			{
				action();
			}
		}
	}
}
