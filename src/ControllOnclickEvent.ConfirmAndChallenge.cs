/*
 * Handles the confirm and cancel buttons of the shared second-confirm dialog, plus the
 * challenge-mode, unlock, about, shop-result and create-role windows. The pending action is held
 * in curSecondConfirm: callers set it and open the dialog, and secondConfirmBtnOnclick switches on
 * it to spend coins or gems, raise levels or unlock entries in GameController's string-valued
 * tables. Some branches chain into a follow-up dialog by changing curSecondConfirm and reopening
 * the dialog after a short Invoke delay. Challenge mode uses a 15-second timer: showNetWaiting
 * starts it and exitNetWaiting decides whether to show the challenge window or a retry prompt.
 */
using System;
using UnityEngine;
using LitJson;

public partial class ControllOnclickEvent : MonoBehaviour
{
	/// <summary>
	/// Runs the action chosen by curSecondConfirm. That value must already be set when the dialog
	/// opens, and the selection fields in ToolsOnclickEvent (curHeroIndex, curToolsIndex,
	/// curSouIndex and the click indexes) must already point at the item whose price is shown.
	/// </summary>
	private void secondConfirmBtnOnclick(){
		playButtonAudio();
		switch (curSecondConfirm) {
			// Hero upgrade paid in coins. The price is the Coin_Up value of the next table row
			// (curHeroIndex+1). Each hero occupies four consecutive rows, so the row index is
			// roleOrder*4+level.
			case roleShengjinWindow:
			if(layoutArr==null){
					initRoleToolsLayoutArr();
				}
				// The price row is read from curHeroIndex as it was before the upgrade.
				// curHeroIndex is recomputed only after the level has been raised.
				if(GameController.m_CoinNum>=int.Parse(GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex+1]["Coin_Up"].ToString())){
					GameController.m_CoinNum-=int.Parse(GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex+1]["Coin_Up"].ToString());
					// Levels are stored as strings, so the value is parsed, incremented and turned
					// back into a string, e.g. "1" becomes "2".
					GameController.m_HeroLevel["HeroLevel"+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]]=int.Parse(GameController.m_HeroLevel["HeroLevel"+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]].ToString())+1+""; 
					// Example: a roleOrder value of 2 at new level 2 gives curHeroIndex 10, so the
					// next price shown comes from row 11.
					ToolsOnclickEvent.curHeroIndex=MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]*4+int.Parse(GameController.m_HeroLevel["HeroLevel"+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]].ToString());	
					// Level 3 is treated as the cap. At that point no further row is read and the
					// button text shows Max.
					if(GameController.m_HeroLevel["HeroLevel"+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]].ToString()=="3"){
					tools_up_money.text="Max";
					}else{
					tools_up_money.text=GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex+1]["Coin_Up"].ToString()+"升级";
					}
				initLowerStarInfo(int.Parse(GameController.m_HeroLevel["HeroLevel"+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]].ToString()),false,true,ToolsOnclickEvent.lastOnclickIndex);
				upStartInfo(int.Parse(GameController.m_HeroLevel["HeroLevel"+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]].ToString()));				
				moneyNum.text=GameController.m_CoinNum+"";
				// The icon child is found by the click index as its name. The sprite name is built
				// from the role order and the new level, so the icon and the animation below
				// switch to the upgraded look.
				layoutArr[ToolsOnclickEvent.lastOnclickIndex].transform.Find(ToolsOnclickEvent.lastOnclickIndex+"").GetComponent<tk2dSprite>().SetSprite(this.roleIconspriteData,
																							"role_"+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]+"_"+GameController.m_HeroLevel["HeroLevel"+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]]);
				layoutArr[ToolsOnclickEvent.lastOnclickIndex].transform.Find("roleAnim").GetComponent<tk2dSpriteAnimator>().Play("Hero_"+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]+"_"+GameController.m_HeroLevel["HeroLevel"+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]]+"_Down");
				exitScaleWindow();
				shelterSprite.gameObject.SetActive(false);
				// The success animation is delayed so the dialog's exit animation can play first.
				Invoke("showSucAnim",0.5f);
				
				}else{
				// When coins are short, the dialog is reused. curSecondConfirm becomes
				// upNoMoneyWindow, and after 0.4 s the dialog reopens with this text. Confirming
				// it then leads to the shop.
				noMoneyTipStr="绿豆不足,是否去商场购买?";
				curSecondConfirm=upNoMoneyWindow;
				exitScaleWindow();
				Invoke("showSecondConfirmWindow",0.4f);
				}
				break;
			// Tool upgrade. Tool level keys are 1-based ("ToolLevel1" for click index 0), and
			// curToolsIndex = click index*4 + level.
			case toolsShengjiWindow:
				if(GameController.m_CoinNum>=int.Parse(GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex+1]["Coin_Up"].ToString())){
					GameController.m_CoinNum-=int.Parse(GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex+1]["Coin_Up"].ToString());
					GameController.m_ToolLevel["ToolLevel"+(ToolsOnclickEvent.lastOnclickIndex+1)]=int.Parse(GameController.m_ToolLevel["ToolLevel"+(ToolsOnclickEvent.lastOnclickIndex+1)].ToString())+1+""; 
					ToolsOnclickEvent.curToolsIndex=ToolsOnclickEvent.lastOnclickIndex*4+int.Parse(GameController.m_ToolLevel["ToolLevel"+(ToolsOnclickEvent.lastOnclickIndex+1)].ToString());						
					// For tools, the stars come from the Level column of the new row and not from
					// the stored level string.
					initLowerStarInfo(int.Parse(GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex]["Level"].ToString()),false,true,ToolsOnclickEvent.lastOnclickIndex);
					upStartInfo(int.Parse(GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex]["Level"].ToString()));
					if(GameController.m_ToolLevel["ToolLevel"+(ToolsOnclickEvent.lastOnclickIndex+1)].ToString()=="3"){
					// At level 3 the enableOnclickShengjiBtn object is shown, and the price label
					// is left unchanged.
					this.enableOnclickShengjiBtn.gameObject.SetActive(true);
					}else{								
					tools_up_money.text=GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex+1]["Coin_Up"].ToString()+"升级";
					}
					moneyNum.text=GameController.m_CoinNum+"";
					string toolsInfoStr=GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex]["Info"].ToString();
					// Long descriptions are split onto two lines after 11 characters. A
					// 15-character text becomes 11 characters, a newline and 4 characters. Texts
					// of exactly 12 characters are not split.
					if(toolsInfoStr.Length>12){
					toolsInfoStr=toolsInfoStr.Substring(0,11)+"\n"+toolsInfoStr.Substring(11,toolsInfoStr.Length-11);
					}
					toolsInfoTextMesh.text=toolsInfoStr;
					exitScaleWindow();
					shelterSprite.gameObject.SetActive(false);
					Invoke("showSucAnim",0.5f);
					
				}else{
				exitScaleWindow();
				showToast("绿豆不足",0.4f);
				}
				break;
			// Hero unlock. The price is read from the Coin_Up column of row curSouIndex. A flag of
			// "1" in m_HeroUnLock marks the hero as unlocked.
			case roleUnlockWindow:
				if(layoutArr==null){
					initRoleToolsLayoutArr();
				}
				if(GameController.m_CoinNum>=int.Parse(GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curSouIndex]["Coin_Up"].ToString())){
					GameController.m_CoinNum-=int.Parse(GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curSouIndex]["Coin_Up"].ToString());
					GameController.m_HeroUnLock["HeroUnLock"+MainMenu.roleOrder[ToolsOnclickEvent.curSouOnclickIndex]]="1";
					layoutArr[ToolsOnclickEvent.curSouOnclickIndex].transform.Find("suoImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
					moneyNum.text=GameController.m_CoinNum+"";
					GameController.AddAchieveUnLockHero();
					exitScaleWindow();
					// showUnlockWindow reads curSecondConfirm when it runs. Because this branch
					// leaves it at roleUnlockWindow, the hero version of the window is shown.
					Invoke("showUnlockWindow",0.4f);
					tools_up_money.text=GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex+1]["Coin_Up"].ToString()+"升级";
					CheckBoxBarrier.gameObject.SetActive(false);
					
				}else{
				exitScaleWindow();
				showToast("绿豆不足",0.4f);
				}
				break;
			// Tool unlock, priced from the Coin_Unlock column of row curSouIndex and flagged in
			// m_ToolUnLock under a 1-based key.
			case toolsUnlockWindow:
				if(GameController.m_CoinNum>=int.Parse(GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curSouIndex]["Coin_Unlock"].ToString())){
					GameController.m_CoinNum-=int.Parse(GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curSouIndex]["Coin_Unlock"].ToString());
					GameController.m_ToolUnLock["ToolUnLock"+(ToolsOnclickEvent.curSouOnclickIndex+1)]="1";
					layoutArr[ToolsOnclickEvent.curSouOnclickIndex].transform.Find("suoImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
					moneyNum.text=GameController.m_CoinNum+"";
					exitScaleWindow();
					Invoke("showUnlockWindow",0.4f);
					tools_up_money.text=GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex+1]["Coin_Up"].ToString()+"升级";
				}else{
				exitScaleWindow();
				showToast("绿豆不足",0.4f);
				}
				break;
			case shopBuyWindow:
				exitScaleWindow();
				// Asks the Java-side object to buy product index shopPageIndex*3+onclickIndex with
				// a "#0" suffix. For example, page 1, item 2 sends "5#0". messgae credits the
				// purchase using the same index formula.
				jo.Call("buy",new object[]{shopPageIndex*3+shopBuyOnclick.onclickIndex+"#"+"0"});
				break;
			// Same as the coin upgrade above, but paid in gems from the Gem_up column. The success
			// animation starts immediately instead of after a delay.
			case roleGemShengjiWindow:
				if(layoutArr==null){
					initRoleToolsLayoutArr();
				}
				if(GameController.m_GemNum>=int.Parse(GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex+1]["Gem_up"].ToString())){
					GameController.m_GemNum-=int.Parse(GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex+1]["Gem_up"].ToString());
					GameController.m_HeroLevel["HeroLevel"+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]]=int.Parse(GameController.m_HeroLevel["HeroLevel"+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]].ToString())+1+""; 
					ToolsOnclickEvent.curHeroIndex=MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]*4+int.Parse(GameController.m_HeroLevel["HeroLevel"+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]].ToString());		
					if(GameController.m_HeroLevel["HeroLevel"+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]].ToString()=="3"){
					tools_up_money.text="Max";
					}else{
					tools_up_money.text=GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex+1]["Coin_Up"].ToString()+"升级";
					}
				initLowerStarInfo(int.Parse(GameController.m_HeroLevel["HeroLevel"+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]].ToString()),false,true,ToolsOnclickEvent.lastOnclickIndex);
				upStartInfo(int.Parse(GameController.m_HeroLevel["HeroLevel"+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]].ToString()));				
				zuanshiNum.text=GameController.m_GemNum+"";
				layoutArr[ToolsOnclickEvent.lastOnclickIndex].transform.Find(ToolsOnclickEvent.lastOnclickIndex+"").GetComponent<tk2dSprite>().SetSprite(this.roleIconspriteData,
																							"role_"+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]+"_"+GameController.m_HeroLevel["HeroLevel"+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]]);
				layoutArr[ToolsOnclickEvent.lastOnclickIndex].transform.Find("roleAnim").GetComponent<tk2dSpriteAnimator>().Play("Hero_"+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]+"_"+GameController.m_HeroLevel["HeroLevel"+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]]+"_Down");
				exitScaleWindow();
				shelterSprite.gameObject.SetActive(false);
				showSucAnim();
				}else{
				noMoneyTipStr="黄豆不足,是否去商场购买?";
				curSecondConfirm=upNoMoneyWindow;
				exitScaleWindow();
				Invoke("showSecondConfirmWindow",0.4f);
				}
				break;
			case upNoMoneyWindow:
				exitScaleWindow();
				Invoke("showShopWindow",0.4f);
				break;
			// Retry of the challenge-info request after exitNetWaiting reported a failure.
			case failedToConnection:
				showNetWaiting();
				StartCoroutine(getChallengeInfo());
				break;
			// Confirming the locked-hero notice moves the player from the main UI to the role
			// screen, where heroes can be unlocked.
			case heroIsLock:
			exitScaleWindow();
				if (MainUI.gameObject.activeSelf){
					MainUI.gameObject.SetActive(false);
					roleMainUI.gameObject.SetActive(true);
				}
				shelterSprite.gameObject.SetActive(false);
				break;
			// No exitScaleWindow call here; only the shop is opened, 0.4 s later.
			case challengeGameNoMoney:
				Invoke("showShopWindow",0.4f);
				break;
			case isPayMoneyChanllengeGame:
			// A paid challenge costs one gem. With no gems, the dialog is reused as the no-money
			// prompt, whose confirm opens the shop.
			if(GameController.m_GemNum<=0){
			curSecondConfirm=challengeGameNoMoney;
			secondConfirmExit();
			Invoke("showSecondConfirmWindow",0.5f);
			}else{
			GameController.m_GemNum--;
			// Challenge mode is set and the hero is forced to the challenge leader before
			// startGameLogic runs, so the game starts with that hero.
			GameController.m_ChallengeMode=1;
			Debug.Log("set m_HeroID.............");
			GameController.m_HeroID=challengeHeaderId;
			startGameLogic();
			secondConfirmExit();
			}
			break;
			case updateApk:
			Application.OpenURL(updateUrl);
			secondConfirmExit();
			break;
		}
	}
	
	/// <summary>
	/// Cancel path for every dialog type. Each listed value closes the dialog and hides the
	/// shelter. Any other curSecondConfirm value only plays the click sound.
	/// </summary>
	private void secondConfirmExit(){
		playButtonAudio();
		switch (curSecondConfirm) {
			case roleShengjinWindow:
			case toolsShengjiWindow:
			case roleUnlockWindow:
			case toolsUnlockWindow:
			case shopBuyWindow:
			case roleGemShengjiWindow:
			case upNoMoneyWindow:
			case failedToConnection:
			case heroIsLock:
			case challengeGameNoMoney:
			case isPayMoneyChanllengeGame:
			case updateApk:
				exitScaleWindow();
				shelterSprite.gameObject.SetActive(false);
				break;
		}
	}
	
	private void showRankWindow(){
		playButtonAudio();
		shelterSprite.gameObject.SetActive(true);
		// The shelter sprite is enabled before the window opens so it sits behind the rank list
		// while it is shown.
		showWindow(this.rankWindow,rankWindowIndex);
		initRankInfo();
	}
	
	private void exitRankWindow(){
		shelterSprite.gameObject.SetActive(false);
		eixtWindow();
	}

	/// <summary>
	/// Plays the two-part upgrade effect. The bottom part is hidden after 1.5 s and the top part
	/// after 1.75 s.
	/// </summary>
	private void showSucAnim(){
			toolsUp_bottom_Anim.gameObject.SetActive(true);
			toolsUp_bottom_Anim.Play("bottom");
			Invoke("closeToolsBottomAinm",1.5f);
			toolsUp_up_Anim.gameObject.SetActive(true);
			toolsUp_up_Anim.Play("up");
			Invoke("closeToolsUpAnim",1.75f);
	}

	private void closeToolsUpAnim(){
			toolsUp_up_Anim.Stop();
			toolsUp_up_Anim.gameObject.SetActive(false);
	}
	private void closeToolsBottomAinm(){
			toolsUp_bottom_Anim.Stop();
			toolsUp_bottom_Anim.gameObject.SetActive(false);
	}

	/// <summary>
	/// Fills the challenge window from values fetched by getChallengeInfo. challengeHeaderId must
	/// parse as an int, because it is used both as a sprite id and, times 4, as the hero's first
	/// table row. For example, "2" reads the name from row 8.
	/// </summary>
	private void initChallengeInfo(){
	
		challengeWindow.transform.Find("heroName").GetComponent<tk2dTextMesh>().text=
		"本期队长："+GameController.m_HeroInfo.Rows[int.Parse(challengeHeaderId)*4]["Name"].ToString();
		
		challengeWindow.transform.Find("infoBg1/scoreNum").GetComponent<tk2dTextMesh>().text=challengeMaxScore;
		challengeWindow.transform.Find("infoBg1/roleName").GetComponent<tk2dTextMesh>().text="玩家:"+challengeMaxScoreName;
		
		challengeWindow.transform.Find("day").GetComponent<tk2dTextMesh>().text=surplusDay;
		challengeWindow.transform.Find("hour").GetComponent<tk2dTextMesh>().text=surplusHour;
		challengeWindow.transform.Find("minute").GetComponent<tk2dTextMesh>().text=surplusMinutes;
		challengeWindow.transform.Find("second").GetComponent<tk2dTextMesh>().text=surplusSecond;
		
		challengeWindow.transform.Find("infobg2/curRank").GetComponent<tk2dTextMesh>().text=curRankId;
		challengeWindow.transform.Find("infobg2/historyRank").GetComponent<tk2dTextMesh>().text=historyMaxRankId;
	
		challengeWindow.transform.Find("infobg2/name").GetComponent<tk2dTextMesh>().text=GameController.m_NickName;
		// The player's own icon uses the currently selected hero and its level, not the challenge
		// leader.
		challengeWindow.transform.Find("infobg2/Sprite0/roleIcon").GetComponent<tk2dSprite>().SetSprite(this.roleIconspriteData,
		"role_"+GameController.m_HeroID+"_"+GameController.m_HeroLevel["HeroLevel"+GameController.m_HeroID].ToString());
		
		challengeWindow.transform.Find("hero").GetComponent<tk2dSprite>().SetSprite(this.roleSpriteDate,int.Parse(challengeHeaderId));
	}
	
	private void challengeGame(){
		showNetWaiting();
		StartCoroutine(getChallengeInfo());
	}
	
	/// <summary>
	/// Shows a waiting toast and starts a 15-second timer. netIsConnect is set to true here, and
	/// the timer is restarted on each call, so repeated calls never leave more than one pending
	/// exitNetWaiting.
	/// </summary>
	private void showNetWaiting()
    {
		playTipAudio();
        if (!shelterSprite.gameObject.activeSelf)
        {
            shelterSprite.gameObject.SetActive(true);
        }
		netUIIsClosed=false;
        showScaleWindow(this.ToastWindow, ToastWindowIndex);
        this.ToastWindow.transform.Find("TextMesh").GetComponent<tk2dTextMesh>().text="正在获取挑战模式的相关资料,\n请保持网络的通畅...";
		netIsConnect=true;
		CancelInvoke("exitNetWaiting");
		Invoke("exitNetWaiting",15);
    }
	
	/// <summary>
	/// Runs when the 15-second timer expires. If netIsConnect is still true or challengeHeaderId is
	/// empty, it reports a connection failure through the retry dialog. Otherwise it shows the
	/// challenge window once, with netUIIsClosed preventing a second display.
	/// </summary>
	private void exitNetWaiting(){
		if(netIsConnect||challengeHeaderId==null||challengeHeaderId.Equals(string.Empty)||challengeHeaderId.Length<=0){
			netIsConnect=false;
			netUIIsClosed=true;
			curSecondConfirm=failedToConnection;
			showSecondConfirmWindow();
			return;
		}else{
		if(netUIIsClosed){
					return;
				}
		netUIIsClosed=true;
		closeToast();
		initChallengeInfo();
		shelterSprite.gameObject.SetActive(true);
		showWindow(this.challengeWindow,challengeWindowIndex);
		}
	}
	
	private void intoChallengeGame(){
	
	// Three outcomes. If the leader hero is locked (flag "0"), a notice is shown. If isFree is
	// "1", the game starts at no cost. Otherwise a one-gem payment must be confirmed.
	if(GameController.m_HeroUnLock["HeroUnLock"+challengeHeaderId].ToString().Equals("0")){
	curSecondConfirm=heroIsLock;
	eixtWindow();
	Invoke("showSecondConfirmWindow",0.5f);
	}else if(isFree.Equals("1")){
	GameController.m_ChallengeMode=1;
	GameController.m_HeroID=challengeHeaderId;
	startGameLogic();
	secondConfirmExit();
	}else{
	curSecondConfirm=isPayMoneyChanllengeGame;
	eixtWindow();
	Invoke("showSecondConfirmWindow",0.5f);
	}
	}
	
	private void exitChallengeWindow(){
		playTipAudio();
		shelterSprite.gameObject.SetActive(false);
		eixtWindow();
	}
	
	/// <summary>
	/// Called after an unlock purchase. The type is taken from curSecondConfirm and selects the
	/// hero or the tool layout. Either layout closes itself after 2 s.
	/// </summary>
	private void showUnlockWindow(){
		playTipAudio();
		int  confirmType=curSecondConfirm;
		// The sparkle animation is hidden first and turned back on by playUnlockAnim 0.25 s later,
		// so it restarts each time the window opens.
		unlockWindow.transform.Find("anim").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
		showScaleWindow(this.unlockWindow,unlockWindowIndex);
		if(confirmType==roleUnlockWindow){
			unlockWindow.transform.Find("Title").GetComponent<tk2dTextMesh>().text="英雄解锁";
			unlockWindow.transform.Find("info3").GetComponent<tk2dTextMesh>().text="英雄!";
			unlockWindow.transform.Find("info2").GetComponent<tk2dTextMesh>().text=GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curSouIndex]["Name"].ToString();
			unlockWindow.transform.Find("toolsimg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			unlockWindow.transform.Find("roleAnim").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
			unlockWindow.transform.Find("roleAnim").GetComponent<tk2dSpriteAnimator>().Play("Hero_"+MainMenu.roleOrder[ToolsOnclickEvent.curSouOnclickIndex]+"_0_Down");
			Invoke("exitUnlockWindow",2f);
		}else if(confirmType==toolsUnlockWindow){
			unlockWindow.transform.Find("Title").GetComponent<tk2dTextMesh>().text="道具解锁";
			unlockWindow.transform.Find("info3").GetComponent<tk2dTextMesh>().text="道具!";
			unlockWindow.transform.Find("info2").GetComponent<tk2dTextMesh>().text=
			GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curSouIndex]["Name"].ToString();
			unlockWindow.transform.Find("toolsimg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			unlockWindow.transform.Find("roleAnim").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
			unlockWindow.transform.Find("toolsimg").GetComponent<tk2dSprite>().SetSprite(this.ToolsSpriteDate,ToolsOnclickEvent.curSouOnclickIndex);
			Invoke("exitUnlockWindow",2f);
		}
		Invoke("playUnlockAnim",0.25f);
		
	}
	
	private void playUnlockAnim(){
		unlockWindow.transform.Find("anim").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
		unlockWindow.transform.Find("anim").GetComponent<tk2dSpriteAnimator>().Play("task");
	}
	
	
	private void exitUnlockWindow(){
		exitScaleWindow();
		// The shelter is hidden 0.2 s after the window starts closing.
		Invoke("exitShelterSprite",0.2f);
	}
	private void exitShelterSprite(){
	shelterSprite.gameObject.SetActive(false);
	}
	
	private void showAboutWindow(){
		playButtonAudio();
		shelterSprite.gameObject.SetActive(true);
		showScaleWindow(this.aboutWindow,aboutWindowIndex);
	}
	
	/// <summary>
	/// Shows the failure text as a toast over the shop window.
	/// </summary>
	private void messgaeFail(string str){
		showToast(str,this.shopWindow,0.4f);
	}
	
	/// <summary>
	/// Credits a completed purchase and shows its text as a toast. Channel 0 uses the paged index
	/// shopPageIndex*3+item. Channel 1 uses only the item index, into separate tables. For any
	/// other channelId nothing is credited, but the labels and the toast still update.
	/// </summary>
	private void messgae(string str){
		if(ControllOnclickEvent.channelId==0){
			GameController.m_GemNum+=ControllOnclickEvent.shopGem[shopPageIndex*3+shopBuyOnclick.onclickIndex];
			GameController.m_CoinNum+=ControllOnclickEvent.shopCoin[shopPageIndex*3+shopBuyOnclick.onclickIndex];
			GameController.m_Pay+=ControllOnclickEvent.shopPrice[3*shopPageIndex+shopBuyOnclick.onclickIndex];
		}else if(ControllOnclickEvent.channelId==1){
			GameController.m_GemNum+=ControllOnclickEvent.shopGemCM[shopBuyOnclick.onclickIndex];
			GameController.m_CoinNum+=ControllOnclickEvent.shopCoinCM[shopBuyOnclick.onclickIndex];
			GameController.m_Pay+=ControllOnclickEvent.shopPriceCM[shopBuyOnclick.onclickIndex];
		}
		zuanshiNum.text=GameController.m_GemNum+"";
		moneyNum.text=GameController.m_CoinNum+"";
		// beforeWindowIndex is set to the shop window so the toast is tied to the shop.
		beforeWindowIndex=shopWindowIndex;
		showToast(str,this.shopWindow,0.4f);
	}
	
	
	private void exitAboutWindow(){
		playButtonAudio();
		shelterSprite.gameObject.SetActive(false);
		exitScaleWindow();
	}
	
	/// <summary>
	/// Creates the player profile from the typed nickname. An empty name leaves the window open and
	/// does nothing else.
	/// </summary>
	private void creadRoleOnclick(){
		string nickName=creadRoleWindow.transform.Find("TextInput").GetComponent<tk2dUITextInput>().Text;
		if(nickName.Length<1){
			return;
		}
		GameController.m_NickName=nickName;
		// The device id is a new GUID in "N" format, which is 32 hex digits without dashes. The
		// registration time is in local time as yyyy-MM-dd HH:mm:ss.
		GameController.m_Imei=System.Guid.NewGuid().ToString("N");
		GameController.m_RegTime=System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		
		
		
		
		creadRoleWindow.gameObject.SetActive(false);
		// The profile is saved before the loading screen is built, so the saved data does not
		// depend on the steps that follow.
		GameController.SaveUserInfo();
		shelterSprite.gameObject.SetActive(false);
		// The loading prefab is placed under the middle-center anchor of tk2dCamera0 at z -2. Its
		// next button is wired to startGameBtnOnclick, with the object named control as the
		// message target.
		loadingWidow=Instantiate(Resources.Load("Prefab/loading"),new Vector3(0,0,-2),Quaternion.identity)as GameObject;
		loadingWidow.transform.parent=GameObject.Find("tk2dCamera0").transform.Find("tk2dUIManager/Anchor (MiddleCenter)").transform;
		loadingWidow.transform.localPosition=new Vector3(0,0,-2);
		loadingWidow.transform.Find("loading9/nextBtn").GetComponent<tk2dUIItem>().sendMessageTarget=GameObject.Find("control");
		loadingWidow.transform.Find("loading9/nextBtn").GetComponent<tk2dUIItem>().OnClick+=startGameBtnOnclick;

		verUpdate();
		
	}
}
