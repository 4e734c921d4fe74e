/*
 * Loads the game's XML tables into static DataTables and fields at startup, counts play events,
 * decides mission and achievement progress, and writes that progress back to the same XML files
 * and to a remote server. Awake gives each file a platform path, copying it on Android to a
 * writable folder, then parses it with CovertXMLtoDataTable and unpacks row 0 of the user table
 * into static fields; Start then updates the login-day counts. During play other code calls the
 * Add methods; ProcessMisson and ProcessAchieve compare the counters with fixed goals, mark rows
 * done both in memory and on disk through the Update methods, and fill m_UserRecord. SaveUserInfo
 * writes the fields back and then calls SaveUserRecord, and the Send methods post data and block
 * until each request finishes.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Data;
using System.Xml;
using System.Data.SqlClient;
using System.Globalization;

/// <summary>
/// All state is static, so every script sees the same values; the instance exists to run Awake and
/// Start, and Awake must finish before any static method runs because they all dereference the
/// tables it fills.
/// </summary>
public class GameController : MonoBehaviour
{
	public static string m_Ver = "1.0"; //版本号
	/// <summary>
	/// Sent as the TerminalCode form field by SendUserRecord, ahead of the record columns.
	/// </summary>
	public static string m_TerminalCode = "10000";
	/// <summary>
	/// Set in Start from the scene object named Music and kept across scene loads.
	/// </summary>
	public static GameObject m_Audio; //声音

	/// <summary>
	/// Tables parsed from the XML files of the same name; every column is created untyped and so
	/// holds strings, which is why values go through int.Parse before any arithmetic.
	/// </summary>
	public static DataTable m_HeroInfo;
	public static DataTable m_EnemyInfo;
	/// <summary>
	/// ProcessMisson reads ID, State, Coin and Gem from these rows; IDs 1 to 10 are used, State "0"
	/// means not done and "1" done, and m_CurrentMission is chosen from it.
	/// </summary>
	public static DataTable m_Mission;
	/// <summary>
	/// Holds the sub-goals, three per MissionID, with IDs 1 to 30 in groups of three per mission;
	/// ProcessMisson completes them one at a time.
	/// </summary>
	public static DataTable m_MissionSub;
	/// <summary>
	/// Only row 0 is used; Awake copies it into the static fields below, and SaveUserInfo writes
	/// the fields back to the file, never into this table.
	/// </summary>
	public static DataTable m_UserInfo;
	/// <summary>
	/// Achievement rows matched by ID; IDs 1 to 60 are set by the code below, and State "1" marks a
	/// finished one.
	/// </summary>
	public static DataTable m_Achieve;
	public static DataTable m_ToolInfo;

	/// <summary>
	/// A single-row table whose columns SendUserRecord posts and SaveUserRecord writes to disk;
	/// several columns are copied from user fields in SaveUserInfo under different names.
	/// </summary>
	public static DataTable m_UserRecord;

	/// <summary>
	/// Mission ID kept as text; the stage-gated Add methods parse it with int.Parse, so it must
	/// always hold a numeric ID.
	/// </summary>
	public static string m_CurrentMission;

	public static string m_RegTime;
	/// <summary>
	/// Either empty, which Start treats as a first login, or a time in yyyy-MM-dd HH:mm:ss form
	/// written by Start.
	/// </summary>
	public static string m_LastLoginTime;
	/// <summary>
	/// Changed only in Start and stored back to the file by SaveUserInfo.
	/// </summary>
	public static int m_TotalLoginDay;
	public static int m_ContinuousDay;

	public static string m_Imei;
	public static string m_NickName;
	/// <summary>
	/// Stored as a float and written back with float ToString into both the user file and the Pay
	/// record column.
	/// </summary>
	public static float m_Pay;
	public static int m_PlayTimes;

	/// <summary>
	/// Grows through AddSkipNum only from mission 2 on; mission 2 sub-goal 5 needs it to be at
	/// least 1.
	/// </summary>
	public static int m_SkipNum;
	public static int m_TopSingleCoin;
	public static int m_TopKill;
	public static int m_TopScore;
	public static int m_CoinNum;
	public static int m_GemNum;
	/// <summary>
	/// Kept in seconds: AddGameTime divides it by 3600 to get hours.
	/// </summary>
	public static float m_GameTime;
	/// <summary>
	/// Lifetime totals. m_CoinSum and m_ToolSum grow through AddCoinSum and AddToolSum at any
	/// mission; m_KillSum and m_ScoreSum are not changed in this class.
	/// </summary>
	public static int m_KillSum;
	public static int m_ScoreSum;
	public static int m_CoinSum;
	public static int m_ToolSum;
	/// <summary>
	/// From here down, each counter except m_SingleScore has an Add method in this class that
	/// counts only once m_CurrentMission reaches the counter's stage, and ProcessMisson compares it
	/// with that stage's goal.
	/// </summary>
	public static int m_XlbSum;
	public static int m_XcqCoinSum;
	public static int m_KillZZGSum;
	public static int m_BoomKillSum;
	public static int m_KillMap1Sum;
	public static int m_KillMap2Sum;
	public static int m_KillMap3Sum;
	public static int m_KillMap4Sum;
	public static int m_KillMap1Sum2;
	public static int m_GtdpSum;
	public static int m_Coins2Sum;
	public static int m_BingKillSum;
	public static int m_DlwKillSum;
	public static int m_SjKillSum;
	public static int m_LbxKillSum;
	public static int m_QtzKillUfoSum;
	public static int m_LblXcqSum;
	public static int m_HlwKillSum;
	/// <summary>
	/// Not changed in this class; missions 3 and 10 compare it with 500 and 150000.
	/// </summary>
	public static int m_SingleScore;
	public static int m_BoomKillSum2;
	public static int m_SbKillJzsSum;
	/// <summary>
	/// Keys Kill1 to Kill25 and Kill101 to Kill105, loaded as ints from the user file and written
	/// back by SaveUserInfo; no method here changes them.
	/// </summary>
	public static Hashtable m_Kill;

	/// <summary>
	/// Not loaded from or saved to the user file; mission 5 sub-goal 14 is met once it reaches 600.
	/// </summary>
	public static float m_RoundTime; //游戏一把时间

	/// <summary>
	/// Keys AchieveKill1 to AchieveKill25 and AchieveKill101 to AchieveKill105; values start as int
	/// and become strings once AddAchieveKillNumber changes them.
	/// </summary>
	public static Hashtable m_AchieveKill;
	/// <summary>
	/// Keys ToolLevel1 to ToolLevel10 with string values; SaveUserInfo copies a level into the
	/// record only when the matching tool is unlocked.
	/// </summary>
	public static Hashtable m_ToolLevel;
	/// <summary>
	/// Keys HeroLevel0 to HeroLevel14 with string values, paired by suffix with m_HeroUnLock when
	/// SaveUserInfo fills the Character columns.
	/// </summary>
	public static Hashtable m_HeroLevel;
	/// <summary>
	/// Raised by AddAchieveKillSum on every call; ProcessAchieve maps it to achievements 26 to 30.
	/// </summary>
	public static int m_AchieveKillSum; //杀怪总计
	/// <summary>
	/// Raised by AddAchieveReLive with no mission gate; it feeds mission 3 sub-goal 8 and
	/// achievements 41 to 45.
	/// </summary>
	public static int m_AchieveReLive; //复活总计
	/// <summary>
	/// Keys HeroUnLock0 to HeroUnLock14; the checks here count a hero only when its value is the
	/// string "1".
	/// </summary>
	public static Hashtable m_HeroUnLock; //武器是否解锁
	/// <summary>
	/// Keys ToolUnLock1 to ToolUnLock10, starting at 1 unlike the hero keys.
	/// </summary>
	public static Hashtable m_ToolUnLock; //道具是否解锁
	public static string m_MapID;
	/// <summary>
	/// Loaded from the user file and saved back, where SaveUserInfo also copies it to the record's
	/// Leader column.
	/// </summary>
	public static string m_HeroID;
	/// <summary>
	/// Reset to 0 on every Awake and never read from or written to the file.
	/// </summary>
	public static int m_ChallengeMode;

	/// <summary>
	/// Pending score uploads joined by '#'; SendPaiHangInfo appends to it and clears it only after
	/// a successful post.
	/// </summary>
	public static string m_UploadScore;

	/// <summary>
	/// Keyed Column_HeroID_Level, one entry per cell of m_HeroInfo, with the cell text as value.
	/// </summary>
	public static Hashtable m_HtHeroInfo;
	/// <summary>
	/// Keyed Column_ID, one entry per cell of m_EnemyInfo, with the cell text as value.
	/// </summary>
	public static Hashtable m_HtEnemyInfo;

	/// <summary>
	/// Parsed as floats from the user file and written back unchanged unless other code sets them.
	/// </summary>
	public static float musicVolume;
	public static float effectVolume;
	/// <summary>
	/// Kept exactly as the stored text; this class never interprets either value.
	/// </summary>
	public static string isNewUser;
	public static string IsShowKeyButton;

	/// <summary>
	/// Every file below follows the same pattern: pick a path, make sure the file exists there,
	/// parse it, and on Android work on a copy in persistentDataPath so that later saves have
	/// somewhere writable to go.
	/// </summary>
	private void Awake()
	{
		// On platforms other than Android the file is read here and later written in place under
		// the project's StreamingAssets folder.
		string HeroInfoFilePath = Application.dataPath + "/StreamingAssets/HeroInfo.xml";
		if (Application.platform == RuntimePlatform.Android)
		{
			HeroInfoFilePath = Application.persistentDataPath + "/HeroInfo.xml";
			// An existing copy is kept, so progress saved in it is not replaced by the packaged
			// file on later launches.
			if (File.Exists(HeroInfoFilePath) == false)
			{
				// Packaged streaming assets sit inside the application package on Android, so they
				// are read through WWW rather than File; the empty loop spins until the read
				// finishes, and Awake waits for it.
				WWW reader = new WWW(Application.streamingAssetsPath + "/HeroInfo.xml");
				while (!reader.isDone) { }
				System.IO.File.WriteAllBytes(HeroInfoFilePath, reader.bytes);
			}
		}
		// Every cell becomes one Hashtable entry keyed Column_HeroID_Level; for column C, HeroID 3
		// and Level 2 the key is C_3_2. Hashtable.Add throws on a repeated key, so each HeroID and
		// Level pair may appear in the file only once.
		m_HeroInfo = CovertXMLtoDataTable(HeroInfoFilePath);
		m_HtHeroInfo = new Hashtable();
		for (int i = 0; i < m_HeroInfo.Rows.Count; i++)
		{
			for (int j = 0; j < m_HeroInfo.Columns.Count; j++)
			{
				m_HtHeroInfo.Add(m_HeroInfo.Columns[j].Caption + "_" + m_HeroInfo.Rows[i]["HeroID"].ToString() + "_" + m_HeroInfo.Rows[i]["Level"].ToString(), m_HeroInfo.Rows[i][j].ToString());
			}
		}

		string EnemyInfoFilePath = Application.dataPath + "/StreamingAssets/EnemyInfo.xml";
		if (Application.platform == RuntimePlatform.Android)
		{
			EnemyInfoFilePath = Application.persistentDataPath + "/EnemyInfo.xml";
			if (File.Exists(EnemyInfoFilePath) == false)
			{
				WWW reader = new WWW(Application.streamingAssetsPath + "/EnemyInfo.xml");
				while (!reader.isDone) { }
				System.IO.File.WriteAllBytes(EnemyInfoFilePath, reader.bytes);
			}
		}
		// Here the key is Column_ID, so for column C and ID 5 it is C_5, and each enemy ID must be
		// unique in the file or Add throws.
		m_EnemyInfo = CovertXMLtoDataTable(EnemyInfoFilePath);
		m_HtEnemyInfo = new Hashtable();
		for (int i = 0; i < m_EnemyInfo.Rows.Count; i++)
		{
			for (int j = 0; j < m_EnemyInfo.Columns.Count; j++)
			{
				m_HtEnemyInfo.Add(m_EnemyInfo.Columns[j].Caption + "_" + m_EnemyInfo.Rows[i]["ID"].ToString(), m_EnemyInfo.Rows[i][j].ToString());
			}
		}

		string MissionFilePath = Application.dataPath + "/StreamingAssets/Mission.xml";
		if (Application.platform == RuntimePlatform.Android)
		{
			MissionFilePath = Application.persistentDataPath + "/Mission.xml";
			if (File.Exists(MissionFilePath) == false)
			{
				WWW reader = new WWW(Application.streamingAssetsPath + "/Mission.xml");
				while (!reader.isDone) { }
				System.IO.File.WriteAllBytes(MissionFilePath, reader.bytes);
			}
		}
		m_Mission = CovertXMLtoDataTable(MissionFilePath);
		// This only orders DefaultView; the later Select calls still return rows in table order,
		// which is the order of the RECORD elements in the file.
		m_Mission.DefaultView.Sort = "ID";

		string MissionSubFilePath = Application.dataPath + "/StreamingAssets/MissionSub.xml";
		if (Application.platform == RuntimePlatform.Android)
		{
			MissionSubFilePath = Application.persistentDataPath + "/MissionSub.xml";
			if (File.Exists(MissionSubFilePath) == false)
			{
				WWW reader = new WWW(Application.streamingAssetsPath + "/MissionSub.xml");
				while (!reader.isDone) { }
				System.IO.File.WriteAllBytes(MissionSubFilePath, reader.bytes);
			}
		}
		m_MissionSub = CovertXMLtoDataTable(MissionSubFilePath);
		// As with the mission table, the sort affects only DefaultView and not the order of rows
		// returned by Select.
		m_MissionSub.DefaultView.Sort = "ID,MissionID";

		string UserInfoFilePath = Application.dataPath + "/StreamingAssets/UserInfo.xml";
		if (Application.platform == RuntimePlatform.Android)
		{
			UserInfoFilePath = Application.persistentDataPath + "/UserInfo.xml";
			if (File.Exists(UserInfoFilePath) == false)
			{
				WWW reader = new WWW(Application.streamingAssetsPath + "/UserInfo.xml");
				while (!reader.isDone) { }
				System.IO.File.WriteAllBytes(UserInfoFilePath, reader.bytes);
			}
		}
		// Everything below reads row 0 only. A column missing from the file makes the lookup
		// throw, and a record lacking a value yields an empty string that int.Parse rejects, so
		// the file must hold every name used here with a value.
		m_UserInfo = CovertXMLtoDataTable(UserInfoFilePath);

		string AchieveFilePath = Application.dataPath + "/StreamingAssets/Achieve.xml";
		if (Application.platform == RuntimePlatform.Android)
		{
			AchieveFilePath = Application.persistentDataPath + "/Achieve.xml";
			if (File.Exists(AchieveFilePath) == false)
			{
				WWW reader = new WWW(Application.streamingAssetsPath + "/Achieve.xml");
				while (!reader.isDone) { }
				System.IO.File.WriteAllBytes(AchieveFilePath, reader.bytes);
			}
		}
		m_Achieve = CovertXMLtoDataTable(AchieveFilePath);

		string ToolInfoFilePath = Application.dataPath + "/StreamingAssets/ToolInfo.xml";
		if (Application.platform == RuntimePlatform.Android)
		{
			ToolInfoFilePath = Application.persistentDataPath + "/ToolInfo.xml";
			if (File.Exists(ToolInfoFilePath) == false)
			{
				WWW reader = new WWW(Application.streamingAssetsPath + "/ToolInfo.xml");
				while (!reader.isDone) { }
				System.IO.File.WriteAllBytes(ToolInfoFilePath, reader.bytes);
			}
		}
		m_ToolInfo = CovertXMLtoDataTable(ToolInfoFilePath);

		string UserRecordFilePath = Application.dataPath + "/StreamingAssets/UserRecord.xml";
		if (Application.platform == RuntimePlatform.Android)
		{
			UserRecordFilePath = Application.persistentDataPath + "/UserRecord.xml";
			if (File.Exists(UserRecordFilePath) == false)
			{
				WWW reader = new WWW(Application.streamingAssetsPath + "/UserRecord.xml");
				while (!reader.isDone) { }
				System.IO.File.WriteAllBytes(UserRecordFilePath, reader.bytes);
			}
		}
		// Row 0 of this table is what SaveUserRecord and SendUserRecord write out, so its columns
		// must include every name the code assigns, such as Mission, Class1 to Class3 and Achieve1
		// to Achieve12.
		m_UserRecord = CovertXMLtoDataTable(UserRecordFilePath);

		// Created fresh on each Awake, so the Add calls below never meet a key that already
		// exists.
		m_Kill = new Hashtable();
		m_AchieveKill = new Hashtable();
		m_ToolLevel = new Hashtable();
		m_HeroUnLock = new Hashtable();
		m_ToolUnLock = new Hashtable();
		m_HeroLevel = new Hashtable();

		m_Imei = m_UserInfo.Rows[0]["Imei"].ToString();
		m_SkipNum = int.Parse(m_UserInfo.Rows[0]["SkipNum"].ToString());
		m_TopSingleCoin = int.Parse(m_UserInfo.Rows[0]["TopSingleCoin"].ToString());
		m_TopKill = int.Parse(m_UserInfo.Rows[0]["TopKill"].ToString());
		m_TopScore = int.Parse(m_UserInfo.Rows[0]["TopScore"].ToString());
		m_CoinNum = int.Parse(m_UserInfo.Rows[0]["CoinNum"].ToString());
		m_GemNum = int.Parse(m_UserInfo.Rows[0]["GemNum"].ToString());
		m_GameTime = float.Parse(m_UserInfo.Rows[0]["GameTime"].ToString());
		m_ScoreSum = int.Parse(m_UserInfo.Rows[0]["ScoreSum"].ToString());
		m_KillSum = int.Parse(m_UserInfo.Rows[0]["KillSum"].ToString());
		m_CoinSum = int.Parse(m_UserInfo.Rows[0]["CoinSum"].ToString());
		m_ToolSum = int.Parse(m_UserInfo.Rows[0]["ToolSum"].ToString());
		m_XlbSum = int.Parse(m_UserInfo.Rows[0]["XlbSum"].ToString());
		m_XcqCoinSum = int.Parse(m_UserInfo.Rows[0]["XcqCoinSum"].ToString());
		m_KillZZGSum = int.Parse(m_UserInfo.Rows[0]["KillZZGSum"].ToString());
		m_BoomKillSum = int.Parse(m_UserInfo.Rows[0]["BoomKillSum"].ToString());
		m_GtdpSum = int.Parse(m_UserInfo.Rows[0]["GtdpSum"].ToString());
		m_KillMap1Sum = int.Parse(m_UserInfo.Rows[0]["KillMap1Sum"].ToString());
		m_KillMap1Sum2 = int.Parse(m_UserInfo.Rows[0]["KillMap1Sum2"].ToString());
		m_Coins2Sum = int.Parse(m_UserInfo.Rows[0]["Coins2Sum"].ToString());
		m_KillMap2Sum = int.Parse(m_UserInfo.Rows[0]["KillMap2Sum"].ToString());
		m_KillMap3Sum = int.Parse(m_UserInfo.Rows[0]["KillMap3Sum"].ToString());
		m_KillMap4Sum = int.Parse(m_UserInfo.Rows[0]["KillMap4Sum"].ToString());
		m_BingKillSum = int.Parse(m_UserInfo.Rows[0]["BingKillSum"].ToString());
		m_DlwKillSum = int.Parse(m_UserInfo.Rows[0]["DlwKillSum"].ToString());
		m_SjKillSum = int.Parse(m_UserInfo.Rows[0]["SjKillSum"].ToString());
		m_LbxKillSum = int.Parse(m_UserInfo.Rows[0]["LbxKillSum"].ToString());
		m_QtzKillUfoSum = int.Parse(m_UserInfo.Rows[0]["QtzKillUfoSum"].ToString());
		m_LblXcqSum = int.Parse(m_UserInfo.Rows[0]["LblXcqSum"].ToString());
		m_HlwKillSum = int.Parse(m_UserInfo.Rows[0]["HlwKillSum"].ToString());
		m_SingleScore = int.Parse(m_UserInfo.Rows[0]["SingleScore"].ToString());
		m_BoomKillSum2 = int.Parse(m_UserInfo.Rows[0]["BoomKillSum2"].ToString());
		m_SbKillJzsSum = int.Parse(m_UserInfo.Rows[0]["SbKillJzsSum"].ToString());
		// Kept as text; SaveUserInfo writes it back and copies it to the Leader column of the
		// record.
		m_HeroID = m_UserInfo.Rows[0]["HeroID"].ToString();

		musicVolume = float.Parse(m_UserInfo.Rows[0]["MusicVolume"].ToString());
		effectVolume = float.Parse(m_UserInfo.Rows[0]["EffectVolume"].ToString());
		isNewUser = m_UserInfo.Rows[0]["NewUser"].ToString();
		IsShowKeyButton = m_UserInfo.Rows[0]["IsShowKeyButton"].ToString();

		m_AchieveKillSum = int.Parse(m_UserInfo.Rows[0]["AchieveKillSum"].ToString());
		m_AchieveReLive = int.Parse(m_UserInfo.Rows[0]["AchieveReLive"].ToString());

		m_PlayTimes = int.Parse(m_UserInfo.Rows[0]["PlayTimes"].ToString());
		m_Pay = float.Parse(m_UserInfo.Rows[0]["Pay"].ToString());
		m_NickName = m_UserInfo.Rows[0]["NickName"].ToString();

		m_RegTime = m_UserInfo.Rows[0]["RegTime"].ToString();
		m_LastLoginTime = m_UserInfo.Rows[0]["LastLoginTime"].ToString();
		m_TotalLoginDay = int.Parse(m_UserInfo.Rows[0]["TotalLoginDay"].ToString());
		m_ContinuousDay = int.Parse(m_UserInfo.Rows[0]["ContinuousDay"].ToString());

		m_UploadScore = m_UserInfo.Rows[0]["UploadScore"].ToString();

		// Always starts at 0 here and is not read from the file.
		m_ChallengeMode = 0;

		// Thirty keys each, for 1 to 25 and 101 to 105. The values are stored as int here, while
		// AddAchieveKillNumber later stores strings, so every reader goes through ToString and
		// int.Parse.
		for (int i = 1; i < 26; i++)
		{
			m_Kill.Add("Kill" + i.ToString(), int.Parse(m_UserInfo.Rows[0]["Kill" + i.ToString()].ToString()));
			m_AchieveKill.Add("AchieveKill" + i.ToString(), int.Parse(m_UserInfo.Rows[0]["AchieveKill" + i.ToString()].ToString()));
		}

		for (int i = 101; i < 106; i++)
		{
			m_Kill.Add("Kill" + i.ToString(), int.Parse(m_UserInfo.Rows[0]["Kill" + i.ToString()].ToString()));
			m_AchieveKill.Add("AchieveKill" + i.ToString(), int.Parse(m_UserInfo.Rows[0]["AchieveKill" + i.ToString()].ToString()));
		}

		// Hero keys run 0 to 14 and the values stay strings; the mission and achievement checks
		// count only "1" as unlocked.
		for (int i = 0; i < 15; i++)
		{
			m_HeroUnLock.Add("HeroUnLock" + i.ToString(), m_UserInfo.Rows[0]["HeroUnLock" + i.ToString()].ToString());
		}

		// Tool keys run 1 to 10; SaveUserInfo pairs ToolLevelN with ToolUnLockN by the same
		// suffix, so both sets must cover the same numbers.
		for (int i = 1; i < 11; i++)
		{
			m_ToolUnLock.Add("ToolUnLock" + i.ToString(), m_UserInfo.Rows[0]["ToolUnLock" + i.ToString()].ToString());
		}

		// Same range as the hero unlock keys, so every HeroLevelN has a matching HeroUnLockN when
		// SaveUserInfo looks it up.
		for (int i = 0; i < 15; i++)
		{
			m_HeroLevel.Add("HeroLevel" + i.ToString(), m_UserInfo.Rows[0]["HeroLevel" + i.ToString()].ToString());
		}

		for (int i = 1; i < 11; i++)
		{
			m_ToolLevel.Add("ToolLevel" + i.ToString(), m_UserInfo.Rows[0]["ToolLevel" + i.ToString()].ToString());
		}

		// The current mission is the first Mission row whose State is 0. When every mission is
		// done it stays the last one, whose goals and reward are already marked done.
		DataRow[] tempRows = m_Mission.Select("State=0");
		if (tempRows.Length > 0)
		{
			m_CurrentMission = tempRows[0]["ID"].ToString();
		}
		else
		{
			m_CurrentMission = m_Mission.Rows[m_Mission.Rows.Count - 1]["ID"].ToString();
		}

	}

	/// <summary>
	/// Runs after Awake, so m_LastLoginTime is already loaded. The login counters change only in
	/// memory here and reach the file when SaveUserInfo next runs.
	/// </summary>
	void Start()
	{
		// The Music object is kept alive across scene loads, so the same audio source stays
		// available on later scenes.
		m_Audio = GameObject.Find("Music");
		DontDestroyOnLoad(m_Audio);

		//当前登录时间和上次登录时间不一样表示新的一天,生成一条新的记录
		if (m_LastLoginTime != string.Empty)
		{
			// Parses the stored text, which Start itself writes in yyyy-MM-dd HH:mm:ss form.
			DateTime LastTime = DateTime.Parse(m_LastLoginTime);
			// Example: if the last login was the day before, both TotalLoginDay and ContinuousDay
			// rise by 1; if it was three days before, TotalLoginDay rises by 1 and ContinuousDay
			// resets to 1. A second launch on the same day changes nothing, not even the stored
			// time.
			if (LastTime.Date != DateTime.Now.Date)
			{
				m_TotalLoginDay++;
				if (LastTime.Date == DateTime.Now.AddDays(-1).Date)
				{
					m_ContinuousDay++;
				}
				else
				{
					m_ContinuousDay = 1;
				}
				//更新登录时间
				m_LastLoginTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			}
		}
		else
		{
			//首次登陆时进入此函数
			m_LastLoginTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			// Both counters start at 1 because this launch counts as the first login day.
			m_TotalLoginDay = 1;
			m_ContinuousDay = 1;
		}
	}

	//将XMLStr转换为DataTable
	public DataTable CovertXMLtoDataTable(string filePath)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(filePath);

		XmlNodeList nodeList = doc.SelectNodes("//RECORDS/RECORD");

		DataTable table = new DataTable();
		// The locale tag carries the Unicode numeric-ordering extension, which asks that digit
		// runs in strings compare by value, so text IDs such as 2 and 10 can sort as numbers.
		table.Locale = new CultureInfo("en-US-u-kn-true");
		DataRow newRow;
		for (int i = 0; i < nodeList.Count; i++)
		{
			newRow = table.NewRow();
			XmlElement xe = (XmlElement)nodeList.Item(i);
			for (int j = 0; j < xe.Attributes.Count; j++)
			{
				if (table.Columns.Contains(xe.Attributes[j].Name) == false)
				{
					table.Columns.Add(xe.Attributes[j].Name);
				}
				newRow[xe.Attributes[j].Name] = xe.Attributes[j].Value;
			}
			for (int j = 0; j < xe.ChildNodes.Count; j++)
			{
				if (table.Columns.Contains(xe.ChildNodes.Item(j).Name) == false)
				{
					table.Columns.Add(xe.ChildNodes.Item(j).Name);
				}
				newRow[xe.ChildNodes.Item(j).Name] = xe.ChildNodes.Item(j).InnerText;
			}
			table.Rows.Add(newRow);
		}
		return table;
	}

	//跳转到下一阶段任务
	public static void MoveNextMission()
	{
		DataRow[] tempRows = m_Mission.Select("State=0");
		if (tempRows.Length > 0)
		{
			m_CurrentMission = tempRows[0]["ID"].ToString();
		}
		else
		{
			m_CurrentMission = m_Mission.Rows[m_Mission.Rows.Count - 1]["ID"].ToString();
		}
	}

	//修改指定子项任务的状态
	public static void UpdateMissionSub(string ID, string State)
	{
		// The path must match the one Awake read from, or the file and the in-memory table stop
		// agreeing.
		string MissionSubFilePath = Application.dataPath + "/StreamingAssets/MissionSub.xml";
		if (Application.platform == RuntimePlatform.Android)
		{
			MissionSubFilePath = Application.persistentDataPath + "/MissionSub.xml";
		}
		XmlDocument xd = new XmlDocument();
		xd.Load(MissionSubFilePath);
		XmlNodeList nodeList = xd.SelectNodes("//RECORDS/RECORD");
		foreach (XmlElement node in nodeList)
		{
			if (node.GetAttribute("ID") == ID)
			{
				foreach (XmlElement xe in node.ChildNodes)
				{
					if (xe.Name == "State")
					{
						xe.InnerText = State;
					}
				}
				break;
			}
		}
		xd.Save(MissionSubFilePath);
	}

	//修改指定任务的状态
	public static void UpdateMission(string ID, string State)
	{
		string MissionFilePath = Application.dataPath + "/StreamingAssets/Mission.xml";
		if (Application.platform == RuntimePlatform.Android)
		{
			MissionFilePath = Application.persistentDataPath + "/Mission.xml";
		}
		XmlDocument xd = new XmlDocument();
		xd.Load(MissionFilePath);
		XmlNodeList nodeList = xd.SelectNodes("//RECORDS/RECORD");
		foreach (XmlElement node in nodeList)
		{
			if (node.GetAttribute("ID") == ID)
			{
				foreach (XmlElement xe in node.ChildNodes)
				{
					if (xe.Name == "State")
					{
						xe.InnerText = State;
					}
				}
				break;
			}
		}
		xd.Save(MissionFilePath);
	}

	//修改成就的状态为完成
	public static void UpdateAchieve(string ID, string State)
	{
		string AchieveFilePath = Application.dataPath + "/StreamingAssets/Achieve.xml";
		if (Application.platform == RuntimePlatform.Android)
		{
			AchieveFilePath = Application.persistentDataPath + "/Achieve.xml";
		}
		XmlDocument xd = new XmlDocument();
		xd.Load(AchieveFilePath);
		XmlNodeList nodeList = xd.SelectNodes("//RECORDS/RECORD");
		foreach (XmlElement node in nodeList)
		{
			if (node.GetAttribute("ID") == ID)
			{
				foreach (XmlElement xe in node.ChildNodes)
				{
					if (xe.Name == "State")
					{
						xe.InnerText = State;
					}
				}
				break;
			}
		}
		xd.Save(AchieveFilePath);
	}

	//保存用户记录到XML
	public static void SaveUserRecord()
	{
		string UserRecordFilePath = Application.dataPath + "/StreamingAssets/UserRecord.xml";
		if (Application.platform == RuntimePlatform.Android)
		{
			UserRecordFilePath = Application.persistentDataPath + "/UserRecord.xml";
		}
		XmlDocument xd = new XmlDocument();
		xd.Load(UserRecordFilePath);
		XmlNodeList nodeList = xd.SelectNodes("//RECORDS/RECORD");
		foreach (XmlElement node in nodeList)
		{
			foreach (XmlElement xe in node.ChildNodes)
			{
				xe.InnerText = m_UserRecord.Rows[0][xe.Name].ToString();
			}
		}
		xd.Save(UserRecordFilePath);
	}

	//保存用户数据到XML
	public static void SaveUserInfo()
	{
		string UserInfoFilePath = Application.dataPath + "/StreamingAssets/UserInfo.xml";

		if (Application.platform == RuntimePlatform.Android)
		{
			UserInfoFilePath = Application.persistentDataPath + "/UserInfo.xml";
		}
		XmlDocument xd = new XmlDocument();
		xd.Load(UserInfoFilePath);
		XmlNodeList nodeList = xd.SelectNodes("//RECORDS/RECORD");
		foreach (XmlElement node in nodeList)
		{
			foreach (XmlElement xe in node.ChildNodes)
			{
				// Branch order matters: exact names such as KillSum, KillZZGSum and KillMap1Sum
				// are tested before the StartsWith("Kill") branch, and AchieveKillSum before
				// StartsWith("AchieveKill"). Otherwise those names would be looked up in m_Kill or
				// m_AchieveKill, find no entry, and ToString on the null result would throw; any
				// new element starting with Kill needs its own branch above for the same reason.
				if (xe.Name == "KillSum")
				{
					xe.InnerText = m_KillSum.ToString();
				}
				else if (xe.Name == "HeroID")
				{
					xe.InnerText = m_HeroID.ToString();
					// The record uses its own column names; for instance HeroID goes to Leader,
					// TopKill to Maxinum, CoinNum to Coin and RegTime to Createtime.
					m_UserRecord.Rows[0]["Leader"] = m_HeroID.ToString();
				}

				else if (xe.Name == "Imei")
				{
					xe.InnerText = m_Imei.ToString();
					m_UserRecord.Rows[0]["Imei"] = m_Imei.ToString();
				}
				else if (xe.Name == "NickName")
				{
					xe.InnerText = m_NickName.ToString();
					m_UserRecord.Rows[0]["Name"] = m_NickName.ToString();
				}
				else if (xe.Name == "SkipNum")
				{
					xe.InnerText = m_SkipNum.ToString();
				}
				else if (xe.Name == "UploadScore")
				{
					xe.InnerText = m_UploadScore.ToString();
				}
				else if (xe.Name == "TopScore")
				{
					xe.InnerText = m_TopScore.ToString();
					m_UserRecord.Rows[0]["Top"] = m_TopScore.ToString();
				}
				else if (xe.Name == "TopKill")
				{	
					xe.InnerText = m_TopKill.ToString();
					m_UserRecord.Rows[0]["Maxinum"] = m_TopKill.ToString();
				}
				else if (xe.Name == "CoinNum")
				{
					xe.InnerText = m_CoinNum.ToString();
					m_UserRecord.Rows[0]["Coin"] = m_CoinNum.ToString();
				}
				else if (xe.Name == "GemNum")
				{
					xe.InnerText = m_GemNum.ToString();
					m_UserRecord.Rows[0]["Gem"] = m_GemNum.ToString();
				}
				else if (xe.Name == "TopSingleCoin")
				{
					xe.InnerText = m_TopSingleCoin.ToString();
					m_UserRecord.Rows[0]["CoinGet"] = m_TopSingleCoin.ToString();
				}
				else if (xe.Name == "PlayTimes")
				{
					xe.InnerText = m_PlayTimes.ToString();
					m_UserRecord.Rows[0]["PlayTimes"] = m_PlayTimes.ToString();
				}
				else if (xe.Name == "Pay")
				{
					xe.InnerText = m_Pay.ToString();
					m_UserRecord.Rows[0]["Pay"] = m_Pay.ToString();
				}
				else if (xe.Name == "RegTime")
				{
					xe.InnerText = m_RegTime;
					m_UserRecord.Rows[0]["Createtime"] = m_RegTime;
				}
				else if (xe.Name == "LastLoginTime")
				{
					xe.InnerText = m_LastLoginTime;
					m_UserRecord.Rows[0]["Lastlogintime"] = m_LastLoginTime;
				}
				else if (xe.Name == "TotalLoginDay")
				{
					xe.InnerText = m_TotalLoginDay.ToString();
					m_UserRecord.Rows[0]["Totalday"] = m_TotalLoginDay.ToString();
				}
				else if (xe.Name == "ContinuousDay")
				{
					xe.InnerText = m_ContinuousDay.ToString();
					m_UserRecord.Rows[0]["Continuousday"] = m_ContinuousDay.ToString();
				}
				else if (xe.Name == "GameTime")
				{
					xe.InnerText = m_GameTime.ToString();
				}
				else if (xe.Name == "ScoreSum")
				{	
					xe.InnerText = m_ScoreSum.ToString();
				}
				else if (xe.Name == "CoinSum")
				{
					xe.InnerText = m_CoinSum.ToString();
				}
				else if (xe.Name == "ToolSum")
				{
					xe.InnerText = m_ToolSum.ToString();
				}
				else if (xe.Name == "XlbSum")
				{
					xe.InnerText = m_XlbSum.ToString();
				}
				else if (xe.Name == "XcqCoinSum")
				{
					xe.InnerText = m_XcqCoinSum.ToString();
				}
				else if (xe.Name == "KillZZGSum")
				{
					xe.InnerText = m_KillZZGSum.ToString();
				}
				else if (xe.Name == "BoomKillSum")
				{
					xe.InnerText = m_BoomKillSum.ToString();
				}
				else if (xe.Name == "GtdpSum")
				{
					xe.InnerText = m_GtdpSum.ToString();
				}
				else if (xe.Name == "KillMap1Sum")
				{
					xe.InnerText = m_KillMap1Sum.ToString();
				}
				else if (xe.Name == "KillMap1Sum2")
				{
					xe.InnerText = m_KillMap1Sum2.ToString();
				}
				else if (xe.Name == "Coins2Sum")
				{
					xe.InnerText = m_Coins2Sum.ToString();
				}
				else if (xe.Name == "KillMap2Sum")
				{
					xe.InnerText = m_KillMap2Sum.ToString();
				}
				else if (xe.Name == "KillMap3Sum")
				{
					xe.InnerText = m_KillMap3Sum.ToString();
				}
				else if (xe.Name == "KillMap4Sum")
				{
					xe.InnerText = m_KillMap4Sum.ToString();
				}
				else if (xe.Name == "BingKillSum")
				{
					xe.InnerText = m_BingKillSum.ToString();
				}
				else if (xe.Name == "DlwKillSum")
				{
					xe.InnerText = m_DlwKillSum.ToString();
				}
				else if (xe.Name == "SjKillSum")
				{
					xe.InnerText = m_SjKillSum.ToString();
				}
				else if (xe.Name == "LbxKillSum")
				{
					xe.InnerText = m_LbxKillSum.ToString();
				}
				else if (xe.Name == "QtzKillUfoSum")
				{
					xe.InnerText = m_QtzKillUfoSum.ToString();
				}
				else if (xe.Name == "LblXcqSum")
				{
					xe.InnerText = m_LblXcqSum.ToString();
				}
				else if (xe.Name == "HlwKillSum")
				{
					xe.InnerText = m_HlwKillSum.ToString();
				}
				else if (xe.Name == "SingleScore")
				{
					xe.InnerText = m_SingleScore.ToString();
				}
				else if (xe.Name == "BoomKillSum2")
				{
					xe.InnerText = m_BoomKillSum2.ToString();
				}
				else if (xe.Name == "SbKillJzsSum")
				{
					xe.InnerText = m_SbKillJzsSum.ToString();
				}
				else if (xe.Name == "MusicVolume")
				{
					xe.InnerText = musicVolume.ToString();
				}
				else if (xe.Name == "EffectVolume")
				{
					xe.InnerText = effectVolume.ToString();
				}
				else if (xe.Name == "NewUser")
				{
					xe.InnerText = isNewUser;
				}
				else if (xe.Name == "IsShowKeyButton")
				{
					xe.InnerText = IsShowKeyButton;
				}
				else if (xe.Name == "AchieveKillSum")
				{
					xe.InnerText = m_AchieveKillSum.ToString();
				}
				else if (xe.Name == "AchieveReLive")
				{
					xe.InnerText = m_AchieveReLive.ToString();
					m_UserRecord.Rows[0]["Resurrection"] = m_AchieveReLive.ToString();
				}
				else if (xe.Name.StartsWith("Kill"))
				{
					// Reached only by names starting with Kill that no earlier branch took, such
					// as Kill7 or Kill101.
					xe.InnerText = m_Kill[xe.Name].ToString();
				}
				else if (xe.Name.StartsWith("AchieveKill"))
				{	
					xe.InnerText = m_AchieveKill[xe.Name].ToString();
				}
				else if (xe.Name.StartsWith("HeroUnLock"))
				{
					xe.InnerText = m_HeroUnLock[xe.Name].ToString();
				}
				else if (xe.Name.StartsWith("ToolUnLock"))
				{
					xe.InnerText = m_ToolUnLock[xe.Name].ToString();
				}
				else if (xe.Name.StartsWith("HeroLevel"))
				{
					// The suffix after HeroLevel picks the matching HeroUnLock key; for HeroLevel4
					// with HeroUnLock4 equal to "0" the record gets Character4 = "-1", otherwise
					// it gets the level text.
					xe.InnerText = m_HeroLevel[xe.Name].ToString();
					string heroId = xe.Name.Replace("HeroLevel", string.Empty);
					if (m_HeroUnLock["HeroUnLock" + heroId].ToString() == "0")
					{
						m_UserRecord.Rows[0]["Character" + heroId] = "-1";
					}
					else
					{
						m_UserRecord.Rows[0]["Character" + heroId] = m_HeroLevel["HeroLevel" + heroId].ToString();
					}
				}
				else if (xe.Name.StartsWith("ToolLevel"))
				{
					// Same rule for tools: ToolLevel2 at level "3" with ToolUnLock2 equal to "1"
					// writes Item2 = "3", and a locked tool writes "-1".
					xe.InnerText = m_ToolLevel[xe.Name].ToString();
					string toolId = xe.Name.Replace("ToolLevel", string.Empty);
					if (m_ToolUnLock["ToolUnLock" + toolId].ToString() == "0")
					{
						m_UserRecord.Rows[0]["Item" + toolId] = "-1";
					}
					else
					{
						m_UserRecord.Rows[0]["Item" + toolId] = m_ToolLevel["ToolLevel" + toolId].ToString();
					}
				}
			}
		}
		xd.Save(UserInfoFilePath);
		// SaveUserRecord must run after the loop above, because it reads the record values that
		// the loop has just copied in.
		SaveUserRecord();
	}

	/// <summary>
	/// Only the block matching m_CurrentMission runs. Each block tests three counters against fixed
	/// goals, and for each newly met goal sets its MissionSub row to "1" in memory and on disk and
	/// adds that row's Coin and Gem to the balances; the State check keeps a goal from paying
	/// twice. It then writes the mission number and the three counter values to Mission and Class1
	/// to Class3 of m_UserRecord, and it completes the mission row the same way once all three
	/// sub-rows are "1". It never changes m_CurrentMission; MoveNextMission does that.
	/// </summary>
	public static void ProcessMisson()
	{
		//记录相应已完成任务信息
		if (m_CurrentMission == "1")
		{
			// Mission 1 uses the lifetime KillSum, CoinSum and ToolSum, so any kill, coin or tool
			// gained so far meets sub-goals 1, 2 and 3.
			if (m_KillSum > 0)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=1");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("1", "1");
					// Example: a sub row with Coin 50 and Gem 2 adds 50 to m_CoinNum and 2 to
					// m_GemNum once; on the next call its State is already "1" and nothing is
					// paid.
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());
				}
			}
			if (m_CoinSum > 0)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=2");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("2", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());
				}
			}
			if (m_ToolSum > 0)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=3");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("3", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}

			m_UserRecord.Rows[0]["Mission"] = "1";
			m_UserRecord.Rows[0]["Class1"] = m_KillSum;
			m_UserRecord.Rows[0]["Class2"] = m_CoinSum;
			m_UserRecord.Rows[0]["Class3"] = m_ToolSum;

			// Select returns the mission's sub-rows in table order and the check reads indexes 0
			// to 2, so each MissionID needs at least three rows or the indexing throws. Because
			// the rows were updated above, a mission can complete in the same call that meets its
			// last sub-goal.
			DataRow[] CheckState = m_MissionSub.Select("MissionID=1");
			if (CheckState[0]["State"].ToString() == "1" && CheckState[1]["State"].ToString() == "1" && CheckState[2]["State"].ToString() == "1")
			{
				DataRow[] tempRows = m_Mission.Select("ID=1");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMission("1", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());		
				}
			}
		}

		if (m_CurrentMission == "2")
		{
			int sum = 0;
			// Indexes 0 to Count-1 line up with the HeroUnLock0 to HeroUnLock14 keys made in
			// Awake; sum ends as the number of heroes marked "1".
			for (int i = 0; i < m_HeroUnLock.Count; i++)
			{
				if (m_HeroUnLock["HeroUnLock" + i.ToString()].ToString() == "1")
				{
					sum++;
				}
			}

			if (sum > 0)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=4");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("4", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}
				
			// m_SkipNum grows only from mission 2 on, so this goal needs a skip made during
			// mission 2 or later.
			if (m_SkipNum >= 1)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=5");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("5", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}
				
			if (m_KillSum >= 10)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=6");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("6", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}

			m_UserRecord.Rows[0]["Mission"] = "2";
			m_UserRecord.Rows[0]["Class1"] = sum;
			m_UserRecord.Rows[0]["Class2"] = m_SkipNum;
			m_UserRecord.Rows[0]["Class3"] = m_KillSum;

			DataRow[] CheckState = m_MissionSub.Select("MissionID=2");
			if (CheckState[0]["State"].ToString() == "1" && CheckState[1]["State"].ToString() == "1" && CheckState[2]["State"].ToString() == "1")
			{
				DataRow[] tempRows = m_Mission.Select("ID=2");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMission("2", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());		
				}
			}
		}

		if (m_CurrentMission == "3")
		{
			if (m_SingleScore >= 500)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=7");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("7", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}
				
			// m_AchieveReLive is a lifetime count with no mission gate, so a revive from any
			// earlier mission already meets sub-goal 8.
			if ((m_AchieveReLive >= 1))
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=8");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("8", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}
				
			if (m_XlbSum >= 2)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=9");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("9", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}

			m_UserRecord.Rows[0]["Mission"] = "3";
			m_UserRecord.Rows[0]["Class1"] = m_SingleScore;
			m_UserRecord.Rows[0]["Class2"] = m_AchieveReLive;
			m_UserRecord.Rows[0]["Class3"] = m_XlbSum;

			DataRow[] CheckState = m_MissionSub.Select("MissionID=3");
			if (CheckState[0]["State"].ToString() == "1" && CheckState[1]["State"].ToString() == "1" && CheckState[2]["State"].ToString() == "1")
			{
				DataRow[] tempRows = m_Mission.Select("ID=3");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMission("3", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());		
				}
			}
		}

		if (m_CurrentMission == "4")
		{
			// The three mission 4 counters start counting only at mission 4, so nothing done in
			// earlier missions counts toward these goals.
			if (m_XcqCoinSum >= 50)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=10");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("10", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}
				
			if (m_KillZZGSum >= 20)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=11");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("11", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}
				
			if (m_BoomKillSum >= 30)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=12");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("12", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}

			m_UserRecord.Rows[0]["Mission"] = "4";
			m_UserRecord.Rows[0]["Class1"] = m_XcqCoinSum;
			m_UserRecord.Rows[0]["Class2"] = m_KillZZGSum;
			m_UserRecord.Rows[0]["Class3"] = m_BoomKillSum;

			DataRow[] CheckState = m_MissionSub.Select("MissionID=4");
			if (CheckState[0]["State"].ToString() == "1" && CheckState[1]["State"].ToString() == "1" && CheckState[2]["State"].ToString() == "1")
			{
				DataRow[] tempRows = m_Mission.Select("ID=4");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMission("4", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());		
				}
			}
		}

		if (m_CurrentMission == "5")
		{
			if (m_GtdpSum >= 5)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=13");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("13", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}
				
			// m_RoundTime is set outside this class and compared as is; it is the only goal here
			// not backed by a saved counter.
			if (m_RoundTime >= 600.0f)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=14");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("14", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}
				
			if (m_KillMap1Sum >= 100)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=15");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("15", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}

			m_UserRecord.Rows[0]["Mission"] = "5";
			m_UserRecord.Rows[0]["Class1"] = m_GtdpSum;
			// Class2 receives the float m_RoundTime, while the other Class columns in this method
			// receive ints.
			m_UserRecord.Rows[0]["Class2"] = m_RoundTime;
			m_UserRecord.Rows[0]["Class3"] = m_KillMap1Sum;

			DataRow[] CheckState = m_MissionSub.Select("MissionID=5");
			if (CheckState[0]["State"].ToString() == "1" && CheckState[1]["State"].ToString() == "1" && CheckState[2]["State"].ToString() == "1")
			{
				DataRow[] tempRows = m_Mission.Select("ID=5");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMission("5", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());		
				}
			}
		}

		if (m_CurrentMission == "6")
		{
			// AddCoins2Sum adds 2 per call, so reaching 200 takes 100 calls during mission 6 or
			// later.
			if (m_Coins2Sum >= 200)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=16");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("16", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}

			if (m_KillMap2Sum >= 200)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=17");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("17", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}

			if (m_BingKillSum >= 100)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=18");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("18", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}

			m_UserRecord.Rows[0]["Mission"] = "6";
			m_UserRecord.Rows[0]["Class1"] = m_Coins2Sum;
			m_UserRecord.Rows[0]["Class2"] = m_KillMap2Sum;
			m_UserRecord.Rows[0]["Class3"] = m_BingKillSum;

			DataRow[] CheckState = m_MissionSub.Select("MissionID=6");
			if (CheckState[0]["State"].ToString() == "1" && CheckState[1]["State"].ToString() == "1" && CheckState[2]["State"].ToString() == "1")
			{
				DataRow[] tempRows = m_Mission.Select("ID=6");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMission("6", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());		
				}
			}
		}

		if (m_CurrentMission == "7")
		{
			if (m_DlwKillSum >= 100)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=19");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("19", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}

			if (m_SjKillSum >= 300)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=20");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("20", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}

			if (m_KillMap4Sum >= 500)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=21");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("21", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}

			m_UserRecord.Rows[0]["Mission"] = "7";
			m_UserRecord.Rows[0]["Class1"] = m_DlwKillSum;
			m_UserRecord.Rows[0]["Class2"] = m_SjKillSum;
			m_UserRecord.Rows[0]["Class3"] = m_KillMap4Sum;

			DataRow[] CheckState = m_MissionSub.Select("MissionID=7");
			if (CheckState[0]["State"].ToString() == "1" && CheckState[1]["State"].ToString() == "1" && CheckState[2]["State"].ToString() == "1")
			{
				DataRow[] tempRows = m_Mission.Select("ID=7");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMission("7", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());		
				}
			}
		}

		if (m_CurrentMission == "8")
		{
			if (m_LbxKillSum >= 1000)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=22");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("22", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}

			if (m_QtzKillUfoSum >= 500)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=23");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("23", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}

			if (m_KillMap3Sum >= 1000)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=24");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("24", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}

			m_UserRecord.Rows[0]["Mission"] = "8";
			m_UserRecord.Rows[0]["Class1"] = m_LbxKillSum;
			m_UserRecord.Rows[0]["Class2"] = m_QtzKillUfoSum;
			m_UserRecord.Rows[0]["Class3"] = m_KillMap3Sum;

			DataRow[] CheckState = m_MissionSub.Select("MissionID=8");
			if (CheckState[0]["State"].ToString() == "1" && CheckState[1]["State"].ToString() == "1" && CheckState[2]["State"].ToString() == "1")
			{
				DataRow[] tempRows = m_Mission.Select("ID=8");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMission("8", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());		
				}
			}
		}

		if (m_CurrentMission == "9")
		{
			if (m_LblXcqSum >= 50)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=25");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("25", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}

			// KillMap1Sum2 is a separate counter from KillMap1Sum and is gated at mission 9, so
			// map kills counted from mission 5 on do not carry over to this goal of 2000.
			if (m_KillMap1Sum2 >= 2000)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=26");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("26", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}

			if (m_HlwKillSum >= 1000)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=27");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("27", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}

			m_UserRecord.Rows[0]["Mission"] = "9";
			m_UserRecord.Rows[0]["Class1"] = m_LblXcqSum;
			m_UserRecord.Rows[0]["Class2"] = m_KillMap1Sum2;
			m_UserRecord.Rows[0]["Class3"] = m_HlwKillSum;

			DataRow[] CheckState = m_MissionSub.Select("MissionID=9");
			if (CheckState[0]["State"].ToString() == "1" && CheckState[1]["State"].ToString() == "1" && CheckState[2]["State"].ToString() == "1")
			{
				DataRow[] tempRows = m_Mission.Select("ID=9");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMission("9", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());		
				}
			}
		}

		if (m_CurrentMission == "10")
		{
			// Mission 10 reuses m_SingleScore, with a goal of 150000 instead of mission 3's 500.
			if (m_SingleScore >= 150000)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=28");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("28", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}

			if (m_BoomKillSum2 >= 1000)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=29");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("29", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}

			if (m_SbKillJzsSum >= 1000)
			{
				DataRow[] tempRows = m_MissionSub.Select("ID=30");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMissionSub("30", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());	
				}
			}

			m_UserRecord.Rows[0]["Mission"] = "10";
			m_UserRecord.Rows[0]["Class1"] = m_SingleScore;
			m_UserRecord.Rows[0]["Class2"] = m_BoomKillSum2;
			m_UserRecord.Rows[0]["Class3"] = m_SbKillJzsSum;

			DataRow[] CheckState = m_MissionSub.Select("MissionID=10");
			if (CheckState[0]["State"].ToString() == "1" && CheckState[1]["State"].ToString() == "1" && CheckState[2]["State"].ToString() == "1")
			{
				DataRow[] tempRows = m_Mission.Select("ID=10");
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateMission("10", "1");
					m_CoinNum = m_CoinNum + int.Parse(tempRows[0]["Coin"].ToString());
					m_GemNum = m_GemNum + int.Parse(tempRows[0]["Gem"].ToString());		
				}
			}
		}

	}

	/// <summary>
	/// Stage counters only grow once the current mission has reached their stage. For example,
	/// calls during mission 2 are ignored. When every mission is done the last one stays current,
	/// so every gate is open.
	/// </summary>
	public static void AddXlbSum()
	{
		// m_CurrentMission is parsed on each call, so it must hold a numeric ID or int.Parse
		// throws.
		if (int.Parse(m_CurrentMission) >= 3)
		{
			m_XlbSum++;
		}
	}

	/// <summary>
	/// Adds the amount passed, unlike the other counters here, which add 1; Num 5 during mission 4
	/// adds 5.
	/// </summary>
	public static void AddXcqCoinSum(int Num)
	{
		if (int.Parse(m_CurrentMission) >= 4)
		{
			m_XcqCoinSum += Num;
		}
	}

	public static void AddKillZZGSum()
	{
		if (int.Parse(m_CurrentMission) >= 4)
		{
			m_KillZZGSum++;
		}
	}

	public static void AddBoomKillSum()
	{
		if (int.Parse(m_CurrentMission) >= 4)
		{
			m_BoomKillSum++;
		}
	}

	public static void AddGtdpSum()
	{
		if (int.Parse(m_CurrentMission) >= 5)
		{
			m_GtdpSum++;
		}
	}

	public static void AddKillMap1Sum()
	{
		if (int.Parse(m_CurrentMission) >= 5)
		{
			m_KillMap1Sum++;
		}
	}

	public static void AddCoins2Sum()
	{
		if (int.Parse(m_CurrentMission) >= 6)
		{
			// Adds 2 per call rather than 1.
			m_Coins2Sum += 2;
		}
	}

	public static void AddKillMap2Sum()
	{
		if (int.Parse(m_CurrentMission) >= 6)
		{
			m_KillMap2Sum++;
		}
	}

	public static void AddBingKillSum()
	{
		if (int.Parse(m_CurrentMission) >= 6)
		{
			m_BingKillSum++;
		}
	}

	public static void AddDlwKillSum()
	{
		if (int.Parse(m_CurrentMission) >= 7)
		{
			m_DlwKillSum++;
		}
	}

	public static void AddSkipNum()
	{
		// Its gate is mission 2, the lowest of the stage gates.
		if (int.Parse(m_CurrentMission) >= 2)
		{
			m_SkipNum++;
		}
	}

	public static void AddSjKillSum()
	{
		if (int.Parse(m_CurrentMission) >= 7)
		{
			m_SjKillSum++;
		}
	}

	public static void AddKillMap4Sum()
	{
		if (int.Parse(m_CurrentMission) >= 7)
		{
			m_KillMap4Sum++;
		}
	}

	public static void AddLbxKillSum()
	{
		if (int.Parse(m_CurrentMission) >= 8)
		{
			m_LbxKillSum++;
		}
	}

	public static void AddQtzKillUfoSum()
	{
		if (int.Parse(m_CurrentMission) >= 8)
		{
			m_QtzKillUfoSum++;
		}
	}

	public static void AddKillMap3Sum()
	{
		if (int.Parse(m_CurrentMission) >= 8)
		{
			m_KillMap3Sum++;
		}
	}

	public static void AddLblXcqSum()
	{
		if (int.Parse(m_CurrentMission) >= 9)
		{
			m_LblXcqSum++;
		}
	}

	public static void AddKillMap1Sum2()
	{
		if (int.Parse(m_CurrentMission) >= 9)
		{
			m_KillMap1Sum2++;
		}
	}

	public static void AddHlwKillSum()
	{
		if (int.Parse(m_CurrentMission) >= 9)
		{
			m_HlwKillSum++;
		}
	}

	public static void AddBoomKillSum2()
	{
		if (int.Parse(m_CurrentMission) >= 10)
		{
			m_BoomKillSum2++;
		}
	}

	public static void AddSbKillJzsSum()
	{
		if (int.Parse(m_CurrentMission) >= 10)
		{
			m_SbKillJzsSum++;
		}
	}

	//记录相应已完成成就信息
	public static void ProcessAchieve()
	{	
		//杀怪成就
		bool reached = true;
		// Achievements 1 to 25 are completed when the matching AchieveKill count reaches 100,
		// marked once in memory and on disk; the rest of the loop fills Achieve1 to Achieve5 of
		// the record.
		for (int i = 1; i <= 25; i++)
		{
			string achieveId = i.ToString();
			if (int.Parse(m_AchieveKill["AchieveKill" + achieveId].ToString()) >= 100)
			{
				DataRow[] tempRows = m_Achieve.Select("ID=" + achieveId);
				if (tempRows[0]["State"].ToString() == "0")
				{
					tempRows[0]["State"] = "1";
					UpdateAchieve(achieveId, "1");
				}
			}

			// Index i goes to column Achieve((i-1)/5+1) with suffix ((i-1)%5+1). For example, i=7
			// writes Achieve2 as "count.2". A level is written only when the levels before it in
			// its group of five have reached 100, so each column ends with the level in progress,
			// or the fifth once all are reached.
			if ((i - 1) % 5 == 0) reached = true;
			if (!reached) continue;
			reached = int.Parse(m_AchieveKill["AchieveKill" + achieveId].ToString()) >= 100;
			if (achieveId == "1")
			{
				m_UserRecord.Rows[0]["Achieve1"] = m_AchieveKill["AchieveKill" + achieveId] + ".1";
			}
			else if (achieveId == "6")
			{
				m_UserRecord.Rows[0]["Achieve2"] = m_AchieveKill["AchieveKill" + achieveId] + ".1";
			}
			else if (achieveId == "11")
			{
				m_UserRecord.Rows[0]["Achieve3"] = m_AchieveKill["AchieveKill" + achieveId] + ".1";
			}
			else if (achieveId == "16")
			{
				m_UserRecord.Rows[0]["Achieve4"] = m_AchieveKill["AchieveKill" + achieveId] + ".1";
			}
			else if (achieveId == "21")
			{
				m_UserRecord.Rows[0]["Achieve5"] = m_AchieveKill["AchieveKill" + achieveId] + ".1";
			}

			// This chain handles the other four IDs of each group of five; each ID from 1 to 25
			// matches exactly one branch across the two chains.
			if (achieveId == "2")
			{
				m_UserRecord.Rows[0]["Achieve1"] = m_AchieveKill["AchieveKill" + achieveId] + ".2";
			}
			else if (achieveId == "7")
			{
				m_UserRecord.Rows[0]["Achieve2"] = m_AchieveKill["AchieveKill" + achieveId] + ".2";
			}
			else if (achieveId == "12")
			{
				m_UserRecord.Rows[0]["Achieve3"] = m_AchieveKill["AchieveKill" + achieveId] + ".2";
			}
			else if (achieveId == "17")
			{
				m_UserRecord.Rows[0]["Achieve4"] = m_AchieveKill["AchieveKill" + achieveId] + ".2";
			}
			else if (achieveId == "22")
			{
				m_UserRecord.Rows[0]["Achieve5"] = m_AchieveKill["AchieveKill" + achieveId] + ".2";
			}
			else if (achieveId == "3")
			{
				m_UserRecord.Rows[0]["Achieve1"] = m_AchieveKill["AchieveKill" + achieveId] + ".3";
			}
			else if (achieveId == "8")
			{
				m_UserRecord.Rows[0]["Achieve2"] = m_AchieveKill["AchieveKill" + achieveId] + ".3";
			}
			else if (achieveId == "13")
			{
				m_UserRecord.Rows[0]["Achieve3"] = m_AchieveKill["AchieveKill" + achieveId] + ".3";
			}
			else if (achieveId == "18")
			{
				m_UserRecord.Rows[0]["Achieve4"] = m_AchieveKill["AchieveKill" + achieveId] + ".3";
			}
			else if (achieveId == "23")
			{
				m_UserRecord.Rows[0]["Achieve5"] = m_AchieveKill["AchieveKill" + achieveId] + ".3";
			}
			else if (achieveId == "4")
			{
				m_UserRecord.Rows[0]["Achieve1"] = m_AchieveKill["AchieveKill" + achieveId] + ".4";
			}
			else if (achieveId == "9")
			{
				m_UserRecord.Rows[0]["Achieve2"] = m_AchieveKill["AchieveKill" + achieveId] + ".4";
			}
			else if (achieveId == "14")
			{
				m_UserRecord.Rows[0]["Achieve3"] = m_AchieveKill["AchieveKill" + achieveId] + ".4";
			}
			else if (achieveId == "19")
			{
				m_UserRecord.Rows[0]["Achieve4"] = m_AchieveKill["AchieveKill" + achieveId] + ".4";
			}
			else if (achieveId == "24")
			{
				m_UserRecord.Rows[0]["Achieve5"] = m_AchieveKill["AchieveKill" + achieveId] + ".4";
			}
			else if (achieveId == "5")
			{
				m_UserRecord.Rows[0]["Achieve1"] = m_AchieveKill["AchieveKill" + achieveId] + ".5";
			}
			else if (achieveId == "10")
			{
				m_UserRecord.Rows[0]["Achieve2"] = m_AchieveKill["AchieveKill" + achieveId] + ".5";
			}
			else if (achieveId == "15")
			{
				m_UserRecord.Rows[0]["Achieve3"] = m_AchieveKill["AchieveKill" + achieveId] + ".5";
			}
			else if (achieveId == "20")
			{
				m_UserRecord.Rows[0]["Achieve4"] = m_AchieveKill["AchieveKill" + achieveId] + ".5";
			}
			else if (achieveId == "25")
			{
				m_UserRecord.Rows[0]["Achieve5"] = m_AchieveKill["AchieveKill" + achieveId] + ".5";
			}
		}
		
		//杀怪总量成就
		if (m_AchieveKillSum >= 100000)
		{
			// Only the highest tier reached is tested and marked: totals of 100, 1000, 10000,
			// 50000 and 100000 map to achievements 26 to 30. Example: a total of 1200 marks 27 and
			// writes Achieve6 = "1200.3". A lower tier is marked only by a call made while the
			// total lay in that tier's range.
			DataRow[] tempRows = m_Achieve.Select("ID=30");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("30", "1");
			}
			m_UserRecord.Rows[0]["Achieve6"] = m_AchieveKillSum + ".5";
		}
		else if (m_AchieveKillSum >= 50000)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=29");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("29", "1");
			}
			m_UserRecord.Rows[0]["Achieve6"] = m_AchieveKillSum + ".5";
		}
		else if (m_AchieveKillSum >= 10000)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=28");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("28", "1");
			}
			m_UserRecord.Rows[0]["Achieve6"] = m_AchieveKillSum + ".4";
		}
		else if (m_AchieveKillSum >= 1000)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=27");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("27", "1");
			}
			m_UserRecord.Rows[0]["Achieve6"] = m_AchieveKillSum + ".3";
		}
		else if (m_AchieveKillSum >= 100)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=26");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("26", "1");
			}
			m_UserRecord.Rows[0]["Achieve6"] = m_AchieveKillSum + ".2";
		}
		else
		{
			m_UserRecord.Rows[0]["Achieve6"] = m_AchieveKillSum + ".1";
		}

		//金币总量成就
		if (m_CoinSum >= 1000000)
		{
			// Coin tiers 100, 1000, 10000, 100000 and 1000000 map to achievements 36 to 40; a
			// total of 250 marks 36 and writes Achieve8 = "250.2".
			DataRow[] tempRows = m_Achieve.Select("ID=40");
			if (tempRows[0]["State"].ToString() == "0")
			{	
				tempRows[0]["State"] = "1";
				UpdateAchieve("40", "1");
			}
			m_UserRecord.Rows[0]["Achieve8"] = m_CoinSum + ".5";
		}
		else if (m_CoinSum >= 100000)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=39");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("39", "1");
			}
			m_UserRecord.Rows[0]["Achieve8"] = m_CoinSum + ".5";
		}
		else if (m_CoinSum >= 10000)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=38");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("38", "1");
			}
			m_UserRecord.Rows[0]["Achieve8"] = m_CoinSum + ".4";
		}
		else if (m_CoinSum >= 1000)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=37");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("37", "1");
			}
			m_UserRecord.Rows[0]["Achieve8"] = m_CoinSum + ".3";
		}
		else if (m_CoinSum >= 100)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=36");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("36", "1");
			}
			m_UserRecord.Rows[0]["Achieve8"] = m_CoinSum + ".2";
		}
		else
		{
			m_UserRecord.Rows[0]["Achieve8"] = m_CoinSum + ".1";
		}

		//复活总次数成就
		if (m_AchieveReLive >= 1000)
		{
			// Revive tiers 1, 5, 50, 100 and 1000 map to achievements 41 to 45; a count of 0 marks
			// nothing and writes Achieve9 = "0.1".
			DataRow[] tempRows = m_Achieve.Select("ID=45");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("45", "1");
			}
			m_UserRecord.Rows[0]["Achieve9"] = m_AchieveReLive + ".5";
		}
		else if (m_AchieveReLive >= 100)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=44");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("44", "1");
			}
			m_UserRecord.Rows[0]["Achieve9"] = m_AchieveReLive + ".5";
		}
		else if (m_AchieveReLive >= 50)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=43");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("43", "1");
			}
			m_UserRecord.Rows[0]["Achieve9"] = m_AchieveReLive + ".4";
		}
		else if (m_AchieveReLive >= 5)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=42");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("42", "1");
			}
			m_UserRecord.Rows[0]["Achieve9"] = m_AchieveReLive + ".3";
		}
		else if (m_AchieveReLive >= 1)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=41");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("41", "1");
			}
			m_UserRecord.Rows[0]["Achieve9"] = m_AchieveReLive + ".2";
		}
		else
		{
			m_UserRecord.Rows[0]["Achieve9"] = m_AchieveReLive + ".1";
		}

		//获得道具数量总志
		if(m_ToolSum >= 10000)
		{
			// Tool tiers 10, 100, 500, 1000 and 10000 map to achievements 46 to 50; 120 tools mark
			// 47 and write Achieve10 = "120.3".
			DataRow[] tempRows = m_Achieve.Select("ID=50");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("50", "1");
			}
			m_UserRecord.Rows[0]["Achieve10"] = m_ToolSum + ".5";
		}
		else if (m_ToolSum >= 1000)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=49");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("49", "1");
			}
			m_UserRecord.Rows[0]["Achieve10"] = m_ToolSum + ".5";
		}
		else if (m_ToolSum >= 500)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=48");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("48", "1");
			}
			m_UserRecord.Rows[0]["Achieve10"] = m_ToolSum + ".4";
		}
		else if (m_ToolSum >= 100)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=47");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("47", "1");
			}
			m_UserRecord.Rows[0]["Achieve10"] = m_ToolSum + ".3";
		}
		else if (m_ToolSum >= 10)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=46");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("46", "1");
			}
			m_UserRecord.Rows[0]["Achieve10"] = m_ToolSum + ".2";
		}
		else
		{
			m_UserRecord.Rows[0]["Achieve10"] = m_ToolSum + ".1";
		}

		//获得分数总和成就
		if(m_ScoreSum >= 1000000)
		{
			// Score tiers 1000, 10000, 100000, 500000 and 1000000 map to achievements 51 to 55; a
			// total of 20000 marks 52 and writes Achieve11 = "20000.3".
			DataRow[] tempRows = m_Achieve.Select("ID=55");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("55", "1");
			}
			m_UserRecord.Rows[0]["Achieve11"] = m_ScoreSum + ".5";
		}
		else if (m_ScoreSum >= 500000)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=54");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("54", "1");
			}
			m_UserRecord.Rows[0]["Achieve11"] = m_ScoreSum + ".5";
		}
		else if (m_ScoreSum >= 100000)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=53");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("53", "1");
			}
			m_UserRecord.Rows[0]["Achieve11"] = m_ScoreSum + ".4";
		}
		else if (m_ScoreSum >= 10000)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=52");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("52", "1");
			}
			m_UserRecord.Rows[0]["Achieve11"] = m_ScoreSum + ".3";
		}
		else if (m_ScoreSum >= 1000)
		{
			print("gjzl!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!11");
			DataRow[] tempRows = m_Achieve.Select("ID=51");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("51", "1");
			}
			m_UserRecord.Rows[0]["Achieve11"] = m_ScoreSum + ".2";
		}
		else
		{
			m_UserRecord.Rows[0]["Achieve11"] = m_ScoreSum + ".1";
		}

		//游戏时间成就
		AddGameTime();
	}

	//增加每个敌人的杀敌数量
	public static void AddAchieveKillNumber(string EnemyID)
	{
		//先判断是Boss
		if (EnemyID.Length != 3)
		{
			//每类首怪为初第一类标志
			if(EnemyID=="1" || EnemyID=="6" || EnemyID=="11" || EnemyID=="16" || EnemyID=="21")
			{
				// IDs 1, 6, 11, 16 and 21 count on every call; three-character IDs such as 101
				// change nothing in this method.
				m_AchieveKill["AchieveKill" + EnemyID] = (int.Parse(m_AchieveKill["AchieveKill" + EnemyID].ToString()) + 1).ToString();
			}
			else
			{
				// Any other ID counts only once the ID before it has reached 100; kills of ID 7
				// count only when AchieveKill6 is at least 100. The count is stored back as a
				// string, replacing the int Awake stored.
				int prevEnemyId = int.Parse(EnemyID) - 1;
				if (int.Parse(m_AchieveKill["AchieveKill" + prevEnemyId.ToString()].ToString()) >= 100)
				{
					m_AchieveKill["AchieveKill" + EnemyID] = (int.Parse(m_AchieveKill["AchieveKill" + EnemyID].ToString()) + 1).ToString();
				}
			}
		}
	}

	//增加杀怪总数
	public static void AddAchieveKillSum()
	{
		// Counts every call with no mission gate.
		m_AchieveKillSum++;
	}

	//判断解锁武器数量多少来达成获得角色的成就1
	public static void AddAchieveUnLockHero()
	{
		// Counts heroes marked "1" across HeroUnLock0 to HeroUnLock14 and marks only the highest
		// tier reached: 3, 6, 9, 12 and 15 unlocked map to achievements 31 to 35. Example: 7
		// unlocked marks 32 and writes Achieve7 = "7.3". ProcessAchieve does not call this, so
		// callers run it on their own.
		int unlockedCount = 0;
		for (int i = 0; i < m_HeroUnLock.Count; i++)
		{
			if (m_HeroUnLock["HeroUnLock" + i.ToString()].ToString() == "1")
			{
				unlockedCount++;
			}
		}
		
		if (unlockedCount >= 15)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=35");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("35", "1");
			}
			m_UserRecord.Rows[0]["Achieve7"] = unlockedCount + ".5";
		}
		else if (unlockedCount >= 12)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=34");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("34", "1");
			}
			m_UserRecord.Rows[0]["Achieve7"] = unlockedCount + ".5";
		}
		else if (unlockedCount >= 9)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=33");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("33", "1");
			}
			m_UserRecord.Rows[0]["Achieve7"] = unlockedCount + ".4";
		}
		else if (unlockedCount >= 6)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=32");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("32", "1");
			}
			m_UserRecord.Rows[0]["Achieve7"] = unlockedCount + ".3";
		}
		else if (unlockedCount >= 3)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=31");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("31", "1");
			}
			m_UserRecord.Rows[0]["Achieve7"] = unlockedCount + ".2";
		}
		else
		{
			m_UserRecord.Rows[0]["Achieve7"] = unlockedCount + ".1";
		}
	}

	//增加金币
	public static void AddCoinSum(int Num)
	{
		// Raises both the lifetime total, used by mission 1 and achievements 36 to 40, and the
		// spendable balance; a call with 30 adds 30 to each.
		m_CoinSum += Num;
		m_CoinNum += Num;
	}

	//总复活次数
	public static void AddAchieveReLive()
	{
		// Not gated by mission, so every revive counts toward sub-goal 8 and achievements 41 to
		// 45.
		m_AchieveReLive++;
	}

	//吃道具总数
	public static void AddToolSum()
	{
		// Not gated by mission; it feeds mission 1 sub-goal 3 and achievements 46 to 50.
		m_ToolSum++;
	}

	//统计游戏时间成就
	public static void AddGameTime()
	{
		// m_GameTime is in seconds, so 7200 gives 2 hours, which marks achievement 56 and writes
		// Achieve12 = "2.2". Tiers of 1, 10, 24, 48 and 100 hours map to achievements 56 to 60,
		// and the hours text comes before the suffix as it is.
		float hours = m_GameTime / 60.0f / 60.0f;
		if (hours >= 100)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=60");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("60", "1");
			}
			m_UserRecord.Rows[0]["Achieve12"] = hours + ".5";
		}
		else if (hours >= 48)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=59");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("59", "1");
			}
			m_UserRecord.Rows[0]["Achieve12"] = hours + ".5";
		}
		else if (hours >= 24)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=58");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("58", "1");
			}
			m_UserRecord.Rows[0]["Achieve12"] = hours + ".4";
		}
		else if (hours >= 10)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=57");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("57", "1");
			}
			m_UserRecord.Rows[0]["Achieve12"] = hours + ".3";
		}
		else if (hours >= 1)
		{
			DataRow[] tempRows = m_Achieve.Select("ID=56");
			if (tempRows[0]["State"].ToString() == "0")
			{
				tempRows[0]["State"] = "1";
				UpdateAchieve("56", "1");
			}
			m_UserRecord.Rows[0]["Achieve12"] = hours + ".2";
		}
		else
		{
			m_UserRecord.Rows[0]["Achieve12"] = hours + ".1";
		}
	}

	//发送记录到服务器
	public static void SendUserRecord()
	{
		// Posts TerminalCode followed by one field per m_UserRecord column, named by the column
		// caption and valued from row 0, and blocks the calling thread until the request finishes;
		// the outcome is only logged, with nothing retried or saved here.
		string url = "http://203.0.113.10:3001/gamerecord";
		WWWForm form = new WWWForm();
		form.AddField("TerminalCode", m_TerminalCode);
		for (int i = 0; i < m_UserRecord.Columns.Count; i++)
		{
			form.AddField(m_UserRecord.Columns[i].Caption, m_UserRecord.Rows[0][i].ToString());
		}
		WWW reader = new WWW(url, form);
		while (!reader.isDone) { }//等待操作完成
		if (reader.error != null)
			Debug.Log(reader.error);
		else
			Debug.Log(reader.text);//显示发送成功
	}


	//发送排行信息到服务器
	public static void SendPaiHangInfo(string Upload)
	{
		string url = "http://203.0.113.10:3001/gameuploadscore";

		// Pending uploads are kept joined by '#'; with "300" pending and Upload "500", the field
		// sent is "300#500".
		if (m_UploadScore.Length > 0)
		{
			m_UploadScore = m_UploadScore + "#" + Upload;
		}
		else
		{
			m_UploadScore = Upload;
		}

		WWWForm form = new WWWForm();
		form.AddField("IMEI", m_Imei);
		form.AddField("Nick", m_NickName);
		// The whole pending list is sent each time, not only the newest value.
		form.AddField("Upload", m_UploadScore);
		WWW reader = new WWW(url, form);
		while (!reader.isDone) { }//等待操作完成
		if (reader.error != null)
		{
			// On failure the list is kept and saved through SaveUserInfo, so it goes out again
			// with the next upload, even after a restart, since Awake reads it back.
			Debug.Log(reader.error);
			//如果传送失败则保存到本地
			SaveUserInfo();
		}
		else
		{
			Debug.Log(reader.text);//显示发送成功
			// On success the list is cleared before saving, so the file then stores an empty
			// UploadScore.
			m_UploadScore = string.Empty;
			SaveUserInfo();
		}
	}
}
