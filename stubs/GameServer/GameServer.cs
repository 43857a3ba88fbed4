// Stand-in of the game's server: HTTP on 127.0.0.1 (HttpWire) for the OAuth sign-in
// (appApi/AuthUserByUuid), the batched API (app/ActiveController), asset files (res/) and the web
// pages the game opens, and the WebSocket upgrade for matching and multi-play (SocketSession).
// Start(port)/Stop() let tests run it in-process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public class ApiError : Exception
	{
		public readonly string Code;
		public ApiError(string code, string message) : base(message) { Code = code; }
	}

	public class Server
	{
		public readonly ServerState State = new ServerState();
		public readonly Rooms Rooms = new Rooms();
		public int Port { get; private set; }
		public Action<string> Log = s => Console.WriteLine(s);

		TcpListener listener;

		public void Start(int port)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			new Thread(Loop) { IsBackground = true, Name = "GameServer" }.Start();
			Log("[server] listening on 127.0.0.1:" + Port);
		}

		public void Stop()
		{
			if (listener == null) return;
			listener.Stop();
			listener = null;
		}

		void Loop()
		{
			while (listener != null)
			{
				TcpClient client;
				try { client = listener.AcceptTcpClient(); }
				catch (Exception) { return; }
				Task.Run(() => Serve(client));
			}
		}

		void Serve(TcpClient client)
		{
			using (client)
			using (Stream stream = client.GetStream())
			{
				try
				{
					HttpRequest req = HttpRequest.Read(stream);
					if (req == null) return;
					if (req.IsWebSocket)
						new SocketSession(this, req).Run();
					else if (req.Path.EndsWith("/appApi/AuthUserByUuid"))
						AuthUserByUuid(req);
					else if (req.Path.EndsWith("/app/ActiveController"))
						Reply(req, 200, Activity(req));
					else if (req.Path.StartsWith("/res/"))
						ServeAsset(req, req.Path.Substring(5));
					else
						Page(req);
				}
				catch (Exception e)
				{
					Log("[server] " + e);
					try { HttpRequest.Respond(stream, 500, "text/plain", new byte[0]); } catch (Exception) { }
				}
			}
		}

		// ---- OAuth sign-in ------------------------------------------------------------------------
		void AuthUserByUuid(HttpRequest req)
		{
			var form = ReadForm(req);
			string uuid = form.Where(f => f.Key == "x_uuid").Select(f => f.Value).FirstOrDefault();
			var oauth = OAuthCheck.ParseHeader(req.Header("Authorization"));
			// 最初の署名はトークンなし: consumer secret だけで x_uuid を署名する
			if (string.IsNullOrEmpty(uuid) || !OAuthCheck.Verify("POST", OriginalUrl(req), oauth, form, ""))
			{
				Log("[server] AuthUserByUuid refused: bad signature or no uuid");
				Reply(req, 401, "{\"error\":\"invalid signature\"}");
				return;
			}
			Account acc;
			lock (State.Lock) acc = State.SignIn(uuid);
			Log("[server] AuthUserByUuid uuid=" + uuid + " -> userId " + acc.UserId);
			Reply(req, 200, new JObject { ["token_key"] = acc.TokenKey, ["token_secret"] = acc.TokenSecret, ["x_user_id"] = acc.UserId, ["x_uuid"] = uuid }.ToString(Formatting.None));
		}

		// ---- the batched API ----------------------------------------------------------------------
		string Activity(HttpRequest req)
		{
			var form = ReadForm(req);
			var fields = form.GroupBy(f => f.Key).ToDictionary(g => g.Key, g => g.Last().Value);
			var oauth = OAuthCheck.ParseHeader(req.Header("Authorization"));
			string token = null;
			Account acc = null;
			if (oauth != null && oauth.TryGetValue("oauth_token", out token))
				lock (State.Lock) State.AccountsByToken.TryGetValue(token, out acc);
			if (acc == null)
				return Error("E-AU02", "ユーザーが見つかりません。｜アプリを再起動してください。");
			if (acc.Moved)
				return Error("E-AL99", "データは他の端末に引き継がれました。");
			// 署名はフォームの値 (デコードしたもの) の上にある
			if (!OAuthCheck.Verify("POST", OriginalUrl(req), oauth, form, acc.TokenSecret))
				return Error("E-AU01", "認証に失敗しました。｜アプリを再起動してください。");

			lock (State.Lock)
			{
				Player p = State.Players[acc.UserId];
				if (State.Maintenance || Int(fields, "maintenanceType") > 0)
				{
					return new JObject { ["venus_status"] = 3, ["subject"] = "E-CL999", ["message"] = "ただいまメンテナンス中です。",
						["maintenance"] = new JObject { ["type"] = Math.Max(1, Int(fields, "maintenanceType")), ["detailUrl"] = "/maintenance/maintenanceView" } }.ToString(Formatting.None);
				}
				// 送り直し (同じ apiSequenceId で同じ中身) には前の応答をそのまま返す
				int seq = Int(fields, "apiSequenceId");
				string list;
				fields.TryGetValue("activityList", out list);
				if (seq > 0 && seq == p.LastSequenceId && list == p.LastRequest && p.LastReply != null)
					return p.LastReply;
				if (!fields.ContainsKey("disabledVC"))
				{
					int dataVersion = Int(fields, "dataVersion"), assetVersion = Int(fields, "assetVersion");
					bool master = dataVersion > 0 && dataVersion != State.MasterVersion;
					bool asset = assetVersion > 0 && assetVersion != State.AssetVersion;
					if (master || asset)
						return new JObject { ["venus_status"] = 2, ["subject"] = "E-CL104", ["message"] = "新しいデータがあります。",
							["updateVersionManager"] = new JObject { ["1"] = 0, ["2"] = master ? State.MasterVersion : 0, ["3"] = asset ? State.AssetVersion : 0 } }.ToString(Formatting.None);
				}

				JObject batch = JObject.Parse(string.IsNullOrEmpty(list) ? "{}" : list);
				var resData = new JObject();
				var call = new Call { S = State, P = p, Server = this };
				// 一括のどれかが断られたら、その一括の変更はすべて取り消す
				string before = JsonConvert.SerializeObject(p);
				try
				{
					foreach (var item in batch)
					{
						Func<Call, JObject, JToken> handler;
						if (!Handlers.Table.TryGetValue(item.Key, out handler))
							throw new ApiError("E-AP404", "不明なリクエスト " + item.Key);
						resData[item.Key] = handler(call, item.Value as JObject ?? new JObject());
					}
				}
				catch (ApiError e)
				{
					JsonConvert.PopulateObject(before, p, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
					Log("[server] " + acc.UserId + " " + string.Join(",", batch.Properties().Select(x => x.Name)) + " -> " + e.Code);
					return Error(e.Code, e.Message);
				}
				Log("[server] " + acc.UserId + " " + string.Join(",", batch.Properties().Select(x => x.Name)) + " -> ok");
				var replyJson = new JObject { ["venus_status"] = 1, ["resData"] = resData };
				if (batch["060103"] != null) replyJson["reqData"] = batch;			// 課金の再送は要求も読み返す (APIAgent.purchaseRetrySuccess)
				string reply = replyJson.ToString(Formatting.None);
				p.LastSequenceId = seq;
				p.LastRequest = list;
				p.LastReply = reply;
				return reply;
			}
		}

		static string Error(string code, string message)
		{
			return new JObject { ["venus_status"] = 2, ["subject"] = code, ["message"] = message }.ToString(Formatting.None);
		}

		static int Int(Dictionary<string, string> f, string key)
		{
			string v; int n;
			return f.TryGetValue(key, out v) && int.TryParse(v, out n) ? n : 0;
		}

		// ---- assets and pages ---------------------------------------------------------------------
		void ServeAsset(HttpRequest req, string rel)
		{
			string dir = State.AssetDirectory;
			string file = dir == null ? null : Path.GetFullPath(Path.Combine(dir, Uri.UnescapeDataString(rel)));
			if (file == null || !file.StartsWith(Path.GetFullPath(dir)) || !File.Exists(file))
				HttpRequest.Respond(req.Stream, 404, "text/plain", new byte[0]);
			else
				HttpRequest.Respond(req.Stream, 200, "application/octet-stream", File.ReadAllBytes(file));
		}

		// ゲームが WebView で開くページ (お知らせ・ヘルプ・規約など): 題だけの素のページ
		// (the gacha pages from the player's own draws: Handlers.GachaPage; the league's rewards: Handlers.LeaguePage)
		void Page(HttpRequest req)
		{
			var oauth = OAuthCheck.ParseHeader(req.Header("Authorization"));
			string token = null, body;
			Account acc = null;
			lock (State.Lock)
			{
				if (oauth != null && oauth.TryGetValue("oauth_token", out token)) State.AccountsByToken.TryGetValue(token, out acc);
				body = Handlers.GachaPage(acc == null ? null : State.Players[acc.UserId], req.Path, req.QueryValue) ?? Handlers.LeaguePage(acc == null ? null : State.Players[acc.UserId], req.Path);
			}
			HttpRequest.Respond(req.Stream, 200, "text/html; charset=utf-8", Encoding.UTF8.GetBytes("<html><body>" + (body ?? "<h1>" + WebUtility.HtmlEncode(req.Path) + "</h1>") + "</body></html>"));
		}

		static void Reply(HttpRequest req, int status, string json)
		{
			HttpRequest.Respond(req.Stream, status, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(json));
		}

		// The URL the client signed: the host it meant (X-Original-Host, set by the engine's URL
		// mapping) with the path and query it sent.
		static string OriginalUrl(HttpRequest req)
		{
			string host = req.Header("X-Original-Host") ?? req.Header("Host");
			return "http://" + host + req.Path + (req.Query.Length > 0 ? "?" + req.Query : "");
		}

		static List<KeyValuePair<string, string>> ReadForm(HttpRequest req)
		{
			string body = Encoding.UTF8.GetString(req.Body);
			var list = new List<KeyValuePair<string, string>>();
			foreach (string pair in body.Split('&'))
			{
				if (pair.Length == 0) continue;
				int eq = pair.IndexOf('=');
				string k = eq < 0 ? pair : pair.Substring(0, eq);
				string v = eq < 0 ? "" : pair.Substring(eq + 1);
				list.Add(new KeyValuePair<string, string>(WebUtility.UrlDecode(k), WebUtility.UrlDecode(v)));
			}
			return list;
		}
	}
}
