/*
 * Fills two popup windows from GameController's data tables and counters: a hero detail panel, and
 * a tabbed window with a task tab and an achievement tab. Hero stats are read from row
 * ToolsOnclickEvent.curHeroIndex of m_HeroInfo, while star level and lock state come from
 * m_HeroLevel and m_HeroUnLock keyed through
 * MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex], so both indices must point at the same
 * hero before initHeroInfo runs. Opening and closing go through playButtonAudio, the shared
 * shelterSprite overlay, and showWindow or eixtWindow. The task tab shows the three tasks of the
 * current mission, and the achievement tab builds its scrolling list once, guarded by
 * needAddListItemChengjiu, then only refreshes it.
 */
using UnityEngine;

public partial class ControllOnclickEvent : MonoBehaviour{
	
	/// <summary>
	/// Redraws every widget of heroInfoWindow for the selected hero by reading data and showing or
	/// hiding children, so calling it again after the data changes brings the window up to date.
	/// Children are found by path with Transform.Find, so a renamed child makes Find return null
	/// and the chained GetComponent call throws.
	/// </summary>
	private void initHeroInfo(){
		heroInfoWindow.transform.Find("name").GetComponent<tk2dTextMesh>().text=GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Name"].ToString();
		// The level is compared as text and must be exactly "0" to "3". The number of stars set to
		// frame 0 equals the level, so "2" does stars 1 and 2 and leaves star 3 on frame 1. Any
		// other value leaves the three star sprites as an earlier call set them.
		if(GameController.m_HeroLevel["HeroLevel"+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]].ToString()=="0"){
			// Frame 1 with the child animation hidden marks a star the hero has not reached. Frame
			// 0 with the animation shown marks one it has.
			heroInfoWindow.transform.Find("starUpImg1").GetComponent<tk2dSprite>().SetSprite(starSpriteData,1);
			heroInfoWindow.transform.Find("starUpImg1").GetComponent<tk2dSprite>().transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
			
			heroInfoWindow.transform.Find("starUpImg2").GetComponent<tk2dSprite>().SetSprite(starSpriteData,1);
			heroInfoWindow.transform.Find("starUpImg2").GetComponent<tk2dSprite>().transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
			
			heroInfoWindow.transform.Find("starUpImg3").GetComponent<tk2dSprite>().SetSprite(starSpriteData,1);
			heroInfoWindow.transform.Find("starUpImg3").GetComponent<tk2dSprite>().transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
		}else 
		if(GameController.m_HeroLevel["HeroLevel"+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]].ToString()=="1"){
			heroInfoWindow.transform.Find("starUpImg1").GetComponent<tk2dSprite>().SetSprite(starSpriteData,0);
			heroInfoWindow.transform.Find("starUpImg1").GetComponent<tk2dSprite>().transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
			
			heroInfoWindow.transform.Find("starUpImg2").GetComponent<tk2dSprite>().SetSprite(starSpriteData,1);
			heroInfoWindow.transform.Find("starUpImg2").GetComponent<tk2dSprite>().transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
			
			heroInfoWindow.transform.Find("starUpImg3").GetComponent<tk2dSprite>().SetSprite(starSpriteData,1);
			heroInfoWindow.transform.Find("starUpImg3").GetComponent<tk2dSprite>().transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
		}else 
		if(GameController.m_HeroLevel["HeroLevel"+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]].ToString()=="2"){
			heroInfoWindow.transform.Find("starUpImg1").GetComponent<tk2dSprite>().SetSprite(starSpriteData,0);
			heroInfoWindow.transform.Find("starUpImg1").GetComponent<tk2dSprite>().transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
			
			heroInfoWindow.transform.Find("starUpImg2").GetComponent<tk2dSprite>().SetSprite(starSpriteData,0);
			heroInfoWindow.transform.Find("starUpImg2").GetComponent<tk2dSprite>().transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
			
			heroInfoWindow.transform.Find("starUpImg3").GetComponent<tk2dSprite>().SetSprite(starSpriteData,1);
			heroInfoWindow.transform.Find("starUpImg3").GetComponent<tk2dSprite>().transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
		}else
		if(GameController.m_HeroLevel["HeroLevel"+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]].ToString()=="3"){
			heroInfoWindow.transform.Find("starUpImg1").GetComponent<tk2dSprite>().SetSprite(starSpriteData,0);
			heroInfoWindow.transform.Find("starUpImg1").GetComponent<tk2dSprite>().transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
			
			heroInfoWindow.transform.Find("starUpImg2").GetComponent<tk2dSprite>().SetSprite(starSpriteData,0);
			heroInfoWindow.transform.Find("starUpImg2").GetComponent<tk2dSprite>().transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
			
			heroInfoWindow.transform.Find("starUpImg3").GetComponent<tk2dSprite>().SetSprite(starSpriteData,0);
			heroInfoWindow.transform.Find("starUpImg3").GetComponent<tk2dSprite>().transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
		}
		
		
		// Current stats are shown as the raw text of the current row's cells.
		heroInfoWindow.transform.Find("infoStr").GetComponent<tk2dTextMesh>().text=GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Info"].ToString();
		
		heroInfoWindow.transform.Find("HpValue").GetComponent<tk2dTextMesh>().text=GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Hp"].ToString();
		heroInfoWindow.transform.Find("defValue").GetComponent<tk2dTextMesh>().text=GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Armor"].ToString();
		heroInfoWindow.transform.Find("attValue").GetComponent<tk2dTextMesh>().text=GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Damage"].ToString();
		heroInfoWindow.transform.Find("spdValue").GetComponent<tk2dTextMesh>().text=GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Speed"].ToString();
		
		// Next-level figures appear only for an unlocked hero below level 3. A locked hero falls
		// into this branch whatever its level, so it never shows upgrade deltas.
		if(GameController.m_HeroLevel["HeroLevel"+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]].ToString()=="3"
			||GameController.m_HeroUnLock["HeroUnLock"+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]].ToString()=="0"){
			heroInfoWindow.transform.Find("nextTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
			heroInfoWindow.transform.Find("nextHpValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
			heroInfoWindow.transform.Find("nextdefValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
			heroInfoWindow.transform.Find("nextattValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
			heroInfoWindow.transform.Find("nextspdValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
			
			//未解锁
			if(GameController.m_HeroUnLock["HeroUnLock"+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]].ToString()=="0"){
				// The unlock price is the current row's Coin_Up value with a fixed suffix
				// appended, and jiesuoBtn is the only button left visible.
				heroInfoWindow.transform.Find("jiesuoBtn/moneyIcon/TextMesh").GetComponent<tk2dTextMesh>().text=GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Coin_Up"].ToString()+"解锁";
				heroInfoWindow.transform.Find("jiesuoBtn").GetComponent<tk2dSprite>().gameObject.SetActive(true);
				
				heroInfoWindow.transform.Find("enableBtn").GetComponent<tk2dSprite>().gameObject.SetActive(false);
				heroInfoWindow.transform.Find("shengjiBtn").GetComponent<tk2dSprite>().gameObject.SetActive(false);
				heroInfoWindow.transform.Find("shengjizuanshiBtn").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			}else{
			//解锁
				heroInfoWindow.transform.Find("shengjiBtn").GetComponent<tk2dSprite>().gameObject.SetActive(false);
				// An unlocked hero at level 3 keeps only enableBtn; the unlock and both upgrade
				// buttons are hidden.
				heroInfoWindow.transform.Find("enableBtn").GetComponent<tk2dSprite>().gameObject.SetActive(true);
				
				heroInfoWindow.transform.Find("jiesuoBtn").GetComponent<tk2dSprite>().gameObject.SetActive(false);
				heroInfoWindow.transform.Find("shengjizuanshiBtn").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			}
		}else{
			// Each delta is the next row minus the current row, so a hero's levels must sit in
			// consecutive rows of m_HeroInfo. For example, Hp 120 in row curHeroIndex+1 and 100 in
			// row curHeroIndex shows "+20". A cell that is not an integer makes int.Parse throw.
			heroInfoWindow.transform.Find("nextHpValue").GetComponent<tk2dTextMesh>().text="+"+(int.Parse(GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex+1]["Hp"].ToString())-int.Parse(GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Hp"].ToString()));
			heroInfoWindow.transform.Find("nextdefValue").GetComponent<tk2dTextMesh>().text="+"+(int.Parse(GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex+1]["Armor"].ToString())-int.Parse(GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Armor"].ToString()));
			heroInfoWindow.transform.Find("nextattValue").GetComponent<tk2dTextMesh>().text="+"+(int.Parse(GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex+1]["Damage"].ToString())-int.Parse(GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Damage"].ToString()));
			heroInfoWindow.transform.Find("nextspdValue").GetComponent<tk2dTextMesh>().text="+"+(int.Parse(GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex+1]["Speed"].ToString())-int.Parse(GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Speed"].ToString()));
			
			// The labels are switched on only after their texts are set above.
			heroInfoWindow.transform.Find("nextTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
			heroInfoWindow.transform.Find("nextHpValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
			heroInfoWindow.transform.Find("nextdefValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
			heroInfoWindow.transform.Find("nextattValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
			heroInfoWindow.transform.Find("nextspdValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
			
			heroInfoWindow.transform.Find("shengjiBtn").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			heroInfoWindow.transform.Find("shengjizuanshiBtn").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			heroInfoWindow.transform.Find("enableBtn").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			heroInfoWindow.transform.Find("jiesuoBtn").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			
			// Both upgrade prices come from the next row, the level being bought, not from the
			// current one. Appending the empty string only turns the cell into text.
			heroInfoWindow.transform.Find("shengjiBtn/moneyIcon/TextMesh").GetComponent<tk2dTextMesh>().text=GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex+1]["Coin_Up"].ToString()+"";
			heroInfoWindow.transform.Find("shengjizuanshiBtn/moneyIcon/TextMesh").GetComponent<tk2dTextMesh>().text=GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex+1]["Gem_up"].ToString()+"";
		}
		
	
	}
	/// <summary>
	/// Hides the shared shelterSprite overlay, then calls eixtWindow.
	/// </summary>
	private void heroInfoWindowExitBtn(){
		playButtonAudio();
		shelterSprite.gameObject.SetActive(false);
		eixtWindow();
	}
	/// <summary>
	/// Shows the overlay and the window, then runs taskOptionCardOnClicked before initTaskInfo.
	/// Because initTaskInfo runs last, its hiding of rankOptionCard and chengjiuOptionCard is what
	/// remains after the window opens.
	/// </summary>
	private void showRankTaskChengjiuWindow(){
		playButtonAudio();
		shelterSprite.gameObject.SetActive(true);
		showWindow(rankTaskChengjiuWindow,rankTaskChengjiuWindowIndex);
		taskOptionCardOnClicked();
		initTaskInfo();
	}
	
	/// <summary>
	/// Mirrors heroInfoWindowExitBtn: sound, overlay off, then eixtWindow.
	/// </summary>
	private void exitRankTaskChengjiuWindow(){
		playButtonAudio();
		shelterSprite.gameObject.SetActive(false);
		eixtWindow();
	}
	
	/// <summary>
	/// Each mission owns three consecutive task IDs. Row i (1 to 3) of TaskWindowInfo is filled
	/// from the m_MissionSub row with that ID: reward icon and amount, name, state marker, progress
	/// bar and progress text.
	/// </summary>
	private void initTaskInfo(){
		rankTaskChengjiuWindow.transform.Find("rankOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		rankTaskChengjiuWindow.transform.Find("chengjiuOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		
		// m_CurrentMission is stored as a string and used directly as the sprite ID in taskLvImg,
		// so mission 4 shows sprite 4.
		rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/lvbg/LvNumImg").GetComponent<tk2dSprite>().SetSprite(taskLvImg,int.Parse(GameController.m_CurrentMission));
		for(int i=1;i<4;i++){
			// Example: mission 2 with i = 1, 2, 3 gives (2-1)*3+i = 4, 5, 6.
			int currentTaskIndex=(int.Parse(GameController.m_CurrentMission)-1)*3+i;
			
			// DataTable.Select filters by expression. If no row has this ID, the array is empty
			// and the [0] lookups below throw IndexOutOfRangeException.
			System.Data.DataRow[] MissionSubInfo=GameController.m_MissionSub.Select("ID="+currentTaskIndex);
			// A Coin value of "0" switches the reward to Gem: frame 1, the zuanshiAnim clip and
			// the Gem count. Any other value uses frame 0, moneyAnim10 and the Coin count.
			if(MissionSubInfo[0]["Coin"].ToString()=="0"){
				rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/moneyImg"+i).GetComponent<tk2dSprite>().SetSprite(moneySpriteDate,1);
				rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/moneyImg"+i+"/money_anim").GetComponent<tk2dSpriteAnimator>().Play("zuanshiAnim");
				rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/taskJiangliVaule"+i).GetComponent<tk2dTextMesh>().text="x"+MissionSubInfo[0]["Gem"].ToString();
			}else{
				rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/moneyImg"+i).GetComponent<tk2dSprite>().SetSprite(moneySpriteDate,0);
				rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/moneyImg"+i+"/money_anim").GetComponent<tk2dSpriteAnimator>().Play("moneyAnim10");
				rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/taskJiangliVaule"+i).GetComponent<tk2dTextMesh>().text="x"+MissionSubInfo[0]["Coin"].ToString();
			}
			
			rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/taskName"+i).GetComponent<tk2dTextMesh>().text=MissionSubInfo[0]["Info"].ToString();
			
			// State "0" shows tiaoguoBtn. Any other State, not only one particular value, shows
			// wanchengIcon instead.
			if(MissionSubInfo[0]["State"].ToString()=="0"){
				rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/tiaoguoBtn"+i).GetComponent<tk2dSprite>().gameObject.SetActive(true);
				rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/wanchengIcon"+i).GetComponent<tk2dSprite>().gameObject.SetActive(false);
			}else{
				rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/tiaoguoBtn"+i).GetComponent<tk2dSprite>().gameObject.SetActive(false);
				rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/wanchengIcon"+i).GetComponent<tk2dSprite>().gameObject.SetActive(true);
			}
			
			// Target must be integer text, or int.Parse throws before the bar is set.
			int nowTargetNum=int.Parse(MissionSubInfo[0]["Target"].ToString());
			int nowValue=0;
			
			// Each task ID reads one GameController counter, and a counter can serve several IDs:
			// m_KillSum for 1 and 6, m_SingleScore for 7 and 28. An ID above 30 matches no branch
			// and leaves nowValue at 0, so the bar stays empty.
			if(currentTaskIndex==1) nowValue=GameController.m_KillSum;//击杀计数
			else if(currentTaskIndex==2)nowValue=GameController.m_CoinSum;//金币计数
			else if(currentTaskIndex==3)nowValue=GameController.m_ToolSum;//道具计数
			else if(currentTaskIndex==4){
				// Counts entries equal to "1" by looking them up as HeroUnLock0 through
				// HeroUnLock(Count-1), so the keys must run from 0 without gaps.
				for(int j=0;j<GameController.m_HeroUnLock.Count;j++){
					if(GameController.m_HeroUnLock["HeroUnLock"+j].ToString()=="1"){
						nowValue++;
					}
				}
			}//解锁角色计数
			else if(currentTaskIndex==5)nowValue=GameController.m_SkipNum;//跳关计数
			else if(currentTaskIndex==6)nowValue=GameController.m_KillSum;//击杀计数，第二遍
			else if(currentTaskIndex==7){
				// While State is "0" the value is held at 500 instead of the live m_SingleScore.
				// The real score is shown only once State has changed.
				if(MissionSubInfo[0]["State"].ToString()=="0"){
					nowValue=500;
				}else{
					nowValue=GameController.m_SingleScore;
				}
			}
			else if(currentTaskIndex==8)nowValue=GameController.m_AchieveReLive;
			else if(currentTaskIndex==9)nowValue=GameController.m_XlbSum;
			else if(currentTaskIndex==10)nowValue=GameController.m_XcqCoinSum;
			else if(currentTaskIndex==11)nowValue=GameController.m_KillZZGSum;
			else if(currentTaskIndex==12)nowValue=GameController.m_BoomKillSum;
			else if(currentTaskIndex==13)nowValue=GameController.m_GtdpSum;
			else if(currentTaskIndex==14)nowValue=(int)GameController.m_RoundTime;
			else if(currentTaskIndex==15)nowValue=GameController.m_KillMap1Sum;
			else if(currentTaskIndex==16)nowValue=GameController.m_Coins2Sum;
			else if(currentTaskIndex==17)nowValue=GameController.m_KillMap2Sum;
			else if(currentTaskIndex==18)nowValue=GameController.m_BingKillSum;
			else if(currentTaskIndex==19)nowValue=GameController.m_DlwKillSum;
			else if(currentTaskIndex==20)nowValue=GameController.m_SjKillSum;
			else if(currentTaskIndex==21)nowValue=GameController.m_KillMap4Sum;
			else if(currentTaskIndex==22)nowValue=GameController.m_LbxKillSum;
			else if(currentTaskIndex==23)nowValue=GameController.m_QtzKillUfoSum;
			else if(currentTaskIndex==24)nowValue=GameController.m_KillMap3Sum;
			else if(currentTaskIndex==25)nowValue=GameController.m_LblXcqSum;
			else if(currentTaskIndex==26)nowValue=GameController.m_KillMap1Sum2;
			else if(currentTaskIndex==27)nowValue=GameController.m_HlwKillSum;
			else if(currentTaskIndex==28)nowValue=GameController.m_SingleScore;
			else if(currentTaskIndex==29)nowValue=GameController.m_BoomKillSum2;
			else if(currentTaskIndex==30)nowValue=GameController.m_SbKillJzsSum;
			
			
			
			// The bar takes a fraction; the float cast stops integer division from rounding it to
			// 0. For example, 30 of 50 gives 0.6.
			rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/ProgressBar"+i).GetComponent<tk2dUIProgressBar>().Value=(float)nowValue/nowTargetNum;
			// The text is capped at the target, so 70 of 50 reads "50/50". Equal or lower values
			// print as they are, for example "30/50".
			if(nowValue>nowTargetNum){
				rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/taskProgressVaule"+i).GetComponent<tk2dTextMesh>().text=nowTargetNum+"/"+nowTargetNum;
			}else
			rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/taskProgressVaule"+i).GetComponent<tk2dTextMesh>().text=nowValue+"/"+nowTargetNum;
		}
	}
	
	/// <summary>
	/// Saves user info first, then switches the tabbed window to the achievement tab. It shows only
	/// chengjiuOptionCard and chengjiuWindowInfo and hides the rank and task counterparts.
	/// </summary>
	private void chengjiuOptionCardOnClicked(){
		GameController.SaveUserInfo();
		playButtonAudio();
		rankTaskChengjiuWindow.transform.Find("rankOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		rankTaskChengjiuWindow.transform.Find("chengjiuOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		rankTaskChengjiuWindow.transform.Find("taskOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		
		rankTaskChengjiuWindow.transform.Find("TaskWindowInfo").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		rankTaskChengjiuWindow.transform.Find("chengjiuWindowInfo").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		rankTaskChengjiuWindow.transform.Find("RankWindowInfo").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		
		// title2 gets the colour (0.5, 0.3, 0.2) and title1 and title3 white, which sets the
		// achievement heading apart from the other two.
		rankTaskChengjiuWindow.transform.Find("title1").GetComponent<tk2dTextMesh>().color=new Color(1,1,1);
		rankTaskChengjiuWindow.transform.Find("title3").GetComponent<tk2dTextMesh>().color=new Color(1,1,1);
		rankTaskChengjiuWindow.transform.Find("title2").GetComponent<tk2dTextMesh>().color=new Color(0.5f,0.3f,0.2f);
		// Called last, so the list under the now active chengjiuWindowInfo is built on the first
		// visit and refreshed on later ones.
		chengjiuAddListItem();
	}
	
	/// <summary>
	/// Builds the achievement list on the first call and only refreshes item contents after that.
	/// The field needAddListItemChengjiu separates the two cases and is cleared at the end.
	/// </summary>
	private void chengjiuAddListItem(){
		float currentItemYOffsetPoint=0f;
		float currentItemOffset=1.1f;
		// The visible window is 3.3 units long, three items at the 1.1 spacing used below.
		rankTaskChengjiuWindow.transform.Find("chengjiuWindowInfo/ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().VisibleAreaLength=3.3f;
		// Content length allows one item per five m_Achieve rows, worked in float: 50 rows give
		// 1.1*50/5 = 11. The loop below uses integer division, so with 52 rows the area measures
		// 11.44 while only 10 items exist.
		rankTaskChengjiuWindow.transform.Find("chengjiuWindowInfo/ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().ContentLength=currentItemOffset*GameController.m_Achieve.Rows.Count/5f;
		if(needAddListItemChengjiu){
			// The template itself is hidden, so clones start inactive and are switched on one by
			// one. The array is sized to the full row count, but only Rows.Count/5 slots get
			// filled.
			chengjiuListItem.transform.gameObject.SetActive(false);
			layoutArrChengJiu= new tk2dUILayout[GameController.m_Achieve.Rows.Count];
		}
		// One list item per five rows; a remainder of one to four rows adds no item.
		for(int i=0;i<GameController.m_Achieve.Rows.Count/5;i++){
			
			if(needAddListItemChengjiu){
				// Instantiate on the tk2dUILayout clones its whole GameObject and returns the
				// copy's layout component.
				layoutArrChengJiu[i]=UnityEngine.Object.Instantiate(chengjiuListItem) as tk2dUILayout;
				// Parenting before setting localPosition makes the offset relative to the scroll
				// content container. Items stack downward at y = 0, -1.1, -2.2 and so on.
				layoutArrChengJiu[i].transform.parent=rankTaskChengjiuWindow.transform.Find("chengjiuWindowInfo/ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().contentContainer.transform;
				layoutArrChengJiu[i].transform.localPosition=new Vector3(0, currentItemYOffsetPoint, 0);
				layoutArrChengJiu[i].transform.gameObject.SetActive(true);
				currentItemYOffsetPoint-=currentItemOffset;
				// The button's GameObject is renamed to the item index as text, for example "3"
				// for the fourth item, which gives each button a distinct name.
				layoutArrChengJiu[i].transform.Find("Btn_lingqu").GetComponent<tk2dButton>().name=""+i;
			}
			// Runs on every call, so reopening the tab refreshes the contents of the items already
			// built, matched by index i.
			chengjiuInitListItemInfo(layoutArrChengJiu[i].transform,i);
			
		}

		// Cleared after the first pass, so later calls reuse layoutArrChengJiu instead of cloning
		// the template again.
		needAddListItemChengjiu=false;
	}
}
