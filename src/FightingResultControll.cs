/*
 * Runs the popup layer shown after a fight: buttons that return to the menu or replay, an in-game
 * shop, a challenge-mode entry window filled from a server reply, and toast and confirmation
 * dialogs. Every window goes through one shared slot (curWindow, curWindowIndex). Update animates
 * that slot, sliding it along y or scaling it between 0.75 and 1, according to four static flags
 * that the show and exit methods set. Challenge entry is a chain: showNetWaiting starts a 15
 * second timer, getChallengeInfo posts the request, parseChallengeInfo splits the reply, and
 * exitNetWaiting picks between the challenge window and a retry dialog. Shop purchases go out
 * through ControllOnclickEvent.jo; messgae credits the bought item and messgaeFail only shows a
 * toast, and both then restore the shop window.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

using UnityEngine;

/// <summary>
/// Most window state here is static, so it outlives Application.LoadLevel and is reachable from the
/// static show and exit methods. Start resets the four motion flags so a reloaded scene does not
/// resume an old animation.
/// </summary>
public class FightingResultControll : MonoBehaviour {
    /// <summary>
    /// Mask behind the popups. It is switched on before any window or dialog appears and off when
    /// the shop, the challenge window or a confirmation dialog is dismissed.
    /// </summary>
    public tk2dSprite shelterSprite;
    public tk2dSprite ToastWindow;//通用错误提示窗口
    public tk2dSprite shopWindow;// 商店窗口
    public tk2dSprite SecondaryConfirmationWindow;//二次确认窗口
    public tk2dSprite challengeWindow;// 闯关模式开始窗口

    public tk2dSpriteCollectionData roleSpriteDate;
    public tk2dSpriteCollectionData roleIconspriteData;

    public tk2dUILayout shopListItem;// 商店购买列表项
    /// <summary>
    /// Also the row offset into the nine-entry shop tables below: entry = 3 * shopPageIndex + row.
    /// It is static, so its value carries across scene loads until the shop sets it again.
    /// </summary>
    public static int shopPageIndex = 0;// 商店页数索引 [黄豆页，绿豆页，礼包页]

    /// <summary>
    /// Guards shopInitInfo so the list rows are instantiated once per instance; later openings of
    /// the shop reuse layoutArrShop.
    /// </summary>
    private bool isHaveAddListItemShop = false;// 已经添加了商店购买列表项

    public tk2dUILayout[] layoutArrShop;// 商店购买列表项数组
    public tk2dSpriteCollectionData shopImgData;// 商店图片数据

    /// <summary>
    /// Codes stored in curSecondConfirm. showSecondConfirmWindow uses them to pick the dialog text,
    /// and secondConfirmBtnOnclick uses them to pick the action.
    /// </summary>
    public const int failedToConnection = 1;//获取闯关的相关信息失败
    public const int challengeGameNoMoney = 2;//没有钱挑战游戏
    public const int isPayMoneyChanllengeGame = 3;//用钱挑战游戏
    public const int shopBuyWindow = 4;//商店购买

    /// <summary>
    /// True while a challenge request is pending. parseChallengeInfo clears it on success, so
    /// exitNetWaiting reads a still-true value as failure or timeout.
    /// </summary>
    private bool netIsConnect = false;
    /// <summary>
    /// Set once the current wait has been resolved either way, so a second exitNetWaiting call for
    /// the same wait does nothing.
    /// </summary>
    private bool netUIIsClosed = false;

    /// <summary>
    /// These strings come from parseChallengeInfo and are copied into the challenge window as they
    /// stand. Only challengeHeaderId is parsed as a number, by initChallengeInfo.
    /// </summary>
    private string challengeHeaderId;//闯关模式队长
    private string challengeMaxScoreName;//挑战榜单玩家姓名
    private string challengeMaxScore;//挑战榜单当期最高分
    private string surplusDay;//活动剩余时间（天）
    private string surplusHour;//活动剩余时间（时）
    private string surplusMinutes;//活动剩余时间（分）
    private string surplusSecond;//活动剩余时间（秒）
    private string curRankId;//本期玩家名次
    private string historyMaxRankId;//玩家历史排位
    private string isFree;//是否免费

    /// <summary>
    /// At most one of these four is set at a time: each show or exit method sets its own flag and
    /// clears the other three, and Update runs only the first set branch.
    /// </summary>
    private static bool upWindow = false;//窗口上升
    private static bool downWindow = false;//窗口下降
    private static bool scaleBig = false;//窗口变大
    private static bool scaleSmall = false;//窗口变小

    /// <summary>
    /// The five tables are parallel, indexed by 3 * page + row. For example, page 2 row 0 gives
    /// index 6: 10 gems, 15000 coins, price 2, badge frame 0.
    /// </summary>
    public static int[] shopGem = new int[] {10,22,50,0,0,0,10,30,60};//每次出售Gem数量
    public static int[] shopCoin = new int[] { 0, 0, 0, 10000, 22000, 50000, 15000, 50000, 100000 };//每次出售Coin数量
    public static string[] shopName = new string[] { "小量黄豆", "中量黄豆", "大量黄豆", "小量绿豆", "中量绿豆", "大量绿豆", "小型礼包", "中型礼包", "大型礼包" };//商品名称索引
    public static int[] shopPrice = new int[] { 1, 2, 4, 1, 2, 4, 2, 4, 6 };//商品价格
    /// <summary>
    /// A value of -1 hides the badge on that row; any other value is used as a sprite index into
    /// shopImgData.
    /// </summary>
    public static int[] privilegeId = new int[] { -1, 0, 1, -1, 0, 1, 0, 1, 2 };//每个商品的优惠属性


    /// <summary>
    /// Holds one of the window index constants at the bottom of the class, and selects the start
    /// and rest positions in showWindow and Update.
    /// </summary>
    public static int curWindowIndex = 0;//当前显示界面索引
    public static tk2dSprite curWindow;// 显示的窗口

    public static int curSecondConfirm = 0;//哪一个二次确认

    /// <summary>
    /// Y step per frame for the sliding windows. showWindow resets it to 10, and Update reduces it
    /// on the way up and grows it on the way down.
    /// </summary>
    private static float windowSpeed = 10;//窗口运动速度控制

    /// <summary>
    /// Scale of the popping windows. It runs from 0.75 to 1 in steps of 0.02 per frame, so a full
    /// pop takes 13 frames.
    /// </summary>
    public static float scaleNum = 0;//呈小变大的比例倍数
    public static float fadeNum = 0;//消失动画参数控制

    /// <summary>
    /// The window that showBeforWindow slides back after a toast closes. beforeWindowIndex holds
    /// its slide index and is set only by messgae.
    /// </summary>
    private tk2dSprite curShowBeforeWindow = null;
    private int beforeWindowIndex = 0;

    void Start() {
        scaleBig = false;
        upWindow = false;
        downWindow = false;
        scaleSmall = false;
        ControllOnclickEvent.isRoleUIShop = false;
    }

    /// <summary>
    /// Each click gets its own temporary AudioSource object, destroyed after the clip length, so
    /// rapid clicks overlap instead of cutting each other off.
    /// </summary>
    private void playButtonAudio() {
        GameObject t_ButtonObj = new GameObject("AudioPlayer");
        AudioSource t_ButtonAudioSource = (AudioSource)t_ButtonObj.AddComponent("AudioSource");
        t_ButtonAudioSource.clip = Resources.Load("Audio/button") as AudioClip;
        t_ButtonAudioSource.volume = GameController.effectVolume;
        t_ButtonAudioSource.Play();
        Destroy(t_ButtonObj, t_ButtonAudioSource.clip.length);
    }

    private void playTipAudio() {
        GameObject t_Obj = new GameObject("AudioPlayer");
        AudioSource t_AudioSource = (AudioSource)t_Obj.AddComponent("AudioSource");
        t_AudioSource.clip = Resources.Load("Audio/tips") as AudioClip;
        t_AudioSource.volume = GameController.effectVolume;
        t_AudioSource.Play();
        Destroy(t_Obj, t_AudioSource.clip.length);
    }

    #region 返回商店按钮事件
    private void backToShopOnclick() {
        playButtonAudio();
        // The target screen index is stored before the load; it is static, so it survives the
        // scene change.
        MainMenu.showUIIndex = MainMenu.showRoleUI;
        Application.LoadLevel("mainMenu");
    }
    #endregion

    #region 再次游戏按钮事件
    private void againGameOnclick() {
        playButtonAudio();
        //普通模式
        if (GameController.m_ChallengeMode == 0) {
            // curWindow is static and would still refer to this scene's window after the load, so
            // it is cleared first.
            curWindow = null;
            Application.LoadLevel("Demo");
        } else {
            // In challenge mode nothing loads yet. The scene changes only after the reply arrives
            // and the player confirms in the challenge window.
            showNetWaiting();//挑战模式获取相关的资料
            StartCoroutine(getChallengeInfo());
        }
    }
    #endregion

    #region 挑战返回按钮事件
    private void backOnclick() {
        playButtonAudio();
        MainMenu.showUIIndex = MainMenu.showMainMenuUI;
        Application.LoadLevel("mainMenu");
    }
    #endregion

    #region 进入商店界面
    private void showShopWindow() {
        playButtonAudio();
        shelterSprite.gameObject.SetActive(true);//打开商店窗口遮罩
        shopPageIndex = 0;//商店界面索引初始为黄豆界面
        // shopInitInfo must run before the tab handler below, because the tab handler fills the
        // rows it creates in layoutArrShop.
        shopInitInfo();//商店界面初始化
        zuanshiOptionCardClickEvent();
        // showWindow hides whatever window is current at once, then slides the shop up from y -70.
        showWindow(shopWindow, shopWindowIndex);//商店窗口弹出
    }
    #endregion

    #region 商店界面钱选项按钮事件
    /// <summary>
    /// 商店界面钱选项按钮事件
    /// </summary>
    private void moneyOptionCardClickEvent() {
        playButtonAudio();
        // Highlights the chosen tab (background shown, darker brown text), dims the other two,
        // then refills the three channel 0 rows for page 1.
        shopPageIndex = 1;//商店界面索引设置为钱界面
        shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
        shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
        shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
        shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.5f, 0.3f, 0.2f); ;
        shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.45f, 0.56f, 0.6f); ;
        shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.45f, 0.56f, 0.6f); ;
        initShowInfoMM();
    }
    #endregion

    #region 商店界面礼包选项按钮事件
    /// <summary>
    /// 商店界面礼包选项按钮事件
    /// </summary>
    private void libaoOptionCardClickEvent() {
        playButtonAudio();
        // Same tab switch as the money tab, for page 2. On this page each row shows both a coin
        // and a gem count.
        shopPageIndex = 2;//商店界面索引设置为礼包界面
        shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
        shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
        shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
        shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.45f, 0.56f, 0.6f); ;
        shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.5f, 0.3f, 0.2f); ;
        shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.45f, 0.56f, 0.6f); ;
        initShowInfoMM();
    }
    #endregion

    #region 商店界面黄豆选项事件
    /// <summary>
    /// 商店界面黄豆选项按钮事件
    /// </summary>
    private void zuanshiOptionCardClickEvent() {
        // With channel 0 this selects page 0 like the other tabs. With channel 1 the tabs and
        // divider lines are hidden and a single five-row list is filled instead. For any other
        // channelId only the page index changes.
        playButtonAudio();
        shopPageIndex = 0;//商店界面索引设置为黄豆界面
        if (ControllOnclickEvent.channelId == 0) {
            shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
            shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.5f, 0.3f, 0.2f); ;
            shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.45f, 0.56f, 0.6f); ;
            shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.45f, 0.56f, 0.6f); ;
            initShowInfoMM();
        } else if (ControllOnclickEvent.channelId == 1) {
            shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardText").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
            shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardText").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
            shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardText").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
            shopWindow.transform.Find("ShopWindowInfo/lowerOptionCardLine1").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            shopWindow.transform.Find("ShopWindowInfo/lowerOptionCardLine").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            initShopInfoCM();
        }
    }
    #endregion

    #region 商店初始化界面
    /// <summary>
    /// 商店初始化界面
    /// </summary>
    private void shopInitInfo() {
        // rowCount must match what the fill methods expect: initShowInfoMM touches rows 0 to 2 and
        // initShopInfoCM rows 0 to 4. Any other channelId leaves rowCount at 0.
        if (!isHaveAddListItemShop) {
            int rowCount = 0;
            if (ControllOnclickEvent.channelId == 0) {
                rowCount = 3;
            } else if (ControllOnclickEvent.channelId == 1) {
                rowCount = 5;
            }
            // Hides the template, so only its clones appear in the list.
            shopListItem.transform.gameObject.SetActive(false);
            //限定滚动列表的起点
            float startPos = 0;
            //限定滚动列表单元所占长度
            float unitLength = 1.15f;
            //设置可见区域和正文区域
            shopWindow.transform.Find("ShopWindowInfo/ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().VisibleAreaLength = 3.45f;
            // The content is rowCount * 1.15 long. For example, 5 rows give 5.75 against a visible
            // length of 3.45, so the list scrolls. 3 rows give exactly 3.45, so it does not.
            shopWindow.transform.Find("ShopWindowInfo/ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().ContentLength = rowCount * unitLength;
            //定义/初始化滚动列表数组
            layoutArrShop = new tk2dUILayout[rowCount];
            for (int i = 0; i < rowCount; i++) {
                //实例化滚动列表的单元item
                layoutArrShop[i] = Instantiate(shopListItem) as tk2dUILayout;
                //将单元设置为滚动列表的子物体，以使滚动列表的滑动操作可以辐射到单元物体
                layoutArrShop[i].transform.parent = shopWindow.transform.Find("ShopWindowInfo/ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().contentContainer.transform;
                //以ContentContainer为父物体，计算单元物体在滚动列表中的位置
                layoutArrShop[i].transform.localPosition = new Vector3(0, startPos, 0);
                //设置为开启
                layoutArrShop[i].transform.gameObject.SetActive(true);
                //下一个单元的y坐标减小，即向下延伸一个单元长度
                startPos -= unitLength;
                // Renames the buy button to its row number. initShowInfoMM later finds the price
                // label through the path i + "/Text", which works only after this rename.
                layoutArrShop[i].transform.Find("Btn_buy").GetComponent<tk2dSprite>().name = "" + i;
            }
        }
        // Set even when no rows were made, so a later opening never retries the setup.
        isHaveAddListItemShop = true;

    }
    #endregion

    #region 初始化商店商品显示信息（渠道0）
    /// <summary>
    /// 初始化商店商品显示信息
    /// </summary>
    private void initShowInfoMM() {
        // Fills the three rows for shopPageIndex. For example, page 1 row 2 uses index 5: name
        // shopName[5], "x50000", price 4 and badge frame 1.
        for (int i = 0; i < 3; i++) {
            layoutArrShop[i].transform.Find("shopName").GetComponent<tk2dTextMesh>().text = "" + shopName[3 * shopPageIndex + i];
            // The gift page shows a combined coin and gem block; the other two pages show a single
            // count line.
            if (shopPageIndex == 2) {
                layoutArrShop[i].transform.Find("numValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
                layoutArrShop[i].transform.Find("numTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
                layoutArrShop[i].transform.Find("libao").GetComponent<tk2dSprite>().gameObject.SetActive(true);
                layoutArrShop[i].transform.Find("libao/moneyValue").GetComponent<tk2dTextMesh>().text = "x" + shopCoin[3 * shopPageIndex + i];
                layoutArrShop[i].transform.Find("libao/zuanshiValue").GetComponent<tk2dTextMesh>().text = "x" + shopGem[3 * shopPageIndex + i];
            } else {
                layoutArrShop[i].transform.Find("numValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
                layoutArrShop[i].transform.Find("numTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
                layoutArrShop[i].transform.Find("libao").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            }

            // The gem page shows gems and the other pages show coins. On the gift page this text
            // is written while it is hidden.
            if (shopPageIndex == 0) {
                layoutArrShop[i].transform.Find("numValue").GetComponent<tk2dTextMesh>().text = "x" + shopGem[3 * shopPageIndex + i];
            } else {
                layoutArrShop[i].transform.Find("numValue").GetComponent<tk2dTextMesh>().text = "x" + shopCoin[3 * shopPageIndex + i];
            }

            if (privilegeId[3 * shopPageIndex + i] == -1) {
                layoutArrShop[i].transform.Find("privilegeImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            } else {
                layoutArrShop[i].transform.Find("privilegeImg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
                layoutArrShop[i].transform.Find("privilegeImg").GetComponent<tk2dSprite>().SetSprite(shopImgData, privilegeId[3 * shopPageIndex + i]);
            }

            // The item image frame is 3 * (page + 1) + row, so page 0 uses frames 3 to 5, page 1
            // uses 6 to 8 and page 2 uses 9 to 11.
            layoutArrShop[i].transform.Find("shopImg").GetComponent<tk2dSprite>().SetSprite(shopImgData, 3 * (shopPageIndex + 1) + i);
            layoutArrShop[i].transform.Find(i + "/Text").GetComponent<tk2dTextMesh>().text = "￥" + shopPrice[3 * shopPageIndex + i];
        }
    }
    #endregion

    #region 初始化商店商品显示信息（渠道1）
    /// <summary>
    /// 初始化商店商品显示信息
    /// </summary>
    private void initShopInfoCM() {
        // Reads the channel 1 tables in ControllOnclickEvent by row alone, with no page offset.
        // Rows 3 and 4 get the combined layout, row 1 a gem line, and rows 0 and 2 a coin line.
        for (int i = 0; i < 5; i++) {
            layoutArrShop[i].transform.Find("shopName").GetComponent<tk2dTextMesh>().text = ControllOnclickEvent.shopCaimanName[i];
            if (i > 2) {
                layoutArrShop[i].transform.Find("numValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
                layoutArrShop[i].transform.Find("numTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
                layoutArrShop[i].transform.Find("libao").GetComponent<tk2dSprite>().gameObject.SetActive(true);
                layoutArrShop[i].transform.Find("libao/moneyValue").GetComponent<tk2dTextMesh>().text = "+" + ControllOnclickEvent.shopCoinCM[i];
                layoutArrShop[i].transform.Find("libao/zuanshiValue").GetComponent<tk2dTextMesh>().text = "+" + ControllOnclickEvent.shopGemCM[i];
            } else if (i == 1) {
                layoutArrShop[i].transform.Find("numValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
                layoutArrShop[i].transform.Find("numTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
                layoutArrShop[i].transform.Find("libao").GetComponent<tk2dSprite>().gameObject.SetActive(false);
                layoutArrShop[i].transform.Find("numTitle").GetComponent<tk2dTextMesh>().text = "赠送黄豆:";
                layoutArrShop[i].transform.Find("numValue").GetComponent<tk2dTextMesh>().text = "+" + ControllOnclickEvent.shopGemCM[i];
            } else {
                layoutArrShop[i].transform.Find("numValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
                layoutArrShop[i].transform.Find("numTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
                layoutArrShop[i].transform.Find("libao").GetComponent<tk2dSprite>().gameObject.SetActive(false);
                layoutArrShop[i].transform.Find("numTitle").GetComponent<tk2dTextMesh>().text = "赠送绿豆:";
                layoutArrShop[i].transform.Find("numValue").GetComponent<tk2dTextMesh>().text = "+" + ControllOnclickEvent.shopCoinCM[i];
            }

            // Images are looked up by name, "shopCM1" to "shopCM5", and no row shows a badge in
            // this channel.
            layoutArrShop[i].transform.Find("shopImg").GetComponent<tk2dSprite>().SetSprite(shopImgData, "shopCM" + (i + 1));
            layoutArrShop[i].transform.Find("privilegeImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
        }
    }
    #endregion

    #region 退出商店窗口按钮事件
    private void exitShopWindow() {
        playButtonAudio();
        shelterSprite.gameObject.SetActive(false);
        // The shop slides down; Update hides it once it reaches y -70.
        eixtWindow();
    }
    #endregion

    #region 显示等待获取挑战模式的相关资料
    /// <summary>
    /// 显示等待获取挑战模式的相关资料
    /// </summary>
    private void showNetWaiting() {
        playTipAudio();
        if (!shelterSprite.gameObject.activeSelf) {
            shelterSprite.gameObject.SetActive(true);
        }
        // showScaleWindow hides any current window and pops the toast from scale 0.75.
        showScaleWindow(ToastWindow, ToastWindowIndex);
        ToastWindow.transform.Find("TextMesh").GetComponent<tk2dTextMesh>().text = "正在获取挑战模式的相关资料,\n请保持网络的通畅...";
        // Starts a new wait: pending, and not yet resolved.
        netIsConnect = true;
        netUIIsClosed = false;
        // This is the timeout. If no reply has cleared netIsConnect within 15 seconds,
        // exitNetWaiting shows the connection-failed dialog instead. An earlier wait's timer is
        // dropped, so it cannot end this one.
        CancelInvoke("exitNetWaiting");
        Invoke("exitNetWaiting", 15f);
    }
    #endregion

    #region 退出等待获取挑战模式的相关资料
    /// <summary>
    /// 退出等待获取挑战模式的相关资料
    /// </summary>
    private void exitNetWaiting() {
        // If netIsConnect is still set, the request failed or timed out. If it is clear, parsing
        // succeeded, or this wait was already handled (netUIIsClosed), as when the timer fires
        // after a failure.
        if (netIsConnect) {
            // Marks the wait as resolved before the dialog opens, so the timer firing later
            // returns without doing anything.
            netIsConnect = false;
            netUIIsClosed = true;
            curSecondConfirm = failedToConnection;
            showSecondConfirmWindow();
        } else {
            //已经关闭过则不再处理
            if (netUIIsClosed) {
                return;
            }
            netUIIsClosed = true;
            // Shrinks the waiting toast, loads the parsed strings into the challenge window, then
            // slides it up from y -73.
            exitScaleWindow();
            shelterSprite.gameObject.SetActive(false);
            initChallengeInfo();
            shelterSprite.gameObject.SetActive(true);
            showWindow(challengeWindow, challengeWindowIndex);
        }
    }
    #endregion

    #region 初始化闯关界面信息
    /// <summary>
    /// 初始化闯关界面信息
    /// </summary>
    private void initChallengeInfo() {
        // Needs parseChallengeInfo to have run first. int.Parse throws on a non-numeric id. The
        // hero row is id * 4; for example, id "2" reads row 8.
        challengeWindow.transform.Find("heroName").GetComponent<tk2dTextMesh>().text = "本期队长：" + GameController.m_HeroInfo.Rows[int.Parse(challengeHeaderId) * 4]["Name"].ToString();
        challengeWindow.transform.Find("infoBg1/scoreNum").GetComponent<tk2dTextMesh>().text = challengeMaxScore;
        challengeWindow.transform.Find("infoBg1/roleName").GetComponent<tk2dTextMesh>().text = "玩家:" + challengeMaxScoreName;
        challengeWindow.transform.Find("day").GetComponent<tk2dTextMesh>().text = surplusDay;
        challengeWindow.transform.Find("hour").GetComponent<tk2dTextMesh>().text = surplusHour;
        challengeWindow.transform.Find("minute").GetComponent<tk2dTextMesh>().text = surplusMinutes;
        challengeWindow.transform.Find("second").GetComponent<tk2dTextMesh>().text = surplusSecond;
        challengeWindow.transform.Find("infobg2/curRank").GetComponent<tk2dTextMesh>().text = curRankId;
        challengeWindow.transform.Find("infobg2/historyRank").GetComponent<tk2dTextMesh>().text = historyMaxRankId;
        challengeWindow.transform.Find("infobg2/name").GetComponent<tk2dTextMesh>().text = "玩家姓名";
        // The icon name is built as "role_" + hero id + "_" + level, with the level taken from
        // m_HeroLevel under the key "HeroLevel" + id.
        challengeWindow.transform.Find("infobg2/Sprite0/roleIcon").GetComponent<tk2dSprite>().SetSprite(roleIconspriteData, "role_" + GameController.m_HeroID + "_" + GameController.m_HeroLevel["HeroLevel" + GameController.m_HeroID].ToString());


        //队长显示
        challengeWindow.transform.Find("hero").GetComponent<tk2dSprite>().SetSprite(roleSpriteDate, int.Parse(challengeHeaderId));
    }
    #endregion

    #region 进入闯关游戏
    /// <summary>
    /// 进入闯关游戏
    /// </summary>
    private void intoChallengeGame() {
        // A free attempt starts the challenge at once, without the paid dialog.
        if (isFree.Equals("1")) {
            // The challenge is played with the server's captain id as the hero, and curWindow is
            // cleared before the scene changes.
            GameController.m_HeroID = challengeHeaderId;
            curWindow = null;
            Application.LoadLevel("Demo");
            return;
        }
        // Any value other than "1" leads to the paid-entry dialog.
        curSecondConfirm = isPayMoneyChanllengeGame;
        eixtWindow();
        // The 0.5 second delay lets the challenge window slide away before showScaleWindow takes
        // over curWindow and the motion flags.
        Invoke("showSecondConfirmWindow", 0.5f);
    }
    #endregion

    #region 退出闯关模式窗口按钮事件
    private void exitChallengeWindow() {
        playTipAudio();
        shelterSprite.gameObject.SetActive(false);
        eixtWindow();
    }
    #endregion

    private void showSecondConfirmWindow() {
        if (!shelterSprite.gameObject.activeSelf) {
            shelterSprite.gameObject.SetActive(true);
        }
        // Scales the dialog in first, then writes its text. For a code with no case here, such as
        // shopBuyWindow, the text already set on the dialog is left as it is.
        showScaleWindow(SecondaryConfirmationWindow, SecondaryConfirWindowIndex);
        switch (curSecondConfirm) {
            case failedToConnection:
                SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = "获取资料失败,请确认网络通畅后再试.";
                SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = "";
                SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "重  试";
                break;
            case challengeGameNoMoney:
                SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = "黄豆不够啦,购买后再来挑战吧!";
                SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = "";
                SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "购  买";
                break;
            case isPayMoneyChanllengeGame:
                SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = "今日您已经免费挑战过了,再次挑战需要花费一个黄豆的入场费,继续挑战吗?";
                SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = "";
                SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "挑  战";
                break;
        }
    }

    #region 服务器获取闯关模式信息
    /// <summary>
    /// 服务器获取闯关模式信息
    /// </summary>
    private IEnumerator getChallengeInfo() {
        // Posts the device id as the single form field "Imei".
        string url = "http://203.0.113.4:3001/tclmfindleader";

        WWWForm form = new WWWForm();
        form.AddField("Imei", GameController.m_Imei);

        WWW www = new WWW(url, form);

        // The coroutine resumes once the request finishes. Any error is treated as a timeout.
        yield return www;
        // netIsConnect is still true here, so exitNetWaiting shows the retry dialog at once. The
        // pending 15 second timer then finds the wait resolved and returns.
        if (www.error != null) {
            Debug.Log("error:::");
            exitNetWaiting();
        } else {
            Debug.Log("getData:::" + www.text);
            //challengeHeaderId,challengerName,challengeScore,curRankId,historyMaxRankId,time,isFree
            parseChallengeInfo(www.text);
        }
    }
    #endregion
    /// <summary>
    /// 解析获取的闯关模式信息
    /// </summary>
    /// <param name="str">获取的闯关模式信息</param>
    private void parseChallengeInfo(string str) {
        // For example, "3#p,900#1,2,3,4#5#7#1" gives captain "3", top player "p" with "900", 1 day
        // 2 hours 3 minutes 4 seconds left, current rank "5", best rank "7" and free "1". A reply
        // with fewer than six fields is a failure, with netIsConnect still true.
        string[] infoFields = Regex.Split(str, "#", RegexOptions.IgnoreCase);
        if (infoFields.Length < 6) {
            exitNetWaiting();
            return;
        }

        challengeHeaderId = infoFields[0];
        curRankId = infoFields[3];
        historyMaxRankId = infoFields[4];
        isFree = infoFields[5];
        // The second field holds name and score separated by a comma; the third holds day, hour,
        // minute and second in that order.
        string[] chenllengeResult = Regex.Split(infoFields[1], ",", RegexOptions.IgnoreCase);
        challengeMaxScoreName = chenllengeResult[0];
        challengeMaxScore = chenllengeResult[1];

        string[] timeResult = Regex.Split(infoFields[2], ",", RegexOptions.IgnoreCase);
        surplusDay = timeResult[0];
        surplusHour = timeResult[1];
        surplusMinutes = timeResult[2];
        surplusSecond = timeResult[3];
        // Clearing the flag before the call is what sends exitNetWaiting down its success branch.
        netIsConnect = false;
        exitNetWaiting();
    }

    #region 窗口显示主程序
    /// <summary>
    /// 窗口显示主程序
    /// </summary>
    /// <param name="window">显示的窗口</param>
    /// <param name="index">窗口类型索引</param>
    private void showWindow(tk2dSprite window, int index) {
        // Hides the previous window at once, without animation, then puts the new one at its start
        // height and sets it sliding up.
        if (curWindow != null) {
            curWindow.gameObject.SetActive(false);
        }
        curWindow = window;
        curWindowIndex = index;
        windowSpeed = 10;
        upWindow = true;
        downWindow = false;
        scaleBig = false;
        scaleSmall = false;
        switch (index) {
            //商店界面开始窗口位置
            case shopWindowIndex:
                // Each start height equals the height where Update stops and parks that window on
                // the way down, so a window reopens from where it left.
                curWindow.transform.position = new Vector3(curWindow.transform.position.x, -70f, curWindow.transform.position.z);
                break;
            //选定二次确认窗口位置
            case SecondaryConfirWindowIndex:
                curWindow.transform.position = new Vector3(curWindow.transform.position.x, -58f, curWindow.transform.position.z);
                break;
            //闯关界面开始窗口位置
            case challengeWindowIndex:
                curWindow.transform.position = new Vector3(curWindow.transform.position.x, -73f, curWindow.transform.position.z);
                break;
            //错误提示窗口位置
            case ToastWindowIndex:
                curWindow.transform.position = new Vector3(curWindow.transform.position.x, -58f, curWindow.transform.position.z);
                break;
        }

        curWindow.gameObject.SetActive(true);
    }
    #endregion

    #region 窗口退出的主程序
    /// <summary>
    /// 窗口退出的主程序
    /// </summary>
    public static void eixtWindow() {
        // Only flags change here. Update then accelerates curWindow downward and, for the
        // challenge, shop and toast windows, hides it at its start height.
        downWindow = true;
        upWindow = false;
        scaleBig = false;
        scaleSmall = false;
    }
    #endregion

    #region 呈比例显示窗口
    /// <summary>
    /// 呈比例显示窗口
    /// </summary>
    /// <param name="window">显示的窗口</param>
    /// <param name="index">窗口类型</param>
    public static void showScaleWindow(tk2dSprite window, int index) {
        // Unlike showWindow, this keeps the window where it is and grows it from scale 0.75 to 1
        // over 13 frames.
        if (curWindow != null) {
            curWindow.gameObject.SetActive(false);
        }
        scaleBig = true;
        upWindow = false;
        downWindow = false;
        scaleSmall = false;
        curWindow = window;
        curWindowIndex = index;
        scaleNum = 0.75f;
        curWindow.transform.localScale = new Vector3(scaleNum, scaleNum, 1);
        curWindow.gameObject.SetActive(true);
        Debug.Log("showScaleWindow....................");
    }
    #endregion

    #region 退出由小变大的窗体
    /// <summary>
    /// 退出由小变大的窗体
    /// </summary>
    public static void exitScaleWindow() {
        // Shrinks from the current scaleNum. Update hides the window when the scale reaches 0.75.
        scaleSmall = true;
        upWindow = false;
        downWindow = false;
        scaleBig = false;
    }
    #endregion

    /// <summary>
    /// Runs only the first active branch each frame. Every branch reads curWindow, so one of the
    /// show methods must have set it first.
    /// </summary>
    void Update() {
        //窗口向上生成
        if (upWindow) {
            // The step shrinks by 1 each frame, but a step of 0 is raised to 1, so the window
            // always keeps moving.
            windowSpeed -= 1;

            if (windowSpeed == 0) {
                windowSpeed = 1;
            }

            curWindow.transform.position = new Vector3(curWindow.transform.position.x, curWindow.transform.position.y + windowSpeed, curWindow.transform.position.z);

            //判断开始窗口索引
            switch (curWindowIndex) {
                //判断闯关开始窗口
                case challengeWindowIndex:
                    // While the window is low, the step is restored each frame, so it climbs 9 per
                    // frame. Trace from -73: -64, -55, -46, -37, then steps 8, 7, 6, 5, 4, 3, 2
                    // reach -29, -22, -16, -11, -7, -4, -2, which is clamped to -3.
                    if (curWindow.transform.position.y < -43f) {
                        windowSpeed += 1.0f;
                    }

                    if (curWindow.transform.position.y >= -3f) {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, -3f, curWindow.transform.position.z);
                        upWindow = false;
                    }
                    break;
                //判断商店开始窗口
                case shopWindowIndex:
                    // From -70 the shop goes -61, -52, -43, -34, then eases through -26, -19, -13,
                    // -8, -4, -1 to 1, which is clamped to 0 after eleven frames.
                    if (curWindow.transform.position.y < -40f) {
                        windowSpeed += 1.0f;
                    }
                    if (curWindow.transform.position.y >= 0f) {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, 0f, curWindow.transform.position.z);
                        upWindow = false;
                    }
                    break;
                //判断二次确认窗口
                case SecondaryConfirWindowIndex:
                    if (curWindow.transform.position.y < -40f) {
                        windowSpeed += 1.0f;
                    }
                    if (curWindow.transform.position.y >= 0f) {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, 0f, curWindow.transform.position.z);
                        upWindow = false;
                    }
                    break;
                //判断错误提示窗口
                case ToastWindowIndex:
                    if (curWindow.transform.position.y < -40f) {
                        windowSpeed += 1.0f;
                    }
                    if (curWindow.transform.position.y >= 0f) {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, 0f, curWindow.transform.position.z);
                        upWindow = false;
                    }
                    break;
            }

        } else if (downWindow) { //窗口向下运动
            // The fall speeds up by 1 each frame, starting from whatever step the rise left
            // behind.
            windowSpeed += 1;
            curWindow.transform.position = new Vector3(curWindow.transform.position.x, curWindow.transform.position.y - windowSpeed, curWindow.transform.position.z);

            switch (curWindowIndex) {
                //判断闯关开始窗口
                case challengeWindowIndex:
                    if (curWindow.transform.position.y <= -73f) {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, -73f, curWindow.transform.position.z);
                        downWindow = false;
                        curWindow.gameObject.SetActive(false);
                    }
                    break;
                //判断商店开始窗口
                case shopWindowIndex:
                    if (curWindow.transform.position.y <= -70f) {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, -70f, curWindow.transform.position.z);
                        downWindow = false;
                        curWindow.gameObject.SetActive(false);
                    }
                    break;
                //判断二次确认窗口
                case SecondaryConfirWindowIndex:
                    if (curWindow.transform.position.y <= -58f) {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, -58f, curWindow.transform.position.z);
                        // This case stops the window at its start height but does not deactivate
                        // it.
                        downWindow = false;
                    }
                    break;
                    //判断错误提示窗口
                case ToastWindowIndex:
                    if (curWindow.transform.position.y <= -58f) {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, -58f, curWindow.transform.position.z);
                        downWindow = false;
                        curWindow.gameObject.SetActive(false);
                    }
                    break;
            }
        } else if (scaleBig) {//窗口呈比例变大运动
            // From 0.75, 13 steps of 0.02 pass 1, so the scale is clamped to exactly 1.
            scaleNum += 0.02f;

            if (scaleNum >= 1) {
                scaleNum = 1;
                scaleBig = false;
            }

            curWindow.transform.localScale = new Vector3(scaleNum, scaleNum, 1);
        } else if (scaleSmall) {//窗口呈比例变小运动
            // Shrinking ends at 0.75, the same scale showScaleWindow starts from, and the window
            // is then deactivated.
            scaleNum -= 0.02f;
            if (scaleNum <= 0.75f) {
                scaleNum = 0.75f;
                scaleSmall = false;
                curWindow.gameObject.SetActive(false);
            }

            curWindow.transform.localScale = new Vector3(scaleNum, scaleNum, 1);
        }
    }

    //错误提示窗口确认按钮事件
    private void secondConfirmBtnOnclick() {
        playButtonAudio();
        // The shopBuyWindow code is not set anywhere in the code shown here, so that case runs
        // only when curSecondConfirm is set to it from outside.
        switch (curSecondConfirm) {
            case shopBuyWindow:
                exitScaleWindow();
                // The sum is computed before the string is appended. For example, page 1 with the
                // third button gives 3 + 2, which is sent as "5#2".
                ControllOnclickEvent.jo.Call("buy", shopPageIndex * 3 + shopBuyOnclick.onclickIndex + "#2");//传入商品下标值，开始购买商品
                break;
            case failedToConnection:
                showNetWaiting();
                StartCoroutine(getChallengeInfo());
                break;
            case challengeGameNoMoney:
                // No explicit close is needed: showShopWindow goes through showWindow, which hides
                // the dialog at once.
                Invoke("showShopWindow", 0.4f);
                break;
            case isPayMoneyChanllengeGame:
                // Entry costs one gem. With none left, the dialog shrinks and reopens after 0.5
                // seconds as the no-money prompt. The shrink takes 13 frames, so it is finished by
                // then.
                if (GameController.m_GemNum <= 0) {
                    curSecondConfirm = challengeGameNoMoney;
                    secondConfirmExit();
                    Invoke("showSecondConfirmWindow", 0.5f);
                } else {
                    // The gem is deducted before the load, and curWindow is cleared because the
                    // scene is about to change.
                    GameController.m_GemNum -= 1;
                    GameController.m_HeroID = challengeHeaderId;
                    secondConfirmExit();
                    curWindow = null;
                    Application.LoadLevel("Demo");
                }
                break;
        }
    }

    //错误提示窗口退出按钮事件
    private void secondConfirmExit() {
        playButtonAudio();
        exitScaleWindow();
        shelterSprite.gameObject.SetActive(false);
    }

    private void messgaeFail(string str) {
        // Shows a toast and, through showToast, restores the shop afterwards. beforeWindowIndex
        // keeps whatever value it already had.
        showToast(str, shopWindow, 0.4f);
    }

    private void messgae(string str) {
        //渠道0时的处理
        if (ControllOnclickEvent.channelId == 0) {
            // For channel 0 the amounts come from this class's tables, and the payment from
            // ControllOnclickEvent.shopPrice. For example, page 0 button 1 adds 22 gems and 0
            // coins.
            GameController.m_GemNum += shopGem[shopPageIndex * 3 + shopBuyOnclick.onclickIndex];
            GameController.m_CoinNum += shopCoin[shopPageIndex * 3 + shopBuyOnclick.onclickIndex];
            GameController.m_Pay += ControllOnclickEvent.shopPrice[3 * shopPageIndex + shopBuyOnclick.onclickIndex];
        } else if (ControllOnclickEvent.channelId == 1) {//渠道1时的处理
            // For channel 1 the CM tables are indexed by button alone, because that channel has a
            // single page.
            GameController.m_GemNum += ControllOnclickEvent.shopGemCM[shopBuyOnclick.onclickIndex];
            GameController.m_CoinNum += ControllOnclickEvent.shopCoinCM[shopBuyOnclick.onclickIndex];
            GameController.m_Pay += ControllOnclickEvent.shopPriceCM[fightingShopBuy.onclickIndex];
        }
        // Lets showBeforWindow slide the shop back up from its own start height.
        beforeWindowIndex = shopWindowIndex;
        showToast(str, shopWindow, 0.4f);
    }

    #region 关闭错误提示窗口
    /// <summary>
    /// 关闭错误提示窗口
    /// </summary>
    private void closeToastWindow() {
        exitScaleWindow();
        // The half-second delay lets the toast finish its 13-frame shrink before showWindow takes
        // over curWindow.
        Invoke("showBeforWindow", 0.5f);//半秒后显示之前的窗口
    }
    #endregion
    #region 显示之前的窗口
    /// <summary>
    /// 显示之前的窗口
    /// </summary>
    private void showBeforWindow() {
        // Needs curShowBeforeWindow, which showToast sets. It is cleared afterwards so the
        // reference is not kept.
        showWindow(curShowBeforeWindow, beforeWindowIndex);
        curShowBeforeWindow = null;
    }
    #endregion
    #region 弹出错误提示框
    /// <summary>
    /// 弹出Toast错误提示信息
    /// </summary>
    /// <param name="str">内容</param>
    /// <param name="window">当前显示的窗口</param>
    /// <param name="time">关闭之前窗口时间</param>
    private void showToast(string str, tk2dSprite window, float time) {
        playTipAudio();
        if (!shelterSprite.gameObject.activeSelf) {
            shelterSprite.gameObject.SetActive(true);
        }
        ToastWindow.transform.Find("TextMesh").GetComponent<tk2dTextMesh>().text = str;
        curShowBeforeWindow = window;
        // Both timers start from this call. For example, with time 0.4 the toast pops at 0.4
        // seconds, begins closing at 3 seconds, and the previous window returns at 3.5 seconds.
        Invoke("showToastWindow", time);
        Invoke("closeToastWindow", 3f);
    }
    #endregion

    private void showToastWindow() {
        // Invoke can only call a method by name with no arguments, so this wrapper passes the
        // toast and its index to showScaleWindow.
        showScaleWindow(ToastWindow, ToastWindowIndex);
    }

    //提示窗口索引
    public const int ToastWindowIndex = 0;
    //挑战窗口
    public const int challengeWindowIndex = 1;
    //商店窗口
    public const int shopWindowIndex = 2;
    //二次确认
    public const int SecondaryConfirWindowIndex = 3;
}
