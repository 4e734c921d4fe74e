/*
 * Drives the game scene. Awake swaps in the map art for GameController.m_MapID, caches the head-up
 * display digit sprites and adds obstacle prefabs for maps 2 and 5. Start resets the run's
 * counters, spawns the chosen hero and counts unlocked heroes. Update then redraws the team,
 * unlocked, kill, score and coin counters every frame as zero-padded digit sprites, dimming
 * leading zeros to alpha 0.2, and adds to GameController.m_GameTime. MapHinderController reads
 * m_Score, m_Kill and m_Coin when the hero dies. The static PauseMusic and ResumeMusic act on the
 * background source that Start looks up, so they need Start to have run.
 */
using UnityEngine;

public class SenceController : MonoBehaviour
{
    public int m_Score = 0;//分数
    public int m_Kill = 0;//杀敌数
    private bool m_IsGamePaused = false;//游戏是否暂停
    public static AudioSource m_Music;//音乐

    public tk2dSprite m_MapSprite;//地图
	/// <summary>
	/// Revive count, set to 1 at the start of every run in Start.
	/// </summary>
	public static int reLiveNum;
	private tk2dSprite m_Kill_0;
	private tk2dSprite m_Kill_1;
	private tk2dSprite m_Kill_2;
	private tk2dSprite m_Kill_3;
	private tk2dSprite m_Kill_4;
	private tk2dSprite m_Score_0;
	private tk2dSprite m_Score_1;
	private tk2dSprite m_Score_2;
	private tk2dSprite m_Score_3;
	private tk2dSprite m_Score_4;
	private tk2dSprite m_Score_5;
	private tk2dSprite m_Score_6;
	private tk2dSprite m_Coin_0;
	private tk2dSprite m_Coin_1;
	private tk2dSprite m_Coin_2;
	private tk2dSprite m_Coin_3;
	private tk2dSprite m_Coin_4;
	private tk2dSprite m_Team_0;
	private tk2dSprite m_Team_1;
	private tk2dSprite m_Lock_0;
	private tk2dSprite m_Lock_1;
	/// <summary>
	/// Zero-padded digit strings; the character at index n picks the sprite for slot n.
	/// </summary>
	private string m_KillNum;
	private string m_ScoreNum;
	private string m_CoinNum;
	public int m_Coin;
	/// <summary>
	/// m_LockCount is filled once in Start and never recomputed in this class, while m_TeamCount is
	/// rebuilt on every Update.
	/// </summary>
	private string m_TeamCount;
	private string m_LockCount;
    private GameObject m_Hero;
    private HeroController m_HeroController;


    void Awake ()
    {
        // For example, m_MapID "3" loads "Prefab/Map3". Its sprite collection and material are
        // copied onto the existing child sprite, and the temporary instance is destroyed, so only
        // the art carries over.
        string mapID = GameController.m_MapID;
        GameObject mapObj = (GameObject)Instantiate(Resources.Load("Prefab/Map"+mapID));
        m_MapSprite.GetComponentInChildren<tk2dSprite>().Collection = mapObj.GetComponent<tk2dSprite>().Collection;
        m_MapSprite.GetComponentInChildren<Renderer>().material = mapObj.GetComponent<Renderer>().material;
        Destroy(mapObj);
		// Each lookup walks Main Camera, an anchor, an info group and a numbered child, where
		// index 0 is the leftmost digit. A missing object anywhere in the path throws here in
		// Awake.
		m_Kill_0 = GameObject.Find("Main Camera").transform.Find ("Anchor (UpperRight)").transform.Find ("KilledInfo").transform.Find ("KilledNum0").GetComponent<tk2dSprite> ();
		m_Kill_1 = GameObject.Find("Main Camera").transform.Find ("Anchor (UpperRight)").transform.Find ("KilledInfo").transform.Find ("KilledNum1").GetComponent<tk2dSprite> ();
		m_Kill_2 = GameObject.Find("Main Camera").transform.Find ("Anchor (UpperRight)").transform.Find ("KilledInfo").transform.Find ("KilledNum2").GetComponent<tk2dSprite> ();
		m_Kill_3 = GameObject.Find("Main Camera").transform.Find ("Anchor (UpperRight)").transform.Find ("KilledInfo").transform.Find ("KilledNum3").GetComponent<tk2dSprite> ();
		m_Kill_4 = GameObject.Find("Main Camera").transform.Find ("Anchor (UpperRight)").transform.Find ("KilledInfo").transform.Find ("KilledNum4").GetComponent<tk2dSprite> ();
		m_Score_0 = GameObject.Find("Main Camera").transform.Find ("Anchor (UpperCenter)").transform.Find ("ScoreInfo").transform.Find ("ScoreNum0").GetComponent<tk2dSprite> ();
		m_Score_1 = GameObject.Find("Main Camera").transform.Find ("Anchor (UpperCenter)").transform.Find ("ScoreInfo").transform.Find ("ScoreNum1").GetComponent<tk2dSprite> ();
		m_Score_2 = GameObject.Find("Main Camera").transform.Find ("Anchor (UpperCenter)").transform.Find ("ScoreInfo").transform.Find ("ScoreNum2").GetComponent<tk2dSprite> ();
		m_Score_3 = GameObject.Find("Main Camera").transform.Find ("Anchor (UpperCenter)").transform.Find ("ScoreInfo").transform.Find ("ScoreNum3").GetComponent<tk2dSprite> ();
		m_Score_4 = GameObject.Find("Main Camera").transform.Find ("Anchor (UpperCenter)").transform.Find ("ScoreInfo").transform.Find ("ScoreNum4").GetComponent<tk2dSprite> ();
		m_Score_5 = GameObject.Find("Main Camera").transform.Find ("Anchor (UpperCenter)").transform.Find ("ScoreInfo").transform.Find ("ScoreNum5").GetComponent<tk2dSprite> ();
		m_Score_6 = GameObject.Find("Main Camera").transform.Find ("Anchor (UpperCenter)").transform.Find ("ScoreInfo").transform.Find ("ScoreNum6").GetComponent<tk2dSprite> ();
		m_Coin_0 = GameObject.Find("Main Camera").transform.Find ("Anchor (UpperLeft)").transform.Find ("MoneyInfo").transform.Find ("moneyNum0").GetComponent<tk2dSprite> ();
		m_Coin_1 = GameObject.Find("Main Camera").transform.Find ("Anchor (UpperLeft)").transform.Find ("MoneyInfo").transform.Find ("moneyNum1").GetComponent<tk2dSprite> ();
		m_Coin_2 = GameObject.Find("Main Camera").transform.Find ("Anchor (UpperLeft)").transform.Find ("MoneyInfo").transform.Find ("moneyNum2").GetComponent<tk2dSprite> ();
		m_Coin_3 = GameObject.Find("Main Camera").transform.Find ("Anchor (UpperLeft)").transform.Find ("MoneyInfo").transform.Find ("moneyNum3").GetComponent<tk2dSprite> ();
		m_Coin_4 = GameObject.Find("Main Camera").transform.Find ("Anchor (UpperLeft)").transform.Find ("MoneyInfo").transform.Find ("moneyNum4").GetComponent<tk2dSprite> ();
		m_Team_0 = GameObject.Find("Main Camera").transform.Find ("Anchor (UpperLeft)").transform.Find ("TeamInfo").transform.Find ("teamNum0").GetComponent<tk2dSprite> ();
		m_Team_1 = GameObject.Find("Main Camera").transform.Find ("Anchor (UpperLeft)").transform.Find ("TeamInfo").transform.Find ("teamNum1").GetComponent<tk2dSprite> ();
		m_Lock_0 = GameObject.Find("Main Camera").transform.Find ("Anchor (UpperLeft)").transform.Find ("TeamInfo").transform.Find ("lockNum0").GetComponent<tk2dSprite> ();
		m_Lock_1 = GameObject.Find("Main Camera").transform.Find ("Anchor (UpperLeft)").transform.Find ("TeamInfo").transform.Find ("lockNum1").GetComponent<tk2dSprite> ();
		// Only maps "2" and "5" get an extra obstacle prefab, placed at the origin.
		if(mapID=="2"){
			Instantiate(Resources.Load("Prefab/Map2Hinder"),new Vector3(0,0,0),Quaternion.identity);
		}
		if(mapID=="5"){
			Instantiate(Resources.Load("Prefab/Map5Hinder"),new Vector3(0,0,0),Quaternion.identity);
		}
		// The key-button background is shown only when IsShowKeyButton is the string "1"; any
		// other value hides it.
		if (GameController.IsShowKeyButton == "1") {
			GameObject.Find ("Main Camera/Anchor (LowerRight)").transform.Find ("keybg").GetComponent<tk2dSprite> ().gameObject.SetActive (true);
		} else {
			GameObject.Find ("Main Camera/Anchor (LowerRight)").transform.Find ("keybg").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
		}
    }

    void Start()
    {
		// Counters and reLiveNum are reset here on every load of the scene, after Awake has cached
		// the display sprites.
		GameController.SendUserRecord ();
        m_Score = 0;
        m_Kill = 0;
		m_Coin = 0;
		reLiveNum = 1;
        m_Music = GameObject.Find("BackSound").GetComponent<AudioSource>();
        m_Music.volume = GameController.musicVolume;
        // The hero prefab is chosen by id, e.g. m_HeroID "3" loads "Prefab/HeroObj3". The rename
        // drops the "(Clone)" suffix that Instantiate adds.
        m_Hero = (GameObject)Instantiate(Resources.Load("Prefab/HeroObj" + GameController.m_HeroID), new Vector3(0,0,0), Quaternion.identity);
		m_Hero.name = "HeroObj";
        // The child named "Hero" is placed at a fixed start point. MapHinderController's Start
        // looks it up by that name, and Update reads this controller's m_Team.
        Transform _Hero = m_Hero.transform.Find ("Hero");
        _Hero.position = new Vector3(0.3625848f, 8.481092f, -1);
        m_HeroController = _Hero.GetComponent<HeroController>();
		// Counts keys "HeroUnLock0" up to "HeroUnLock" + (Count - 1) whose value is "1", so the
		// keys must run without gaps. For example, 15 entries with four set gives "04".
		int m_unLockCount = 0;
		for(int i=0;i<GameController.m_HeroUnLock.Count;i++){
			if(GameController.m_HeroUnLock [ "HeroUnLock"+i.ToString() ].ToString ()=="1"){
				m_unLockCount++;
			}
		}
		m_LockCount = m_unLockCount.ToString ().PadLeft (2, '0');
    }

    public static void PauseMusic()
    {
        // Pauses the background track if it is playing, then plays the gameover clip at effect
        // volume on a new object destroyed after the clip's length.
        if (m_Music.isPlaying)
        {
            m_Music.Pause();
        }
        GameObject _AudioChangeObject = new GameObject("AudioPlayer");
        AudioSource _AudioSource = (AudioSource)_AudioChangeObject.AddComponent("AudioSource");
        _AudioSource.clip = Resources.Load("Audio/gameover") as AudioClip;
        _AudioSource.volume = GameController.effectVolume;
        _AudioSource.Play();
        Destroy(_AudioChangeObject, _AudioSource.clip.length);
    }
    public static void ResumeMusic()
    {
        if (!m_Music.isPlaying)
        {
            m_Music.Play();
        }
    }

    void Update()
    {
		// Team size counts the hero plus the m_Team members. For example, 4 members give "05",
		// drawn as blue0 and blue5 with the tens digit dimmed because 5 is below 10. The two slots
		// cover values up to 99.
		m_TeamCount = (m_HeroController.m_Team.Count+1).ToString ().PadLeft (2, '0');
		m_Team_0.SetSprite ("blue"+m_TeamCount.Substring (0, 1));
		m_Team_1.SetSprite ("blue"+m_TeamCount.Substring (1, 1));
		if (int.Parse (m_TeamCount) < 10) {
			SetTeam0 (0.2f);
			SetTeam1 (1f);
		} else {
			SetTeam0 (1f);
			SetTeam1 (1f);
		}

		// Same layout as the team count, for the unlocked count computed in Start.
		m_Lock_0.SetSprite ("blue"+m_LockCount.Substring (0, 1));
		m_Lock_1.SetSprite ("blue"+m_LockCount.Substring (1, 1));
		if (int.Parse (m_LockCount) < 10) {
			SetLock0 (0.2f);
			SetLock1 (1f);
		} else {
			SetLock0 (1f);
			SetLock1 (1f);
		}

		GameController.m_GameTime+=Time.deltaTime;
		// numLength is the digit count before padding. For example, m_Kill 37 gives "00037" and
		// numLength 2, so the first three slots dim to 0.2 and the last two stay at 1.
		int numLength = m_Kill.ToString().Length;
		m_KillNum = m_Kill.ToString().PadLeft(5, '0');
		m_Kill_0.SetSprite ("redNum"+m_KillNum.Substring (0, 1));
		m_Kill_1.SetSprite ("redNum"+m_KillNum.Substring (1, 1));
		m_Kill_2.SetSprite ("redNum"+m_KillNum.Substring (2, 1));
		m_Kill_3.SetSprite ("redNum"+m_KillNum.Substring (3, 1));
		m_Kill_4.SetSprite ("redNum"+m_KillNum.Substring (4, 1));
		// A value of 0 still has length 1, so the last slot shows an opaque 0. Above 99999 no
		// branch matches, the alpha values stay as they were, and only the first five characters
		// are drawn.
		if (numLength == 1) {
			SetKill0 (0.2f);
			SetKill1 (0.2f);
			SetKill2 (0.2f);
			SetKill3 (0.2f);
			SetKill4 (1f);
		}
		if (numLength == 2) {
			SetKill0 (0.2f);
			SetKill1 (0.2f);
			SetKill2 (0.2f);
			SetKill3 (1f);
			SetKill4 (1f);
		}
		if (numLength == 3) {
			SetKill0 (0.2f);
			SetKill1 (0.2f);
			SetKill2 (1f);
			SetKill3 (1f);
			SetKill4 (1f);
		}
		if (numLength == 4) {
			SetKill0 (0.2f);
			SetKill1 (1f);
			SetKill2 (1f);
			SetKill3 (1f);
			SetKill4 (1f);
		}
		if (numLength == 5) {
			SetKill0 (1f);
			SetKill1 (1f);
			SetKill2 (1f);
			SetKill3 (1f);
			SetKill4 (1f);
		}
		// numLength is reused here as the score length, and below for coins.
		numLength = m_Score.ToString().Length;
		// Seven slots are used here. For example, a score of 1234 pads to "0001234" with numLength
		// 4, so slots 0 to 2 dim and slots 3 to 6 stay opaque.
		m_ScoreNum = m_Score.ToString().PadLeft(7, '0');
		m_Score_0.SetSprite ("whiteNum"+m_ScoreNum.Substring (0, 1));
		m_Score_1.SetSprite ("whiteNum"+m_ScoreNum.Substring (1, 1));
		m_Score_2.SetSprite ("whiteNum"+m_ScoreNum.Substring (2, 1));
		m_Score_3.SetSprite ("whiteNum"+m_ScoreNum.Substring (3, 1));
		m_Score_4.SetSprite ("whiteNum"+m_ScoreNum.Substring (4, 1));
		m_Score_5.SetSprite ("whiteNum"+m_ScoreNum.Substring (5, 1));
		m_Score_6.SetSprite ("whiteNum"+m_ScoreNum.Substring (6, 1));
		if (numLength == 1) {
			SetScore0 (0.2f);
			SetScore1 (0.2f);
			SetScore2 (0.2f);
			SetScore3 (0.2f);
			SetScore4 (0.2f);
			SetScore5 (0.2f);
			SetScore6 (1f);
		}
		if (numLength == 2) {
			SetScore0 (0.2f);
			SetScore1 (0.2f);
			SetScore2 (0.2f);
			SetScore3 (0.2f);
			SetScore4 (0.2f);
			SetScore5 (1f);
			SetScore6 (1f);
		}
		if (numLength == 3) {
			SetScore0 (0.2f);
			SetScore1 (0.2f);
			SetScore2 (0.2f);
			SetScore3 (0.2f);
			SetScore4 (1f);
			SetScore5 (1f);
			SetScore6 (1f);
		}
		if (numLength == 4) {
			SetScore0 (0.2f);
			SetScore1 (0.2f);
			SetScore2 (0.2f);
			SetScore3 (1f);
			SetScore4 (1f);
			SetScore5 (1f);
			SetScore6 (1f);
		}
		if (numLength == 5) {
			SetScore0 (0.2f);
			SetScore1 (0.2f);
			SetScore2 (1f);
			SetScore3 (1f);
			SetScore4 (1f);
			SetScore5 (1f);
			SetScore6 (1f);
		}
		if (numLength == 6) {
			SetScore0 (0.2f);
			SetScore1 (1f);
			SetScore2 (1f);
			SetScore3 (1f);
			SetScore4 (1f);
			SetScore5 (1f);
			SetScore6 (1f);
		}
		if (numLength == 7) {
			SetScore0 (1f);
			SetScore1 (1f);
			SetScore2 (1f);
			SetScore3 (1f);
			SetScore4 (1f);
			SetScore5 (1f);
			SetScore6 (1f);
		}
		numLength = m_Coin.ToString().Length;
		// Coins use five slots in the same way, e.g. 250 gives "00250" with slots 0 and 1 dimmed.
		m_CoinNum = m_Coin.ToString().PadLeft(5, '0');
		m_Coin_0.SetSprite ("yellowNum"+m_CoinNum.Substring (0, 1));
		m_Coin_1.SetSprite ("yellowNum"+m_CoinNum.Substring (1, 1));
		m_Coin_2.SetSprite ("yellowNum"+m_CoinNum.Substring (2, 1));
		m_Coin_3.SetSprite ("yellowNum"+m_CoinNum.Substring (3, 1));
		m_Coin_4.SetSprite ("yellowNum"+m_CoinNum.Substring (4, 1));
		if (numLength == 1) {
			SetCoin0 (0.2f);
			SetCoin1 (0.2f);
			SetCoin2 (0.2f);
			SetCoin3 (0.2f);
			SetCoin4 (1f);
		}
		if (numLength == 2) {
			SetCoin0 (0.2f);
			SetCoin1 (0.2f);
			SetCoin2 (0.2f);
			SetCoin3 (1f);
			SetCoin4 (1f);
		}
		if (numLength == 3) {
			SetCoin0 (0.2f);
			SetCoin1 (0.2f);
			SetCoin2 (1f);
			SetCoin3 (1f);
			SetCoin4 (1f);
		}
		if (numLength == 4) {
			SetCoin0 (0.2f);
			SetCoin1 (1f);
			SetCoin2 (1f);
			SetCoin3 (1f);
			SetCoin4 (1f);
		}
		if (numLength == 5) {
			SetCoin0 (1f);
			SetCoin1 (1f);
			SetCoin2 (1f);
			SetCoin3 (1f);
			SetCoin4 (1f);
		}
    }
	/// <summary>
	/// Each Set helper copies the sprite's color, changes its alpha and assigns it back. Color is a
	/// struct, so editing the copy alone would not change the sprite.
	/// </summary>
	private void SetTeam0(float value)
	{
		Color color = m_Team_0.color;
		color.a = value;
		m_Team_0.color = color;
	}
	private void SetTeam1(float value)
	{
		Color color = m_Team_1.color;
		color.a = value;
		m_Team_1.color = color;
	}
	private void SetLock0(float value)
	{
		Color color = m_Lock_0.color;
		color.a = value;
		m_Lock_0.color = color;
	}
	private void SetLock1(float value)
	{
		Color color = m_Lock_1.color;
		color.a = value;
		m_Lock_1.color = color;
	}
	private void SetKill0(float value)
	{
		Color color = m_Kill_0.color;
		color.a = value;
		m_Kill_0.color = color;
	}
	private void SetKill1(float value)
	{
		Color color = m_Kill_1.color;
		color.a = value;
		m_Kill_1.color = color;
	}
	private void SetKill2(float value)
	{
		Color color = m_Kill_2.color;
		color.a = value;
		m_Kill_2.color = color;
	}
	private void SetKill3(float value)
	{
		Color color = m_Kill_3.color;
		color.a = value;
		m_Kill_3.color = color;
	}
	private void SetKill4(float value)
	{
		Color color = m_Kill_4.color;
		color.a = value;
		m_Kill_4.color = color;
	}
	private void SetScore0(float value)
	{
		Color color = m_Score_0.color;
		color.a = value;
		m_Score_0.color = color;
	}
	private void SetScore1(float value)
	{
		Color color = m_Score_1.color;
		color.a = value;
		m_Score_1.color = color;
	}
	private void SetScore2(float value)
	{
		Color color = m_Score_2.color;
		color.a = value;
		m_Score_2.color = color;
	}
	private void SetScore3(float value)
	{
		Color color = m_Score_3.color;
		color.a = value;
		m_Score_3.color = color;
	}
	private void SetScore4(float value)
	{
		Color color = m_Score_4.color;
		color.a = value;
		m_Score_4.color = color;
	}
	private void SetScore5(float value)
	{
		Color color = m_Score_5.color;
		color.a = value;
		m_Score_5.color = color;
	}
	private void SetScore6(float value)
	{
		Color color = m_Score_6.color;
		color.a = value;
		m_Score_6.color = color;
	}
	private void SetCoin0(float value)
	{
		Color color = m_Coin_0.color;
		color.a = value;
		m_Coin_0.color = color;
	}
	private void SetCoin1(float value)
	{
		Color color = m_Coin_1.color;
		color.a = value;
		m_Coin_1.color = color;
	}
	private void SetCoin2(float value)
	{
		Color color = m_Coin_2.color;
		color.a = value;
		m_Coin_2.color = color;
	}
	private void SetCoin3(float value)
	{
		Color color = m_Coin_3.color;
		color.a = value;
		m_Coin_3.color = color;
	}
	private void SetCoin4(float value)
	{
		Color color = m_Coin_4.color;
		color.a = value;
		m_Coin_4.color = color;
	}
}
