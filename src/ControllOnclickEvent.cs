/*
 * A partial MonoBehaviour holding the main-menu button callbacks and the menu state they share. It
 * runs the help carousel, the settings window and the hero-info and recharge popups. The settings
 * controls are kept in step with the static volumes and key-button flag on GameController. Upgrade
 * and unlock buttons store a window constant in the static curSecondConfirm before
 * showSecondConfirmWindow runs, either at once or 0.5 s later through Invoke after the current
 * window closes. The file also holds the shop tables as parallel static arrays indexed by item,
 * and Start chooses between the role-creation window and verUpdate.
 */
using UnityEngine;

public partial class ControllOnclickEvent : MonoBehaviour {

    /// <summary>
    /// Sprite ids used in the help window: 0 is an unselected page dot, 1 is the selected dot, and
    /// 2 + curIndex is the picture for help page curIndex.
    /// </summary>
    public tk2dSpriteCollectionData helpspriteData;
    public string noMoneyTipStr = string.Empty;

    public tk2dSpriteCollectionData roleIconspriteData;

    public tk2dSpriteCollectionData starSpriteData,moneySpriteDate;
    /***************************任务*****************************/
    
    string[] taskIconName=new string[]{"cmzs_down_04","money","dxq","suo","taskIcon","taskIcon10","Score","zuanshi","xlb","xcq","zz_left_03","zd","zhao2","taskIcon600","door1",
        "coins2","door2","bing", "dlw", "sj", "door5", "lbx", "qtz_0_down_02", "door3", "xcq", "zz_left_03", "hlw_0_down_02", "Score", "zd", "sb_0_down_02"};

    /// <summary>
    /// Sprite collection that holds the task icons.
    /// </summary>
    public tk2dSpriteCollectionData taskIconData;

    float taskStep = 1.3f;
    bool moveTask2 = true;
    bool moveTask3 = true;
    string titleStr = "本局任务提示";
    
    /***************************end任务*****************************/

    /***************************成就*****************************/
    bool needAddListItemChengjiu=true;

    /// <summary>
    /// The help callbacks look up the child objects "Info" (tk2dTextMesh) and "helpImg"
    /// (tk2dSprite) by name on every click, so renaming either child breaks the help carousel.
    /// </summary>
    public tk2dSprite helpWindow;
    public tk2dSprite MainUI;
    public tk2dSprite roleMainUI;
    public tk2dSprite ToastWindow;
    public tk2dSprite aboutWindow;
    public tk2dSprite taskTiaoguoWindow;
    public tk2dSprite menuWindow;
    public tk2dSprite unlockWindow; 
    public tk2dSprite taskLoadingWindow;
    public tk2dSprite SecondaryConfirmationWindow;
    public tk2dSprite challengeWindow;
    
    public tk2dSpriteCollectionData taskLvImg;
    public tk2dSpriteCollectionData sliderData;
    /// <summary>
    /// Full-screen cover behind popups. Each show callback here activates it before opening a
    /// window, and the matching exit callback deactivates it.
    /// </summary>
    public tk2dSprite shelterSprite;
    public tk2dSprite rechargeWindow;
    public tk2dSprite setWindow;
    public tk2dSprite heroInfoWindow;
    public tk2dSprite rankTaskChengjiuWindow;
    public tk2dSprite rankWindow;
    public tk2dUILayout chengjiuListItem;
    public tk2dSpriteCollectionData chengjiuIconLvImgData;
    /// <summary>
    /// Static, so one list is shared by every instance of this component.
    /// </summary>
    public static tk2dUILayout[] layoutArrChengJiu;
    public tk2dSpriteCollectionData medalData;

    /***************************end成就*****************************/

    /****************排行榜******************/
    public tk2dUILayout[] layoutArrRank;
    public tk2dUILayout rankListItem;
    bool needAddListItemRank = true;
    int rankTime=0;
    int rankType = 0;
    /****************END排行榜******************/


    public tk2dSprite msgWindow;
    public tk2dSprite shopWindow;
    private int showTitleIndex=1;
    public tk2dSprite creadRoleWindow;

    public tk2dUIScrollableArea roleIconScrollableArea;

    public tk2dSprite roleSprite;

    public tk2dSprite toolsImgSprite;

    public tk2dTextMesh toolsInfoTextMesh;

    public tk2dUIToggleControl CheckboxRole;
    public tk2dSprite CheckBoxBarrier;

    public tk2dTextMesh toolsNameTextMesh;
    public tk2dSpriteCollectionData spriteDate,roleShowDate,ToolsSpriteDate,starSpriteDate;
    float diaphaneityStep=0.02f;

    public tk2dTextMesh tools_up_money;
    public tk2dSprite starImg1;
    public tk2dSprite starImg2;
    public tk2dSprite starImg3;
    public tk2dSprite enableOnclickShengjiBtn;

    public tk2dTextMesh moneyNum;
    public tk2dTextMesh zuanshiNum;
    public tk2dSpriteAnimator toolsUp_bottom_Anim;
    public tk2dSpriteAnimator toolsUp_up_Anim;
    /// <summary>
    /// Static, so it is shared by every instance of this component.
    /// </summary>
    public static GameObject loadingWidow;

    tk2dUILayout[] layoutArr;

    #region 读取广告所用变量

    public static AndroidJavaClass jc;
    public static AndroidJavaObject jo;
    /// <summary>
    /// Values stored in curSecondConfirm to pick which confirmation the second-confirmation window
    /// shows. Each value from 0 to 11 is used once.
    /// </summary>
    public const int roleShengjinWindow=0;
	public const int toolsShengjiWindow=1;
	public const int roleUnlockWindow=2;
	public const int toolsUnlockWindow=3;
	public const int shopBuyWindow=4;
	public const int roleGemShengjiWindow=5;
	public const int upNoMoneyWindow=6;		//钱不够
	public const int failedToConnection=7;
	public const int heroIsLock=8;	//提示浏览器获取一个英雄走过小于800米的奖励
	public const int challengeGameNoMoney=9;	
	public const int isPayMoneyChanllengeGame=10;
    public const int updateApk = 11;
    #endregion

    #region 窗口

    //设置窗口按钮索引值
    public const int setWindowIndex = 0;
    //关于窗口按钮索引值
    public const int aboutWindowIndex = 1;
    //帮助窗口按钮索引值
    public const int helpWindowIndex = 2;
    //信息窗口按钮索引值
    public const int msgWindowIndex = 3;
    //商店窗口按钮索引值
    public const int shopWindowIndex = 4;
    //创建角色窗口按钮索引值
    public const int creadRoleWindowIndex = 5;
    //二次确认信息窗口按钮索引值
    public const int SecondaryConfirWindowIndex = 6;
    //英雄信息窗口按钮索引值
    public const int heroInfoWindowIndex = 7;
    //成就或任务信息窗口按钮索引值
    public const int rankTaskChengjiuWindowIndex = 8;
    //任务跳过窗口按钮索引值
    public const int taskTiaoguoWindowIndex = 9;
    //通知窗口按钮索引值
    public const int ToastWindowIndex = 10;
    //解锁窗口按钮索引值
    public const int unlockWindowIndex = 11;
    //胜利窗口按钮索引值
    public const int windowWinIndex = 12;
    //排行窗口按钮索引值
    public const int rankWindowIndex = 13;
    //挑战用户输入信息窗口索引值
    public const int challengeWindowIndex = 14;
    #endregion
    /// <summary>
    /// Help page texts indexed by curIndex. They run parallel to helpIcon and to sprite ids 2 to 9
    /// in helpspriteData.
    /// </summary>
    string[] helpInfo = new string[]{
        "手指在屏幕上划动,队伍就会跟着转弯.",
        "怪物靠近时,英雄们会自动攻击他!",
        "有落单的英雄出现,立即靠近,拉他入伙!",
        "会利用道具的英雄才是好英雄.",
        "力量不断涌入,你的英雄更加强大了!",
        "工欲善其事,必先利其器.",
        "想要得到高分,当然要先完成各种任务.",
        "勇敢的少年,快和贪吃英雄们一起创造奇迹吧!"
    };
    /// <summary>
    /// Unity replaces this eight-slot initializer with the array set in the Inspector. Its length
    /// drives the carousel's wrap-around, so it must not exceed the eight entries of helpInfo,
    /// which is indexed with the same curIndex.
    /// </summary>
    public tk2dSprite[] helpIcon=new tk2dSprite[8];

    int taskTiaoguoBtnIndex=0;
    /// <summary>
    /// Moves the help carousel back one page, wrapping from the first page to the last. The text,
    /// the picture and the page dots are then refreshed together.
    /// </summary>
    public void helpOnClickEventLeft()
    {
        playButtonAudio();
        if (curIndex > 0)
        {
            curIndex--;
        }
        else
        {
            // Wrap case: with eight icons, curIndex 0 becomes 7.
            curIndex = helpIcon.Length - 1;
        }
        helpWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = helpInfo[curIndex];
        // The page picture is offset by two past the dot sprites. For example, curIndex 3 selects
        // sprite 5.
        helpWindow.transform.Find("helpImg").GetComponent<tk2dSprite>().SetSprite(helpspriteData, 2 + curIndex);
        // Only the dot at curIndex gets the selected sprite, and every other dot is reset, so
        // exactly one dot is lit after each click.
        for (int i = 0; i < helpIcon.Length; i++)
        {
            if (i == curIndex)
            {
                helpIcon[i].SetSprite(helpspriteData, 1);
            }
            else
            {
                helpIcon[i].SetSprite(helpspriteData, 0);
            }
        }
    }
    /// <summary>
    /// Moves the help carousel forward one page, wrapping from the last page back to 0. The refresh
    /// steps are the same as in helpOnClickEventLeft.
    /// </summary>
    public void helpOnClickEventRigth()
    {
        playButtonAudio();
        if (curIndex < helpIcon.Length - 1)
        {
            curIndex++;
        }
        else
        {
            // Wrap case: with eight icons, curIndex 7 becomes 0.
            curIndex = 0;
        }
        helpWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = helpInfo[curIndex];
        helpWindow.transform.Find("helpImg").GetComponent<tk2dSprite>().SetSprite(helpspriteData, 2 + curIndex);
        for (int i = 0; i < helpIcon.Length; i++)
        {
            if (i == curIndex)
            {
                helpIcon[i].SetSprite(helpspriteData,1);
            }
            else
            {
                helpIcon[i].SetSprite(helpspriteData,0);
            }
        }
    }
    /// <summary>
    /// Opens the help window with the scale animation. curIndex is not reset, so the window shows
    /// the page last set by the arrow callbacks.
    /// </summary>
    public void showHelpWindow()
    {
        playButtonAudio();
        shelterSprite.gameObject.SetActive(true);
        showScaleWindow(helpWindow, helpWindowIndex);
    }
    /// <summary>
    /// Hides the cover first, then closes the window through the shared scale-exit routine.
    /// </summary>
    public void eixtHelpWindow()
    {
        playButtonAudio();
        shelterSprite.gameObject.SetActive(false);
        exitScaleWindow();
    }

	//加价按钮
	private void roleShengjiBtnOnclick(){
        playButtonAudio();
        curSecondConfirm = roleShengjinWindow;
        eixtWindow();
        Invoke("showSecondConfirmWindow", 0.5f);
	}





	//解锁英雄按钮
	private void roleUnlockOnclickEvent(){
		// Goes straight to roleSuoOnclick, which plays no button sound, so this path is silent,
		// unlike the other buttons.
		roleSuoOnclick();
	}

	//钻石加价按钮
	private void roleGemShengjiOnclickEvent(){
        playButtonAudio();
        curSecondConfirm = roleGemShengjiWindow;
        eixtWindow();
        Invoke("showSecondConfirmWindow", 0.5f);
	}

    //充值弹窗
    private void showRechargeWindowBtn() {
        playButtonAudio();
        shelterSprite.gameObject.SetActive(true);
        rechargeWindow.gameObject.SetActive(true);
        rechargeWindow.transform.Find("rechargeInfo").GetComponent<tk2dTextMesh>().text = "充值1000000绿豆?";
    }
    //充值弹窗确定按钮
    private void rechargeWindowExitBtn() {
        playButtonAudio();
        shelterSprite.gameObject.SetActive(false);
        rechargeWindow.gameObject.SetActive(false);
    }
    //设置弹窗
    private void showSetWindowBtn() {
        // Opens the settings window and copies the current GameController values into the
        // controls. A volume of exactly 0 means muted: the checkbox is on, the slider sits at 0
        // and the "1"-suffixed sprites are used. SetScrollPercentWithoutEvent moves the sliders
        // without firing their drag handlers, which would otherwise write the value back into
        // GameController.
        playButtonAudio();
        shelterSprite.gameObject.SetActive(true);
        showScaleWindow(setWindow, setWindowIndex);
        if (GameController.musicVolume == 0f)
        {
            setWindow.transform.Find("yinyueSlider").GetComponent<tk2dUIScrollbar>().SetScrollPercentWithoutEvent(0f);
            setWindow.transform.Find("yinyueCheckbox").GetComponent<tk2dUIToggleControl>().IsOn = true;
            setWindow.transform.Find("yinyueSlider/Background").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicbg1");
            setWindow.transform.Find("yinyueSlider/Background/BarStartPosition/ThumbButton/ButtonGraphic").GetComponent<tk2dSprite>().SetSprite(sliderData, "musicBtn1");
            setWindow.transform.Find("yinyueSlider/Background/ProgressBarHighlight").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicBar1");
        }
        else
        {
            setWindow.transform.Find("yinyueSlider").GetComponent<tk2dUIScrollbar>().SetScrollPercentWithoutEvent(GameController.musicVolume);
            setWindow.transform.Find("yinyueCheckbox").GetComponent<tk2dUIToggleControl>().IsOn = false;
            setWindow.transform.Find("yinyueSlider/Background").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicbg");
            setWindow.transform.Find("yinyueSlider/Background/BarStartPosition/ThumbButton/ButtonGraphic").GetComponent<tk2dSprite>().SetSprite(sliderData, "musicBtn");
            setWindow.transform.Find("yinyueSlider/Background/ProgressBarHighlight").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicBar");
        }
        if (GameController.effectVolume == 0f)
        {
            setWindow.transform.Find("YinxiaoCheckbox").GetComponent<tk2dUIToggleControl>().IsOn = true;
            setWindow.transform.Find("yinxiaoSlider").GetComponent<tk2dUIScrollbar>().SetScrollPercentWithoutEvent(0f);
            setWindow.transform.Find("yinxiaoSlider/Background").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicbg1");
            setWindow.transform.Find("yinxiaoSlider/Background/BarStartPosition/ThumbButton/ButtonGraphic").GetComponent<tk2dSprite>().SetSprite(sliderData, "musicBtn1");
            setWindow.transform.Find("yinxiaoSlider/Background/ProgressBarHighlight").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicBar1");
        }
        else
        {
            setWindow.transform.Find("YinxiaoCheckbox").GetComponent<tk2dUIToggleControl>().IsOn = false;
            setWindow.transform.Find("yinxiaoSlider").GetComponent<tk2dUIScrollbar>().SetScrollPercentWithoutEvent(GameController.effectVolume);
            setWindow.transform.Find("yinxiaoSlider/Background").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicbg");
            setWindow.transform.Find("yinxiaoSlider/Background/BarStartPosition/ThumbButton/ButtonGraphic").GetComponent<tk2dSprite>().SetSprite(sliderData, "musicBtn");
            setWindow.transform.Find("yinxiaoSlider/Background/ProgressBarHighlight").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicBar");
        }
        // IsShowKeyButton is stored as a string. Only "0" turns the checkbox off, and any other
        // value shows it on.
        if (GameController.IsShowKeyButton == "0")
        {
            setWindow.transform.Find("xinshouCheckbox").GetComponent<tk2dUIToggleControl>().IsOn = false;

        }
        else
        {
            setWindow.transform.Find("xinshouCheckbox").GetComponent<tk2dUIToggleControl>().IsOn = true;
        }
    }
    /// <summary>
    /// Reads the checkbox state after the toggle has changed it, and stores "1" for on and "0" for
    /// off.
    /// </summary>
    private void keyButtonCheckBoxOnclick()
    {
        playButtonAudio();
        if (setWindow.transform.Find("xinshouCheckbox").GetComponent<tk2dUIToggleControl>().IsOn)
        {
            GameController.IsShowKeyButton = "1";

            Debug.Log("GameController.IsShowKeyButton=1");
        }
        else
        {
            GameController.IsShowKeyButton = "0";

        }
    }
    /// <summary>
    /// Closes the settings window. No values are saved here, because each control writes its value
    /// into GameController as it changes.
    /// </summary>
    private void setWindowExitBtn() {
        playButtonAudio();
        shelterSprite.gameObject.SetActive(false);
        exitScaleWindow();
    }
    //音效复选框监听事件
    void effectCheckBoxOnclick()
    {
        playButtonAudio();
        // Checkbox on means mute: the slider and effectVolume go to 0. Turning it off restores
        // 0.5, not the value in use before muting.
        if (setWindow.transform.Find("YinxiaoCheckbox").GetComponent<tk2dUIToggleControl>().IsOn)
        {
            setWindow.transform.Find("yinxiaoSlider").GetComponent<tk2dUIScrollbar>().SetScrollPercentWithoutEvent(0f);
            GameController.effectVolume = 0f;
            setWindow.transform.Find("yinxiaoSlider/Background").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicbg1");
            setWindow.transform.Find("yinxiaoSlider/Background/BarStartPosition/ThumbButton/ButtonGraphic").GetComponent<tk2dSprite>().SetSprite(sliderData, "musicBtn1");
            setWindow.transform.Find("yinxiaoSlider/Background/ProgressBarHighlight").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicBar1");

        }
        else
        {
            setWindow.transform.Find("yinxiaoSlider").GetComponent<tk2dUIScrollbar>().SetScrollPercentWithoutEvent(0.5f);
            GameController.effectVolume = 0.5f;
            setWindow.transform.Find("yinxiaoSlider/Background").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicbg");
            setWindow.transform.Find("yinxiaoSlider/Background/BarStartPosition/ThumbButton/ButtonGraphic").GetComponent<tk2dSprite>().SetSprite(sliderData, "musicBtn");
            setWindow.transform.Find("yinxiaoSlider/Background/ProgressBarHighlight").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicBar");
        }
    }
    //音乐复选框监听事件
    void MusicCheckBoxOnclick()
    {
        playButtonAudio();
        // Same mute rule as the effect checkbox: on sets musicVolume to 0, and off restores a
        // fixed 0.5.
        if (setWindow.transform.Find("yinyueCheckbox").GetComponent<tk2dUIToggleControl>().IsOn)
        {
            setWindow.transform.Find("yinyueSlider").GetComponent<tk2dUIScrollbar>().SetScrollPercentWithoutEvent(0f);
            setWindow.transform.Find("yinyueSlider/Background").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicbg1");
            setWindow.transform.Find("yinyueSlider/Background/BarStartPosition/ThumbButton/ButtonGraphic").GetComponent<tk2dSprite>().SetSprite(sliderData, "musicBtn1");
            setWindow.transform.Find("yinyueSlider/Background/ProgressBarHighlight").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicBar1");
            GameController.musicVolume = 0f;
        }
        else
        {
            setWindow.transform.Find("yinyueSlider").GetComponent<tk2dUIScrollbar>().SetScrollPercentWithoutEvent(0.5f);
            setWindow.transform.Find("yinyueSlider/Background").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicbg");
            setWindow.transform.Find("yinyueSlider/Background/BarStartPosition/ThumbButton/ButtonGraphic").GetComponent<tk2dSprite>().SetSprite(sliderData, "musicBtn");
            setWindow.transform.Find("yinyueSlider/Background/ProgressBarHighlight").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicBar");
            GameController.musicVolume = 0.5f;
        }
        // Music volume takes effect at once on the shared Loading.source. The effect callbacks
        // only store effectVolume and play nothing here.
        Loading.source.volume = GameController.musicVolume;
    }
    //设置背景音乐滑动条监听事件
    void musicSliderOnDrag()
    {
        // The slider's Value becomes the music volume directly.
        GameController.musicVolume = setWindow.transform.Find("yinyueSlider").GetComponent<tk2dUIScrollbar>().Value;

        // Keeps the checkbox tied to the volume. Dragging off 0 while muted clears the checkbox
        // and restores the normal sprites. Dragging to exactly 0 sets the checkbox and uses the
        // "1" sprites. For any other non-zero drag, only the volume changes.
        if (setWindow.transform.Find("yinyueCheckbox").GetComponent<tk2dUIToggleControl>().IsOn && GameController.musicVolume != 0f)
        {
            setWindow.transform.Find("yinyueCheckbox").GetComponent<tk2dUIToggleControl>().IsOn = false;
            setWindow.transform.Find("yinyueSlider/Background").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicbg");
            setWindow.transform.Find("yinyueSlider/Background/BarStartPosition/ThumbButton/ButtonGraphic").GetComponent<tk2dSprite>().SetSprite(sliderData, "musicBtn");
            setWindow.transform.Find("yinyueSlider/Background/ProgressBarHighlight").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicBar");
        }
        else if (GameController.musicVolume == 0f)
        {
            setWindow.transform.Find("yinyueCheckbox").GetComponent<tk2dUIToggleControl>().IsOn = true;
            setWindow.transform.Find("yinyueSlider/Background").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicbg1");
            setWindow.transform.Find("yinyueSlider/Background/BarStartPosition/ThumbButton/ButtonGraphic").GetComponent<tk2dSprite>().SetSprite(sliderData, "musicBtn1");
            setWindow.transform.Find("yinyueSlider/Background/ProgressBarHighlight").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicBar1");
        }
        Loading.source.volume = GameController.musicVolume;
    }
    //设置音效滑动条监听事件
    void effectSliderOnDrag()
    {
        // Same sync as musicSliderOnDrag, except no audio source is updated.
        GameController.effectVolume = setWindow.transform.Find("yinxiaoSlider").GetComponent<tk2dUIScrollbar>().Value;
        if (setWindow.transform.Find("YinxiaoCheckbox").GetComponent<tk2dUIToggleControl>().IsOn && GameController.effectVolume != 0f)
        {
            setWindow.transform.Find("YinxiaoCheckbox").GetComponent<tk2dUIToggleControl>().IsOn = false;
            setWindow.transform.Find("yinxiaoSlider/Background").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicbg");
            setWindow.transform.Find("yinxiaoSlider/Background/BarStartPosition/ThumbButton/ButtonGraphic").GetComponent<tk2dSprite>().SetSprite(sliderData, "musicBtn");
            setWindow.transform.Find("yinxiaoSlider/Background/ProgressBarHighlight").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicBar");
        }
        else if (GameController.effectVolume == 0f)
        {
            setWindow.transform.Find("YinxiaoCheckbox").GetComponent<tk2dUIToggleControl>().IsOn = true;
            setWindow.transform.Find("yinxiaoSlider/Background").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicbg1");
            setWindow.transform.Find("yinxiaoSlider/Background/BarStartPosition/ThumbButton/ButtonGraphic").GetComponent<tk2dSprite>().SetSprite(sliderData, "musicBtn1");
            setWindow.transform.Find("yinxiaoSlider/Background/ProgressBarHighlight").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicBar1");
        }
    }

    /// <summary>
    /// While the tools UI is shown, the button opens a tool confirmation at once, with no delay.
    /// The lock table key is built from the 0-based lastOnclickIndex plus one, so index 0 reads
    /// "ToolUnLock1". The value "0" selects the unlock confirmation, and any other value selects
    /// the upgrade confirmation. Otherwise, the hero info is filled in by initHeroInfo before the
    /// window is shown behind the cover.
    /// </summary>
    private void ShowheroInfoWindow() {
        if (MainMenu.isShowToolsUI)
        {
            if (GameController.m_ToolUnLock["ToolUnLock" + (ToolsOnclickEvent.lastOnclickIndex + 1)].ToString()=="0")
            {
                curSecondConfirm = toolsUnlockWindow;
                playButtonAudio();
                showSecondConfirmWindow();
                
            }
            else
            {
                curSecondConfirm = toolsShengjiWindow;
                playButtonAudio();
                showSecondConfirmWindow(); 
            }
        }
        else
        {
            playButtonAudio();
            shelterSprite.gameObject.SetActive(true);
            initHeroInfo();
            showWindow(heroInfoWindow, heroInfoWindowIndex);
        }
    }

	//品质升级按钮
	private void toolsShengjiBtnOnclickEvent(){
        
	}

	//解锁
	void roleSuoOnclick(){
        // Stores the role-unlock confirmation, closes the current window and opens the
        // confirmation 0.5 s later, looked up by name through Invoke.
        curSecondConfirm = roleUnlockWindow;
        eixtWindow();
        Invoke("showSecondConfirmWindow", 0.5f);
	}
    /// <summary>
    /// Static, so the choice stored by a button stays in place until showSecondConfirmWindow runs,
    /// including across the 0.5 s Invoke delay. It holds one of the window constants above.
    /// </summary>
    public static int curSecondConfirm = 0;
	
	public tk2dUILayout shopListItem;

    public static int shopPageIndex;
	/// <summary>
	/// Current help page, kept between 0 and helpIcon.Length - 1 by the two arrow callbacks. It is
	/// static, so the page is shared by all instances.
	/// </summary>
	static int curIndex=0;
    /// <summary>
    /// The nine shop items. shopCoin, shopGem, shopPrice and privilegeId are read at the same
    /// index. For example, index 4 pairs 22000 coins, 0 gems, price 2 and privilege id 0.
    /// </summary>
    public static string[] shopName = new string[]{
        "小量黄豆",
        "中量黄豆",
        "大量黄豆",
        "小量绿豆",
        "中量绿豆",
        "大量绿豆",
        "小型礼包",
        "中型礼包",
        "大型礼包"
    };
    /// <summary>
    /// The five items of the second shop list, parallel to shopCoinCM, shopGemCM and shopPriceCM.
    /// For example, index 1 pairs 0 coins, 50 gems and price 2.
    /// </summary>
    public static string[] shopCaimanName = new string[]{ 
       
        "联盟彩漫",
        "回忆彩漫",
        "挑战彩漫",
        "召唤彩漫",
        "永恒彩漫"
    };
    public static int channelId = 0;

    /// <summary>
    /// The first three items give no coins, only the gems in shopGem.
    /// </summary>
    public static int[] shopCoin = new int[] {
        0,
        0,
        0,
        10000,
        22000,
        50000,
        15000,
        50000,
        100000
    };
    public static int[] shopGem = new int[] {
        10,
        22,
        50,
        0,
        0,
        0,
        10,
        30,
        60
    };
    public static int[] shopCoinCM = new int[] { 
        20000,
        0,
        50000,
        100000,
        120000
    };
    public static int[] shopGemCM = new int[] { 
         0,
         50,
         0,
         50,
         60
    };
    public static int[] shopPriceCM = new int[] { 
        2, 
        2,
        4,
        5,
        6
    };
    /// <summary>
    /// Must keep the same nine-entry length as shopName and the other shop arrays.
    /// </summary>
    public static int[] shopPrice=new int[]{
		1,
		2,
		4,
		1,
		2,
		4,
		2,
		4,
		6
	};
    /// <summary>
    /// Entries range from -1 to 2. Items 0 and 3 carry -1, while every other item carries 0, 1 or
    /// 2.
    /// </summary>
    public static int[] privilegeId = new int[] { 
        -1, 
        0, 
        1,
        -1,
        0,
        1,
        0,
        1, 
        2 
    };
	public tk2dUILayout[] layoutArrShop;

    /// <summary>
    /// Starts false.
    /// </summary>
    bool isHaveAddListItemShop=false;

    public tk2dSpriteCollectionData shopImgData;

    tk2dSprite task1ListItem;
    tk2dSprite task2ListItem;
    tk2dSprite task3ListItem;

    /// <summary>
    /// Starts fully at 0.
    /// </summary>
    float loadingInfoDiaphaneity=0f;


    /// <summary>
    /// Window shown before the current one, with its window index starting at 0.
    /// </summary>
    tk2dSprite curShowBeforeWindow;
    int beforeWindowIndex=0; 


    public tk2dSpriteCollectionData roleSpriteDate;
    /// <summary>
    /// Both network flags start false.
    /// </summary>
    bool netIsConnect = false;
    bool netUIIsClosed=false;
    // Use this for initialization
    void Start () {
        // Sets the static isRoleUIShop to true before anything else. A new user, marked by the
        // string "0", gets the role-creation window over the cover, and any other user goes to
        // verUpdate.
        isRoleUIShop=true;
        if(GameController.isNewUser=="0"){
            creadRoleWindow.gameObject.SetActive(true);
            //创建角色时出现的窗口 占屏幕

            shelterSprite.gameObject.SetActive(true);
        }
        else{
            verUpdate();
        }
      
        

        // Caches the menu window color and the "aboutBtn" text color at startup. Start therefore
        // expects menuWindow to have a child named "aboutBtn" with a tk2dTextMesh.
        menuWindowColor=menuWindow.color;

        menuTextColor=menuWindow.transform.Find("aboutBtn").GetComponent<tk2dTextMesh>().color;

		
        // Baseline height of the role sprite, recorded once at startup.
        roleSpriteY=roleSprite.transform.position.y;
    }
	
    /// <summary>
    /// Window animation flags, all false at start. They are static, so every instance shares one
    /// set.
    /// </summary>
    private static bool upWindow = false;
    private static bool downWindow = false;
    private static bool scaleBig = false;
    private static bool scaleSmall = false;
    private static bool fadeOn = false;
    private static bool fadeOff = false;

    //当前窗体显示的窗口索引值
    public static int curWindowIndex;
    //当前窗体
    public static tk2dSprite curWindow = null;
    /// <summary>
    /// Window animation speed, shared statically.
    /// </summary>
    private static float windowSpeed = 10f;

    /// <summary>
    /// Animation progress values. They start at 0 and are public statics, so other classes can read
    /// or reset them.
    /// </summary>
    public static float scaleNum = 0f;
    public static float fadeNum = 0f;
    Color menuWindowColor;
    Color menuTextColor;

    private float RoleUpDownDistance;
    /// <summary>
    /// Per-step movement of the role sprite. The movement starts upward.
    /// </summary>
    private float roleUpDownStep=0.14f; 
    private bool isRoleUp=true;
    private float roleSpriteY;

    private string updateUrl;

//我的排行信息
    rankBean myRankInfo;
    //对应排行类型的排行信息
    rankBean[] rankInfo;
    /// <summary>
    /// Static flag that Start sets to true.
    /// </summary>
    public static bool isRoleUIShop=false;
    /// <summary>
    /// Challenge and countdown values kept as strings rather than numbers.
    /// </summary>
    private string challengeHeaderId;
    private string challengeMaxScoreName;
    private string challengeMaxScore;
    private string surplusDay;
    private string surplusHour;
    private string surplusMinutes;
    private string surplusSecond;
    private string curRankId;//当前排名
    private string historyMaxRankId;//历史最高排名
    private string isFree;//是否收费
}
