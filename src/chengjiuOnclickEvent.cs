/*
 * Handles claiming an achievement reward from a list item whose GameObject name is its category
 * index. Achievements sit in GameController.m_Achieve as five rows per category (row = category*5
 * + level-1, ID = row+1) with a State column. Claiming finds the category's first row in State
 * "1", adds its Coin and Gem reward, fills and shows a completion window after 0.4 s, and marks
 * the row "2". Two seconds later the window closes, the list item is rebuilt from the updated
 * table, and the task info window opens 0.4 s after that.
 */
using UnityEngine;
using System;
using System.Data;
public class chengjiuOnclickEvent : MonoBehaviour {
	public tk2dTextMesh moneyNum;
	public tk2dTextMesh zuanshiNum;
	public tk2dSprite chengjiuWanchengWindow;// 成就完成窗口
	public tk2dSprite rankTaskChengjiuWindow;// 排行任务成就窗口
	public tk2dSpriteCollectionData chengjiuIconLvImgData;
	public tk2dSpriteCollectionData moneySpriteDate;
	private int onclickIndex;
	private int time;
	/// <summary>
	/// Rows returned by Select for the claimed achievement; lingquBtnEvent reads only the first
	/// one.
	/// </summary>
	private DataRow[] achieveRows;
	/// <summary>
	/// One-based level of the claimed achievement, used to choose the "chengjiuLv" sprite.
	/// </summary>
	private int lv;


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	//播放按钮点击音效
	private void playButtonAudio(){
		GameObject go = new GameObject ("AudioPlayer");
		AudioSource aSource = go.AddComponent<AudioSource> ();
		aSource.clip = Resources.Load ("Audio/button") as AudioClip;
		aSource.volume = GameController.effectVolume;
		aSource.Play ();
		Destroy (go, aSource.clip.length);
	}
	private void lingquBtnEvent(){
		//点击按钮音效
		playButtonAudio();
		// The object name must parse as an int; it is both the category index and the name of the
		// claim button child.
		onclickIndex = int.Parse(this.name);
		ControllOnclickEvent.layoutArrChengJiu[onclickIndex].transform.Find("wanchengImg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		ControllOnclickEvent.layoutArrChengJiu[onclickIndex].transform.Find(onclickIndex+"").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		ControllOnclickEvent.eixtWindow();
		// showWinWindow runs by name 0.4 s after the current window is told to exit.
		Invoke("showWinWindow",0.4f);
		// Checks the five levels in order and stops at the first row in State "1". For example,
		// onclickIndex 2 with level 2 claimable checks row 11, selects ID=12 and sets lv to 2. The
		// code after the loop expects such a row to exist.
		for(int i=0;i<5;i++)
		{		
			if(GameController.m_Achieve.Rows[i+onclickIndex*5]["State"].Equals("1"))
			{
				achieveRows =GameController.m_Achieve.Select("ID="+(i+onclickIndex*5+1));//查找表中的满足当前条件的 所有行
				lv= (i+1);//达成的成就 等级
				i=5;										
				break;
			}
		}						
		
		// Both amounts are added, so a row whose Coin is 0 still pays its Gem value.
		GameController.m_CoinNum += int.Parse(achieveRows[0]["Coin"].ToString());
		GameController.m_GemNum  += int.Parse(achieveRows[0]["Gem"].ToString());
		moneyNum.text = GameController.m_CoinNum+"";
		zuanshiNum.text =GameController.m_GemNum+"";
		
		
		//成就完成的 提示框 里面的内容
		chengjiuWanchengWindow.transform.Find("winIcon").GetComponent<tk2dSprite>().SetSprite(chengjiuIconLvImgData,onclickIndex);
		chengjiuWanchengWindow.transform.Find("winLv").GetComponent<tk2dSprite>().SetSprite(chengjiuIconLvImgData,"chengjiuLv"+lv);
		chengjiuWanchengWindow.transform.Find("winText").GetComponent<tk2dTextMesh>().text="恭喜,成就达成";
		// The window shows the Gem amount when Coin is 0 and the Coin amount otherwise. The list
		// item makes the same choice lower down.
		if(int.Parse(achieveRows[0]["Coin"].ToString())==0)
		{
			chengjiuWanchengWindow.transform.Find("Text2").GetComponent<tk2dTextMesh>().text=achieveRows[0]["Gem"].ToString();
			chengjiuWanchengWindow.transform.Find("Text3").GetComponent<tk2dTextMesh>().text="个黄豆";
		}else{
			chengjiuWanchengWindow.transform.Find("Text2").GetComponent<tk2dTextMesh>().text=achieveRows[0]["Coin"].ToString();
			chengjiuWanchengWindow.transform.Find("Text3").GetComponent<tk2dTextMesh>().text="个绿豆";
		}
		
		// text runs 2 s later, after the state change below has been written.
		Invoke("text",2f);
		// The row is updated in memory so the refresh in text sees state "2", and it is also
		// passed to UpdateAchieve by ID.
		achieveRows[0]["State"]="2";
		GameController.UpdateAchieve(achieveRows[0]["ID"].ToString(),"2");//更改成就表中对应的状态
		chengjiuWanchengWindow.transform.Find("anim").GetComponent<tk2dSpriteAnimator>().Play("task");
	}
	
	private void showWinWindow()
	{
		ControllOnclickEvent.showScaleWindow(chengjiuWanchengWindow,12);
	}
	
	private void showTaskInfoWindow()
	{
		ControllOnclickEvent.showWindow(rankTaskChengjiuWindow,ControllOnclickEvent.rankTaskChengjiuWindowIndex);
	}
	
	private void text()
	{
		ControllOnclickEvent.exitScaleWindow ();
		Invoke ("showTaskInfoWindow",0.4f);
		// The item is rebuilt with the same index that was claimed, so the next level's row is
		// displayed.
		chengjiuInitListItemInfo(ControllOnclickEvent.layoutArrChengJiu[onclickIndex].transform , onclickIndex );
	}
	/// <summary>
	/// Chooses one row of category index and fills the item from it. The choice is the first level
	/// in State "1", then the first in State "0", and otherwise level 5. For example, states
	/// 2,2,0,0,0 have no "1", so the inner loop picks k=2 and rowIndex index*5+2.
	/// </summary>
	private void chengjiuInitListItemInfo( Transform contentRoot , int index ){
		
		int rowIndex =0;//定义一个标示 后面用
			
			// Setting j to 5 ends the loop once a claimable level is found. The j==4 branch only
			// runs when none of the five rows was "1".
			for(int j=0;j<5;j++){
				//当前种类的成就 等级0，
				if(GameController.m_Achieve.Rows[j+index*5]["State"].ToString()=="1" )
				{
					rowIndex= j+index*5;//定义一个标示 后面用
				contentRoot.Find("chengjiuLvValue").GetComponent<tk2dTextMesh>().text=string.Empty;
				contentRoot.Find("chengjiuLvImg").GetComponent<tk2dSprite>().SetSprite(chengjiuIconLvImgData,"chengjiuLv"+(j+1));
					j=5;
				}
				else if(j==4)
				{
					for(int k=0;k<5;k++){
					if (GameController.m_Achieve.Rows[k+index*5]["State"].ToString() == "0") {
							rowIndex= k+index*5;//定义一个标示 后面用
									contentRoot.Find ("chengjiuLvValue").GetComponent<tk2dTextMesh> ().text = string.Empty;
									contentRoot.Find ("chengjiuLvImg").GetComponent<tk2dSprite> ().SetSprite (chengjiuIconLvImgData, "chengjiuLv" + (k + 1));
							k = 5;
								
								break;
								} 
					// The k==4 fallback covers a category with no "0" row, so rowIndex always
					// points inside the category.
					if(k==4){
						rowIndex= k+index*5;//定义一个标示 后面用
						contentRoot.Find ("chengjiuLvValue").GetComponent<tk2dTextMesh> ().text = string.Empty;
						contentRoot.Find ("chengjiuLvImg").GetComponent<tk2dSprite> ().SetSprite (chengjiuIconLvImgData, "chengjiuLv" + (k + 1));
					}
					
					
					}
				}
			}
			
			// State "0" shows a progress bar. Its value is a counter divided by the row's Target,
			// and the category index picks the counter: 0–4 use a per-row kill count keyed by row
			// ID, then 5 kill sum, 6 unlocked heroes, 7 coin sum, 8 relives, 9 tool sum, 10 score
			// sum and 11 game time. Any other index leaves the bar value as it was.
			if( GameController.m_Achieve.Rows[ rowIndex ]["State"].ToString() == "0" ){
				contentRoot.Find( "" + index ).GetComponent<tk2dButton>().gameObject.SetActive( false );
				contentRoot.Find( "ProgressBar1" ).GetComponent<tk2dUIProgressBar>().gameObject.SetActive( true );
				if(5> index && index >= 0){
					float progress = float.Parse( GameController.m_AchieveKill[ "AchieveKill" + ( rowIndex + 1 ) ].ToString() ) / 
						float.Parse( GameController.m_Achieve.Rows[ rowIndex ]["Target"].ToString() ) ;
					// Any nonzero progress under 0.15 is shown as 0.15 so the bar is visibly
					// started. For example, 3/50 = 0.06 becomes 0.15. Values above 1 are not
					// capped here.
					if(0.15f > progress && progress > 0 ){
						progress = 0.15f;
					}
					contentRoot.Find( "ProgressBar1" ).GetComponent<tk2dUIProgressBar>().Value = progress;
				}
				
				else if(6> index && index >= 5){
					
					
					float  progress =GameController.m_AchieveKillSum / 
						float.Parse( GameController.m_Achieve.Rows[ rowIndex ]["Target"].ToString() ) ;
					if(0.15f > progress && progress > 0 ){
						progress = 0.15f;
					}
					contentRoot.Find( "ProgressBar1" ).GetComponent<tk2dUIProgressBar>().Value = progress;
				}
				else if(7> index && index >= 6){
					
					int unlockedHeroCount=0;
					// Counts the keys HeroUnLock0 through HeroUnLock(Count-1) whose value is "1".
					// For example, 3 unlocked heroes against a Target of 5 gives 0.6, using float
					// division because the divisor is a float.
					for (int i = 0; i < (GameController.m_HeroUnLock.Count); i++) {
						if(GameController.m_HeroUnLock["HeroUnLock"+i.ToString()].ToString()=="1"){
							unlockedHeroCount++;
						}
					}
					float progress = unlockedHeroCount/
						float.Parse( GameController.m_Achieve.Rows[ rowIndex ]["Target"].ToString() );
					if(0.15f > progress && progress > 0 ){
						progress = 0.15f;
					}
					contentRoot.Find( "ProgressBar1" ).GetComponent<tk2dUIProgressBar>().Value = progress;
				}
				else if(8>index && index >= 7){
					float progress = GameController.m_CoinSum / 
						float.Parse( GameController.m_Achieve.Rows[ rowIndex ]["Target"].ToString() );
					if(0.15f > progress && progress > 0 ){
						progress = 0.15f;
					}
					contentRoot.Find( "ProgressBar1" ).GetComponent<tk2dUIProgressBar>().Value = progress;
				}
				else if(9>index && index >= 8){
					
					float progress = GameController.m_AchieveReLive / 
						float.Parse( GameController.m_Achieve.Rows[ rowIndex ]["Target"].ToString() );
					if(0.15f > progress && progress > 0 ){
						progress = 0.15f;
					}
					contentRoot.Find( "ProgressBar1" ).GetComponent<tk2dUIProgressBar>().Value = progress ;
				}
				else if(10>index && index >= 9){
					float progress = GameController.m_ToolSum / 
						float.Parse( GameController.m_Achieve.Rows[ rowIndex ]["Target"].ToString() );
					if(0.15f > progress && progress > 0 ){
						progress = 0.15f;
					}
					contentRoot.Find( "ProgressBar1" ).GetComponent<tk2dUIProgressBar>().Value = progress;
				}
				else if(11>index && index >= 10){
					
					
					float progress = GameController.m_ScoreSum / 
						float.Parse( GameController.m_Achieve.Rows[ rowIndex ]["Target"].ToString() );
					if(0.15f > progress && progress > 0 ){
						progress = 0.15f;
					}
					contentRoot.Find( "ProgressBar1" ).GetComponent<tk2dUIProgressBar>().Value = progress;
					
				}
				else if(12>index && index >= 11){
					
					float progress = GameController.m_GameTime / 
						float.Parse( GameController.m_Achieve.Rows[ rowIndex ]["Target"].ToString() );
					if(0.15f > progress && progress > 0 ){
						progress = 0.15f;
					}
					contentRoot.Find( "ProgressBar1" ).GetComponent<tk2dUIProgressBar>().Value = progress;
				}
				
				contentRoot.Find( "wanchengImg" ).GetComponent<tk2dSprite>().gameObject.SetActive( false );
			}
			else if( GameController.m_Achieve.Rows[ rowIndex ]["State"].ToString() == "1" ){
				contentRoot.Find( "" + index ).GetComponent<tk2dButton>().gameObject.SetActive(true);
				contentRoot.Find( "ProgressBar1" ).GetComponent<tk2dUIProgressBar>().gameObject.SetActive( false );
				contentRoot.Find( "ProgressBar1" ).GetComponent<tk2dUIProgressBar>().Value = 0;
				contentRoot.Find( "wanchengImg" ).GetComponent<tk2dSprite>().gameObject.SetActive( false );
			}
			else{
				contentRoot.Find( "" + index ).GetComponent<tk2dButton>().gameObject.SetActive( false );
				contentRoot.Find( "ProgressBar1" ).GetComponent<tk2dUIProgressBar>().gameObject.SetActive( false );
				contentRoot.Find( "wanchengImg" ).GetComponent<tk2dSprite>().gameObject.SetActive( true );
			}
			
			contentRoot.Find( "chengjiuDes" ).GetComponent<tk2dTextMesh>().text = 
				GameController.m_Achieve.Rows[ rowIndex ]["Info"].ToString();
		
			// The icon is chosen by sprite id equal to the category index, the same id used for
			// the completion window icon.
			contentRoot.Find( "chengjiuImg" ).GetComponent<tk2dSprite>().SetSprite(chengjiuIconLvImgData,index);
			contentRoot.Find( "chengjiuName" ).GetComponent<tk2dTextMesh>().text = 
				GameController.m_Achieve.Rows[ rowIndex ]["Name"].ToString();
			// A Coin value of "0" shows the gem sprite (id 1) and animation with the Gem amount.
			// Otherwise the coin sprite (id 0) is shown with the Coin amount.
			if(GameController.m_Achieve.Rows[ rowIndex ]["Coin"].ToString()=="0"){
			contentRoot.Find("moneyImg").GetComponent<tk2dSprite>().SetSprite(moneySpriteDate,1);
			contentRoot.Find("moneyImg/money_anim").GetComponent<tk2dSpriteAnimator>().Play("zuanshiAnim");
			contentRoot.Find("jiangliValue").GetComponent<tk2dTextMesh>().text="x"+GameController.m_Achieve.Rows[ rowIndex ]["Gem"].ToString();
			}else{
				contentRoot.Find("moneyImg").GetComponent<tk2dSprite>().SetSprite(moneySpriteDate,0);
				contentRoot.Find("moneyImg/money_anim").GetComponent<tk2dSpriteAnimator>().Play("moneyAnim10");
				contentRoot.Find("jiangliValue").GetComponent<tk2dTextMesh>().text="x"+GameController.m_Achieve.Rows[rowIndex]["Coin"].ToString();
			}
	}

}
