/*
 * Builds the hero selection menu when the scene starts. Start restarts the shared music if it has
 * stopped and picks the main or role panel from the static showUIIndex set by the loading scene.
 * It then shows the coin and gem counts, turns the hero table into roleOrder, and clones
 * prefabItem into 15 slots in the scroll area. CustomizeAddItem fills each slot from the hero
 * level and unlock tables. Only slot 0 gets the walking animation, the checkbox state, the upgrade
 * cost and the large star row. Update saves user info and quits while Escape is held.
 */
using UnityEngine;

public class MainMenu : tk2dUIBaseDemoController
{
	public tk2dUILayout prefabItem; // prefab we'll instantiate
	public tk2dUIScrollableArea roleIconScrollableArea; // scrollable area
	public tk2dUILayout[] layoutArr;
	
	
	public tk2dSpriteCollectionData spriteDate;
	public tk2dSpriteAnimator[] spriteAnim;
	tk2dUILayout layout; // temp var

	public tk2dSpriteCollectionData starSpriteDate;
	public  tk2dSprite shelterSprite;
	public tk2dTextMesh rolpUpCoin;
	public tk2dSprite starImg1;
	public tk2dSprite starImg2;
	public tk2dSprite starImg3;
	public tk2dTextMesh moneyNum;
	public tk2dTextMesh zuanshiNum;
	public tk2dSprite enableOnclickShengjiBtn;
	
	/// <summary>
	/// Start reads this to choose a panel. Loading sets it to showMainMenuUI before loading this
	/// scene.
	/// </summary>
	public static int showUIIndex=showMainMenuUI;
	public const int showMainMenuUI=0;
	public const int showRoleUI=1;
	public static bool isShowToolsUI=false;
	public tk2dUIToggleControl CheckboxRole;
	
	public tk2dSprite CheckBoxBarrier;
	/// <summary>
	/// Maps each slot index to a hero id and is rebuilt on every Start.
	/// </summary>
	public static int[] roleOrder;
	public tk2dSprite creadRoleWindow;
	int showWinWindowTime;
	void Start ()
	{	
		AudioSource source=GameController.m_Audio.GetComponent<AudioSource>();
		if (source.isPlaying == false) 
		{
			source.Play();
		}
		if(showUIIndex==showRoleUI){
			
			GameObject.Find("tk2dCamera0/tk2dUIManager").transform.Find("MainUI").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			GameObject.Find("tk2dCamera0/tk2dUIManager").transform.Find("roleMainUI").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		}else{
			GameObject.Find("tk2dCamera0/tk2dUIManager").transform.Find("MainUI").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			GameObject.Find("tk2dCamera0/tk2dUIManager").transform.Find("roleMainUI").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		
		}
		// Reset before the slots are built, because slot 0 in CustomizeAddItem looks up
		// roleOrder[lastOnclickIndex].
		ToolsOnclickEvent.lastOnclickIndex=0;
		// Detaches the template; each clone gets its parent set to the contentContainer below.
		prefabItem.transform.parent = null;
		moneyNum.text= GameController.m_CoinNum+"";
		zuanshiNum.text= GameController.m_GemNum+"";
		Time.timeScale=1;
		// The hero table has four rows per hero, and each hero's first row holds its 1-based slot
		// in the order column. For example, if row 12 (hero 3) has order 1, roleOrder[0] becomes 3
		// and hero 3 fills the first slot. An order outside 1 to 15 throws, and a repeated order
		// overwrites an earlier one, leaving some slot at its default 0.
		roleOrder=new int[15];
		for(int i=0;i<15;i++){
			roleOrder[int.Parse (GameController.m_HeroInfo.Rows[i*4]["order"].ToString())-1]=i;
		}
		
		// Make sure prefab is not active
		DoSetActive(prefabItem.transform, false);
		// Slots sit one unit apart starting at x 0.5, so slot 14 lands at 14.5; all of them sit at
		// y -0.54.
		float space=0.5f;
		float spaceInterval=1;
		layoutArr=new tk2dUILayout[15];
		spriteAnim=new tk2dSpriteAnimator[15];
		for (int i = 0; i < 15; ++i)
		{
			layout = Instantiate(prefabItem) as tk2dUILayout;
			layout.transform.parent = roleIconScrollableArea.contentContainer.transform;
			layout.transform.localPosition = new Vector3(space, -0.54f, 0);
			
			DoSetActive(layout.transform, true);
			
			CustomizeAddItem(layout.transform, i);
			space+=spaceInterval;
			layoutArr[i]=layout;
			// Each clone is named after its slot number.
			layoutArr[i].name=i+"";
		}
		isShowToolsUI=false;

	}
	
	/// <summary>
	/// slotIndex is the slot index. roleOrder[slotIndex] is the hero id shown in that slot.
	/// </summary>
	void CustomizeAddItem(Transform contentRoot, int slotIndex)
	{
		// heroIndex is this hero's table row at its current level: hero 3 at level 2 gives 3*4+2 =
		// 14. Row 15 then supplies the Coin_Up cost shown for slot 0.
		int heroIndex=roleOrder[slotIndex]*4+int.Parse (GameController.m_HeroLevel["HeroLevel"+roleOrder[slotIndex]].ToString());
		
		spriteAnim[slotIndex]=contentRoot.Find("roleAnim").GetComponent<tk2dSpriteAnimator>();
		spriteAnim[slotIndex].gameObject.SetActive(true);
		// roleImg is renamed to the slot number, so the later Find(slotIndex+"") calls can locate
		// it by that name.
		contentRoot.Find("roleImg").GetComponent<tk2dSprite>().name=slotIndex+"";
		contentRoot.transform.Find("toolsImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);;
		contentRoot.transform.Find("toolsImg").GetComponent<tk2dSprite>().name="a"+slotIndex; ;
		// Small star row per slot: level 0 shows only star2 with sprite 1, and level 1 shows star2
		// with sprite 0. Level 2 adds star1, and level 3 shows all three. Any other level text
		// leaves the stars as the prefab had them.
		if(GameController.m_HeroLevel["HeroLevel"+roleOrder[slotIndex]].ToString().Equals("0")){
			contentRoot.Find("star1").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			contentRoot.Find("star2").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			contentRoot.Find("star3").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			contentRoot.Find("star2").GetComponent<tk2dSprite>().SetSprite(starSpriteDate, 1);
		}else if(GameController.m_HeroLevel["HeroLevel"+roleOrder[slotIndex]].ToString().Equals("1")){
			contentRoot.Find("star1").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			contentRoot.Find("star2").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			contentRoot.Find("star3").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			contentRoot.Find("star2").GetComponent<tk2dSprite>().SetSprite(starSpriteDate, 0);
		}else if(GameController.m_HeroLevel["HeroLevel"+roleOrder[slotIndex]].ToString().Equals("2")){
			contentRoot.Find("star1").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			contentRoot.Find("star2").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			contentRoot.Find("star3").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			contentRoot.Find("star1").GetComponent<tk2dSprite>().SetSprite(starSpriteDate, 0);
			contentRoot.Find("star2").GetComponent<tk2dSprite>().SetSprite(starSpriteDate, 0);
		}else if(GameController.m_HeroLevel["HeroLevel"+roleOrder[slotIndex]].ToString().Equals("3")){
			contentRoot.Find("star1").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			contentRoot.Find("star2").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			contentRoot.Find("star3").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			contentRoot.Find("star1").GetComponent<tk2dSprite>().SetSprite(starSpriteDate, 0);
			contentRoot.Find("star2").GetComponent<tk2dSprite>().SetSprite(starSpriteDate, 0);
			contentRoot.Find("star3").GetComponent<tk2dSprite>().SetSprite(starSpriteDate, 0);
		}
		
		// Only the text "0" in the unlock table shows the lock overlay; any other value hides it.
		if(GameController.m_HeroUnLock["HeroUnLock"+roleOrder[slotIndex]].ToString().Equals("0")){
			contentRoot.Find("suoImg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		}else{
			contentRoot.Find("suoImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		}
		// Slots after the first show a still sprite named role_{hero}_{level} and hide the
		// animation and both markers. Slot 0 plays the Hero_{hero}_{level}_Down clip instead.
		if(slotIndex!=0){
			contentRoot.Find("jiantou").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			contentRoot.Find("lingxiuIcon").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			spriteAnim[slotIndex].gameObject.SetActive(false);
			contentRoot.Find(slotIndex+"").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			contentRoot.Find(slotIndex+"").GetComponent<tk2dSprite>().SetSprite(spriteDate, "role_"+roleOrder[slotIndex]+"_"+GameController.m_HeroLevel["HeroLevel"+roleOrder[slotIndex]].ToString());
			
		}else{
			// Start has just reset lastOnclickIndex to 0, so this compares m_HeroID with the hero
			// in slot 0. The checkbox and its overlay are then set to match.
			if(GameController.m_HeroID.Equals(roleOrder[ToolsOnclickEvent.lastOnclickIndex]+"")){
				CheckBoxBarrier.gameObject.SetActive(true);
				CheckboxRole.IsOn=true;
			}else{
				CheckBoxBarrier.gameObject.SetActive(false);
				CheckboxRole.IsOn=false;
				
			}
			// Hands the table row of the hero shown in slot 0 to ToolsOnclickEvent.
			ToolsOnclickEvent.curHeroIndex=heroIndex;
			spriteAnim[slotIndex].gameObject.SetActive(true);
			spriteAnim[slotIndex].Play("Hero_"+roleOrder[slotIndex]+"_"+GameController.m_HeroLevel["HeroLevel"+roleOrder[slotIndex]].ToString()+"_Down");
			contentRoot.Find(slotIndex+"").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			rolpUpCoin.text=GameController.m_HeroInfo.Rows[heroIndex+1]["Coin_Up"].ToString()+"升级";
			// Large star row: level N lights the first N stars with sprite 0 and turns on their
			// animations. The remaining stars use sprite 1 with animations off. The upgrade
			// overlay is hidden at every level, and level 3 replaces the cost text with Max.
			if(GameController.m_HeroLevel["HeroLevel"+roleOrder[slotIndex]].ToString().Equals("0")){
				starImg1.SetSprite(starSpriteDate, 1);
				starImg1.transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
				starImg2.SetSprite(starSpriteDate, 1);
				starImg2.transform.Find("starAnim2").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
				starImg3.SetSprite(starSpriteDate, 1);
				starImg3.transform.Find("starAnim3").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
				enableOnclickShengjiBtn.gameObject.SetActive(false);
				
			}else if(GameController.m_HeroLevel["HeroLevel"+roleOrder[slotIndex]].ToString().Equals("1")){
				starImg1.SetSprite(starSpriteDate, 0);
				starImg1.transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
				starImg2.SetSprite(starSpriteDate, 1);
				starImg2.transform.Find("starAnim2").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
				starImg3.SetSprite(starSpriteDate, 1);
				starImg3.transform.Find("starAnim3").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
				enableOnclickShengjiBtn.gameObject.SetActive(false);
			}else if(GameController.m_HeroLevel["HeroLevel"+roleOrder[slotIndex]].ToString().Equals("2")){
				starImg1.SetSprite(starSpriteDate, 0);
				starImg1.transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
				starImg2.SetSprite(starSpriteDate, 0);
				starImg2.transform.Find("starAnim2").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
				starImg3.SetSprite(starSpriteDate, 1);
				starImg3.transform.Find("starAnim3").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
				enableOnclickShengjiBtn.gameObject.SetActive(false);
			}else if(GameController.m_HeroLevel["HeroLevel"+roleOrder[slotIndex]].ToString().Equals("3")){
				starImg1.SetSprite(starSpriteDate, 0);
				starImg1.transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
				starImg2.SetSprite(starSpriteDate, 0);
				starImg2.transform.Find("starAnim2").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
				starImg3.SetSprite(starSpriteDate, 0);
				starImg3.transform.Find("starAnim3").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
				enableOnclickShengjiBtn.gameObject.SetActive(false);
				rolpUpCoin.text="Max";
			}
		}
	}
	
	
	void Update ()
	{
		
		// GetKey stays true on every frame the key is down, and on Android the back button reports
		// as Escape. User info is saved before the app quits.
		if(Input.GetKey (KeyCode.Escape)){
			GameController.SaveUserInfo();
			Application.Quit();
		}
	}
}
