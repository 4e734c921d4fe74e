using UnityEngine;
using System.Data;
using System;

public partial class ControllOnclickEvent : MonoBehaviour {
	private void initShopInfoCM(){
		// Cards 0–4 fall into three layouts. Cards 3 and 4 are bundles showing both coin and gem
		// amounts. Card 1 shows gems only. Cards 0 and 2 show coins only.
		for(int i = 0 ; i < 5 ; i++){
			layoutArrShop[i].transform.Find("shopName").GetComponent<tk2dTextMesh>().text = shopCaimanName[i];
			// Each branch sets both the text fields and the libao sprite's visibility. This keeps
			// a card correct whatever layout it showed before.
			if(i > 2){
				layoutArrShop[i].transform.Find ("numValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
				layoutArrShop[i].transform.Find ("numTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
				layoutArrShop[i].transform.Find ("libao").GetComponent<tk2dSprite>().gameObject.SetActive(true);
				layoutArrShop[i].transform.Find ("libao/moneyValue").GetComponent<tk2dTextMesh>().text =  "+" +shopCoinCM[i];
				layoutArrShop[i].transform.Find ("libao/zuanshiValue").GetComponent<tk2dTextMesh>().text = "+" +shopGemCM[i];
			}else if(i == 1){
				layoutArrShop[i].transform.Find ("numValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
				layoutArrShop[i].transform.Find ("numTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
				layoutArrShop[i].transform.Find ("libao").GetComponent<tk2dSprite>().gameObject.SetActive(false);
				layoutArrShop[i].transform.Find ("numTitle").GetComponent<tk2dTextMesh>().text = "赠送黄豆:";
				layoutArrShop[i].transform.Find ("numValue").GetComponent<tk2dTextMesh>().text = "+" +shopGemCM[i];
			}else {
				layoutArrShop[i].transform.Find ("numValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
				layoutArrShop[i].transform.Find ("numTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
				layoutArrShop[i].transform.Find ("libao").GetComponent<tk2dSprite>().gameObject.SetActive(false);
				layoutArrShop[i].transform.Find ("numTitle").GetComponent<tk2dTextMesh>().text = "赠送绿豆:";
				layoutArrShop[i].transform.Find ("numValue").GetComponent<tk2dTextMesh>().text = "+" + shopCoinCM[i];
			}
			
			layoutArrShop[i].transform.Find ("shopImg").GetComponent<tk2dSprite>().SetSprite(shopImgData , "shopCM"+(i+1));
			layoutArrShop[i].transform.Find ("privilegeImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		}
	}
	
	private void showRoleToolsInfo() {
		playButtonAudio();
		if(menuWindow.gameObject.activeSelf){
			menuWindow.gameObject.SetActive(false);
		}
		MainUI.gameObject.SetActive(false);
		roleMainUI.gameObject.SetActive(true);
	}
	
	private void roleToolsInfoBackOnclick() {
		playButtonAudio();
		MainUI.gameObject.SetActive(true);
		roleMainUI.gameObject.SetActive(false);
	}
	
	private void startGameBtnOnclick() {
		GameController.m_ChallengeMode = 0;
		startGameLogic();
	}
	
	private void startGameLogic() {
		// A new user's loading window is only destroyed here for users already marked "0".
		// showTaskTitle uses the same flag to show the first-run loading text once and then set it
		// to "1".
		if(GameController.isNewUser == "0"){
			Destroy (loadingWidow);
		}
		playButtonAudio();
		taskLoadingWindow.gameObject.SetActive(true);
		// Each mission owns three consecutive sub-task IDs, and this is the first one. Mission 1
		// gives IDs 1..3 and mission 4 gives 10..12. taskIconName is zero-based, so ID n uses
		// index n-1.
		int taskID = (int.Parse(GameController.m_CurrentMission)-1)*3+1;
		// Select returns an empty array when no row matches. taskRow[0] would then throw, so every
		// ID in the mission's range must exist in m_MissionSub.
		DataRow[] taskRow = GameController.m_MissionSub.Select("ID=" + taskID);
		
		task1ListItem = taskLoadingWindow.transform.Find("task1").GetComponent<tk2dSprite>();
		task1ListItem.transform.Find("info").GetComponent<tk2dTextMesh>().text = "新任务:"+taskRow[0]["Info"].ToString();
		task1ListItem.transform.Find("icon").GetComponent<tk2dSprite>().SetSprite(taskIconData , taskIconName[taskID-1]);
		
		task2ListItem = taskLoadingWindow.transform.Find("task2").GetComponent<tk2dSprite>();
		DataRow[] taskRow2 = GameController.m_MissionSub.Select("ID=" + (taskID+1));
		task2ListItem.transform.Find("info").GetComponent<tk2dTextMesh>().text = "新任务:"+taskRow2[0]["Info"].ToString();
		task2ListItem.transform.Find("icon").GetComponent<tk2dSprite>().SetSprite(taskIconData , taskIconName[taskID]);
		
		task3ListItem = taskLoadingWindow.transform.Find("task3").GetComponent<tk2dSprite>();
		DataRow[] taskRow3 = GameController.m_MissionSub.Select("ID=" + (taskID+2));
		task3ListItem.transform.Find("info").GetComponent<tk2dTextMesh>().text = "新任务:"+taskRow3[0]["Info"].ToString();
		task3ListItem.transform.Find("icon").GetComponent<tk2dSprite>().SetSprite(taskIconData , taskIconName[taskID+1]);
		
		// The level digit sprite is picked by sprite ID, using the mission number taken directly
		// from m_CurrentMission.
		taskLoadingWindow.transform.Find("lvimg/lvNum").GetComponent<tk2dSprite>().SetSprite(taskLvImg , int.Parse(GameController.m_CurrentMission));
		
		// Progress is saved before the animation chain starts. startGame saves it again once the
		// map is chosen.
		GameController.SaveUserInfo();
		startMoveTask1();
	}
	
	/// <summary>
	/// This moves the card left by taskStep every 0.02 s until it clamps at x = 0. When the card
	/// first reaches x &lt;= 30, the next card starts moving. Clearing moveTask2 makes sure the
	/// next card is triggered only once.
	/// </summary>
	private void startMoveTask1(){
		task1ListItem.transform.position = new Vector3(task1ListItem.transform.position.x-taskStep , task1ListItem.transform.position.y,task1ListItem.transform.position.z);
		if(moveTask2){
			if(task1ListItem.transform.position.x <= 30){
				startMoveTask2();
				moveTask2 = false;
				// Returning here means the clamp check is skipped on this tick. The rescheduled
				// call continues the movement.
				Invoke("startMoveTask1",0.02f);
				return;
			}
		}
		if(task1ListItem.transform.position.x <= 0){
			task1ListItem.transform.position = new Vector3(0 , task1ListItem.transform.position.y,task1ListItem.transform.position.z);
		}else{
			Invoke("startMoveTask1",0.02f);
		}
	}
	
	private void startMoveTask2(){
		task2ListItem.transform.position = new Vector3(task2ListItem.transform.position.x-taskStep , task2ListItem.transform.position.y,task2ListItem.transform.position.z);
		if(moveTask3){
			if(task2ListItem.transform.position.x <= 30){
				startMoveTask3();
				moveTask3 = false;
				Invoke("startMoveTask2",0.02f);
				return;
			}
		}
		if(task2ListItem.transform.position.x <= 0){
			task2ListItem.transform.position = new Vector3(0 , task2ListItem.transform.position.y,task2ListItem.transform.position.z);
		}else{
			Invoke("startMoveTask2",0.02f);
		}
	}
	
	private void startMoveTask3(){
		task3ListItem.transform.position = new Vector3(task3ListItem.transform.position.x-taskStep , task3ListItem.transform.position.y,task3ListItem.transform.position.z);
		// The third card arriving ends the slide sequence. It starts the title typewriter after 1
		// s.
		if(task3ListItem.transform.position.x <= 0){
			task3ListItem.transform.position = new Vector3(0 , task3ListItem.transform.position.y,task3ListItem.transform.position.z);
			
			taskLoadingWindow.transform.Find("anim").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
			taskLoadingWindow.transform.Find("anim").GetComponent<tk2dSpriteAnimator>().Play("task");
			taskLoadingWindow.transform.Find("title").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
			Invoke("showTaskTitle",1f);
		}else{
			Invoke("startMoveTask3",0.02f);
		}
	}
	
	private void showTaskTitle(){
		// Each call reveals one more character of titleStr, every 0.1 s. Substring needs
		// showTitleIndex to stay between 0 and titleStr.Length. The length check stops the loop
		// once the full title is shown.
		taskLoadingWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = titleStr.Substring(0,showTitleIndex);
		if(showTitleIndex == titleStr.Length){
			taskLoadingWindow.transform.Find("lvimg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			taskLoadingWindow.transform.Find("lvimg/Anim").GetComponent<tk2dSpriteAnimator>().Play("moneyAnim10");
			
			if(GameController.isNewUser == "0"){
				GameController.isNewUser = "1";
				GameController.SaveUserInfo();
				taskLoadingWindow.transform.Find("loadingInfo").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
				Invoke("showLoadingInfo" , 0.5f);
			}else {
				Invoke("startGame",1.4f);	
			}
		}else{
			showTitleIndex++;
			Invoke ("showTaskTitle",0.1f);
		}
	}
	
	private void showLoadingInfo(){
		// The loading text fades in by diaphaneityStep every 0.02 s. When the alpha reaches 1, the
		// game starts instead of applying the colour.
		loadingInfoDiaphaneity += diaphaneityStep;
		if(loadingInfoDiaphaneity >= 1){
			startGame();
		}else {
			Invoke("showLoadingInfo",0.02f);
			taskLoadingWindow.transform.Find("loadingInfo").GetComponent<tk2dTextMesh>().color = new Color(1f , 1f , 1f , loadingInfoDiaphaneity);
		}
	}
	
	private void startGame() {
		// curWindow is cleared before the level load.
		curWindow = null;
		// Random.Range with int arguments excludes the maximum, so the map ID is 1 through 5.
		GameController.m_MapID = UnityEngine.Random.Range(1,6)+"";
		GameController.SaveUserInfo();
		
		Application.LoadLevel("Demo");
	}
	
	private void eixtLoadingShowTask(){
		GameController.isNewUser = "1";
		GameController.SaveUserInfo();
		Destroy(loadingWidow);
	}
	
	private void taskTiaoguoBtnOnclick1(){
		playButtonAudio();
		taskTiaoguoBtnIndex = 1;
		showTaskTiaoguoWindow();
	}
	
	private void taskTiaoguoBtnOnclick2(){
		playButtonAudio();
		taskTiaoguoBtnIndex = 2;
		showTaskTiaoguoWindow();
	}
	
	private void taskTiaoguoBtnOnclick3(){
		playButtonAudio();
		taskTiaoguoBtnIndex = 3;
		showTaskTiaoguoWindow();
	}
	
	private void showTaskTiaoguoWindow(){
		// The current window closes first. The confirmation scales in 0.5 s later, once that close
		// has had time to play.
		eixtWindow();
		Invoke("showTaskTiaoguoAnim",0.5f);
		
		// The button index (1–3) picks which of the mission's three sub-tasks the skip price comes
		// from.
		int taskID = (int.Parse(GameController.m_CurrentMission)-1)*3+taskTiaoguoBtnIndex;
		DataRow[] taskRow = GameController.m_MissionSub.Select("ID=" + taskID);
		taskTiaoguoWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = "跳过该任务需要花费"+taskRow[0]["CoinPass"].ToString()+"个绿豆,是否跳过?";
	}
	
	private void showTaskTiaoguoAnim(){
		showScaleWindow(taskTiaoguoWindow,taskTiaoguoWindowIndex);
	}
	
	private void exitTaskTiaoguoWindow(){
		playButtonAudio();
		exitScaleWindow();
		Invoke("showTaskWindowAnim",0.5f);
	}
	
	private void showTaskWindowAnim(){
		showWindow(rankTaskChengjiuWindow,rankTaskChengjiuWindowIndex);
	}
	
	private void taskTiaoguoBtnOnclick(){
		playButtonAudio();
		
		// The task ID is kept as a string so it can be compared with the "1".."30" literals below.
		// Mission 2 with button 3 gives (2-1)*3+3 = 6.
		string taskID = ((int.Parse(GameController.m_CurrentMission)-1)*3+taskTiaoguoBtnIndex)+"";
		DataRow[] taskRow = GameController.m_MissionSub.Select("ID=" + taskID);

		if(GameController.m_CoinNum >= int.Parse(taskRow[0]["CoinPass"].ToString())){

			GameController.m_CoinNum-=int.Parse(taskRow[0]["CoinPass"].ToString());
			GameController.AddSkipNum();

			if(taskID == "1")
			{
				GameController.m_KillSum = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "2")
			{
				GameController.m_CoinSum = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "3")
			{
				GameController.m_ToolSum = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "4")
			{
				if(taskRow[0]["State"].ToString() == "0"){
					taskRow[0]["State"] = "1";
					GameController.UpdateMissionSub("4" , "1");
				}
			}else if(taskID == "5")
			{
				GameController.m_SkipNum = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "6")
			{
				GameController.m_KillSum = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "7")
			{
				GameController.m_SingleScore = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "8")
			{
				GameController.m_AchieveReLive = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "9")
			{
				GameController.m_XlbSum = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "10")
			{
				// Skipping sets the task's progress counter straight to its "Target" value, then
				// ProcessMisson below evaluates completion. Task 4 is the exception: it tracks a
				// "State" flag, which moves from "0" to "1" in the table row and is persisted
				// through UpdateMissionSub.
				GameController.m_XcqCoinSum = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "11")
			{
				GameController.m_KillZZGSum = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "12")
			{
				GameController.m_BoomKillSum = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "13")
			{
				GameController.m_GtdpSum = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "14")
			{
				GameController.m_RoundTime = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "15")
			{
				GameController.m_KillMap1Sum = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "16")
			{
				GameController.m_Coins2Sum = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "17")
			{
				GameController.m_KillMap2Sum = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "18")
			{
				GameController.m_BingKillSum = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "19")
			{
				GameController.m_DlwKillSum = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "20")
			{
				GameController.m_SjKillSum = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "21")
			{
				GameController.m_KillMap4Sum = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "22")
			{
				GameController.m_LbxKillSum = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "23")
			{
				GameController.m_QtzKillUfoSum = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "24")
			{
				GameController.m_KillMap3Sum = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "25")
			{
				GameController.m_LblXcqSum = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "26")
			{
				GameController.m_KillMap1Sum2 = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "27")
			{
				GameController.m_HlwKillSum = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "28")
			{
				GameController.m_SingleScore = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "29")
			{
				GameController.m_BoomKillSum2 = int.Parse(taskRow[0]["Target"].ToString());
			}else if(taskID == "30")
			{
				GameController.m_SbKillJzsSum = int.Parse(taskRow[0]["Target"].ToString());
			}
			GameController.ProcessMisson();
			initTaskInfo();
			
			exitScaleWindow();
			Invoke("showTaskWindowAnim",0.5f);
			GameController.SaveUserInfo();
			moneyNum.text = GameController.m_CoinNum+"";
		}else{
			exitScaleWindow();
			beforeWindowIndex = rankTaskChengjiuWindowIndex;
			// beforeWindowIndex is set so that closeToastWindow restores the task window under
			// index 8 once the toast is gone.
			showToast("绿豆不足" , rankTaskChengjiuWindow,0.4f);
		}
	}
	
	private void heroShengjiBtnOnclick(){
		
	}
	
	private void showToastWindow(){
		showScaleWindow(ToastWindow,ToastWindowIndex);
	}
	
	private void showToast(string str) {
		playTipAudio();
		if(!shelterSprite.gameObject.activeSelf)
		{
			shelterSprite.gameObject.SetActive(true);
		}
		showScaleWindow(ToastWindow,ToastWindowIndex);
		ToastWindow.transform.Find("TextMesh").GetComponent<tk2dTextMesh>().text = str;
		Invoke("closeToast" ,3f);
	}
	
	/// <summary>
	/// Overloads that take a delay only fill in the text now. They show the window after `time`
	/// seconds. closeToast is still scheduled 3 s from the call, so the toast stays visible for 3 -
	/// time seconds.
	/// </summary>
	private void showToast(string str, float time) {
		playTipAudio();

		if(!shelterSprite.gameObject.activeSelf)
		{
			shelterSprite.gameObject.SetActive(true);
		}
		ToastWindow.transform.Find("TextMesh").GetComponent<tk2dTextMesh>().text = str;
		Invoke ("showToastWindow" , time);
		Invoke("closeToast" ,3f);
	}
	
	void closeToast()
	{
		exitScaleWindow();
		shelterSprite.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Overloads that take a window remember it in curShowBeforeWindow. The toast then closes
	/// through closeToastWindow, which reopens that window 0.5 s later.
	/// </summary>
	void showToast(string str,tk2dSprite window , float time){
		playTipAudio();

		if(!shelterSprite.gameObject.activeSelf)
		{
			shelterSprite.gameObject.SetActive(true);
		}
		ToastWindow.transform.Find("TextMesh").GetComponent<tk2dTextMesh>().text = str;
		curShowBeforeWindow = window;
		Invoke("showToastWindow" , time);
		Invoke ("closeToastWindow",3f);
	}
	
	void showToast(string str , tk2dSprite window)
	{
		playTipAudio();

		if(!shelterSprite.gameObject.activeSelf)
		{
			shelterSprite.gameObject.SetActive(true);
		}
		showScaleWindow(ToastWindow,ToastWindowIndex);
		ToastWindow.transform.Find("TextMesh").GetComponent<tk2dTextMesh>().text = str;
		curShowBeforeWindow = window;
		Invoke ("closeToastWindow",3f);
	}
	
	void closeToastWindow()
	{ 
		exitScaleWindow();
		Debug.Log ("closeToastWindow....showBeforWindow.....");
		Invoke ("showBeforWindow",0.5f);
	}
	
	void showBeforWindow(){
		Debug.Log ("showBeforWindow..................."+curWindowIndex);
		showWindow (curShowBeforeWindow,  beforeWindowIndex);
		// The window reference is cleared once it has been reopened, so a later toast without a
		// window cannot restore a stale one.
		curShowBeforeWindow = null;
	}
	
	void exitToolsShengjiWindow(){
	}
	
	/// <summary>
	/// When the menu is hidden, it fades in from alpha 0. When it is visible, each press reverses
	/// whichever fade is in progress. If neither fade flag is set, it starts fading out.
	/// </summary>
	void showMenuWindow(){
		playButtonAudio();
		if(!menuWindow.gameObject.activeSelf){
			showMenuSetColor();
		}else if(menuWindow.gameObject.activeSelf && fadeOn){
			fadeOff = true;
			fadeOn = false;
		}else if(menuWindow.gameObject.activeSelf && fadeOff){
			fadeOff = false;
			fadeOn = true;
		}else{
			fadeOff = true;
			fadeOn = false;
		}
	}
	
	/// <summary>
	/// The panel and all five button labels are set to alpha 0 before the menu is activated. This
	/// prevents a frame at full opacity before the fade runs.
	/// </summary>
	void showMenuSetColor(){
		fadeOff = false;
		fadeOn = true;
		fadeNum = 0f;
		menuWindowColor.a = fadeNum;
		menuWindow.color = menuWindowColor;
		menuTextColor.a = fadeNum;
		menuWindow.transform.Find("aboutBtn").GetComponent<tk2dTextMesh>().color = menuTextColor;
		menuWindow.transform.Find("fankuiBtn").GetComponent<tk2dTextMesh>().color = menuTextColor;
		menuWindow.transform.Find("helpBtn").GetComponent<tk2dTextMesh>().color = menuTextColor;
		menuWindow.transform.Find("rankBtn").GetComponent<tk2dTextMesh>().color = menuTextColor;
		menuWindow.transform.Find("setBtn").GetComponent<tk2dTextMesh>().color = menuTextColor;
		menuWindow.gameObject.SetActive(true);
	}
	
	void exitMenuWindow(){
		playButtonAudio();

		menuWindow.gameObject.SetActive(false);
	}
	
	void showSecondConfirmWindow(){
		if(!shelterSprite.gameObject.activeSelf)
		{
			shelterSprite.gameObject.SetActive(true);
		}
		showScaleWindow(SecondaryConfirmationWindow,SecondaryConfirWindowIndex);
		// curSecondConfirm selects the dialog text. Cases roleShengjinWindow, toolsShengjiWindow
		// and roleGemShengjiWindow read the cost from the row after the current hero or tool
		// index, which is the next level. That row must exist. Cases roleUnlockWindow and
		// toolsUnlockWindow read it from the current row. shopBuyWindow has no case, so the
		// dialog opens with its previous text.
		switch (curSecondConfirm) {
			case roleShengjinWindow:
				// Upgrade prices come from "Coin_Up" in the next level's row.
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Name"].ToString()+"升级需要"+GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex+1]["Coin_Up"].ToString()+"个绿豆是否升级?";
				SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = "人物升级";
				SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "升  级";
				
				break;
			case toolsShengjiWindow:
				string tips = GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex]["Name"].ToString()+"升级需要"+GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex+1]["Coin_Up"].ToString()+"个绿豆,是否升级?\n下一等级:\n" +GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex+1]["Info"].ToString();
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = tips;
				SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = "道具升级";
				SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "升  级";
				break;
			case roleUnlockWindow:
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Name"].ToString()+"解锁需要"+GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Coin_Up"].ToString()+"个绿豆是否解锁?";
				SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = "人物解锁";
				SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "解  锁";
				break;
			case toolsUnlockWindow:
				// Tool unlock uses the "Coin_Unlock" column. Hero unlock in case 2 uses "Coin_Up"
				// from the current row instead.
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex]["Name"].ToString()+"解锁需要"+GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex]["Coin_Unlock"].ToString()+"个绿豆,是否解锁?";
				SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = "道具解锁";
				SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "解  锁";
				break;
			case roleGemShengjiWindow:
				// This is the gem-priced variant of the hero upgrade, reading "Gem_up" from the
				// next level's row.
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Name"].ToString()+"升级需要"+GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex+1]["Gem_up"].ToString()+"个黄豆是否升级?";
				SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = "人物升级";
				SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "升  级";
				break;
			case upNoMoneyWindow:
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = noMoneyTipStr;
				SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = string.Empty;
				SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "确  定";	
				break;
			case failedToConnection:
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = "获取资料失败,请确认网络通畅后再试.";
				SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = string.Empty;
				SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "重  试";	
				break;
			case heroIsLock:
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = "您还没有解锁今日的挑战英雄,请解锁后再来挑战.";
				SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = string.Empty;
				SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "去解锁";	
				break;
			case challengeGameNoMoney:
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = "黄豆不够啦,购买后再来挑战吧!";
				SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = string.Empty;
				SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "购  买";	
				break;
			case isPayMoneyChanllengeGame:
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = "今日您已经免费挑战过了,再次挑战需要花费一个黄豆的入场费,继续挑战吗?";
				SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = string.Empty;
				SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "挑  战";	
				break;
			case updateApk:
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = "检测到新版本,是否升级?";
				SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = string.Empty;
				SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "升  级";	
				break;
		} 
	}
	
	private void roleToolsUnlockOnclick() {
	}
}
