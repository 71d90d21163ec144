/*
 * Sends the game's server requests one at a time from a queue and passes each decoded reply to a
 * receiver that writes it into the player, mail, ranking and gacha managers. Each request method
 * reads current values from PlayerMgr and other managers, encodes them as JSON, encrypts them with
 * _Key and enqueues them; a request whose non-null name matches a queued one replaces it. The
 * self-restarting Post coroutine takes the head of the queue, posts it under a timeout, decrypts
 * the reply and runs Check on its status block before the receiver. Version, maintenance and
 * user-status results can stop the loop, show a dialog, restart or quit. Nothing is sent until
 * StartPost starts the loop, and StartPost drops anything queued before it.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic; //List
using System.Globalization;

using SimpleJSON;
public class NetworkMgr : SingleTon<NetworkMgr> {
	/// <summary>
	/// Used in both directions: every request payload is AES-encrypted with it and every reply body
	/// is AES-decrypted with it before parsing.
	/// </summary>
	public string _Key;

	/// <summary>
	/// One queued request: the endpoint path relative to the configured base URL, the form holding
	/// the encrypted payload, a merge name, and the receiver for the reply's "Data" node (null when
	/// only Check matters).
	/// </summary>
	private class Data {
		public string _Url;
		public WWWForm _Form;
		/// <summary>
		/// Requests with equal non-null names replace each other in the queue; a null name keeps
		/// every call as its own entry.
		/// </summary>
		public string _Function;
		public System.Action<JSONNode> _OnFinished;

		public Data(string _Url, WWWForm _Form, string _Function, System.Action<JSONNode> _OnFinished) {
			this._Url = _Url;
			this._Form = _Form;
			this._Function = _Function;
			this._OnFinished = _OnFinished;
		}
	}

	/// <summary>
	/// Pending requests in send order; index 0 is the one Post is sending or will send next.
	/// </summary>
	private List<Data> _DataList = new List<Data>();

	/// <summary>
	/// Seconds a request may run before TimeOut restarts the game.
	/// </summary>
	private float _TimeOut = 5f;

	// 함수 설정
	private void AddDatatList(Data _Data) {
		// Removing the old entry before appending keeps at most one queued request per name and
		// moves the newest to the back. For example, calling UpdateQuest(3) twice leaves only the
		// second "UpdateQuest3" entry with the newer values, while UpdateQuest(4) stays alongside
		// it. If the match is the head Post is already sending, that post still finishes, and the
		// new entry is sent afterwards.
		for(int i=0; i<_DataList.Count; ++i) {
			if(_Data._Function != null && _DataList[i]._Function == _Data._Function)
				RemoveDataList(_DataList[i]);
		}

		_DataList.Add(_Data);
	}
	/// <summary>
	/// Removing an entry that is no longer in the list does nothing, so Post can still remove its
	/// head after that head was replaced.
	/// </summary>
	private void RemoveDataList(Data _Data) {
		_DataList.Remove(_Data);
	}

	// 네트워크 시작
	IEnumerator Post() {
		// One request per pass; with an empty queue the pass only yields a frame and starts itself
		// again, so the loop polls every frame until stopped.
		if(_DataList.Count > 0) {
			Data _Data = _DataList[0];
			// The configured base URL plus the entry's path, e.g. base + "Login.php"; passing a
			// form makes WWW send a POST.
			WWW www = new WWW(SingleTon<ConfigMgr>.Instance.GetUrl() + _Data._Url, _Data._Form);

			// Started by name because Unity only stops string-started coroutines by name; if the
			// request hangs past _TimeOut seconds, TimeOut restarts the game.
			StartCoroutine("TimeOut", _Data);

			while(!www.isDone) {
				yield return null;
			}

			// The timer is stopped as soon as the transfer ends, before decoding, so a slow
			// receiver cannot trigger the timeout restart.
			StopCoroutine("TimeOut");

			// 오나 확인
			if(www.error == null) {
				// 오류 확인
				try {
					// The reply is expected to decrypt to JSON with a "Check" object (Version,
					// Maintenance, User) and a "Data" node for the receiver; a failed decrypt or
					// parse lands in the catch below.
					JSONNode _Check = JSON.Parse(CryptUtil.AESDecryptString(www.text, _Key));

					// The receiver runs only when the status block exists and Check accepts it;
					// otherwise the reply is dropped, but the request is still removed below.
					if(_Check["Check"] != null && Check(_Check["Check"]) && _Data._OnFinished != null) {
						_Data._OnFinished(_Check["Data"]);
					}
				} catch(System.Exception _E) {
					// An answer that cannot be read, or a receiver that fails on it, does not stop the queue
					print(_E);
				}

				// Any reply that arrives without a transport error, readable or not, ends the
				// request; only a transport error keeps it at the head.
				RemoveDataList(_Data);
			} else {
				print(www.error);

				// The failed request stays queued at index 0 while the game restarts.
				SingleTon<SystemMgr>.Instance.Restart();
			}
			
			// Releases the WWW object once its text has been used.
			www.Dispose();
		}

		// Waiting a frame before relaunching stops an empty queue from spinning within one frame;
		// relaunching by name lets StopPost end the loop.
		yield return null;
		StartCoroutine("Post");
	}

	/// <summary>
	/// Restarts the game unless Post stops it by name first, which happens when the request
	/// completes within _TimeOut seconds.
	/// </summary>
	IEnumerator TimeOut(Data _Data) {
		yield return new WaitForSeconds(_TimeOut);

		SingleTon<SystemMgr>.Instance.Restart();
	}

	/// <summary>
	/// Clears the queue, then stops any running loop before starting a new one, so only one Post
	/// runs and requests queued earlier are never sent.
	/// </summary>
	public void StartPost() {
		_DataList.Clear();

		StopCoroutine("Post");
		StartCoroutine("Post");
	}

	/// <summary>
	/// Ends the loop; queued entries stay in the list, but a later StartPost clears them.
	/// </summary>
	public void StopPost() { StopCoroutine("Post"); }

	// 버전체크
	bool Check(JSONNode _Check) {
		// 버전이 다름
		if(SingleTon<SystemMgr>.Instance._Version < int.Parse(_Check["Version"])) {
			// 버전업
			if(SceneManager.GetActiveScene().name == "Title") {
				// Reached when the server version is newer, e.g. local 3 and server 4. On the
				// title scene the loop halts and a one-button dialog runs Version; in any other
				// scene the game restarts instead.
				StopPost();

				SingleTon<OneButtonMgr>.Instance.Show(Version, 2, 6);
			} else {
				SingleTon<SystemMgr>.Instance.Restart();
			}
			
			// Returning false keeps the receiver from seeing this reply.
			return false;
		}

		// 점검
		if(int.Parse(_Check["Maintenance"]) == 1) {
			// 타이틀
			if(SceneManager.GetActiveScene().name == "Title") {
				// A maintenance flag of exactly 1 splits the same way: on the title scene the
				// dialog's button quits, elsewhere the game restarts.
				StopPost();

				SingleTon<OneButtonMgr>.Instance.Show(SingleTon<SystemMgr>.Instance.Quit, 2, 4);
			} else {
				SingleTon<SystemMgr>.Instance.Restart();
			}
			

			return false;
		}

		// 유저상태
		switch(_Check["User"]) {
			// "Error" restarts in every scene, without a dialog.
			case "Error":
				SingleTon<SystemMgr>.Instance.Restart();

				return false;
			// "Block" shows a quitting dialog on the title scene and restarts elsewhere.
			case "Block":
				// 타이틀
				if(SceneManager.GetActiveScene().name == "Title") {
					StopPost();

					SingleTon<OneButtonMgr>.Instance.Show(SingleTon<SystemMgr>.Instance.Quit, 2, 5);
				} else {
					SingleTon<SystemMgr>.Instance.Restart();
				}
				

				return false;
			// "Overlap" quits at once in every scene.
			case "Overlap":
				SingleTon<SystemMgr>.Instance.Quit();

				return false;
		}

		// Only a reply whose version is not newer, whose maintenance flag is not 1 and whose user
		// status is none of the three above reaches its receiver.
		return true;
	}
	/// <summary>
	/// Button action of the update dialog: opens the store address from ConfigMgr, then quits.
	/// </summary>
	void Version() {
		Application.OpenURL(SingleTon<ConfigMgr>.Instance.GetStore());
 		SingleTon<SystemMgr>.Instance.Quit();
	}

	// 네트워크
	public void Time() {
		// Only the device ID is sent; TimeReceive compares the returned server time with the local
		// clock.
		string _JsonEncode = CryptUtil.AESEncryptString(MiniJSON.jsonEncode(new Hashtable() {
			{ "UUID", SystemInfo.deviceUniqueIdentifier }
			}), _Key);

		WWWForm _Form = new WWWForm();
		_Form.AddField("Data", _JsonEncode);

		Data _Data = new Data("Time.php", _Form, "Time", TimeReceive);

		AddDatatList(_Data);
	}
	/// <summary>
	/// Sends the local version, device ID and stored login type and ID; LoginReceive loads the
	/// whole player state from the reply.
	/// </summary>
	public void Login() {
		string _JsonEncode = CryptUtil.AESEncryptString(MiniJSON.jsonEncode(new Hashtable() {
			{ "Version", SingleTon<SystemMgr>.Instance._Version },
			{ "UUID", SystemInfo.deviceUniqueIdentifier },
			{ "Type", SingleTon<PrefsMgr>.Instance.GetLoginType() },
			{ "ID", SingleTon<PrefsMgr>.Instance.GetLoginID() }
			}), _Key);

		WWWForm _Form = new WWWForm();
		_Form.AddField("Data", _JsonEncode);

		Data _Data = new Data("Login.php", _Form, "Login", LoginReceive);

		AddDatatList(_Data);
	}
	public void Out() {
		// The receiver clears the stored login and restarts.
		string _JsonEncode = CryptUtil.AESEncryptString(MiniJSON.jsonEncode(new Hashtable() {
			{ "UUID", SystemInfo.deviceUniqueIdentifier },
			{ "IDX", SingleTon<PlayerMgr>.Instance.GetIDX() }
			}), _Key);

		WWWForm _Form = new WWWForm();
		_Form.AddField("Data", _JsonEncode);

		Data _Data = new Data("Out.php", _Form, "Out", OutReceive);

		AddDatatList(_Data);
	}

	public void UpdatePlayerName() {
		// Like every update method here, the payload reads PlayerMgr at call time, so PlayerMgr
		// must already hold the new value; a second call before sending replaces this one.
		string _JsonEncode = CryptUtil.AESEncryptString(MiniJSON.jsonEncode(new Hashtable() {
			{ "UUID", SystemInfo.deviceUniqueIdentifier },
			{ "IDX", SingleTon<PlayerMgr>.Instance.GetIDX() },

			{ "P_Name", SingleTon<PlayerMgr>.Instance.GetName() }
			}), _Key);

		WWWForm _Form = new WWWForm();
		_Form.AddField("Data", _JsonEncode);

		// Four player updates share UpdatePlayer.php under different names, so a pending name
		// change is not replaced by an EXP or speed update.
		Data _Data = new Data("UpdatePlayer.php", _Form, "UpdatePlayerName", null);

		AddDatatList(_Data);
	}
	public void UpdatePlayerPrologue() {
		string _JsonEncode = CryptUtil.AESEncryptString(MiniJSON.jsonEncode(new Hashtable() {
			{ "UUID", SystemInfo.deviceUniqueIdentifier },
			{ "IDX", SingleTon<PlayerMgr>.Instance.GetIDX() },

			{ "P_Prologue", SingleTon<PlayerMgr>.Instance.GetPrologue() }
			}), _Key);

		WWWForm _Form = new WWWForm();
		_Form.AddField("Data", _JsonEncode);

		Data _Data = new Data("UpdatePlayer.php", _Form, "UpdatePlayerPrologue", null);

		AddDatatList(_Data);
	}
	public void UpdatePlayerEXP() {
		string _JsonEncode = CryptUtil.AESEncryptString(MiniJSON.jsonEncode(new Hashtable() {
			{ "UUID", SystemInfo.deviceUniqueIdentifier },
			{ "IDX", SingleTon<PlayerMgr>.Instance.GetIDX() },

			{ "P_LV", SingleTon<PlayerMgr>.Instance.GetLV() },
			{ "P_EXP", SingleTon<PlayerMgr>.Instance.GetEXP() }
			}), _Key);

		WWWForm _Form = new WWWForm();
		_Form.AddField("Data", _JsonEncode);

		Data _Data = new Data("UpdatePlayer.php", _Form, "UpdatePlayerEXP", null);

		AddDatatList(_Data);
	}
	public void UpdatePlayerEpisode(int _ADD) {
		// Sends the episode value and ADD together; because the name is fixed, a newer call
		// replaces a queued one along with its ADD.
		string _JsonEncode = CryptUtil.AESEncryptString(MiniJSON.jsonEncode(new Hashtable() {
			{ "UUID", SystemInfo.deviceUniqueIdentifier },
			{ "IDX", SingleTon<PlayerMgr>.Instance.GetIDX() },

			{ "P_Episode", SingleTon<PlayerMgr>.Instance.GetEpisode(true) },
			{ "ADD", _ADD }
			}), _Key);

		WWWForm _Form = new WWWForm();
		_Form.AddField("Data", _JsonEncode);

		Data _Data = new Data("UpdatePlayerEpisode.php", _Form, "UpdatePlayerEpisode", null);

		AddDatatList(_Data);
	}
	public void UpdatePlayerSpeed() {
		string _JsonEncode = CryptUtil.AESEncryptString(MiniJSON.jsonEncode(new Hashtable() {
			{ "UUID", SystemInfo.deviceUniqueIdentifier },
			{ "IDX", SingleTon<PlayerMgr>.Instance.GetIDX() },

			{ "P_Speed", SingleTon<PlayerMgr>.Instance.GetSpeed() },
			{ "P_SpeedTime", SingleTon<PlayerMgr>.Instance.GetSpeedTime() }
			}), _Key);

		WWWForm _Form = new WWWForm();
		_Form.AddField("Data", _JsonEncode);

		Data _Data = new Data("UpdatePlayer.php", _Form, "UpdatePlayerSpeed", null);

		AddDatatList(_Data);
	}

	public void UpdateItem(int _I_IDX, double _I_Change) {
		// Sends the item's current value together with the change.
		string _JsonEncode = CryptUtil.AESEncryptString(MiniJSON.jsonEncode(new Hashtable() {
			{ "UUID", SystemInfo.deviceUniqueIdentifier },
			{ "IDX", SingleTon<PlayerMgr>.Instance.GetIDX() },

			{ "I_IDX", _I_IDX },
			{ "I_Value", SingleTon<PlayerMgr>.Instance.GetItem(_I_IDX) },
			{ "I_Change", _I_Change }
			}), _Key);

		WWWForm _Form = new WWWForm();
		_Form.AddField("Data", _JsonEncode);

		// A null name means every item update is queued and sent separately, even for the same
		// item.
		Data _Data = new Data("UpdateItem.php", _Form, null, null);

		AddDatatList(_Data);
	}

	public void UpdateResetItem(int _RI_IDX, int _RI_Change) {
		string _JsonEncode = CryptUtil.AESEncryptString(MiniJSON.jsonEncode(new Hashtable() {
			{ "UUID", SystemInfo.deviceUniqueIdentifier },
			{ "IDX", SingleTon<PlayerMgr>.Instance.GetIDX() },

			{ "RI_IDX", _RI_IDX },
			{ "RI_Value", SingleTon<PlayerMgr>.Instance.GetResetItem(_RI_IDX) },
			{ "RI_Change", _RI_Change },

			{ "RI_Reset", SingleTon<TableMgr>.Instance.GetResetItemReset(_RI_IDX) }
			}), _Key);

		WWWForm _Form = new WWWForm();
		_Form.AddField("Data", _JsonEncode);

		// The index is part of the name, e.g. index 2 gives "UpdateResetItem2", so only updates to
		// the same reset item merge; RI_Reset comes from TableMgr.
		Data _Data = new Data("UpdateResetItem.php", _Form, "UpdateResetItem" + _RI_IDX, null);

		AddDatatList(_Data);
	}
	public void UpdateChargeItem(int _CI_IDX, int _CI_Change) {
		string _JsonEncode = CryptUtil.AESEncryptString(MiniJSON.jsonEncode(new Hashtable() {
			{ "UUID", SystemInfo.deviceUniqueIdentifier },
			{ "IDX", SingleTon<PlayerMgr>.Instance.GetIDX() },

			{ "CI_IDX", _CI_IDX },
			{ "CI_Value", SingleTon<PlayerMgr>.Instance.GetChargeItem(_CI_IDX) },
			{ "CI_Change", _CI_Change },

			{ "CI_Time", SingleTon<PlayerMgr>.Instance.GetChargeItemTime(_CI_IDX) }
			}), _Key);

		WWWForm _Form = new WWWForm();
		_Form.AddField("Data", _JsonEncode);

		// Same per-index merging as reset items, here with the charge time included.
		Data _Data = new Data("UpdateChargeItem.php", _Form, "UpdateChargeItem" + _CI_IDX, null);

		AddDatatList(_Data);
	}

	public void UpdateHeroLV(int _H_IDX, int _ADD) {
		string _JsonEncode = CryptUtil.AESEncryptString(MiniJSON.jsonEncode(new Hashtable() {
			{ "UUID", SystemInfo.deviceUniqueIdentifier },
			{ "IDX", SingleTon<PlayerMgr>.Instance.GetIDX() },

			{ "H_IDX", _H_IDX },
			{ "H_LV", SingleTon<PlayerMgr>.Instance.GetHeroLV(_H_IDX) },
			{ "ADD", _ADD }
			}), _Key);

		WWWForm _Form = new WWWForm();
		_Form.AddField("Data", _JsonEncode);

		// A null name keeps every hero level change, each with its ADD.
		Data _Data = new Data("UpdateHeroLV.php", _Form, null, null);

		AddDatatList(_Data);
	}

	public void UpdateAchieveDaily(int _AD_IDX) {
		string _JsonEncode = CryptUtil.AESEncryptString(MiniJSON.jsonEncode(new Hashtable() {
			{ "UUID", SystemInfo.deviceUniqueIdentifier },
			{ "IDX", SingleTon<PlayerMgr>.Instance.GetIDX() },

			{ "AD_IDX", _AD_IDX },
			{ "AD_Num", SingleTon<PlayerMgr>.Instance.GetAchieveNum(0, _AD_IDX) },
			{ "AD_LV", SingleTon<PlayerMgr>.Instance.GetAchieveLV(0, _AD_IDX) },
			{ "AD_Value", SingleTon<PlayerMgr>.Instance.GetAchieveValue(0, _AD_IDX) }
			}), _Key);

		WWWForm _Form = new WWWForm();
		_Form.AddField("Data", _JsonEncode);

		Data _Data = new Data("UpdateAchieveDaily.php", _Form, "UpdateAchieveDaily" + _AD_IDX, null);

		AddDatatList(_Data);
	}
	public void UpdateAchieveWeekly(int _AW_IDX) {
		string _JsonEncode = CryptUtil.AESEncryptString(MiniJSON.jsonEncode(new Hashtable() {
			{ "UUID", SystemInfo.deviceUniqueIdentifier },
			{ "IDX", SingleTon<PlayerMgr>.Instance.GetIDX() },

			{ "AW_IDX", _AW_IDX },
			{ "AW_Num", SingleTon<PlayerMgr>.Instance.GetAchieveNum(1, _AW_IDX) },
			{ "AW_LV", SingleTon<PlayerMgr>.Instance.GetAchieveLV(1, _AW_IDX) },
			{ "AW_Value", SingleTon<PlayerMgr>.Instance.GetAchieveValue(1, _AW_IDX) }
			}), _Key);

		WWWForm _Form = new WWWForm();
		_Form.AddField("Data", _JsonEncode);

		Data _Data = new Data("UpdateAchieveWeekly.php", _Form, "UpdateAchieveWeekly" + _AW_IDX, null);

		AddDatatList(_Data);
	}
	public void UpdateAchieveAccumulate(int _AA_IDX) {
		string _JsonEncode = CryptUtil.AESEncryptString(MiniJSON.jsonEncode(new Hashtable() {
			{ "UUID", SystemInfo.deviceUniqueIdentifier },
			{ "IDX", SingleTon<PlayerMgr>.Instance.GetIDX() },

			{ "AA_IDX", _AA_IDX },
			{ "AA_LV", SingleTon<PlayerMgr>.Instance.GetAchieveLV(2, _AA_IDX) },
			{ "AA_Value", SingleTon<PlayerMgr>.Instance.GetAchieveValue(2, _AA_IDX) }
			}), _Key);

		WWWForm _Form = new WWWForm();
		_Form.AddField("Data", _JsonEncode);

		Data _Data = new Data("UpdateAchieveAccumulate.php", _Form, "UpdateAchieveAccumulate" + _AA_IDX, null);

		AddDatatList(_Data);
	}

	public void UpdateAttribute(int _A_PriceType, int _A_Num) {
		string _JsonEncode = CryptUtil.AESEncryptString(MiniJSON.jsonEncode(new Hashtable() {
			{ "UUID", SystemInfo.deviceUniqueIdentifier },
			{ "IDX", SingleTon<PlayerMgr>.Instance.GetIDX() },

			{ "A_PriceType", _A_PriceType },
			{ "A_Num", _A_Num },
			{ "A_LV", SingleTon<PlayerMgr>.Instance.GetAttributeLV(_A_PriceType, _A_Num) }
			}), _Key);

		WWWForm _Form = new WWWForm();
		_Form.AddField("Data", _JsonEncode);

		// The comma keeps names unambiguous: (1, 23) gives "UpdateAttribute1,23" and (12, 3) gives
		// "UpdateAttribute12,3".
		Data _Data = new Data("UpdateAttribute.php", _Form, "UpdateAttribute" + _A_PriceType + "," + _A_Num, null);

		AddDatatList(_Data);
	}

	public void UpdateQuest(int _Q_IDX) {
		string _JsonEncode = CryptUtil.AESEncryptString(MiniJSON.jsonEncode(new Hashtable() {
			{ "UUID", SystemInfo.deviceUniqueIdentifier },
			{ "IDX", SingleTon<PlayerMgr>.Instance.GetIDX() },

			{ "Q_IDX", _Q_IDX },
			{ "Q_LV", SingleTon<PlayerMgr>.Instance.GetQuestLV(_Q_IDX) },
			{ "Q_Time", SingleTon<PlayerMgr>.Instance.GetQuestTime(_Q_IDX) }
			}), _Key);

		WWWForm _Form = new WWWForm();
		_Form.AddField("Data", _JsonEncode);

		Data _Data = new Data("UpdateQuest.php", _Form, "UpdateQuest" + _Q_IDX, null);

		AddDatatList(_Data);
	}

	public void UpdateHero(int _H_IDX) {
		string _JsonEncode = CryptUtil.AESEncryptString(MiniJSON.jsonEncode(new Hashtable() {
			{ "UUID", SystemInfo.deviceUniqueIdentifier },
			{ "IDX", SingleTon<PlayerMgr>.Instance.GetIDX() },

			{ "H_IDX", _H_IDX },
			{ "H_LV", SingleTon<PlayerMgr>.Instance.GetHeroLV(_H_IDX) },
			{ "H_Slot", SingleTon<PlayerMgr>.Instance.GetHeroSlot(_H_IDX) }

			}), _Key);

		WWWForm _Form = new WWWForm();
		_Form.AddField("Data", _JsonEncode);

		Data _Data = new Data("UpdateHero.php", _Form, "UpdateHero" + _H_IDX, null);

		AddDatatList(_Data);
	}

	public void InsertMail(int _Info, double _Time, int _Type, int _Value) {
		// The new-mail flag is set at once, before the server has stored the mail.
		SingleTon<MailMgr>.Instance.SetNew(true);
		
		string _JsonEncode = CryptUtil.AESEncryptString(MiniJSON.jsonEncode(new Hashtable() {
			{ "IDX", SingleTon<PlayerMgr>.Instance.GetIDX() },

			{ "M_Info", _Info },
			{ "M_Type", _Type },
			{ "M_Time", _Time },
			{ "M_Value", _Value }
			}), _Key);

		WWWForm _Form = new WWWForm();
		_Form.AddField("Data", _JsonEncode);

		// A null name keeps each mail, so one coupon reply can queue several.
		Data _Data = new Data("InsertMail.php", _Form, null, null);

		AddDatatList(_Data);
	}
	public void SelectMail() {
		// The waiting indicator stays until SelectMailReceive closes it.
		SingleTon<WaitingMgr>.Instance.Show();
		
		string _JsonEncode = CryptUtil.AESEncryptString(MiniJSON.jsonEncode(new Hashtable() {
			{ "UUID", SystemInfo.deviceUniqueIdentifier },
			{ "IDX", SingleTon<PlayerMgr>.Instance.GetIDX() }
			}), _Key);

		WWWForm _Form = new WWWForm();
		_Form.AddField("Data", _JsonEncode);

		Data _Data = new Data("SelectMail.php", _Form, "SelectMail", SelectMailReceive);

		AddDatatList(_Data);
	}
	public void DeleteMail(int _M_IDX) {
		string _JsonEncode = CryptUtil.AESEncryptString(MiniJSON.jsonEncode(new Hashtable() {
			{ "UUID", SystemInfo.deviceUniqueIdentifier },
			{ "IDX", SingleTon<PlayerMgr>.Instance.GetIDX() },

			{ "M_IDX", _M_IDX }
			}), _Key);

		WWWForm _Form = new WWWForm();
		_Form.AddField("Data", _JsonEncode);

		Data _Data = new Data("DeleteMail.php", _Form, "DeleteMail" + _M_IDX, null);

		AddDatatList(_Data);
	}

	public void SelectRanking(int _Type) {
		// SelectRankingReceive closes this indicator.
		SingleTon<WaitingMgr>.Instance.Show();
		
		string _JsonEncode = CryptUtil.AESEncryptString(MiniJSON.jsonEncode(new Hashtable() {
			{ "UUID", SystemInfo.deviceUniqueIdentifier },
			{ "IDX", SingleTon<PlayerMgr>.Instance.GetIDX() },

			{ "R_Type", _Type }
			}), _Key);

		WWWForm _Form = new WWWForm();
		_Form.AddField("Data", _JsonEncode);

		Data _Data = new Data("SelectRanking.php", _Form, "SelectRanking", SelectRankingReceive);

		AddDatatList(_Data);
	}

	public void SelectGacha(int _Table, int _Value) {
		SingleTon<WaitingMgr>.Instance.Show();
		
		string _JsonEncode = CryptUtil.AESEncryptString(MiniJSON.jsonEncode(new Hashtable() {
			{ "UUID", SystemInfo.deviceUniqueIdentifier },
			{ "IDX", SingleTon<PlayerMgr>.Instance.GetIDX() },

			{ "Table", string.Format("T_Gacha{0}", _Table) },
			{ "G_Value", _Value }
			}), _Key);

		WWWForm _Form = new WWWForm();
		_Form.AddField("Data", _JsonEncode);

		// Name includes table and value, e.g. "SelectGacha2,10", so only identical draws merge.
		Data _Data = new Data("SelectGacha.php", _Form, "SelectGacha" + _Table + "," + _Value, SelectGachaReceive);

		AddDatatList(_Data);
	}

	public void Rebirth(int _Stone) {
		// RebirthReceive closes the indicator and restarts.
		SingleTon<WaitingMgr>.Instance.Show();
		
		string _JsonEncode = CryptUtil.AESEncryptString(MiniJSON.jsonEncode(new Hashtable() {
			{ "UUID", SystemInfo.deviceUniqueIdentifier },
			{ "IDX", SingleTon<PlayerMgr>.Instance.GetIDX() },

			{ "RebirthStone", _Stone }
			}), _Key);

		WWWForm _Form = new WWWForm();
		_Form.AddField("Data", _JsonEncode);

		Data _Data = new Data("Rebirth.php", _Form, "Rebirth", RebirthReceive);

		AddDatatList(_Data);
	}

	public void CheckCoupon(string _Coupon) {
		SingleTon<WaitingMgr>.Instance.Show();
		
		string _JsonEncode = CryptUtil.AESEncryptString(MiniJSON.jsonEncode(new Hashtable() {
			{ "UUID", SystemInfo.deviceUniqueIdentifier },
			{ "IDX", SingleTon<PlayerMgr>.Instance.GetIDX() },
			{ "CT_Type", _Coupon.Substring(0, 1) },
			{ "CN_Num", _Coupon.Substring(1, 16) }
			}), _Key);

		WWWForm _Form = new WWWForm();
		_Form.AddField("Data", _JsonEncode);

		Data _Data = new Data("CheckCoupon.php", _Form, "CheckCoupon", CheckCouponReceive);

		AddDatatList(_Data);
	}

	// 수신
	void TimeReceive(JSONNode _Data) {
		// 시간 체크
		if(_Data != null && Mathf.Abs((int)(double.Parse(_Data["Time"], CultureInfo.InvariantCulture) - SingleTon<SystemMgr>.Instance.GetTimestamp())) > 30) {
			// Server time is parsed with the invariant culture, the local timestamp subtracted,
			// the difference truncated to int and compared by magnitude: server 1000.0 and local
			// 1045 give 45, above 30, so the loop stops and a quit dialog appears.
			StopPost();

			SingleTon<OneButtonMgr>.Instance.Show(SingleTon<SystemMgr>.Instance.Quit, 2, 7);
		}
	}
	void LoginReceive(JSONNode _Data) {
		// 플레이어
		SingleTon<PlayerMgr>.Instance.SetIDX(int.Parse(_Data["Player"][0]["IDX"]));

		// All player scalars come from row 0 of "Player"; a field that fails to parse throws into
		// Post's catch, skipping the rest of the login.
		SingleTon<PlayerMgr>.Instance.SetName(_Data["Player"][0]["P_Name"].Value, false);

		SingleTon<PlayerMgr>.Instance.SetPrologue(int.Parse(_Data["Player"][0]["P_Prologue"]), false);

		SingleTon<PlayerMgr>.Instance.SetLV(int.Parse(_Data["Player"][0]["P_LV"]));
		SingleTon<PlayerMgr>.Instance.SetEXP(int.Parse(_Data["Player"][0]["P_EXP"]));

		SingleTon<PlayerMgr>.Instance.SetEpisode(int.Parse(_Data["Player"][0]["P_Episode"]), false);

		// Speed time is a double parsed with the invariant culture, so a decimal point reads the
		// same on any device locale.
		SingleTon<PlayerMgr>.Instance.SetSpeed(int.Parse(_Data["Player"][0]["P_Speed"]), double.Parse(_Data["Player"][0]["P_SpeedTime"], CultureInfo.InvariantCulture), false);

		SingleTon<PlayerMgr>.Instance.SetRebirth(int.Parse(_Data["Player"][0]["P_Rebirth"]));

		// 아이템
		for(int i=0; i<_Data["Item"].Count; ++i) {
			// One item per row; items absent from the reply are left as PlayerMgr already holds
			// them.
			SingleTon<PlayerMgr>.Instance.SetItem(int.Parse(_Data["Item"][i]["I_IDX"]), int.Parse(_Data["Item"][i]["I_Value"]), false);
		}

		// 초기화 아이템
		for(int i=0; i<_Data["ResetItem"].Count; ++i) {
			SingleTon<PlayerMgr>.Instance.SetResetItem(int.Parse(_Data["ResetItem"][i]["RI_IDX"]), int.Parse(_Data["ResetItem"][i]["RI_Value"]), false);
		}

		// 충전 아이템
		for(int i=0; i<_Data["ChargeItem"].Count; ++i) {
			SingleTon<PlayerMgr>.Instance.SetChargeItem(int.Parse(_Data["ChargeItem"][i]["CI_IDX"]), int.Parse(_Data["ChargeItem"][i]["CI_Value"]), double.Parse(_Data["ChargeItem"][i]["CI_Time"], CultureInfo.InvariantCulture));
		}

		// 영웅
		for(int i=0; i<_Data["Hero"].Count; ++i) {
			// Slot is set before level for each hero row.
			SingleTon<PlayerMgr>.Instance.SetHeroSlot(int.Parse(_Data["Hero"][i]["H_IDX"]), int.Parse(_Data["Hero"][i]["H_Slot"]), false);
			SingleTon<PlayerMgr>.Instance.SetHeroLV(int.Parse(_Data["Hero"][i]["H_IDX"]), int.Parse(_Data["Hero"][i]["H_LV"]), false);
		}

		// 업적
		// -일일 업적
		if(_Data["AchieveDaily"].Count > 0) {
			// Server rows are applied when present; an empty list instead seeds every daily entry
			// from TableMgr defaults, passing true where server rows pass false.
			for(int i=0; i<_Data["AchieveDaily"].Count; ++i) {
				SingleTon<PlayerMgr>.Instance.SetAchieveNum(0, int.Parse(_Data["AchieveDaily"][i]["AD_IDX"]), int.Parse(_Data["AchieveDaily"][i]["AD_Num"]), false);
				SingleTon<PlayerMgr>.Instance.SetAchieveLV(0, int.Parse(_Data["AchieveDaily"][i]["AD_IDX"]), int.Parse(_Data["AchieveDaily"][i]["AD_LV"]), false);
				SingleTon<PlayerMgr>.Instance.SetAchieveValue(0, int.Parse(_Data["AchieveDaily"][i]["AD_IDX"]), int.Parse(_Data["AchieveDaily"][i]["AD_Value"]), false);
			}
		} else {
			for(int i=0; i<SingleTon<TableMgr>.Instance.GetAchieveCnt(0); ++i) {
				SingleTon<PlayerMgr>.Instance.SetAchieveNum(0, i, SingleTon<TableMgr>.Instance.GetAchieveDaily(i), true);
			}
		}
		// -주간 업적
		if(_Data["AchieveWeekly"].Count > 0) {
			for(int i=0; i<_Data["AchieveWeekly"].Count; ++i) {
				SingleTon<PlayerMgr>.Instance.SetAchieveNum(1, int.Parse(_Data["AchieveWeekly"][i]["AW_IDX"]), int.Parse(_Data["AchieveWeekly"][i]["AW_Num"]), false);
				SingleTon<PlayerMgr>.Instance.SetAchieveLV(1, int.Parse(_Data["AchieveWeekly"][i]["AW_IDX"]), int.Parse(_Data["AchieveWeekly"][i]["AW_LV"]), false);
				SingleTon<PlayerMgr>.Instance.SetAchieveValue(1, int.Parse(_Data["AchieveWeekly"][i]["AW_IDX"]), int.Parse(_Data["AchieveWeekly"][i]["AW_Value"]), false);
			}
		} else {
			// Same rule as daily: an empty weekly list seeds each table entry with its default
			// Num.
			for(int i=0; i<SingleTon<TableMgr>.Instance.GetAchieveCnt(1); ++i) {
				SingleTon<PlayerMgr>.Instance.SetAchieveNum(1, i, SingleTon<TableMgr>.Instance.GetAchieveWeekly(i), true);
			}
		}
		// -업적 미션
		for(int i=0; i<_Data["AchieveAccumulate"].Count; ++i) {
			// Accumulated achievements get no defaults; an empty list sets nothing.
			SingleTon<PlayerMgr>.Instance.SetAchieveLV(2, int.Parse(_Data["AchieveAccumulate"][i]["AA_IDX"]), int.Parse(_Data["AchieveAccumulate"][i]["AA_LV"]), false);
			SingleTon<PlayerMgr>.Instance.SetAchieveValue(2, int.Parse(_Data["AchieveAccumulate"][i]["AA_IDX"]), int.Parse(_Data["AchieveAccumulate"][i]["AA_Value"]), false);
		}

		// 능력치
		for(int i=0; i<_Data["Attribute"].Count; ++i) {
			SingleTon<PlayerMgr>.Instance.SetAttributeLV(int.Parse(_Data["Attribute"][i]["A_PriceType"]), int.Parse(_Data["Attribute"][i]["A_Num"]), int.Parse(_Data["Attribute"][i]["A_LV"]), false);
		}

		// 퀘스트
		for(int i=0; i<_Data["Quest"].Count; ++i) {
			SingleTon<PlayerMgr>.Instance.SetQuest(int.Parse(_Data["Quest"][i]["Q_IDX"]), int.Parse(_Data["Quest"][i]["Q_LV"]), double.Parse(_Data["Quest"][i]["Q_Time"], CultureInfo.InvariantCulture));
		}

		// 체크타임
		SingleTon<PlayerMgr>.Instance.SetCheckTime(true);

		// Runs last, after every manager has been filled and check time enabled, so the title flow
		// sees the complete player.
		SingleTon<TitleMgr>.Instance.PrologueCheck();
	}
	public void OutReceive(JSONNode _Data) {
		// Stored login type and ID are reset to "None" before restarting.
		SingleTon<PrefsMgr>.Instance.SetLoginType("None");
		SingleTon<PrefsMgr>.Instance.SetLoginID("None");

		SingleTon<SystemMgr>.Instance.Restart();
	}

	void SelectMailReceive(JSONNode _Data) {
		// The indicator closes first, even when the mailbox is already shut and nothing is filled.
		SingleTon<WaitingMgr>.Instance.Close();
		
		// 우편함이 열려있을때
		if(SingleTon<MailMgr>.Instance._Visible[0].activeSelf) {
			// Rows are added only while the mailbox window is visible; SetScroll runs once after
			// all rows.
			for(int i=0; i<_Data["Mail"].Count; ++i) {
				SingleTon<MailMgr>.Instance.SetMail(int.Parse(_Data["Mail"][i]["M_IDX"]), int.Parse(_Data["Mail"][i]["M_Info"]), double.Parse(_Data["Mail"][i]["M_Time"], CultureInfo.InvariantCulture), int.Parse(_Data["Mail"][i]["M_Type"]), int.Parse(_Data["Mail"][i]["M_Value"]));
			}

			SingleTon<MailMgr>.Instance.SetScroll();
		}
	}

	void SelectRankingReceive(JSONNode _Data) {
		SingleTon<WaitingMgr>.Instance.Close();
		
		// The ranking type comes from the reply, not from the request.
		int _R_Type = int.Parse(_Data["R_Type"]);

		// 랭킹창이 열려있을때
		if(SingleTon<RankingMgr>.Instance._Visible[0].activeSelf) {
			for(int i=0; i<_Data["Ranking"].Count; ++i) {
				// 업적
				if(_R_Type == 0) {
					// Only type 0 fills entries; other types leave the list unfilled but still
					// call SetScroll.
					SingleTon<RankingMgr>.Instance.SetRanking(int.Parse(_Data["Ranking"][i]["E_Rank"]), int.Parse(_Data["Ranking"][i]["P_LV"]), _Data["Ranking"][i]["P_Name"], int.Parse(_Data["Ranking"][i]["AA_Value"]));

					// 나의 순위
					if(_Data["MyRank"][0]["E_Rank"] != null)
						SingleTon<RankingMgr>.Instance.SetMyRank(int.Parse(_Data["MyRank"][0]["E_Rank"]));
					else
						SingleTon<RankingMgr>.Instance.SetMyRank(0);
				}
			}

			SingleTon<RankingMgr>.Instance.SetScroll();
		}
	}

	public void SelectGachaReceive(JSONNode _Data) {
		SingleTon<WaitingMgr>.Instance.Close();
		
		// The list is reset first so it holds only this draw's results.
		SingleTon<GachaMgr>.Instance.ResetList();

		for(int i=0; i<_Data["Gacha"].Count; ++i) {
			// 가챠 아이템 추가
			SingleTon<GachaMgr>.Instance.AddList(int.Parse(_Data["Gacha"][i]["G_Category"]), int.Parse(_Data["Gacha"][i]["G_Type"]));
			
			switch(int.Parse(_Data["Gacha"][i]["G_Category"])) {
				// 아이템
				case 0:
					// An item result calls SetItem with value 1 and true.
					SingleTon<PlayerMgr>.Instance.SetItem(int.Parse(_Data["Gacha"][i]["G_Type"]), 1, true);
					break;
				// 초기화 아이템
				case 1:
					// Reset and charge items are only listed, with no player change.
					break;
				// 충전 아이템
				case 2:
					break;
				// 영웅
				case 3:
					int _G_Type = int.Parse(_Data["Gacha"][i]["G_Type"]);
				
					// A hero result sets level 1 only when the hero is below 1, so a hero already
					// owned keeps its level.
					if(SingleTon<PlayerMgr>.Instance.GetHeroLV(_G_Type) < 1) {
						SingleTon<PlayerMgr>.Instance.SetHeroLV(_G_Type, 1, true);
					}

					break;
			}
		}

		// The result window opens after every row is listed and applied.
		SingleTon<GachaMgr>.Instance.Show();
	}

	public void RebirthReceive(JSONNode _Data) {
		SingleTon<WaitingMgr>.Instance.Close();
		
		// Rebirth ends with a full restart.
		SingleTon<SystemMgr>.Instance.Restart();
	}

	public void CheckCouponReceive(JSONNode _Data) {
		// 결과
		switch(_Data["Result"]) {
			// 성공
			case "OK":
				int _Info = 0;
				int _RewardType = -1;
				int _RewardValue = -1;

				// Exactly three reward slots are read, and a slot with a negative type is skipped:
				// RewardType [5, -1, -1] queues one mail. 7 * 24 * 60 * 60 = 604800 is passed as
				// the mail time.
				for(int i=0; i<3; ++i) {
					_Info = int.Parse(_Data["Info"]);

					_RewardType = int.Parse(_Data["RewardType"][i]);
					_RewardValue = int.Parse(_Data["RewardValue"][i]);

					if(_RewardType >= 0) {
						InsertMail(_Info, 7 * 24 * 60 * 60, _RewardType, _RewardValue);
					}
				}

				break;
			// 실패
			case "Failed":
				// None of the listed error codes triggers any action; only the indicator closes
				// below.
				switch(_Data["Error"]) {
					// 미존재
					case "0":
						break;
					// 기간만료
					case "1":
						break;
					// 중복
					case "2":
						break;
					// 사용횟수 초과
					case "3":
						break;
				}

				break;
		}

		// Closes the indicator for every Result, including values not listed above.
		SingleTon<WaitingMgr>.Instance.Close();
	}
}
