using System.Collections;
using UnityEngine;

public partial class ControllOnclickEvent : MonoBehaviour {
	
	private void chengjiuInitListItemInfo(Transform contentRoot,int index){
		int rowIndex=index*5+4;
		for(int i=0;i<5;i++){
			// Rows index*5 to index*5+4 hold the five levels of achievement index. A level with
			// State "1" (reward ready to claim) takes priority. Only when none of the five is "1"
			// does the inner loop pick the first level with State "0", the one still in progress.
			if(GameController.m_Achieve.Rows[i+index*5]["State"].ToString()=="1"){
				rowIndex=i+index*5;
				contentRoot.Find("chengjiuLvValue").GetComponent<tk2dTextMesh>().text=string.Empty;
				contentRoot.Find("chengjiuLvImg").GetComponent<tk2dSprite>().SetSprite(chengjiuIconLvImgData,"chengjiuLv"+(i+1));
				break;
			}else if(i==4){
					for(int a=0;a<5;a++){
						if(GameController.m_Achieve.Rows[a+index*5]["State"].ToString()=="0"){
							rowIndex=a+index*5;
							contentRoot.Find("chengjiuLvValue").GetComponent<tk2dTextMesh>().text=string.Empty;
							contentRoot.Find("chengjiuLvImg").GetComponent<tk2dSprite>().SetSprite(chengjiuIconLvImgData,"chengjiuLv"+(a+1));
							break;
						}
					}
				}
		}
		// State "0" shows the progress bar and hides the claim button. State "1" shows the claim
		// button and hides the bar. Any other state shows only the completed image.
		if(GameController.m_Achieve.Rows[rowIndex]["State"].ToString()=="0"){
			// The claim button child is named by the achievement index itself, such as "3".
			contentRoot.Find(string.Empty+index).GetComponent<tk2dButton>().gameObject.SetActive(false);
			contentRoot.Find("ProgressBar1").GetComponent<tk2dUIProgressBar>().gameObject.SetActive(true);
			
			if(5>index && index>=0){
				// Levels of achievements 0 to 4 each read their own counter, keyed by row number
				// plus one. For example, row 7 reads "AchieveKill8".
				float progress=float.Parse(GameController.m_AchieveKill["AchieveKill"+(rowIndex+1)].ToString())/float.Parse(GameController.m_Achieve.Rows[rowIndex]["Target"].ToString());
				// A ratio above 0 but below 0.15 is raised to 0.15 so that small progress still
				// shows on the bar. For example, 3/100 = 0.03 is shown as 0.15. A ratio of exactly
				// 0 stays empty.
				if(0.15f>progress && progress>0){
					progress=0.15f;
				}
				contentRoot.Find("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value=progress;
			} else if(6>index && index>=5){
						// Achievement 5 measures the running kill total rather than a per-row
						// counter.
						float progress=GameController.m_AchieveKillSum/float.Parse(GameController.m_Achieve.Rows[rowIndex]["Target"].ToString());
						if(0.15f>progress && progress>0){
							progress=0.15f;
						}
						contentRoot.Find("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value=progress;
					}else if(7>index && index>=6){
							int unlockedHeroCount=0;
							// Counts the heroes whose entry "HeroUnLock0" to "HeroUnLock<Count-1>"
							// equals "1". These keys must be numbered without gaps from 0.
							for(int i=0;i<GameController.m_HeroUnLock.Count;i++){
								if(GameController.m_HeroUnLock["HeroUnLock"+i.ToString()].ToString()=="1"){
									unlockedHeroCount++;
								}
							}
							float progress=unlockedHeroCount/float.Parse(GameController.m_Achieve.Rows[rowIndex]["Target"].ToString());
							if(0.15f>progress && progress>0){
								progress=0.15f;
							}
							contentRoot.Find("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value=progress;
						}else if(8>index && index>=7){
								float progress=GameController.m_CoinSum/float.Parse(GameController.m_Achieve.Rows[rowIndex]["Target"].ToString());
								if(0.15f>progress && progress>0){
									progress=0.15f;
								}
								contentRoot.Find("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value=progress;
							}else if(9>index && index>=8){
									float progress=GameController.m_AchieveReLive/float.Parse(GameController.m_Achieve.Rows[rowIndex]["Target"].ToString());
									if(0.15f>progress && progress>0){
										progress=0.15f;
									}
									contentRoot.Find("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value=progress;
								}else if(10>index && index>=9){
										float progress=GameController.m_ToolSum/float.Parse(GameController.m_Achieve.Rows[rowIndex]["Target"].ToString());
										if(0.15f>progress && progress>0){
											progress=0.15f;
										}
										contentRoot.Find("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value=progress;
									}else if(11>index && index>=10){
											float progress= GameController.m_ScoreSum/float.Parse(GameController.m_Achieve.Rows[rowIndex]["Target"].ToString());
										if(0.15f>progress && progress>0){
											progress=0.15f;
										}
										contentRoot.Find("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value=progress;
										
									}else if(12>index && index>=11){
											float progress= GameController.m_GameTime/float.Parse(GameController.m_Achieve.Rows[rowIndex]["Target"].ToString());
											if(0.15f>progress && progress>0){
												progress=0.15f;
											}
											contentRoot.Find("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value=progress;
										}
			contentRoot.Find("wanchengImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		}else if(GameController.m_Achieve.Rows[rowIndex]["State"].ToString()=="1"){
			contentRoot.Find(string.Empty+index).GetComponent<tk2dButton>().gameObject.SetActive(true);
			contentRoot.Find("ProgressBar1").GetComponent<tk2dUIProgressBar>().gameObject.SetActive(false);
			contentRoot.Find("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value=0f;
			
			contentRoot.Find("wanchengImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		}else{
			contentRoot.Find(string.Empty+index).GetComponent<tk2dButton>().gameObject.SetActive(false);
			contentRoot.Find("ProgressBar1").GetComponent<tk2dUIProgressBar>().gameObject.SetActive(false);
			contentRoot.Find("wanchengImg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		}
		
		contentRoot.Find("chengjiuDes").GetComponent<tk2dTextMesh>().text=GameController.m_Achieve.Rows[rowIndex]["Info"].ToString();
		contentRoot.Find("chengjiuImg").GetComponent<tk2dSprite>().SetSprite(chengjiuIconLvImgData,index);
		contentRoot.Find("chengjiuName").GetComponent<tk2dTextMesh>().text=GameController.m_Achieve.Rows[rowIndex]["Name"].ToString();
		// A Coin value of "0" means the reward is gems, shown with sprite 1 and the gem animation.
		// Otherwise the reward is coins, shown with sprite 0.
		if(GameController.m_Achieve.Rows[rowIndex]["Coin"].ToString()=="0"){
			contentRoot.Find("moneyImg").GetComponent<tk2dSprite>().SetSprite(moneySpriteDate,1);
			contentRoot.Find("moneyImg/money_anim").GetComponent<tk2dSpriteAnimator>().Play("zuanshiAnim");
			contentRoot.Find("jiangliValue").GetComponent<tk2dTextMesh>().text="x"+GameController.m_Achieve.Rows[rowIndex]["Gem"].ToString();
		}else{
			contentRoot.Find("moneyImg").GetComponent<tk2dSprite>().SetSprite(moneySpriteDate,0);
			contentRoot.Find("moneyImg/money_anim").GetComponent<tk2dSpriteAnimator>().Play("moneyAnim10");
			contentRoot.Find("jiangliValue").GetComponent<tk2dTextMesh>().text="x"+GameController.m_Achieve.Rows[rowIndex]["Coin"].ToString();
		}
	}
	
	/// <summary>
	/// Shows only the task card and panel, highlights title1, then fills the task list.
	/// </summary>
	private void taskOptionCardOnClicked(){
		playButtonAudio();
		rankTaskChengjiuWindow.transform.Find("rankOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		rankTaskChengjiuWindow.transform.Find("chengjiuOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		rankTaskChengjiuWindow.transform.Find("taskOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		
		rankTaskChengjiuWindow.transform.Find("TaskWindowInfo").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		rankTaskChengjiuWindow.transform.Find("chengjiuWindowInfo").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		rankTaskChengjiuWindow.transform.Find("RankWindowInfo").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		
		rankTaskChengjiuWindow.transform.Find("title1").GetComponent<tk2dTextMesh>().color=new Color(0.5f,0.3f,0.2f);
		rankTaskChengjiuWindow.transform.Find("title3").GetComponent<tk2dTextMesh>().color=new Color(1.0f,1.0f,1.0f);
		rankTaskChengjiuWindow.transform.Find("title2").GetComponent<tk2dTextMesh>().color=new Color(1.0f,1.0f,1.0f);
		initTaskInfo();
	}
	
	/// <summary>
	/// Opening the rank window always resets it to the challenge list and today's period.
	/// </summary>
	private void initRankInfo(){
		playButtonAudio();
		// rankTime is 0 for today and 1 for history. rankType is 1 for the challenge list and 0
		// for the normal one.
		rankTime=0;
		rankType=1;
		rankWindow.transform.Find("ChallengeRankOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		rankWindow.transform.Find("rankOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		// Brown marks the selected tab. White, or grey-blue for the period tabs, marks the
		// unselected one.
		rankWindow.transform.Find("ChallengeRankText").GetComponent<tk2dTextMesh>().color=new Color(0.5f,0.3f,0.2f);
		rankWindow.transform.Find("rankText").GetComponent<tk2dTextMesh>().color=new Color(1.0f,1.0f,1.0f);
		rankWindow.transform.Find("bottomOptionCardToday").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		rankWindow.transform.Find("bottomOptionCardHistory").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		rankWindow.transform.Find("todayText").GetComponent<tk2dTextMesh>().color=new Color(0.5f,0.3f,0.2f);
		rankWindow.transform.Find("historyText").GetComponent<tk2dTextMesh>().color=new Color(0.45f,0.56f,0.6f);
		rankWindow.transform.Find("iconBg/roleIcon").GetComponent<tk2dSprite>().SetSprite(roleIconspriteData,"role_"+GameController.m_HeroID+"_"+GameController.m_HeroLevel["HeroLevel"+GameController.m_HeroID]);
		rankWindow.transform.Find("Score").GetComponent<tk2dTextMesh>().text=GameController.m_ScoreSum+"";

		rankAddListItem();
	}
	
	
	/// <summary>
	/// The 15 row objects are created only on the first call, which the flag guards. Later calls
	/// reuse them and only ask for fresh rank data.
	/// </summary>
	private void rankAddListItem(){
		rankListItem.transform.gameObject.SetActive(false);
		float currentItemYOffsetPoint=0f;
		float currentItemOffset=0.7f;
		// 10.5 is the height of 15 rows at 0.7 each.
		rankWindow.transform.Find("ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().VisibleAreaLength=3.3f;
		rankWindow.transform.Find("ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().ContentLength=10.5f;
		
		if(needAddListItemRank){
			layoutArrRank=new tk2dUILayout[15];
		}
		
		for(int i=0;i<15;i++){
			
			if(needAddListItemRank){
				layoutArrRank[i]=Instantiate(rankListItem) as tk2dUILayout;
				layoutArrRank[i].transform.parent=rankWindow.transform.Find("ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().contentContainer.transform;
				// currentItemYOffsetPoint is used as the y offset, so rows stack downward at 0, -0.7, -1.4, and
				// so on, down to -9.8.
				layoutArrRank[i].transform.localPosition=new Vector3(0,currentItemYOffsetPoint,0);
				layoutArrRank[i].transform.gameObject.SetActive(true);
				currentItemYOffsetPoint=currentItemYOffsetPoint-currentItemOffset;
			}
		}
		needAddListItemRank=false;
		getRankInfo();
	}
	
	private void rankInitListItemInfo(){
		if(rankInfo!=null){
		// The scroll length follows the entry count at 0.7 per row, so 8 entries give 5.6.
		rankWindow.transform.Find("ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().ContentLength=0.7f*rankInfo.Length;
		}
		
		// Slots past the end of rankInfo are hidden, and so are all slots when rankInfo is null.
		for(int i=0;i<layoutArrRank.Length;i++){
			if(rankInfo!=null && rankInfo.Length>i){
				layoutArrRank[i].transform.gameObject.SetActive(true);
				Debug.Log("i:::::"+i);
				// The first three places show medal sprites 0, 1 and 2 in place of the rank
				// number.
				if(i==0){
					layoutArrRank[i].transform.Find("medalImg").GetComponent<tk2dSprite>().SetSprite(medalData,0);
					
					layoutArrRank[i].transform.Find("RankId").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
					
					// Every row takes its level suffix from the local "HeroLevel1" value, not from
					// the listed player's data.
					layoutArrRank[i].transform.Find("roleIcon/Sprite").GetComponent<tk2dSprite>().SetSprite(roleIconspriteData,"role_"+rankInfo[0].iconId+"_"+GameController.m_HeroLevel["HeroLevel1"]);
					layoutArrRank[i].transform.Find("RoleName").GetComponent<tk2dTextMesh>().text=rankInfo[0].name;
					layoutArrRank[i].transform.Find("scoreNum").GetComponent<tk2dTextMesh>().text=rankInfo[0].score;
				}else if(i==1){
					layoutArrRank[i].transform.Find("medalImg").GetComponent<tk2dSprite>().SetSprite(medalData,1);
					layoutArrRank[i].transform.Find("RankId").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
					
					layoutArrRank[i].transform.Find("roleIcon/Sprite").GetComponent<tk2dSprite>().SetSprite(roleIconspriteData,"role_"+rankInfo[1].iconId+"_"+GameController.m_HeroLevel["HeroLevel1"]);
					layoutArrRank[i].transform.Find("RoleName").GetComponent<tk2dTextMesh>().text=rankInfo[1].name;
					layoutArrRank[i].transform.Find("scoreNum").GetComponent<tk2dTextMesh>().text=rankInfo[1].score;
				}else if(i==2){
					layoutArrRank[i].transform.Find("medalImg").GetComponent<tk2dSprite>().SetSprite(medalData,2);
					layoutArrRank[i].transform.Find("RankId").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
					
					layoutArrRank[i].transform.Find("roleIcon/Sprite").GetComponent<tk2dSprite>().SetSprite(roleIconspriteData,"role_"+rankInfo[2].iconId+"_"+GameController.m_HeroLevel["HeroLevel1"]);
					layoutArrRank[i].transform.Find("RoleName").GetComponent<tk2dTextMesh>().text=rankInfo[2].name;
					layoutArrRank[i].transform.Find("scoreNum").GetComponent<tk2dTextMesh>().text=rankInfo[2].score;
				}else{
					// From fourth place on, the medal is hidden and the rank number from the
					// server is shown.
					layoutArrRank[i].transform.Find("medalImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
					layoutArrRank[i].transform.Find("RankId").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
					layoutArrRank[i].transform.Find("roleIcon/Sprite").GetComponent<tk2dSprite>().SetSprite(roleIconspriteData,"role_"+rankInfo[i].iconId+"_"+GameController.m_HeroLevel["HeroLevel1"]);
					layoutArrRank[i].transform.Find("RoleName").GetComponent<tk2dTextMesh>().text=rankInfo[i].name;
					layoutArrRank[i].transform.Find("scoreNum").GetComponent<tk2dTextMesh>().text=rankInfo[i].score;
					layoutArrRank[i].transform.Find("RankId").GetComponent<tk2dTextMesh>().text=rankInfo[i].rankId;
				}
			}else{
				layoutArrRank[i].transform.gameObject.SetActive(false);
			}
		}
		if(myRankInfo!=null){
			
			// This replaces the score written into the "Score" field by initRankInfo with the
			// player's own rank.
			rankWindow.transform.Find("Score").GetComponent<tk2dTextMesh>().text=myRankInfo.rankId;
		}
		
	}
	
	
	// on chengjiu Lingqu Btn delegate
	private void chengjiuLingquBtn(){
		
	}
	
	
	private void rankTodayOnclick(){
		playButtonAudio();
		rankTime=0;
		rankWindow.transform.Find("bottomOptionCardToday").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		rankWindow.transform.Find("bottomOptionCardHistory").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		rankWindow.transform.Find("todayText").GetComponent<tk2dTextMesh>().color=new Color(0.5f,0.3f,0.2f);
		rankWindow.transform.Find("historyText").GetComponent<tk2dTextMesh>().color=new Color(0.45f,0.56f,0.6f);
		
		rankAddListItem();
	}
	private void rankCommonOnclick(){
		playButtonAudio();
		rankType=0;
		rankWindow.transform.Find("ChallengeRankOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		rankWindow.transform.Find("rankOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		rankWindow.transform.Find("rankText").GetComponent<tk2dTextMesh>().color=new Color(0.5f,0.3f,0.2f);
		rankWindow.transform.Find("ChallengeRankText").GetComponent<tk2dTextMesh>().color=new Color(1.0f,1.0f,1.0f);
		rankAddListItem();
	}
	private void rankHistoryOnclick(){
		playButtonAudio();
		rankTime=1;
		rankWindow.transform.Find("bottomOptionCardToday").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		rankWindow.transform.Find("bottomOptionCardHistory").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		rankWindow.transform.Find("historyText").GetComponent<tk2dTextMesh>().color=new Color(0.5f,0.3f,0.2f);
		rankWindow.transform.Find("todayText").GetComponent<tk2dTextMesh>().color=new Color(0.45f,0.56f,0.6f);
		rankAddListItem();
	}
	private void rankChallengeRankOptionCard(){
		playButtonAudio();
		rankType=1;
		rankWindow.transform.Find("ChallengeRankOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		rankWindow.transform.Find("rankOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		rankWindow.transform.Find("ChallengeRankText").GetComponent<tk2dTextMesh>().color=new Color(0.5f,0.3f,0.2f);
		rankWindow.transform.Find("rankText").GetComponent<tk2dTextMesh>().color=new Color(1.0f,1.0f,1.0f);
		rankAddListItem();
	}
	
	
	private void showMsgWindow(){
		playButtonAudio();
		shelterSprite.gameObject.SetActive(true);
		showScaleWindow(msgWindow,msgWindowIndex);
	}
	
	private void exitMsgWindow(){
		playButtonAudio();
		shelterSprite.gameObject.SetActive(false);
		exitScaleWindow();
	}
	
	private IEnumerator sendMsgOnclickEvent(){
		playButtonAudio();
		shelterSprite.gameObject.SetActive(false);
		exitScaleWindow();
		string msg=msgWindow.transform.Find("TextInput").GetComponent<tk2dUITextInput>().Text;
		
		string URL ="http://203.0.113.4:3001/advice";
		
		WWWForm form = new WWWForm ();
		// The server receives the device id together with the text typed in the input box.
		form.AddField( "Imei", GameController.m_Imei );
		form.AddField( "Msg", msg );
		WWW www = new WWW (URL, form);
		yield return www;
		
		if( www.error != null ) {
			Debug.Log(www.error);
		} else {
			Debug.Log(www.text);
		}
	}

	private void checkboxRoleOnclick(){
		playButtonAudio ();
		// Only checking the box has an effect here; unchecking leaves the selected hero unchanged.
		if(CheckboxRole.IsOn){
			CheckBoxBarrier.gameObject.SetActive(true);
			// The hero id is stored as a string taken from the role order at the last clicked
			// slot.
			GameController.m_HeroID=MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]+"";//lastOnclickIndex
		}
	}
	
	
	private void initRoleToolsLayoutArr(){
		layoutArr= new tk2dUILayout[15];
		for(int i=0;i<15;i++){
			// The slots are the children named "0" to "14" under the role scroll content.
			layoutArr[i]=GameObject.Find("tk2dCamera0/tk2dUIManager/roleMainUI/ScrollableArea_Horizontal/Content").transform.Find(""+i).GetComponent<tk2dUILayout>();
		}
	}
	
	
	public void playButtonAudio(){
		// Each sound gets its own temporary object, which is destroyed once the clip has finished.
		// This lets several clicks overlap.
		GameObject soundGameObject = new GameObject("AudioPlayer");
		AudioSource audio = soundGameObject.AddComponent("AudioSource") as AudioSource;
		audio.clip = Resources.Load("Audio/button") as AudioClip;
		// Sound effects follow the shared effect volume setting.
		audio.volume=GameController.effectVolume;
		audio.Play();
		Destroy(soundGameObject, audio.clip.length);
	}
	
	private void playTipAudio(){
		GameObject soundGameObject = new GameObject("AudioPlayer");
		AudioSource audio = soundGameObject.AddComponent("AudioSource") as AudioSource;
		audio.clip = Resources.Load("Audio/tips") as AudioClip;
		audio.volume=GameController.effectVolume;
		audio.Play();
		Destroy(soundGameObject, audio.clip.length);
	}
}
