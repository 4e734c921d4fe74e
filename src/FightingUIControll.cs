/*
 * Runs the in-battle UI. Pausing, by Escape or the pause button, sets Time.timeScale to 0, saves
 * user info, runs GameController's mission and achievement processing, and builds a pause window
 * that shows progress for the current mission's three sub-tasks; continuing destroys that window
 * and sets the time scale back to 1. Reviving either spends gems, doubling the next cost, and
 * resets hero, team, camera and enemies, or opens the shop window when gems fall short. The static
 * ResurgenceWindow and shopWindow and the pauseWindow field act as shared modal flags: while any
 * is non-null, pausing and direction input are ignored.
 */
using System;
using UnityEngine;
using System.Data;

/// <summary>
/// Scene-change handlers set Time.timeScale to 1 before LoadLevel, because the time scale is global
/// and would otherwise stay at 0 in the next scene after a pause.
/// </summary>
public class FightingUIControll : MonoBehaviour
{
    /// <summary>
    /// 任务等级图标
    /// </summary>
    public tk2dSpriteCollectionData taskLvImg;
	/// <summary>
	/// 背景图
	/// </summary>
	GameObject m_Camera;
	/// <summary>
	/// 英雄
	/// </summary>
	GameObject m_Hero;
	/// <summary>
	/// 暂停btn
	/// </summary>
	public tk2dSprite gamePauseBtn;
	/// <summary>
	/// 开始btn
	/// </summary>
	public tk2dSprite gameStartBtn;
	/// <summary>
	/// 英雄控制脚本
	/// </summary>
	HeroController m_HeroController;
	/// <summary>
	/// 游戏提示文字
	/// </summary>
	public static string[] tipStr = new string[]{"英雄和道具只有解锁之后才会在游戏中出现", "每三分钟会在地图中间出现一次传送门", "怪物会越来越厉害,我们也要给英雄升级才行", "低级道具总是感觉不那么给力,攒钱升级吧", "完成的任务等级越高，最终获得的分数加成也越高", "如果你有什么意见和建议,欢迎及时反馈给我们", "购买商城中的礼包是最划算的了", "别忘了领取达成成就的奖励", "遇到特别难以通过的任务,可以选择跳过", "叫上小伙伴们一起来玩“贪吃联盟”吧"};
	/// <summary>
	/// 是否显示暂停按钮
	/// </summary>
	public static bool showPauseBtn;
	/// <summary>
	/// 复活界面
	/// </summary>
	public static GameObject ResurgenceWindow;
	/// <summary>
	/// 商城界面
	/// </summary>
	public static GameObject shopWindow;
	/// <summary>
	/// 暂停界面
	/// </summary>
	public GameObject pauseWindow;

	// Use this for initialization
	void Start () {
		// These cached references are used by the direction handlers and by revival;
		// resurgenceBtnOnclick looks them up again if m_Camera is null.
		m_Camera = GameObject.Find ("Main Camera");
		m_Hero=GameObject.Find("Hero");
		m_HeroController = GameObject.Find ("Hero").GetComponent<HeroController> ();
	}
	
	// Update is called once per frame
	void Update () {
            // GetKey stays true on every frame the key is held, so the guard below is what stops a
            // second pause window being built while Escape is held down.
            if (Input.GetKey(KeyCode.Escape))
            {
                // Unlike the pause button, this guard also checks timeScale == 0, so Escape does
                // nothing while anything else has frozen the game.
                if(ResurgenceWindow!=null||shopWindow!=null||pauseWindow!=null||Time.timeScale==0)
                {
                    return;
                }
                Time.timeScale = 0;
                GameController.SaveUserInfo();
                // The window is created first and then parented to the camera's middle anchor;
                // localPosition is set again afterwards because reparenting keeps the world
                // position.
                pauseWindow = (GameObject)Instantiate(Resources.Load("Prefab/pauseWindow"), new Vector3(0, 0, -2), Quaternion.identity);
                //计算任务进度
                GameController.ProcessMisson();
                //计算成就
                GameController.ProcessAchieve();
                pauseWindow.transform.parent = GameObject.Find("Main Camera").transform.Find("Anchor (MiddleCenter)").transform;
                pauseWindow.transform.localPosition = new Vector3(0, 0, -2);
                // The continue button gets the "control" object as its message target and
                // startGameBtnOnclick added to its OnClick, so pressing it resumes through this
                // instance.
                pauseWindow.transform.Find("continueBtn").GetComponent<tk2dUIItem>().sendMessageTarget = GameObject.Find("control");
                pauseWindow.transform.Find("continueBtn").GetComponent<tk2dUIItem>().OnClick += startGameBtnOnclick;
                //主任务初始化
                initPauseWindowTaskInfo();
            }
	}
	/// <summary>
	/// 暂停按钮
	/// </summary>
	void pauseGameBtnOnclick()
	{
        if (ResurgenceWindow != null || shopWindow != null || pauseWindow != null)
        {
            return;
        }
		// The early return above keeps a second pause window from being stacked over an open shop,
		// revive or pause window.
		Time.timeScale = 0;
        //播放音乐
		playButtonAudio ();
        gamePauseBtn.gameObject.SetActive(false);
        gameStartBtn.gameObject.SetActive(true);
        pauseWindow = (GameObject)Instantiate(Resources.Load("Prefab/pauseWindow"), new Vector3(0, 0, -2), Quaternion.identity);
        //计算任务进度
        GameController.ProcessMisson();
        //计算成就
        GameController.ProcessAchieve();
        pauseWindow.transform.parent = GameObject.Find("Main Camera").transform.Find("Anchor (MiddleCenter)").transform;
        pauseWindow.transform.localPosition = new Vector3(0, 0, -2);
        // Saving and the mission and achievement processing all run before
        // initPauseWindowTaskInfo, which reads the counters and mission rows they may update.
        GameController.SaveUserInfo();
        //主任务初始化
        initPauseWindowTaskInfo();
       
        pauseWindow.transform.Find("continueBtn").GetComponent<tk2dUIItem>().sendMessageTarget = GameObject.Find("control");
        pauseWindow.transform.Find("continueBtn").GetComponent<tk2dUIItem>().OnClick += startGameBtnOnclick;
	}
    /// <summary>
    /// 初始化暂停界面任务进度
    /// </summary>
    void initPauseWindowTaskInfo()
    {
        // Each mission has three sub-tasks, shown in the window's TaskName0-2, TaskValue0-2,
        // TaskWanchengImg0-2 and ProgressBar0-2 children.
        for (int i = 0; i < 3; i++)
        {
            // Sub-task IDs are numbered in blocks of three per mission: with m_CurrentMission "2",
            // i = 0, 1, 2 gives IDs 4, 5 and 6.
            int _MissionNum = (int.Parse(GameController.m_CurrentMission) - 1) * 3 + i + 1;
            // The filter is a DataTable expression string, and the code reads element [0], so a
            // row with this ID has to exist in m_MissionSub.
            DataRow[] _MissionRows = GameController.m_MissionSub.Select("ID=" + _MissionNum);
            //任务说明
            pauseWindow.transform.Find("TaskName" + i).GetComponent<tk2dTextMesh>().text = _MissionRows[0]["Info"].ToString();
            // State "0" shows the progress text and hides the completion icon; any other state
            // hides the text and shows the icon.
            if (_MissionRows[0]["State"].ToString().Equals("0"))
            {
                //达成数值
                pauseWindow.transform.Find("TaskValue" + i).GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
                //任务完成图标
                pauseWindow.transform.Find("TaskWanchengImg" + i).GetComponent<tk2dSprite>().gameObject.SetActive(false);
            }
            else
            {
                //达成数值
                pauseWindow.transform.Find("TaskValue" + i).GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
                //任务完成图标
                pauseWindow.transform.Find("TaskWanchengImg" + i).GetComponent<tk2dSprite>().gameObject.SetActive(true);
            }

            int _Target = int.Parse(_MissionRows[0]["Target"].ToString());
            int count = 0;
            // Each sub-task ID maps to its own GameController counter; an ID outside 1-30 leaves
            // count at 0.
            if (_MissionNum == 1)
            {
                count = GameController.m_KillSum;
            }
            else if (_MissionNum == 2)
            {
                count = GameController.m_CoinSum;
            }
            else if (_MissionNum == 3)
            {
                count = GameController.m_ToolSum;
            }
            else if (_MissionNum == 4)
            {
                // Sub-task 4 counts unlocked heroes by reading keys HeroUnLock0 up to
                // HeroUnLock(Count-1) and counting values equal to "1".
                for (int j = 0; j < GameController.m_HeroUnLock.Count; j++)
                {
                    if (GameController.m_HeroUnLock["HeroUnLock" + j.ToString()].ToString() == "1")
                    {
                        count++;
                    }
                }
            }
            else if (_MissionNum == 5)
            {
                count = GameController.m_SkipNum;
            }
            else if (_MissionNum == 6)
            {
                count = GameController.m_KillSum;
            }
            else if (_MissionNum == 7)
            {
                // Once sub-task 7 is finished, a fixed 500 is shown instead of the live
                // single-round score.
                if (_MissionRows[0]["State"].ToString().Equals("1"))
                {
                    count = 500;
                }
                else
                {
                    count = GameController.m_SingleScore;
                }

            }
            else if (_MissionNum == 8)
            {
                count = GameController.m_AchieveReLive;
            }
            else if (_MissionNum == 9)
            {
                count = GameController.m_XlbSum;
            }
            else if (_MissionNum == 10)
            {
                count = GameController.m_XcqCoinSum;
            }
            else if (_MissionNum == 11)
            {
                count = GameController.m_KillZZGSum;
            }
            else if (_MissionNum == 12)
            {
                count = GameController.m_BoomKillSum;
            }
            else if (_MissionNum == 13)
            {
                count = GameController.m_GtdpSum;
            }
            else if (_MissionNum == 14)
            {
                // The round time is truncated to whole units by the int cast.
                count = (int)GameController.m_RoundTime;
            }
            else if (_MissionNum == 15)
            {
                count = GameController.m_KillMap1Sum;
            }
            else if (_MissionNum == 16)
            {
                count = GameController.m_Coins2Sum;
            }
            else if (_MissionNum == 17)
            {
                count = GameController.m_KillMap2Sum;
            }
            else if (_MissionNum == 18)
            {
                count = GameController.m_BingKillSum;
            }
            else if (_MissionNum == 19)
            {
                count = GameController.m_DlwKillSum;
            }
            else if (_MissionNum == 20)
            {
                count = GameController.m_SjKillSum;
            }
            else if (_MissionNum == 21)
            {
                count = GameController.m_KillMap4Sum;
            }
            else if (_MissionNum == 22)
            {
                count = GameController.m_LbxKillSum;
            }
            else if (_MissionNum == 23)
            {
                count = GameController.m_QtzKillUfoSum;
            }
            else if (_MissionNum == 24)
            {
                count = GameController.m_KillMap3Sum;
            }
            else if (_MissionNum == 25)
            {
                count = GameController.m_LblXcqSum;
            }
            else if (_MissionNum == 26)
            {
                count = GameController.m_KillMap1Sum2;
            }
            else if (_MissionNum == 27)
            {
                count = GameController.m_HlwKillSum;
            }
            else if (_MissionNum == 28)
            {
                count = GameController.m_SingleScore;
            }
            else if (_MissionNum == 29)
            {
                count = GameController.m_BoomKillSum2;
            }
            else if (_MissionNum == 30)
            {
                count = GameController.m_SbKillJzsSum;
            }
            // The text is capped at the target, so count 12 with target 10 shows "10/10"; when
            // count equals target the else branch gives the same text.
            if (count > _Target)
            {
                pauseWindow.transform.Find("TaskValue" + i).GetComponent<tk2dTextMesh>().text = _Target + "/" + _Target;
            }
            else
            {
                pauseWindow.transform.Find("TaskValue" + i).GetComponent<tk2dTextMesh>().text = count + "/" + _Target;
            }
            // The bar gets the uncapped ratio, so 12/10 gives 1.2; because this is float division,
            // a target of 0 gives infinity or NaN rather than an exception.
            pauseWindow.transform.Find("ProgressBar" + i).GetComponent<tk2dUIProgressBar>().Value = (float)count / _Target;
        }


        // The mission number doubles as the sprite ID in taskLvImg, so mission 3 shows sprite 3.
        pauseWindow.transform.Find("LvBg/LvNumImg").GetComponent<tk2dSprite>().SetSprite(taskLvImg, int.Parse(GameController.m_CurrentMission));
    }
	/// <summary>
	/// 开始按钮
	/// </summary>
	void startGameBtnOnclick()
	{
        //播放音乐
		playButtonAudio ();          
        gamePauseBtn.gameObject.SetActive(true);
        gameStartBtn.gameObject.SetActive(false);
        // pauseWindow is not set to null; the guards still clear because Unity's overloaded ==
        // treats a destroyed object as null once destruction completes at the end of the frame.
        Destroy(pauseWindow);
        showPauseBtn = true;
       
		Time.timeScale = 1;
	}
    /// <summary>
    /// 返回主界面
    /// </summary>
    void backMainMenuBtnOnclick()
    {
        //播放音乐
        playButtonAudio();
        GameController.SaveUserInfo();
        Time.timeScale = 1;
        // showUIIndex tells the main menu scene which panel to open; selectRoleOnclick sets it to
        // the role panel instead.
        MainMenu.showUIIndex = MainMenu.showMainMenuUI;
        Application.LoadLevel("mainMenu");
    }
    /// <summary>
    /// 再来一局
    /// </summary>
    void againGameBtnOnclick()
    {
        //播放音乐
        playButtonAudio();
        Time.timeScale = 1;
        GameController.SaveUserInfo();
        // Unlike the return-to-menu path, this sets the time scale before saving; either way both
        // happen before the scene load.
        Application.LoadLevel("ResultUI");
    }
    /// <summary>
    /// 复活按钮
    /// </summary>
    public void resurgenceBtnOnclick()
    {
        //判断金币是否充足
        if (GameController.m_GemNum < SenceController.reLiveNum)
        {
            // If gems are short and the shop is already open, the click is ignored, so only one
            // shop window exists at a time.
            if (shopWindow != null)
            {
                return;
            }
            //播放音乐
            playButtonAudio();
            shopWindow = (GameObject)Instantiate(Resources.Load("Prefab/shopWindow"), new Vector3(0, 0, -2), Quaternion.identity);
            shopWindow.transform.parent = GameObject.Find("Main Camera").transform.Find("Anchor (MiddleCenter)").transform;
            shopWindow.transform.localPosition = new Vector3(0, 0, -2);
            // The shop replaces the revive window: it is scaled down to 0.48, and then
            // ResurgenceWindow is destroyed.
            shopWindow.transform.localScale = new Vector3(0.48f, 0.48f, 1);
            Destroy(ResurgenceWindow);
        }
        else
        {
            // The cost is paid and then doubled for the next revive: with reLiveNum 2 the player
            // pays 2 and the next revive costs 4.
            GameController.m_GemNum -= SenceController.reLiveNum;
            SenceController.reLiveNum <<= 1;//左移一位 相当于*2
            //初始化摄像机 英雄信息
            if (m_Camera == null)
            {
                m_Camera = GameObject.Find("Main Camera");
                m_Hero = GameObject.Find("Hero");
                m_HeroController = GameObject.Find("Hero").GetComponent<HeroController>();
            }
            //销毁复活界面
            Destroy(ResurgenceWindow);
            SenceController.ResumeMusic();
            GameController.AddAchieveReLive();
            //清楚地图上所有的物件
            GameObject[] _Enemys = GameObject.FindGameObjectsWithTag("Enemy");
            // Each tagged object's parent is destroyed, which removes the whole enemy root rather
            // than only the tagged child; this is done for both the Enemy and EnemySub tags.
            foreach (GameObject _Enemy in _Enemys)
            {
                Destroy(_Enemy.transform.parent.gameObject);
            }
            _Enemys = GameObject.FindGameObjectsWithTag("EnemySub");
            foreach (GameObject _Enemy in _Enemys)
            {
                Destroy(_Enemy.transform.parent.gameObject);
            }
            //设置背景图和英雄位置
            m_Camera.transform.position = new Vector3(0, 0, -10);
            m_Hero.transform.position = new Vector3(0, 0, -1);

            // The hero is brought back to full HP with a full blood bar and faces "Down" in both
            // the current and the requested direction.
            m_HeroController.m_CurrentHp = m_HeroController.m_Hp;
            m_HeroController.m_BloodBar.Value = 1;
            m_HeroController.m_CurrentDirection = m_HeroController.m_Direction = "Down";
            // Speed is found by a two-step lookup: for hero ID 1 at hero level 3, the value stored
            // under "Level_1_3" is read first, and that value then completes the key
            // "Speed_1_<value>".
            m_HeroController.m_Speed = float.Parse(GameController.m_HtHeroInfo["Speed_" + m_HeroController.m_HeroID + "_" + GameController.m_HtHeroInfo["Level_" + m_HeroController.m_HeroID + "_" + GameController.m_HeroLevel["HeroLevel" + m_HeroController.m_HeroID].ToString()].ToString()].ToString());
            // Team speed is reset to match the hero's base speed.
            m_HeroController.m_TeamSpeed = m_HeroController.m_Speed;
            //英雄团队信息 设置英雄的血为满
            for (int i = 0; i < m_HeroController.m_Team.Count; i++)
            {
                // Each team entry's string form is used as a GameObject name, and its child "Hero"
                // holds the HeroSubController.
                Transform _TeamHero = GameObject.Find(m_HeroController.m_Team[i].ToString()).transform.Find("Hero");
                if (i == 0)
                {
                    _TeamHero.position = new Vector3(m_Hero.transform.position.x, m_Hero.transform.position.y + 1.5f, m_Hero.transform.position.z);
                }
                else
                {
                    Transform _PrevTeamHero = GameObject.Find(m_HeroController.m_Team[i - 1].ToString()).transform.Find("Hero").GetComponent<tk2dSpriteAnimator>().transform;
                    _TeamHero.position = new Vector3(_PrevTeamHero.position.x, _PrevTeamHero.position.y + 1.5f, _PrevTeamHero.position.z);
                }
                HeroSubController _TeamHeroScript = _TeamHero.GetComponent<HeroSubController>();
                _TeamHeroScript.m_CurrentHp = _TeamHeroScript.m_Hp;
                _TeamHeroScript.m_BloodBar.Value = 1;
                _TeamHeroScript.m_Direction = _TeamHeroScript.m_CurrentDirection = "Down";
                // Queued commands are cleared so team members do not replay movement from before
                // the revive.
                _TeamHeroScript.m_CommandList.Clear();
                _TeamHeroScript.m_LastDistance = 999.999f;
            }
            // A successful revive also counts as another play in m_PlayTimes.
            GameController.m_PlayTimes++;
            Time.timeScale = 1;
        }
    }
    /// <summary>
    /// 选角色
    /// </summary>
    void selectRoleOnclick()
    {
        //播放音乐
        playButtonAudio();
        Time.timeScale = 1;
        MainMenu.showUIIndex = MainMenu.showRoleUI;
        Application.LoadLevel("mainMenu");
    }
    /// <summary>
    /// 再斗一次
    /// </summary>
    void againStartBtnOnclick()
	{
        //播放音乐
		playButtonAudio ();
        Time.timeScale = 1;
		Application.LoadLevel ("Demo");
	}
    /// <summary>
    /// 播放按钮音乐
    /// </summary>
    void playButtonAudio()
	{
        // Each click creates its own temporary AudioPlayer object, which is destroyed after the
        // clip's length, so quick repeated clicks can overlap.
        GameObject _AudioPlayer = new GameObject("AudioPlayer");
        AudioSource _AudioSource = _AudioPlayer.AddComponent("AudioSource") as AudioSource;
        _AudioSource.clip = Resources.Load("Audio/button") as AudioClip;
        // The volume is read from GameController.effectVolume each time a sound plays, so a change
        // to it applies to the next click.
        _AudioSource.volume = GameController.effectVolume;
        _AudioSource.Play();
        Destroy(_AudioPlayer, _AudioSource.clip.length);
	}
    /// <summary>
    /// 初始化复活界面信息
    /// </summary>
    public static void initResurgenceInfo()
    {
        // ResurgenceWindow has to be assigned before this static method is called, and the Main
        // Camera must carry a SenceController for the score and kill values.
        ResurgenceWindow.transform.Find("fenValue").GetComponent<tk2dTextMesh>().text = "" + GameObject.Find("Main Camera").GetComponent<SenceController>().m_Score;
        // The coin count shown here is read straight from PlayerPrefs "Coin", not from
        // GameController.
        ResurgenceWindow.transform.Find("MoneyNum").GetComponent<tk2dTextMesh>().text = "" + PlayerPrefs.GetInt("Coin");
        ResurgenceWindow.transform.Find("ThisKilledValue").GetComponent<tk2dTextMesh>().text = "" + GameObject.Find("Main Camera").GetComponent<SenceController>().m_Kill;
        ResurgenceWindow.transform.Find("KilledNumBg/fenNum").GetComponent<tk2dTextMesh>().text = "" + GameController.m_TopScore;
        // The revive button label shows the current gem cost, which resurgenceBtnOnclick doubles
        // after each paid revive.
        ResurgenceWindow.transform.Find("ResurgenceBtn/num").GetComponent<tk2dTextMesh>().text = "x" + SenceController.reLiveNum;

    }
    /// <summary>
    /// 获取游戏提示
    /// </summary>    
    public static string getTipStr()
    {
        // The int overload of Random.Range excludes its upper bound, so the index always falls
        // between 0 and tipStr.Length - 1.
        return tipStr[UnityEngine.Random.Range(0, tipStr.Length)];
    }
    #region 英雄操控
    /// <summary>
    /// 向左走
    /// </summary>
    void heroLeftOnclick()
    {
        // Direction input is ignored while any modal window is open or time is frozen; otherwise
        // it plays the click sound and sets the requested direction on the hero controller.
        if (ResurgenceWindow != null || shopWindow != null || pauseWindow != null || Time.timeScale == 0)
        {
            return;
        }
        playButtonAudio();
        m_HeroController.m_Direction = "Left";
    }
    /// <summary>
    /// 向右走
    /// </summary>
    void heroRightOnclick()
    {
        if (ResurgenceWindow != null || shopWindow != null || pauseWindow != null || Time.timeScale == 0)
        {
            return;
        }
        playButtonAudio();
        m_HeroController.m_Direction = "Right";
    }
    /// <summary>
    /// 向上走
    /// </summary>
    void heroUpOnclick()
    {
        if (ResurgenceWindow != null || shopWindow != null || pauseWindow != null || Time.timeScale == 0)
        {
            return;
        }
        playButtonAudio();
        m_HeroController.m_Direction = "Up";
    }
    /// <summary>
    /// 向下走
    /// </summary>
    void heroDownOnclick()
    {
        if (ResurgenceWindow != null || shopWindow != null || pauseWindow != null || Time.timeScale == 0)
        {
            return;
        }
        playButtonAudio();
        m_HeroController.m_Direction = "Down";
    }
	#endregion
    /// <summary>
    /// Shows the shop toast with the given text and credits the clicked item's gems, coins and
    /// price to GameController.
    /// </summary>
    void messgae(string str)
    {
        shopWindow.transform.Find("toastWindow").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		shopWindow.transform.Find ("toastWindow/TextMesh0").GetComponent<tk2dTextMesh> ().text = str;
		// The item index is page * 3 + clicked slot, so page 1, slot 2 reads entry 5 of the
		// parallel shopGem, shopCoin and shopPrice arrays.
		GameController.m_GemNum+=FightingShopControl.shopGem[FightingShopControl.shopPageIndex * 3 + fightingShopBuy.onclickIndex];
        GameController.m_CoinNum += FightingShopControl.shopCoin[FightingShopControl.shopPageIndex * 3 + fightingShopBuy.onclickIndex];
        GameController.m_Pay += ControllOnclickEvent.shopPrice[3 * FightingShopControl.shopPageIndex + fightingShopBuy.onclickIndex];
    }
    /// <summary>
    /// Only shows the toast message, with no changes to gems, coins or pay.
    /// </summary>
    void messgaeFail(string str)
    {
        shopWindow.transform.Find("toastWindow").GetComponent<tk2dSprite>().gameObject.SetActive(true);
        shopWindow.transform.Find("toastWindow/TextMesh0").GetComponent<tk2dTextMesh>().text = str;
    }
	
}
