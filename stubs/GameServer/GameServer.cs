// Stand-in for the game's server (not the real server).
// Keeps players in memory and answers NetworkMgr's encrypted posts to /<Name>.php on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

public class GameServer
{
	public class Coupon
	{
		public string Type = "";
		public string Num = "";
		public int Info = 400;
		public int[] RewardType = { -1, -1, -1 };
		public int[] RewardValue = { -1, -1, -1 };
		public double Expire;		// Unix time, 0 never
		public int MaxUse;			// players, 0 unlimited
	}

	public class GachaEntry
	{
		public int G_Category;
		public int G_Type;
	}

	public class ServerSettings
	{
		public int Port = 8642;
		public string Key = "";
		public int Version = 1;
		public int Maintenance;
		public double TimeOffset;	// seconds added to the server's clock (to try the client's clock check)
		public List<int> Blocked = new List<int>();
		public List<Coupon> Coupons = new List<Coupon>();
		public Dictionary<string, List<GachaEntry>> Gacha = new Dictionary<string, List<GachaEntry>>();
	}

	// Player values in P; table rows (Item, Hero, ...) by table name, each row by field name
	public class Player
	{
		public int IDX;
		public string Type, ID, UUID, Name;
		public Dictionary<string, double> P = new Dictionary<string, double>();
		public Dictionary<string, List<Dictionary<string, double>>> Rows = new Dictionary<string, List<Dictionary<string, double>>>();
	}

	class Mail
	{
		public int M_IDX, IDX, M_Info, M_Type, M_Value;
		public double M_Time;
	}

	static readonly string[] _Pages = { "Time", "Login", "Out", "UpdatePlayer", "UpdatePlayerEpisode", "UpdateItem", "UpdateResetItem",
		"UpdateChargeItem", "UpdateHeroLV", "UpdateAchieveDaily", "UpdateAchieveWeekly", "UpdateAchieveAccumulate", "UpdateAttribute",
		"UpdateQuest", "UpdateHero", "InsertMail", "SelectMail", "DeleteMail", "SelectRanking", "SelectGacha", "Rebirth", "CheckCoupon" };
	static readonly string[] _Tables = { "Item", "ResetItem", "ChargeItem", "Hero", "AchieveDaily", "AchieveWeekly", "AchieveAccumulate", "Attribute", "Quest" };
	static readonly string[] _PFields = { "P_Prologue", "P_LV", "P_EXP", "P_Episode", "P_Speed", "P_SpeedTime", "P_Rebirth" };
	static readonly JsonSerializerOptions _Options = new JsonSerializerOptions { IncludeFields = true, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };

	public ServerSettings Settings;

	readonly string _Path;
	DateTime _LoadTime;
	HttpListener _Listener;
	Thread _Thread;
	readonly object _Lock = new object();
	readonly Dictionary<int, Player> _Players = new Dictionary<int, Player>();
	readonly List<Mail> _Mails = new List<Mail>();
	readonly Dictionary<string, HashSet<int>> _CouponUsed = new Dictionary<string, HashSet<int>>();
	int _NextIDX = 1;
	int _NextMail = 1;

	public GameServer(string _SettingsPath)
	{
		_Path = Path.GetFullPath(_SettingsPath);
		Load();
	}

	public string Url
	{
		get { return "http://127.0.0.1:" + Settings.Port + "/"; }
	}

	public void Start()
	{
		_Listener = new HttpListener();
		_Listener.Prefixes.Add(Url);
		_Listener.Start();
		_Thread = new Thread(Loop) { IsBackground = true, Name = "GameServer" };
		_Thread.Start();
	}

	public void Stop()
	{
		if (_Listener == null)
			return;
		_Listener.Close();
		_Thread.Join();
		_Listener = null;
	}

	public Player GetPlayer(int _IDX)
	{
		lock (_Lock)
		{
			Player _P;
			_Players.TryGetValue(_IDX, out _P);
			return _P;
		}
	}

	// Re-reads the settings when the file changed; a broken file keeps the old ones
	void Load()
	{
		DateTime _Time = File.GetLastWriteTimeUtc(_Path);
		if (_Time == _LoadTime)
			return;
		try
		{
			Settings = JsonSerializer.Deserialize<ServerSettings>(File.ReadAllText(_Path), _Options) ?? Settings;
			_LoadTime = _Time;
		}
		catch (Exception _E) when (Settings != null)
		{
			Console.WriteLine("settings: " + _E.Message);
		}
	}

	void Loop()
	{
		while (true)
		{
			HttpListenerContext _Context;
			try
			{
				_Context = _Listener.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			lock (_Lock)
			{
				Handle(_Context);
			}
		}
	}

	void Handle(HttpListenerContext _Context)
	{
		HttpListenerResponse _Response = _Context.Response;
		string _Page = _Context.Request.Url.AbsolutePath.TrimEnd('/');
		_Page = _Page.Substring(_Page.LastIndexOf('/') + 1);
		try
		{
			if (!_Page.EndsWith(".php") || !_Pages.Contains(_Page.Substring(0, _Page.Length - 4)) || _Context.Request.HttpMethod != "POST")
			{
				_Response.StatusCode = 404;
				Console.WriteLine(_Page + " 404");
				return;
			}
			_Page = _Page.Substring(0, _Page.Length - 4);
			Load();

			string _Body = new StreamReader(_Context.Request.InputStream, Encoding.UTF8).ReadToEnd();
			string _Data = (HttpUtility.ParseQueryString(_Body)["Data"] ?? "").Replace(' ', '+');
			JsonElement _Req = JsonDocument.Parse(CryptUtil.AESDecryptString(_Data, Settings.Key)).RootElement;

			string _Answer = Answer(_Page, _Req);
			byte[] _Bytes = Encoding.UTF8.GetBytes(CryptUtil.AESEncryptString(_Answer, Settings.Key));
			_Response.ContentType = "text/plain; charset=utf-8";
			_Response.OutputStream.Write(_Bytes, 0, _Bytes.Length);
		}
		catch (Exception _E)
		{
			_Response.StatusCode = 500;
			Console.WriteLine(_Page + " error: " + _E.Message);
		}
		finally
		{
			_Response.Close();
		}
	}

	string Answer(string _Page, JsonElement _Req)
	{
		Player _P = null;
		string _User = "OK";
		if (_Page == "Login")
		{
			_P = _Players.Values.FirstOrDefault(x => x.Type == Str(_Req, "Type") && x.ID == Str(_Req, "ID"));
		}
		else if (_Req.TryGetProperty("IDX", out _))
		{
			if (!_Players.TryGetValue((int)Num(_Req, "IDX"), out _P))
				_User = "Error";
			else if (_Req.TryGetProperty("UUID", out _) && Str(_Req, "UUID") != _P.UUID)
				_User = "Overlap";
		}
		if (_P != null && Settings.Blocked.Contains(_P.IDX))
			_User = "Block";

		object _Data = O();
		if (_User == "OK" && Settings.Maintenance == 0)
			_Data = Apply(_Page, _Req, _P);
		Console.WriteLine(_Page + " " + _User);
		return JsonSerializer.Serialize(O("Check", O("Version", Settings.Version, "Maintenance", Settings.Maintenance, "User", _User), "Data", _Data));
	}

	object Apply(string _Page, JsonElement _R, Player _P)
	{
		switch (_Page)
		{
			case "Time":
				return O("Time", Now());
			case "Login":
				if (_P == null)
					_P = NewPlayer(Str(_R, "Type"), Str(_R, "ID"));
				_P.UUID = Str(_R, "UUID");
				return LoginData(_P);
			case "Out":
				_Players.Remove(_P.IDX);
				_Mails.RemoveAll(x => x.IDX == _P.IDX);
				break;
			case "UpdatePlayer":
				if (_R.TryGetProperty("P_Name", out _))
					_P.Name = Str(_R, "P_Name");
				foreach (string _F in _PFields)
				{
					if (_R.TryGetProperty(_F, out _))
						_P.P[_F] = Num(_R, _F);
				}
				break;
			case "UpdatePlayerEpisode":
				_P.P["P_Episode"] = Num(_R, "P_Episode") + Num(_R, "ADD");
				break;
			case "UpdateItem":
				Row(_P, "Item", _R, "I_IDX")["I_Value"] = Num(_R, "I_Value") + Num(_R, "I_Change");
				break;
			case "UpdateResetItem":
				Dictionary<string, double> _Reset = Row(_P, "ResetItem", _R, "RI_IDX");
				_Reset["RI_Value"] = Num(_R, "RI_Value") + Num(_R, "RI_Change");
				Copy(_Reset, _R, "RI_Reset");
				break;
			case "UpdateChargeItem":
				Dictionary<string, double> _Charge = Row(_P, "ChargeItem", _R, "CI_IDX");
				_Charge["CI_Value"] = Num(_R, "CI_Value") + Num(_R, "CI_Change");
				Copy(_Charge, _R, "CI_Time");
				break;
			case "UpdateHeroLV":
				Dictionary<string, double> _Hero = Row(_P, "Hero", _R, "H_IDX");
				_Hero.TryAdd("H_Slot", 0);
				_Hero["H_LV"] = Num(_R, "H_LV") + Num(_R, "ADD");
				break;
			case "UpdateHero":
				Copy(Row(_P, "Hero", _R, "H_IDX"), _R, "H_Slot", "H_LV");
				break;
			case "UpdateAchieveDaily":
				Copy(Row(_P, "AchieveDaily", _R, "AD_IDX"), _R, "AD_Num", "AD_LV", "AD_Value");
				break;
			case "UpdateAchieveWeekly":
				Copy(Row(_P, "AchieveWeekly", _R, "AW_IDX"), _R, "AW_Num", "AW_LV", "AW_Value");
				break;
			case "UpdateAchieveAccumulate":
				Copy(Row(_P, "AchieveAccumulate", _R, "AA_IDX"), _R, "AA_LV", "AA_Value");
				break;
			case "UpdateAttribute":
				Copy(Row(_P, "Attribute", _R, "A_PriceType", "A_Num"), _R, "A_LV");
				break;
			case "UpdateQuest":
				Copy(Row(_P, "Quest", _R, "Q_IDX"), _R, "Q_LV", "Q_Time");
				break;
			case "InsertMail":
				_Mails.Add(new Mail { M_IDX = _NextMail++, IDX = _P.IDX, M_Info = (int)Num(_R, "M_Info"), M_Type = (int)Num(_R, "M_Type"),
					M_Value = (int)Num(_R, "M_Value"), M_Time = Now() + Num(_R, "M_Time") });
				break;
			case "SelectMail":
				_Mails.RemoveAll(x => x.M_Time <= Now());
				return O("Mail", _Mails.Where(x => x.IDX == _P.IDX).Select(x => O("M_IDX", x.M_IDX, "M_Info", x.M_Info, "M_Time", x.M_Time,
					"M_Type", x.M_Type, "M_Value", x.M_Value)).ToList());
			case "DeleteMail":
				_Mails.RemoveAll(x => x.IDX == _P.IDX && x.M_IDX == (int)Num(_R, "M_IDX"));
				break;
			case "SelectRanking":
				return Ranking((int)Num(_R, "R_Type"), _P);
			case "SelectGacha":
				List<GachaEntry> _Table;
				List<object> _Drawn = new List<object>();
				if (Settings.Gacha.TryGetValue(Str(_R, "Table"), out _Table) && _Table.Count > 0)
				{
					for (int i = 0; i < Math.Min((int)Num(_R, "G_Value"), 1000); ++i)
					{
						GachaEntry _G = _Table[Random.Shared.Next(_Table.Count)];
						_Drawn.Add(O("G_Category", _G.G_Category, "G_Type", _G.G_Type));
					}
				}
				return O("Gacha", _Drawn);
			case "Rebirth":
				_P.P["P_Rebirth"] += Num(_R, "RebirthStone");
				_P.P["P_Episode"] = 1;
				_P.P["P_LV"] = 1;
				_P.P["P_EXP"] = 0;
				break;
			case "CheckCoupon":
				return CheckCoupon(Str(_R, "CT_Type"), Str(_R, "CN_Num"), _P);
		}
		return O();
	}

	Player NewPlayer(string _Type, string _ID)
	{
		Player _P = new Player { IDX = _NextIDX++, Type = _Type, ID = _ID };
		_P.Name = "Player" + _P.IDX;
		foreach (string _F in _PFields)
			_P.P[_F] = 0;
		_P.P["P_LV"] = 1;
		_P.P["P_Episode"] = 1;
		_P.P["P_Speed"] = 1;
		foreach (string _T in _Tables)
			_P.Rows[_T] = new List<Dictionary<string, double>>();
		for (int i = 0; i < 3; ++i)
			_P.Rows["Hero"].Add(new Dictionary<string, double> { { "H_IDX", i }, { "H_Slot", i + 1 }, { "H_LV", 1 } });
		_Players[_P.IDX] = _P;
		return _P;
	}

	object LoginData(Player _P)
	{
		Dictionary<string, object> _Player = O("IDX", _P.IDX, "P_Name", _P.Name);
		foreach (string _F in _PFields)
			_Player[_F] = Out(_F, _P.P[_F]);
		Dictionary<string, object> _Data = O("Player", new[] { _Player });
		foreach (string _T in _Tables)
			_Data[_T] = _P.Rows[_T].Select(x => x.ToDictionary(y => y.Key, y => Out(y.Key, y.Value))).ToList();
		return _Data;
	}

	// Type 0: players by accumulate achievement 2 (highest episode), ties by IDX
	object Ranking(int _Type, Player _P)
	{
		List<object> _Rows = new List<object>();
		List<object> _My = new List<object>();
		if (_Type == 0)
		{
			List<Player> _List = _Players.Values.OrderByDescending(Highest).ThenBy(x => x.IDX).ToList();
			for (int i = 0; i < Math.Min(_List.Count, 100); ++i)
			{
				_Rows.Add(O("E_Rank", i + 1, "P_LV", Out("P_LV", _List[i].P["P_LV"]), "P_Name", _List[i].Name, "AA_Value", Out("AA_Value", Highest(_List[i]))));
			}
			_My.Add(O("E_Rank", _List.IndexOf(_P) + 1));
		}
		return O("R_Type", _Type, "Ranking", _Rows, "MyRank", _My);
	}

	static double Highest(Player _P)
	{
		return _P.Rows["AchieveAccumulate"].Where(x => x["AA_IDX"] == 2).Select(x => x["AA_Value"]).FirstOrDefault();
	}

	object CheckCoupon(string _Type, string _Num, Player _P)
	{
		Coupon _C = Settings.Coupons.FirstOrDefault(x => x.Type == _Type && x.Num == _Num);
		if (_C == null)
			return O("Result", "Failed", "Error", "0");
		HashSet<int> _Used;
		if (!_CouponUsed.TryGetValue(_Type + _Num, out _Used))
			_CouponUsed[_Type + _Num] = _Used = new HashSet<int>();
		if (_C.Expire > 0 && Now() > _C.Expire)
			return O("Result", "Failed", "Error", "1");
		if (_Used.Contains(_P.IDX))
			return O("Result", "Failed", "Error", "2");
		if (_C.MaxUse > 0 && _Used.Count >= _C.MaxUse)
			return O("Result", "Failed", "Error", "3");
		_Used.Add(_P.IDX);
		int[] _RT = Enumerable.Range(0, 3).Select(i => i < _C.RewardType.Length ? _C.RewardType[i] : -1).ToArray();
		int[] _RV = Enumerable.Range(0, 3).Select(i => i < _C.RewardValue.Length ? _C.RewardValue[i] : -1).ToArray();
		return O("Result", "OK", "Info", _C.Info, "RewardType", _RT, "RewardValue", _RV);
	}

	// The row of a table whose key fields equal the request's, made when missing
	static Dictionary<string, double> Row(Player _P, string _Table, JsonElement _R, params string[] _Keys)
	{
		List<Dictionary<string, double>> _Rows = _P.Rows[_Table];
		Dictionary<string, double> _Row = _Rows.FirstOrDefault(x => _Keys.All(k => x[k] == Num(_R, k)));
		if (_Row == null)
		{
			_Row = _Keys.ToDictionary(k => k, k => Num(_R, k));
			_Rows.Add(_Row);
		}
		return _Row;
	}

	static void Copy(Dictionary<string, double> _Row, JsonElement _R, params string[] _Fields)
	{
		foreach (string _F in _Fields)
			_Row[_F] = Num(_R, _F);
	}

	// A number or a numeric string
	static double Num(JsonElement _R, string _Name)
	{
		JsonElement _E;
		double _V;
		if (!_R.TryGetProperty(_Name, out _E))
			return 0;
		if (_E.ValueKind == JsonValueKind.Number)
			return _E.GetDouble();
		if (_E.ValueKind == JsonValueKind.String && double.TryParse(_E.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out _V))
			return _V;
		return 0;
	}

	static string Str(JsonElement _R, string _Name)
	{
		JsonElement _E;
		if (!_R.TryGetProperty(_Name, out _E))
			return "";
		return _E.ValueKind == JsonValueKind.String ? _E.GetString() : _E.GetRawText();
	}

	// Timestamps (fields ending in Time) as they are; everything else as an integer
	static object Out(string _Field, double _V)
	{
		return _Field.EndsWith("Time") ? _V : (object)(long)Math.Floor(_V);
	}

	double Now()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0 + Settings.TimeOffset;
	}

	static Dictionary<string, object> O(params object[] _KV)
	{
		Dictionary<string, object> _O = new Dictionary<string, object>();
		for (int i = 0; i < _KV.Length; i += 2)
			_O[(string)_KV[i]] = _KV[i + 1];
		return _O;
	}
}
