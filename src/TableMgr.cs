/*
 * Loads fixed game data from text assets under Resources/Tables into in-memory lists and serves it
 * through getters that address rows by position. Start must first put an empty list in every slot
 * of the bucketed arrays; LoadTable then runs every loader, reading the language table as plain
 * text and decrypting each line of all the others with _Key. Each loader splits lines on commas,
 * skips the first line as a header and reads columns by position, so the column order in an asset
 * must match the order of the assignments. The store, episode, achievement and attribute tables
 * are arrays of lists, and each row goes into the bucket named by one of its own columns. Several
 * getters read the player's level, episode or language from other singletons on every call, so
 * their results follow player state without a reload.
 */
using UnityEngine;
using System.IO;
using System.Globalization;
using System.Collections.Generic;


public class TableMgr : SingleTon<TableMgr>
{
	/// <summary>
	/// Every encrypted line is passed to CryptUtil.AESDecryptString with this key. The loaders read
	/// it but never set it, so it must be assigned before LoadTable runs.
	/// </summary>
	public string _Key;

	public TableMgr()
	{
		
	}

	//------------------------------------------------------------------------------
	// 초기화
	//------------------------------------------------------------------------------
	private void Start()
	{
		// Every slot of a bucketed array starts as null. These loops give each slot an empty list
		// so that the loaders' Clear calls and Add calls find a list. If Start has not run before
		// LoadTable, LoadStore, the first bucketed loader, throws a NullReferenceException.
		for(int i= 0; i< _StoreTable.Length; i++) {
			_StoreTable[i] = new List<Store>();
		}

		for(int i= 0; i< _EpisodeTable.Length; i++) {
			_EpisodeTable[i] = new List<Episode>();
		}

		for(int i= 0; i< _AchieveAccumulateTable.Length; i++) {
			_AchieveAccumulateTable[i] = new List<AchieveAccumulate>();
		}

		for(int i= 0; i< _AchieveDailyTable.Length; i++) {
			_AchieveDailyTable[i] = new List<AchieveDaily>();
		}

		for(int i= 0; i< _AchieveWeeklyTable.Length; i++) {
			_AchieveWeeklyTable[i] = new List<AchieveWeekly>();
		}

		for(int i= 0; i< _AttributeTable.Length; i++) {
			_AttributeTable[i] = new List<Attribute>();
		}
	}

	//------------------------------------------------------------------------------
	// 전체 테이블
	//------------------------------------------------------------------------------
	public void LoadTable()
	{
		// The language table is read without decryption; every other table is decrypted. No loader
		// reads another table while parsing. The name getters resolve text through the language
		// table only when they are called.
		LoadLanguage(false);

		// LoadTable can be called again, because each loader clears its list or buckets before
		// refilling them. An exception in one loader leaves that table partly filled and skips
		// every loader after it.
		LoadItem(true);
		LoadResetItem(true);
		LoadChargeItem(true);
		LoadHero(true);
		LoadStore(true);
		LoadProduct(true);
		LoadQuest(true);
		LoadEXP(true);
		LoadEpisode(true);
		LoadAchieve(true);
		LoadAchieveAccumulate(true);
		LoadAchieveDaily(true);
		LoadAchieveWeekly(true);
		LoadAttribute(true);
	}

	//------------------------------------------------------------------------------
	// 다국어
	//------------------------------------------------------------------------------
	private List<Language> _LanguageTable = new List<Language>();
	/// <summary>
	/// One language row holds an id column followed by one text for each entry in SystemMgr's
	/// language list.
	/// </summary>
	public class Language {
		public int _IDX;
		/// <summary>
		/// The array length is fixed when the row is constructed, from the current count of
		/// SystemMgr's _LanguageList, so that list must be filled before LoadLanguage runs.
		/// </summary>
		public string[] _Language = new string[SingleTon<SystemMgr>.Instance._LanguageList.Count];
	}

	private void LoadLanguage(bool _Crypt)
	{
		// Clearing first makes a reload replace the rows instead of appending to them.
		_LanguageTable.Clear();

		StringReader _F = new StringReader(Resources.Load("Tables/Language").ToString());

		int _Cnt = 0;
		while(true) {
			string _Read = _F.ReadLine();
			if(null == _Read) break;

			// This branch never runs for the language table, because LoadTable passes false.
			if(_Crypt) _Read = CryptUtil.AESDecryptString(_Read, _Key);

			string[] _Data = _Read.Split(',');

			if(0 != _Cnt) {
				Language _Table = new Language();

				// _IDX is stored, but GetLanguage finds rows by list position. The name and info
				// columns of other tables therefore have to match row positions, not _IDX values.
				_Table._IDX = int.Parse(_Data[0]);
				for(int i= 0; i< SingleTon<SystemMgr>.Instance._LanguageList.Count; i++) {
					// Each row needs at least language count + 1 columns, or this line throws an
					// IndexOutOfRangeException. Any columns past that are ignored.
					_Table._Language[i] = _Data[i+1];
				}

				_LanguageTable.Add(_Table);
			}
			_Cnt++;
		}

		_F.Close();
	}

	public int GetLanguageCnt()
	{
		return _LanguageTable.Count;
	}

	/// <summary>
	/// The row is the position _Num in _LanguageTable and the column is the language index from
	/// PrefsMgr. Example: _Num 10 with language 1 returns the second text of the eleventh data row.
	/// A number out of range on either axis throws.
	/// </summary>
	public string GetLanguage(UILabel _Label, int _Num)
	{
		int _Language = SingleTon<PrefsMgr>.Instance.GetLanguage();

		return _LanguageTable[ _Num]._Language[ _Language];
	}

	//------------------------------------------------------------------------------
	// 아이템
	//------------------------------------------------------------------------------
	private List<Item> _ItemTable = new List<Item>();
	public class Item {
		public int _IDX;
		public int _Name;
	}

	private void LoadItem(bool _Crypt)
	{
		_ItemTable.Clear();
		StringReader _F = new StringReader(Resources.Load("Tables/Item").ToString());

		// This loader shows the read loop that every table loader repeats. _Data_Cnt moves left to
		// right over the cells of one row and is reset to 0 for each row, so every row is read
		// from column 0.
		int _Data_Cnt = 0;
		int _Cnt = 0;
		while(true) {
			string _Read = _F.ReadLine();
			if(null == _Read) break;

			// Each line is decrypted on its own, before the header check. The encrypted asset
			// therefore needs one decryptable line per row, header included.
			if(_Crypt) _Read = CryptUtil.AESDecryptString(_Read, _Key);

			string[] _Data = _Read.Split(',');

			if(0 != _Cnt) {
				_Data_Cnt = 0;
				Item _Table = new Item();

				// int.Parse uses the current culture. A cell that is empty or not numeric after
				// decryption throws a FormatException and aborts the load.
				_Table._IDX = int.Parse(_Data[_Data_Cnt++]);
				_Table._Name = int.Parse(_Data[_Data_Cnt++]);

				_ItemTable.Add(_Table);
			}
			_Cnt++;
		}

		_F.Close();
	}

	public int GetItemCnt()
	{
		return _ItemTable.Count;
	}

	//------------------------------------------------------------------------------
	// 새로고침 아이템
	//------------------------------------------------------------------------------
	private List<ResetItem> _ResetItemTable = new List<ResetItem>();
	public class ResetItem {
		public int _IDX;
		public int _Max;
		public int _Reset;
	}

	private void LoadResetItem(bool _Crypt)
	{
		_ResetItemTable.Clear();
		StringReader _F = new StringReader(Resources.Load("Tables/ResetItem").ToString());

		int _Data_Cnt = 0;
		int _Cnt = 0;
		while(true) {
			string _Read = _F.ReadLine();
			if(null == _Read) break;

			if(_Crypt) _Read = CryptUtil.AESDecryptString(_Read, _Key);

			string[] _Data = _Read.Split(',');

			if(0 != _Cnt) {
				_Data_Cnt = 0;
				ResetItem _Table = new ResetItem();

				_Table._IDX = int.Parse(_Data[_Data_Cnt++]);
				_Table._Max = int.Parse(_Data[_Data_Cnt++]);
				_Table._Reset = int.Parse(_Data[_Data_Cnt++]);

				_ResetItemTable.Add(_Table);
			}
			_Cnt++;
		}

		_F.Close();
	}

	// Count
	public int GetResetItemCnt()
	{
		return _ResetItemTable.Count;
	}

	// Get
	public int GetResetItemMax(int _RI_IDX)
	{
		// _RI_IDX is a position in file order, not the row's _IDX column. Example: passing 2 reads
		// the third data row, whatever its _IDX is.
		return _ResetItemTable[_RI_IDX]._Max;
	}

	public int GetResetItemReset(int _RI_IDX)
	{
		return _ResetItemTable[_RI_IDX]._Reset;
	}

	//------------------------------------------------------------------------------
	// 충전 아이템
	//------------------------------------------------------------------------------
	private List<ChargeItem> _ChargeItemTable = new List<ChargeItem>();
	public class ChargeItem {
		public int _IDX;
		public int _Max;
		public double _Time;
	}

	private void LoadChargeItem(bool _Crypt)
	{
		_ChargeItemTable.Clear();
		StringReader _F = new StringReader(Resources.Load("Tables/ChargeItem").ToString());

		int _Data_Cnt = 0;
		int _Cnt = 0;
		while(true) {
			string _Read = _F.ReadLine();
			if(null == _Read) break;

			if(_Crypt) _Read = CryptUtil.AESDecryptString(_Read, _Key);

			string[] _Data = _Read.Split(',');

			if(0 != _Cnt) {
				_Data_Cnt = 0;
				ChargeItem _Table = new ChargeItem();

				_Table._IDX = int.Parse(_Data[_Data_Cnt++]);
				_Table._Max = int.Parse(_Data[_Data_Cnt++]);
				// The file writes decimals with a dot, whatever the device's culture.
				_Table._Time = double.Parse(_Data[_Data_Cnt++], CultureInfo.InvariantCulture);

				_ChargeItemTable.Add(_Table);
			}
			_Cnt++;
		}

		_F.Close();
	}

	// Count
	public int GetChargeItemCnt()
	{
		return _ChargeItemTable.Count;
	}

	// Get
	public int GetChargeItemMax(int _CI_IDX)
	{
		// _CI_IDX is a position in file order, as with the reset-item getters.
		return _ChargeItemTable[_CI_IDX]._Max;
	}

	public double GetChargeItemTime(int _CI_IDX)
	{
		return _ChargeItemTable[_CI_IDX]._Time;
	}

	//------------------------------------------------------------------------------
	// 영웅
	//------------------------------------------------------------------------------
	private List<Hero> _HeroTable = new List<Hero>();
	public class Hero {
		public int _IDX;
		public int _Name;
		public int _Attack;
		public int _Defence;
		public int _HP;
		public float _Range;
		public int _EXP;
		public int _AttackUP;
		public int _DefenceUP;
		public int _HPUP;
		public float _AttackTiming;
		public int _I_IDX;
		public int _LV_Cost;
		public int _Add_Lv_Cost;
	}

	/// <summary>
	/// A hero row needs fourteen columns, in exactly the order of the assignments below. Any extra
	/// columns are ignored.
	/// </summary>
	private void LoadHero(bool _Crypt)
	{
		_HeroTable.Clear();
		StringReader _F = new StringReader(Resources.Load("Tables/Hero").ToString());

		int _Data_Cnt = 0;
		int _Cnt = 0;
		while(true) {
			string _Read = _F.ReadLine();
			if(null == _Read) break;

			if(_Crypt) _Read = CryptUtil.AESDecryptString(_Read, _Key);

			string[] _Data = _Read.Split(',');

			if(0 != _Cnt) {
				_Data_Cnt = 0;
				Hero _Table = new Hero();

				_Table._IDX = int.Parse(_Data[_Data_Cnt++]);
				_Table._Name = int.Parse(_Data[_Data_Cnt++]);
				_Table._Attack = int.Parse(_Data[_Data_Cnt++]);
				_Table._Defence = int.Parse(_Data[_Data_Cnt++]);
				_Table._HP = int.Parse(_Data[_Data_Cnt++]);
				// The range and attack-timing columns are parsed with the invariant culture, while
				// the int columns use the current culture.
				_Table._Range = float.Parse(_Data[_Data_Cnt++], CultureInfo.InvariantCulture);
				_Table._EXP = int.Parse(_Data[_Data_Cnt++]);
				_Table._AttackUP = int.Parse(_Data[_Data_Cnt++]);
				_Table._DefenceUP = int.Parse(_Data[_Data_Cnt++]);
				_Table._HPUP = int.Parse(_Data[_Data_Cnt++]);
				_Table._AttackTiming = float.Parse(_Data[_Data_Cnt++], CultureInfo.InvariantCulture);
				_Table._I_IDX = int.Parse(_Data[_Data_Cnt++]);
				_Table._LV_Cost = int.Parse(_Data[_Data_Cnt++]);
				_Table._Add_Lv_Cost = int.Parse(_Data[_Data_Cnt++]);

				_HeroTable.Add(_Table);
			}
			_Cnt++;
		}

		_F.Close();
	}

	/// <summary>
	/// The slot count is a constant, independent of how many hero rows are loaded.
	/// </summary>
	public int GetHeroSlot()
	{
		return 4;
	}

	public int GetHeroCnt()	// 영웅 수
	{
		return _HeroTable.Count;
	}

	public string GetHeroName(UILabel _Label, int _H_IDX)
	{
		// The lookup takes two steps. The hero row's _Name column gives a position in the language
		// table, which GetLanguage then reads in the player's language.
		return GetLanguage(_Label, _HeroTable[_H_IDX]._Name);
	}

	public int GetHeroAttack(int _H_IDX)
	{
		return _HeroTable[_H_IDX]._Attack;
	}

	public int GetHeroDefence(int _H_IDX)
	{
		return _HeroTable[_H_IDX]._Defence;
	}

	public int GetHeroHP(int _H_IDX)
	{
		return _HeroTable[_H_IDX]._HP;
	}

	public float GetHeroRange(int _H_IDX)
	{
		return _HeroTable[_H_IDX]._Range;
	}

	public int GetHeroEXP(int _H_IDX)
	{
		return _HeroTable[_H_IDX]._EXP;
	}

	public int GetHeroAttackUP(int _H_IDX)
	{
		return _HeroTable[_H_IDX]._AttackUP;
	}

	public int GetHeroDefenceUP(int _H_IDX)
	{
		return _HeroTable[_H_IDX]._DefenceUP;
	}

	public int GetHeroHPUP(int _H_IDX)
	{
		return _HeroTable[_H_IDX]._HPUP;
	}

	public int GetHeroItem(int _H_IDX)
	{
		return _HeroTable[_H_IDX]._I_IDX;
	}

	public int GetHeroCost(int _H_IDX)
	{
		return _HeroTable[_H_IDX]._LV_Cost;
	}

	public int GetHeroAddCost(int _H_IDX)
	{
		return _HeroTable[_H_IDX]._Add_Lv_Cost;
	}

	//------------------------------------------------------------------------------
	// 상품 데이터
	//------------------------------------------------------------------------------
	private List<Store>[] _StoreTable = new List<Store>[4];
	/// <summary>
	/// _Tab chooses the bucket. _P_IDX, _RI_IDX and _CI_IDX are stored as plain ints and returned
	/// as they are; the product, reset-item and charge-item getters index their lists by position.
	/// </summary>
	public class Store {
		public int _IDX;
		public int _Name;
		public int _Tab;
		public int _P_IDX;
		public int _CostType;
		public int _CostValue;
		public int _RI_IDX;
		public int _CI_IDX;
		public string _SKU;
	}

	private void LoadStore(bool _Crypt)
	{
		// The buckets are cleared, not replaced, so the lists that Start created must already
		// exist.
		for(int i= 0; i< _StoreTable.Length; i++) {
			_StoreTable[i].Clear();
		}
		
		StringReader _F = new StringReader(Resources.Load("Tables/Store").ToString());

		int _Data_Cnt = 0;
		int _Cnt = 0;
		while(true) {
			string _Read = _F.ReadLine();
			if(null == _Read) break;

			if(_Crypt) _Read = CryptUtil.AESDecryptString(_Read, _Key);

			string[] _Data = _Read.Split(',');

			if(0 != _Cnt) {
				_Data_Cnt = 0;
				Store _Table = new Store();

				_Table._IDX = int.Parse(_Data[_Data_Cnt++]);
				_Table._Name = int.Parse(_Data[_Data_Cnt++]);
				_Table._Tab = int.Parse(_Data[_Data_Cnt++]);
				_Table._P_IDX = int.Parse(_Data[_Data_Cnt++]);
				_Table._CostType = int.Parse(_Data[_Data_Cnt++]);
				_Table._CostValue = int.Parse(_Data[_Data_Cnt++]);
				_Table._RI_IDX = int.Parse(_Data[_Data_Cnt++]);
				_Table._CI_IDX = int.Parse(_Data[_Data_Cnt++]);
				// _SKU is the only cell kept as text. It is not parsed, so any string is accepted,
				// including an empty one.
				_Table._SKU = _Data[_Data_Cnt++];

				// The row's own _Tab cell chooses its bucket, so it must be 0 to 3 for this
				// four-slot array; any other value throws an IndexOutOfRangeException. Within a
				// tab, rows keep their file order. Example: if rows with tabs 0, 1, 0 arrive in
				// that order, the second tab-0 row is _StoreTable[0][1].
				_StoreTable[_Table._Tab].Add(_Table);
			}
			_Cnt++;
		}

		_F.Close();
	}

	/// <summary>
	/// The count covers one tab only, and _Num in the getters below is a position inside that tab.
	/// </summary>
	public int GetStoreCnt(int _Tab)
	{
		return _StoreTable[ _Tab].Count;
	}

	/// <summary>
	/// Returns the raw int in the name column; unlike GetHeroName, it does not resolve it through
	/// GetLanguage.
	/// </summary>
	public int GetStoreName(int _Tab, int _Num)
	{
		return _StoreTable[ _Tab][ _Num]._Name;
	}

	public int GetStoreProductIDX(int _Tab, int _Num)
	{
		return _StoreTable[ _Tab][ _Num]._P_IDX;
	}

	public int GetStoreCostType(int _Tab, int _Num)
	{
		return _StoreTable[ _Tab][ _Num]._CostType;
	}

	public int GetStoreCostValue(int _Tab, int _Num)
	{
		return _StoreTable[ _Tab][ _Num]._CostValue;
	}

	public int GetStoreResetItemIDX(int _Tab, int _Num)
	{
		return _StoreTable[ _Tab][ _Num]._RI_IDX;
	}

	public int GetStoreChargeItemIDX(int _Tab, int _Num)
	{
		return _StoreTable[ _Tab][ _Num]._CI_IDX;
	}

	public string GetStoreSKU(int _Tab, int _Num)
	{
		return _StoreTable[ _Tab][ _Num]._SKU;
	}

	//------------------------------------------------------------------------------
	// 상품 아이템
	//------------------------------------------------------------------------------
	private List<Product> _ProductTable = new List<Product>();
	public class Product {
		public int _IDX;
		public int _Category;
		public int _Type;
		public int _Value;
	}

	private void LoadProduct(bool _Crypt)
	{
		_ProductTable.Clear();
		StringReader _F = new StringReader(Resources.Load("Tables/Product").ToString());

		int _Data_Cnt = 0;
		int _Cnt = 0;
		while(true) {
			string _Read = _F.ReadLine();
			if(null == _Read) break;

			if(_Crypt) _Read = CryptUtil.AESDecryptString(_Read, _Key);

			string[] _Data = _Read.Split(',');

			if(0 != _Cnt) {
				_Data_Cnt = 0;
				Product _Table = new Product();

				_Table._IDX = int.Parse(_Data[_Data_Cnt++]);
				_Table._Category = int.Parse(_Data[_Data_Cnt++]);
				_Table._Type = int.Parse(_Data[_Data_Cnt++]);
				_Table._Value = int.Parse(_Data[_Data_Cnt++]);

				_ProductTable.Add(_Table);
			}
			_Cnt++;
		}

		_F.Close();
	}

	/// <summary>
	/// _P_IDX is a position in _ProductTable in file order, not a match on the _IDX column.
	/// </summary>
	public int GetProductCategory(int _P_IDX)
	{
		return _ProductTable[_P_IDX]._Category;
	}

	public int GetProductType(int _P_IDX)
	{
		return _ProductTable[_P_IDX]._Type;
	}

	public int GetProductValue(int _P_IDX)
	{
		return _ProductTable[_P_IDX]._Value;
	}

	//------------------------------------------------------------------------------
	// 임무
	//------------------------------------------------------------------------------
	private List<Quest> _QuestTable = new List<Quest>();
	public class Quest {
		public int _IDX;
		public int _Name;
		public int _Max;
		public int _PriceValue;
		public int _ProductValue;
		public int _Time;
		public int _Max_Stage;
	}

	/// <summary>
	/// A quest row needs seven int columns, in the order of the assignments below.
	/// </summary>
	private void LoadQuest(bool _Crypt)
	{
		_QuestTable.Clear();
		StringReader _F = new StringReader(Resources.Load("Tables/Quest").ToString());

		int _Data_Cnt = 0;
		int _Cnt = 0;
		while(true) {
			string _Read = _F.ReadLine();
			if(null == _Read) break;

			if(_Crypt) _Read = CryptUtil.AESDecryptString(_Read, _Key);

			string[] _Data = _Read.Split(',');

			if(0 != _Cnt) {
				_Data_Cnt = 0;
				Quest _Table = new Quest();

				_Table._IDX = int.Parse(_Data[_Data_Cnt++]);
				_Table._Name = int.Parse(_Data[_Data_Cnt++]);
				_Table._Max = int.Parse(_Data[_Data_Cnt++]);
				_Table._PriceValue = int.Parse(_Data[_Data_Cnt++]);
				_Table._ProductValue = int.Parse(_Data[_Data_Cnt++]);
				_Table._Time = int.Parse(_Data[_Data_Cnt++]);
				_Table._Max_Stage = int.Parse(_Data[_Data_Cnt++]);

				_QuestTable.Add(_Table);
			}
			_Cnt++;
		}

		_F.Close();
	}

	public int GetQuestCnt()
	{
		return _QuestTable.Count;
	}

	/// <summary>
	/// The row's _Name column is resolved through GetLanguage, so it must be a valid position in
	/// the language table.
	/// </summary>
	public string GetQuestName(UILabel _Label, int _Q_IDX)
	{
		return GetLanguage(_Label, _QuestTable[_Q_IDX]._Name);
	}

	public int GetQuestMax(int _Q_IDX)
	{
		return _QuestTable[_Q_IDX]._Max;
	}

	public int GetQuestPriceValue(int _Q_IDX)
	{
		return _QuestTable[_Q_IDX]._PriceValue;
	}

	public int GetQuestProductValue(int _Q_IDX)
	{
		return _QuestTable[_Q_IDX]._ProductValue;
	}

	public int GetQuestTime(int _Q_IDX)
	{
		return _QuestTable[_Q_IDX]._Time;
	}

	public int GetQuestMaxStage(int _Q_IDX)
	{
		return _QuestTable[_Q_IDX]._Max_Stage;
	}

	//------------------------------------------------------------------------------
	// 경험치
	//------------------------------------------------------------------------------
	private List<EXP> _EXPTable = new List<EXP>();
	public class EXP {
		public int _IDX;
		public int _EXP;
	}

	private void LoadEXP(bool _Crypt)
	{
		_EXPTable.Clear();
		StringReader _F = new StringReader(Resources.Load("Tables/EXP").ToString());

		int _Data_Cnt = 0;
		int _Cnt = 0;
		while(true) {
			string _Read = _F.ReadLine();
			if(null == _Read) break;

			if(_Crypt) _Read = CryptUtil.AESDecryptString(_Read, _Key);

			string[] _Data = _Read.Split(',');

			if(0 != _Cnt) {
				_Data_Cnt = 0;
				EXP _Table = new EXP();

				_Table._IDX = int.Parse(_Data[_Data_Cnt++]);
				_Table._EXP = int.Parse(_Data[_Data_Cnt++]);

				_EXPTable.Add(_Table);
			}
			_Cnt++;
		}

		_F.Close();
	}

	public int GetEXPCnt()
	{
		return _EXPTable.Count;
	}

	/// <summary>
	/// The player's level is used directly as the row position, so level 5 reads the sixth data
	/// row. The top level, one past the last row, reads the last row.
	/// </summary>
	public int GetEXP()
	{
		// The lower bound of 0 keeps a negative level on the first data row.
		return _EXPTable[ Mathf.Clamp(SingleTon<PlayerMgr>.Instance.GetLV(), 0, _EXPTable.Count - 1)]._EXP;
	}
	
	//------------------------------------------------------------------------------
	// 에피
	//------------------------------------------------------------------------------
	private List<Episode>[] _EpisodeTable = new List<Episode>[4];
	/// <summary>
	/// Each row is one phase of an episode. _Episode chooses the bucket, and _Enemy holds a fixed
	/// eight enemy values.
	/// </summary>
	public class Episode {
		public int _IDX;
		public int _Episode;
		public int _Name;
		public int _Move;
		public int[] _Enemy = new int[8];
	}

	private void LoadEpisode(bool _Crypt)
	{
		for(int i= 0; i< _EpisodeTable.Length; i++) {
			_EpisodeTable[i].Clear();
		}
		
		StringReader _F = new StringReader(Resources.Load("Tables/Episode").ToString());

		int _Data_Cnt = 0;
		int _Cnt = 0;
		while(true) {
			string _Read = _F.ReadLine();
			if(null == _Read) break;

			if(_Crypt) _Read = CryptUtil.AESDecryptString(_Read, _Key);

			string[] _Data = _Read.Split(',');

			if(0 != _Cnt) {
				_Data_Cnt = 0;
				Episode _Table = new Episode();

				_Table._IDX = int.Parse(_Data[_Data_Cnt++]);
				_Table._Episode = int.Parse(_Data[_Data_Cnt++]);
				_Table._Name = int.Parse(_Data[_Data_Cnt++]);
				_Table._Move = int.Parse(_Data[_Data_Cnt++]);
				// The loop length comes from the _Enemy array, so each row needs 4 + 8 = 12
				// columns. GetEpisodePhaseEnemyCnt returns a constant that has to stay equal to
				// this length.
				for(int i= 0; i< _Table._Enemy.Length; i++) {
					_Table._Enemy[i] = int.Parse(_Data[_Data_Cnt++]);
				}

				// _Episode must be 0 to 3. Phase numbers are positions inside the bucket in file
				// order, so the phases of an episode must appear in order in the asset.
				_EpisodeTable[ _Table._Episode].Add(_Table);
			}
			_Cnt++;
		}

		_F.Close();
	}

	/// <summary>
	/// Returns the number of episode slots (4), not the number of rows; empty episodes are counted
	/// too.
	/// </summary>
	public int GetEpisodeCnt()
	{
		return _EpisodeTable.Length;
	}

	/// <summary>
	/// Each call takes the current episode from PlayerMgr.GetEpisode(false). The getters below do
	/// the same, so their results change as the player advances.
	/// </summary>
	public int GetEpisodePhaseCnt()
	{
		return _EpisodeTable[ SingleTon<PlayerMgr>.Instance.GetEpisode( false)].Count;
	}

	/// <summary>
	/// The episode name is taken from its first phase row, and the name column of later phases is
	/// not read. An episode with no rows throws here.
	/// </summary>
	public int GetEpisodeName()
	{
		return _EpisodeTable[ SingleTon<PlayerMgr>.Instance.GetEpisode( false)][ 0]._Name;
	}

	public int GetEpisodePhaseMove(int _Phase)
	{
		return _EpisodeTable[ SingleTon<PlayerMgr>.Instance.GetEpisode( false)][ _Phase]._Move;
	}

	/// <summary>
	/// The constant equals the length of Episode._Enemy, so valid _Num values in
	/// GetEpisodePhaseEnemy run from 0 to 7.
	/// </summary>
	public int GetEpisodePhaseEnemyCnt()
	{
		return 8;
	}

	public int GetEpisodePhaseEnemy(int _Phase, int _Num)
	{
		return _EpisodeTable[ SingleTon<PlayerMgr>.Instance.GetEpisode( false)][ _Phase]._Enemy[ _Num];
	}

	//------------------------------------------------------------------------------
	// 업적 종합
	//------------------------------------------------------------------------------
	private List<Achieve> _AchieveTable = new List<Achieve>();
	public class Achieve {
		public int _IDX;
		public int _Info;
	}

	private void LoadAchieve(bool _Crypt)
	{
		_AchieveTable.Clear();
		StringReader _F = new StringReader(Resources.Load("Tables/Achieve").ToString());

		int _Data_Cnt = 0;
		int _Cnt = 0;
		while(true) {
			string _Read = _F.ReadLine();
			if(null == _Read) break;

			if(_Crypt) _Read = CryptUtil.AESDecryptString(_Read, _Key);

			string[] _Data = _Read.Split(',');

			if(0 != _Cnt) {
				_Data_Cnt = 0;
				Achieve _Table = new Achieve();

				_Table._IDX = int.Parse(_Data[_Data_Cnt++]);
				_Table._Info = int.Parse(_Data[_Data_Cnt++]);

				_AchieveTable.Add(_Table);
			}
			_Cnt++;
		}

		_F.Close();
	}

	/// <summary>
	/// The lookup takes two steps: the achievement row at position _A_IDX gives its _Info column,
	/// which GetLanguage then resolves to text.
	/// </summary>
	public string GetAchieveInfo(UILabel _Label, int _A_IDX)
	{
		return GetLanguage(_Label, _AchieveTable[_A_IDX]._Info);
	}

	/// <summary>
	/// Returns the number of category buckets, not the number of rows. Type 0 (daily) gives 2, type
	/// 1 (weekly) gives 2 and type 2 (accumulate) gives 3. Any other type falls back to accumulate,
	/// so GetAchieveCnt(5) also gives 3.
	/// </summary>
	public int GetAchieveCnt(int _Type)
	{
		switch(_Type) {
		case 0 : return _AchieveDailyTable.Length;
		case 1 : return _AchieveWeeklyTable.Length;
		case 2 : return _AchieveAccumulateTable.Length;

		default: return _AchieveAccumulateTable.Length;
		}
	}

	/// <summary>
	/// Uses the same type mapping as GetAchieveCnt. _Category chooses the bucket and _Num is a
	/// position inside it; the default of 0 reads the first row of the category.
	/// </summary>
	public int GetAchieveIDX(int _Type, int _Category, int _Num = 0)
	{
		switch(_Type) {
		case 0 : return _AchieveDailyTable[ _Category][_Num]._A_IDX;
		case 1 : return _AchieveWeeklyTable[ _Category][_Num]._A_IDX;
		case 2 : return _AchieveAccumulateTable[ _Category][_Num]._A_IDX;

		default : return _AchieveAccumulateTable[ _Category][_Num]._A_IDX;
		}
	}

	/// <summary>
	/// Uses the same type, category and position lookup as GetAchieveIDX, reading the _Max column
	/// instead.
	/// </summary>
	public int GetAchieveMax(int _Type, int _Category, int _Num)
	{
		switch(_Type) {
		case 0 : return _AchieveDailyTable[ _Category][_Num]._Max;
		case 1 : return _AchieveWeeklyTable[ _Category][_Num]._Max;
		case 2 : return _AchieveAccumulateTable[ _Category][_Num]._Max;

		default : return _AchieveAccumulateTable[ _Category][_Num]._Max;
		}
	}

	/// <summary>
	/// Uses the same lookup as GetAchieveMax and returns the reward type column.
	/// </summary>
	public int GetAchieveRewardType(int _Type, int _Category, int _Num)
	{
		switch(_Type) {
		case 0 : return _AchieveDailyTable[ _Category][_Num]._RewardType;
		case 1 : return _AchieveWeeklyTable[ _Category][_Num]._RewardType;
		case 2 : return _AchieveAccumulateTable[ _Category][_Num]._RewardType;

		default : return _AchieveAccumulateTable[ _Category][_Num]._RewardType;
		}
	}

	/// <summary>
	/// Uses the same lookup as GetAchieveMax and returns the reward value column.
	/// </summary>
	public int GetAchieveRewardValue(int _Type, int _Category, int _Num)
	{
		switch(_Type) {
		case 0 : return _AchieveDailyTable[ _Category][_Num]._RewardValue;
		case 1 : return _AchieveWeeklyTable[ _Category][_Num]._RewardValue;
		case 2 : return _AchieveAccumulateTable[ _Category][_Num]._RewardValue;

		default : return _AchieveAccumulateTable[ _Category][_Num]._RewardValue;
		}
	}

	//------------------------------------------------------------------------------
	// 업적 누적
	//------------------------------------------------------------------------------
	private List<AchieveAccumulate>[] _AchieveAccumulateTable = new List<AchieveAccumulate>[3];
	/// <summary>
	/// The accumulate, daily and weekly rows share this six-column layout; only the number of
	/// category buckets differs.
	/// </summary>
	public class AchieveAccumulate {
		public int _IDX;
		public int _Category;
		public int _A_IDX;
		public int _Max;
		public int _RewardType;
		public int _RewardValue;
	}

	private void LoadAchieveAccumulate(bool _Crypt)
	{
		for(int i= 0; i< _AchieveAccumulateTable.Length; i++) {
			_AchieveAccumulateTable[i].Clear();
		}
		
		StringReader _F = new StringReader(Resources.Load("Tables/AchieveAccumulate").ToString());
		
		int _Data_Cnt = 0;
		int _Cnt = 0;
		while(true) {
			string _Read = _F.ReadLine();
			if(null == _Read) break;
			
			if(_Crypt) _Read = CryptUtil.AESDecryptString(_Read, _Key);
			
			string[] _Data = _Read.Split(',');
			
			if(0 != _Cnt) {
				_Data_Cnt = 0;
				AchieveAccumulate _Table = new AchieveAccumulate();
				
				_Table._IDX = int.Parse(_Data[_Data_Cnt++]);
				_Table._Category = int.Parse(_Data[_Data_Cnt++]);
				_Table._A_IDX = int.Parse(_Data[_Data_Cnt++]);
				_Table._Max = int.Parse(_Data[_Data_Cnt++]);
				_Table._RewardType = int.Parse(_Data[_Data_Cnt++]);
				_Table._RewardValue = int.Parse(_Data[_Data_Cnt++]);

				// _Category must be 0 to 2 for this three-slot array, or the Add throws.
				_AchieveAccumulateTable[ _Table._Category].Add(_Table);
			}
			_Cnt++;
		}
		
		_F.Close();
	}

	/// <summary>
	/// Returns how many rows one accumulate category holds; rows sit at positions 0 to Count - 1 in
	/// file order. Example: 5 rows in category 1 gives 5.
	/// </summary>
	public int GetAchieveAccumulateMaxLV(int _Category)
	{
		return _AchieveAccumulateTable[_Category].Count;
	}

	//------------------------------------------------------------------------------
	// 업적 일간
	//------------------------------------------------------------------------------
	private List<AchieveDaily>[] _AchieveDailyTable = new List<AchieveDaily>[2];
	public class AchieveDaily {
		public int _IDX;
		public int _Category;
		public int _A_IDX;
		public int _Max;
		public int _RewardType;
		public int _RewardValue;
	}
	
	private void LoadAchieveDaily(bool _Crypt)
	{
		for(int i= 0; i< _AchieveDailyTable.Length; i++) {
			_AchieveDailyTable[i].Clear();
		}
		
		StringReader _F = new StringReader(Resources.Load("Tables/AchieveDaily").ToString());
		
		int _Data_Cnt = 0;
		int _Cnt = 0;
		while(true) {
			string _Read = _F.ReadLine();
			if(null == _Read) break;
			
			if(_Crypt) _Read = CryptUtil.AESDecryptString(_Read, _Key);

			string[] _Data = _Read.Split(',');
			
			if(0 != _Cnt) {
				_Data_Cnt = 0;
				AchieveDaily _Table = new AchieveDaily();
				
				_Table._IDX = int.Parse(_Data[_Data_Cnt++]);
				_Table._Category = int.Parse(_Data[_Data_Cnt++]);
				_Table._A_IDX = int.Parse(_Data[_Data_Cnt++]);
				_Table._Max = int.Parse(_Data[_Data_Cnt++]);
				_Table._RewardType = int.Parse(_Data[_Data_Cnt++]);
				_Table._RewardValue = int.Parse(_Data[_Data_Cnt++]);

				// _Category must be 0 or 1 for this two-slot array.
				_AchieveDailyTable[ _Table._Category].Add(_Table);
			}
			_Cnt++;
		}
		
		_F.Close();
	}

	/// <summary>
	/// Returns a random row position in the category, not the row's _A_IDX. Unity's int
	/// Random.Range excludes its upper bound, so a category with 5 rows yields 0 to 4. The result
	/// fits the _Num argument of the GetAchieve getters with type 0.
	/// </summary>
	public int GetAchieveDaily(int _Category)
	{

		return UnityEngine.Random.Range(0, _AchieveDailyTable[_Category].Count);
	}

	//------------------------------------------------------------------------------
	// 업적 주간
	//------------------------------------------------------------------------------
	private List<AchieveWeekly>[] _AchieveWeeklyTable = new List<AchieveWeekly>[2];
	public class AchieveWeekly {
		public int _IDX;
		public int _Category;
		public int _A_IDX;
		public int _Max;
		public int _RewardType;
		public int _RewardValue;
	}
	
	private void LoadAchieveWeekly(bool _Crypt)
	{
		for(int i= 0; i< _AchieveWeeklyTable.Length; i++) {
			_AchieveWeeklyTable[i].Clear();
		}
		
		StringReader _F = new StringReader(Resources.Load("Tables/AchieveWeekly").ToString());
		
		int _Data_Cnt = 0;
		int _Cnt = 0;
		while(true) {
			string _Read = _F.ReadLine();
			if(null == _Read) break;
			
			if(_Crypt) _Read = CryptUtil.AESDecryptString(_Read, _Key);
			
			string[] _Data = _Read.Split(',');
			
			if(0 != _Cnt) {
				_Data_Cnt = 0;
				AchieveWeekly _Table = new AchieveWeekly();
				
				_Table._IDX = int.Parse(_Data[_Data_Cnt++]);
				_Table._Category = int.Parse(_Data[_Data_Cnt++]);
				_Table._A_IDX = int.Parse(_Data[_Data_Cnt++]);
				_Table._Max = int.Parse(_Data[_Data_Cnt++]);
				_Table._RewardType = int.Parse(_Data[_Data_Cnt++]);
				_Table._RewardValue = int.Parse(_Data[_Data_Cnt++]);
				
				// _Category must be 0 or 1 for this two-slot array.
				_AchieveWeeklyTable[ _Table._Category].Add(_Table);
			}
			_Cnt++;
		}
		
		_F.Close();
	}

	/// <summary>
	/// Uses the same random pick as GetAchieveDaily, over a weekly category, and fits type 1 in the
	/// GetAchieve getters.
	/// </summary>
	public int GetAchieveWeekly(int _Category)
	{

		return UnityEngine.Random.Range(0, _AchieveWeeklyTable[_Category].Count);
	}

	//------------------------------------------------------------------------------
	// 어트리뷰트
	//------------------------------------------------------------------------------
	private List<Attribute>[] _AttributeTable = new List<Attribute>[2];
	/// <summary>
	/// An attribute row has nine int columns. _Tab chooses the bucket, and _Name and _Info are
	/// positions in the language table.
	/// </summary>
	public class Attribute {
		public int _IDX;
		public int _Tab;
		public int _Name;
		public int _Info;
		public int _Value;
		public int _Cost;
		public int _Cost_Value;
		public int _Max;
		public int _PriceType;
	}
	
	private void LoadAttribute(bool _Crypt)
	{
		for(int i= 0; i< _AttributeTable.Length; i++) {
			_AttributeTable[i].Clear();
		}
		
		StringReader _F = new StringReader(Resources.Load("Tables/Attribute").ToString());
		
		int _Data_Cnt = 0;
		int _Cnt = 0;
		while(true) {
			string _Read = _F.ReadLine();
			if(null == _Read) break;
			
			if(_Crypt) _Read = CryptUtil.AESDecryptString(_Read, _Key);
			
			string[] _Data = _Read.Split(',');
			
			if(0 != _Cnt) {
				_Data_Cnt = 0;
				Attribute _Table = new Attribute();
				
				_Table._IDX = int.Parse(_Data[_Data_Cnt++]);
				_Table._Tab = int.Parse(_Data[_Data_Cnt++]);
				_Table._Name = int.Parse(_Data[_Data_Cnt++]);
				_Table._Info = int.Parse(_Data[_Data_Cnt++]);
				_Table._Value = int.Parse(_Data[_Data_Cnt++]);
				_Table._Cost = int.Parse(_Data[_Data_Cnt++]);
				_Table._Cost_Value = int.Parse(_Data[_Data_Cnt++]);
				_Table._Max = int.Parse(_Data[_Data_Cnt++]);
				_Table._PriceType = int.Parse(_Data[_Data_Cnt++]);
				
				// _Tab must be 0 or 1 for this two-slot array. Rows keep file order within a tab,
				// so _Num below is a position inside that tab.
				_AttributeTable[ _Table._Tab].Add(_Table);
			}
			_Cnt++;
		}
		
		_F.Close();
	}
	
	public int GetAttributeCnt(int _Tab)
	{
		return _AttributeTable[ _Tab].Count;
	}

	/// <summary>
	/// The row's _Name column is resolved through GetLanguage, as GetHeroName does.
	/// </summary>
	public string GetAttributeName(UILabel _Label, int _Tab, int _Num)
	{
		return GetLanguage(_Label, _AttributeTable[_Tab][_Num]._Name);
	}

	/// <summary>
	/// The row's _Info column is resolved in the same way, into the player's current language.
	/// </summary>
	public string GetAttributeInfo(UILabel _Label, int _Tab, int _Num)
	{
		return GetLanguage(_Label, _AttributeTable[_Tab][_Num]._Info);
	}

	public int GetAttributeValue(int _Tab, int _Num)
	{
		return _AttributeTable[_Tab][_Num]._Value;
	}

	public int GetAttributeCost(int _Tab, int _Num)
	{
		return _AttributeTable[_Tab][_Num]._Cost;
	}

	public int GetAttributeCostValue(int _Tab, int _Num)
	{
		return _AttributeTable[_Tab][_Num]._Cost_Value;
	}

	public int GetAttributeMax(int _Tab, int _Num)
	{
		return _AttributeTable[_Tab][_Num]._Max;
	}

	public int GetAttributePriceType(int _Tab, int _Num)
	{
		return _AttributeTable[_Tab][_Num]._PriceType;
	}
}
