/*
 * Builds and runs the in-fight shop window held in FightingUIControll.shopWindow, credits
 * purchases to GameController, and opens the resurgence window when the shop is closed. Start
 * clones the ShopListItem template into rows, 3 when ControllOnclickEvent.channelId is 0 and 5
 * when it is 1, then opens page 0. The tab handlers set the static shopPageIndex and refill those
 * rows, either from the nine-entry tables here or from the CM tables on ControllOnclickEvent.
 * buyOnclickEvent and messgae both find the chosen item from shopPageIndex and
 * fightingShopBuy.onclickIndex, so the page must not change between the two calls.
 */
using UnityEngine;

public class FightingShopControl : MonoBehaviour
{
	/// <summary>
	/// Parallel tables of nine entries, read at index 3*shopPageIndex+row: page 0 uses entries 0-2,
	/// page 1 uses 3-5 and page 2 uses 6-8. For example, page 1, row 2 gives index 5.
	/// </summary>
	public static string[] shopName=new string[]{"小量黄豆","中量黄豆","大量黄豆","小量绿豆","中量绿豆","大量绿豆","小型礼包","中型礼包","大型礼包"};
	/// <summary>
	/// Static, so its value outlives this component and is shared with anything else that reads it.
	/// The tab handlers set it to 0, 1 or 2.
	/// </summary>
	public static int shopPageIndex;
	public static int[] shopCoin=new int[]{0,0,0,10000,22000,50000,15000,50000,100000};
	public static int[] shopGem=new int[]{10,22,50,0,0,0,10,30,60};
	public static int[] shopPrice=new int[]{1,2,4,1,2,4,2,4,6};
	/// <summary>
	/// A value of -1 hides the row's privilegeImg. Any other value is used directly as the sprite
	/// id for that image.
	/// </summary>
	public static int[] privilegeId=new int[]{-1,0,1,-1,0,1,0,1,2};
	
	public tk2dUILayout[] layoutArrShop;
	public tk2dSpriteCollectionData shopImgData;
	
	void playButtonAudio()
	{
		// Each click gets its own temporary GameObject and AudioSource. That object is destroyed
		// after the clip's length, so overlapping clicks do not cut each other off.
		GameObject audioPlayer=new GameObject("AudioPlayer");
		AudioSource audio=(AudioSource)audioPlayer.AddComponent("AudioSource");			
		audio.clip=(AudioClip)Resources.Load("Audio/button");								
		audio.volume=GameController.effectVolume;
		audio.Play();
		Destroy(audioPlayer,audio.clip.length);
	}
	
	void openShopWindow()
	{
		// The template row is hidden and shrunk to 0.48 scale before cloning. The clones inherit
		// that scale, and the template itself stays hidden.
		tk2dUILayout shopListItem=FightingUIControll.shopWindow.transform.Find("shopWindow/ShopListItem").GetComponent<tk2dUILayout>();
		shopListItem.transform.gameObject.SetActive(false);
		shopListItem.transform.localScale=new Vector3(0.48f,0.48f,1);
		int shopListItemCount=0;
		// Any other channelId leaves the count at 0, which creates an empty row array.
		if(ControllOnclickEvent.channelId==0)shopListItemCount=3;
		else if(ControllOnclickEvent.channelId==1)shopListItemCount=5;	
		float offy=0;		
		float offHeight=1.15f;		
		// With 3 rows the content length is 3*1.15 = 3.45, which exactly matches the visible
		// length, so nothing scrolls. With 5 rows the content length is 5.75, which makes the list
		// scroll.
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().VisibleAreaLength=3.45f;
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().ContentLength=shopListItemCount*offHeight;
		layoutArrShop=new tk2dUILayout[shopListItemCount];
		for(int i=0;i<shopListItemCount;i++)
		{
		layoutArrShop[i]=(tk2dUILayout)Instantiate(shopListItem);
		layoutArrShop[i].transform.parent=FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().contentContainer.transform;
		// Rows are stacked downward from the top: y = 0, -1.15, -2.3 and so on.
		layoutArrShop[i].transform.localPosition=new Vector3(0,offy,0);
		layoutArrShop[i].transform.gameObject.SetActive(true);
		offy-=offHeight;		
		// Renames the buy button's GameObject to the row index, for example "2". initShowInfoMM
		// later finds the price label through the path i+"/Text", so it depends on this rename
		// having happened.
		layoutArrShop[i].transform.Find("Btn_buy").GetComponent<tk2dSprite>().name=""+i;
		}
		// Opens page 0 straight away. This runs the channel-specific fill and also plays the
		// button sound once when the window opens.
		zuanshiOptionCardClickEvent();
	}
	
	void moneyOptionCardClickEvent()
	{
		playButtonAudio();
		shopPageIndex=1;
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/moneyOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/libaoOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/zuanshiOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		// The selected tab's text gets the colour (0.5,0.3,0.2). The other two tabs get
		// (0.45,0.56,0.6). The other tab handlers use the same pair of colours.
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/moneyOptionCardText").GetComponent<tk2dTextMesh>().color=new Color(0.5f,0.3f,0.2f);
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/libaoOptionCardText").GetComponent<tk2dTextMesh>().color=new Color(0.45f,0.56f,0.6f);
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/zuanshiOptionCardText").GetComponent<tk2dTextMesh>().color=new Color(0.45f,0.56f,0.6f);
		initShowInfoMM();
	}
	void libaoOptionCardClickEvent()
	{
		playButtonAudio();
		shopPageIndex=2;
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/moneyOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/libaoOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/zuanshiOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/moneyOptionCardText").GetComponent<tk2dTextMesh>().color=new Color(0.45f,0.56f,0.6f);
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/libaoOptionCardText").GetComponent<tk2dTextMesh>().color=new Color(0.5f,0.3f,0.2f);
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/zuanshiOptionCardText").GetComponent<tk2dTextMesh>().color=new Color(0.45f,0.56f,0.6f);
		initShowInfoMM();
	}
	void zuanshiOptionCardClickEvent()
	{
		playButtonAudio();
		shopPageIndex=0;
		// Channel 0 shows all three tabs, with this one selected. Channel 1 hides every tab and
		// both divider lines, so that channel only ever shows the single five-row CM list.
		if(ControllOnclickEvent.channelId==0)
		{
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/moneyOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/libaoOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/zuanshiOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/zuanshiOptionCardText").GetComponent<tk2dTextMesh>().color=new Color(0.5f,0.3f,0.2f);
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/libaoOptionCardText").GetComponent<tk2dTextMesh>().color=new Color(0.45f,0.56f,0.6f);
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/moneyOptionCardText").GetComponent<tk2dTextMesh>().color=new Color(0.45f,0.56f,0.6f);
			initShowInfoMM();
		}
		else if(ControllOnclickEvent.channelId==1)
		{
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/moneyOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/libaoOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/zuanshiOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/zuanshiOptionCardText").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/libaoOptionCardText").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/moneyOptionCardText").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/lowerOptionCardLine1").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		FightingUIControll.shopWindow.transform.Find("shopWindow/ShopWindowInfo/lowerOptionCardLine").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			initShopInfoCM();
		}
	}
	
	void initShowInfoMM()
	{
		// Fills exactly three rows, so layoutArrShop must already hold at least three rows from
		// openShopWindow.
		for(int i=0;i<3;i++)
		{
		layoutArrShop[i].transform.Find("shopName").GetComponent<tk2dTextMesh>().text=""+shopName[3*shopPageIndex+i];		
		// Page 2 rows show the libao panel with both a coin amount and a gem amount, instead of
		// the single numValue/numTitle pair.
		if(shopPageIndex==2)
		{
		layoutArrShop[i].transform.Find("numValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
		layoutArrShop[i].transform.Find("numTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
		layoutArrShop[i].transform.Find("libao").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		layoutArrShop[i].transform.Find("libao/moneyValue").GetComponent<tk2dTextMesh>().text="x"+shopCoin[3*shopPageIndex+i];
		layoutArrShop[i].transform.Find("libao/zuanshiValue").GetComponent<tk2dTextMesh>().text="x"+shopGem[3*shopPageIndex+i];
		}
		else
		{
		layoutArrShop[i].transform.Find("numValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
		layoutArrShop[i].transform.Find("numTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
		layoutArrShop[i].transform.Find("libao").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		}
		// Page 0 shows the gem amount and page 1 shows the coin amount. On page 2 this label is
		// written too, but it stays hidden.
		if(shopPageIndex==0)layoutArrShop[i].transform.Find("numValue").GetComponent<tk2dTextMesh>().text="x"+shopGem[3*shopPageIndex+i];
		else layoutArrShop[i].transform.Find("numValue").GetComponent<tk2dTextMesh>().text="x"+shopCoin[3*shopPageIndex+i];
		
		if(privilegeId[3*shopPageIndex+i]==-1)
		{
		layoutArrShop[i].transform.Find("privilegeImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		}
		else
		{
		layoutArrShop[i].transform.Find("privilegeImg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		layoutArrShop[i].transform.Find("privilegeImg").GetComponent<tk2dSprite>().SetSprite(shopImgData,privilegeId[3*shopPageIndex+i]);
		}
		// Product sprite ids start at 3*(page+1), so page 0 uses sprites 3-5 and page 2 uses 9-11.
		// This keeps them clear of the ids 0-2 that privilegeId can select.
		layoutArrShop[i].transform.Find("shopImg").GetComponent<tk2dSprite>().SetSprite(shopImgData,3*(shopPageIndex+1)+i);
		// This path only resolves because openShopWindow renamed Btn_buy to the row index.
		layoutArrShop[i].transform.Find(i+"/Text").GetComponent<tk2dTextMesh>().text="￥"+shopPrice[3*shopPageIndex+i];
		}
	}
	
	void initShopInfoCM()
	{
		// Fills exactly five rows, which is the count openShopWindow creates when channelId is 1.
		for(int i=0;i<5;i++)
		{
		layoutArrShop[i].transform.Find("shopName").GetComponent<tk2dTextMesh>().text=ControllOnclickEvent.shopCaimanName[i];
		
		// Rows 3 and 4 show both amounts in the libao panel. Row 1 shows only the CM gem amount.
		// Rows 0 and 2 show only the CM coin amount, each under its own numTitle text.
		if(i>2)
		{
		layoutArrShop[i].transform.Find("numValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
		layoutArrShop[i].transform.Find("numTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
		layoutArrShop[i].transform.Find("libao").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		layoutArrShop[i].transform.Find("libao/moneyValue").GetComponent<tk2dTextMesh>().text="+"+ControllOnclickEvent.shopCoinCM[i];
		layoutArrShop[i].transform.Find("libao/zuanshiValue").GetComponent<tk2dTextMesh>().text="+"+ControllOnclickEvent.shopGemCM[i];
		}
		else if(i==1)
		{
		layoutArrShop[i].transform.Find("numValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
		layoutArrShop[i].transform.Find("numTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
		layoutArrShop[i].transform.Find("libao").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		layoutArrShop[i].transform.Find("numTitle").GetComponent<tk2dTextMesh>().text="赠送黄豆:";
		layoutArrShop[i].transform.Find("numValue").GetComponent<tk2dTextMesh>().text="+"+ControllOnclickEvent.shopGemCM[i];
		}
		else
		{
		layoutArrShop[i].transform.Find("numValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
		layoutArrShop[i].transform.Find("numTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
		layoutArrShop[i].transform.Find("libao").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		layoutArrShop[i].transform.Find("numTitle").GetComponent<tk2dTextMesh>().text="赠送绿豆:";
		layoutArrShop[i].transform.Find("numValue").GetComponent<tk2dTextMesh>().text="+"+ControllOnclickEvent.shopCoinCM[i];
		}
		// Product sprites are looked up by name here, shopCM1 to shopCM5, rather than by numeric
		// id.
		layoutArrShop[i].transform.Find("shopImg").GetComponent<tk2dSprite>().SetSprite(shopImgData,"shopCM"+(i+1));
		layoutArrShop[i].transform.Find("privilegeImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		}
	}
	void Start()
	{
		openShopWindow();
		// The second-buy prompt is written once at start. It inserts SenceController.reLiveNum and
		// the current GameController.m_GemNum into the text, and later balance changes do not
		// update it.
		FightingUIControll.shopWindow.transform.Find("secondBuyWindow/info").GetComponent<tk2dTextMesh>().text="本次复活需要花费"+SenceController.reLiveNum+"个黄豆,现有"+GameController.m_GemNum+"个黄豆,是否购买?";
	}
	
	void eixt()
	{
		playButtonAudio();
		Destroy(FightingUIControll.shopWindow);
		///////////////principle add reborn window
		if(FightingUIControll.ResurgenceWindow==null)
		{
		// Created only when no resurgence window exists, so repeated calls do not stack
		// duplicates. It is parented under the camera's middle-centre anchor at z -2.
		FightingUIControll.ResurgenceWindow=(GameObject)Instantiate(Resources.Load("Prefab/ResurgenceWindow"),new Vector3(0,0,-2),Quaternion.identity);
		FightingUIControll.ResurgenceWindow.transform.parent=GameObject.Find("Main Camera").transform.Find("Anchor (MiddleCenter)").transform;
		FightingUIControll.ResurgenceWindow.transform.localPosition=new Vector3(0,0,-2);
		// When m_ChallengeMode is 1 the resurgence button is hidden. Otherwise its click messages
		// are routed to the GameObject named "control".
		if(GameController.m_ChallengeMode==1)FightingUIControll.ResurgenceWindow.transform.Find("ResurgenceBtn").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		else FightingUIControll.ResurgenceWindow.transform.Find("ResurgenceBtn").GetComponent<tk2dUIItem>().sendMessageTarget=GameObject.Find("control");
		FightingUIControll.ResurgenceWindow.transform.Find("tip").GetComponent<tk2dTextMesh>().text=FightingUIControll.getTipStr();
		FightingUIControll.initResurgenceInfo();
		GameController.ProcessMisson();
		GameController.ProcessAchieve();
		}
	}
	
	void messgae(string str)
	{
		///////////////add coin and GemNum
		FightingUIControll.shopWindow.transform.Find("toastWindow").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		// On channel 0 the amounts come from the local tables at 3*shopPageIndex+onclickIndex,
		// while the paid amount comes from ControllOnclickEvent.shopPrice at that same index. On
		// channel 1 the CM tables are indexed by the row alone, from 0 to 4.
		if(ControllOnclickEvent.channelId==0)
		{
		GameController.m_GemNum+=shopGem[shopPageIndex*3+fightingShopBuy.onclickIndex];
		GameController.m_CoinNum+=shopCoin[shopPageIndex*3+fightingShopBuy.onclickIndex];
		GameController.m_Pay+=ControllOnclickEvent.shopPrice[3*shopPageIndex+fightingShopBuy.onclickIndex];
		}
		else if(ControllOnclickEvent.channelId==1)
		{
		GameController.m_GemNum+=ControllOnclickEvent.shopGemCM[fightingShopBuy.onclickIndex];
		GameController.m_CoinNum+=ControllOnclickEvent.shopCoinCM[fightingShopBuy.onclickIndex];
		GameController.m_Pay+=ControllOnclickEvent.shopPriceCM[fightingShopBuy.onclickIndex];
		}
		
	}
	
	void buyOnclickEvent()
	{
		playButtonAudio();
		// The + operations run left to right, so the integer sum is computed before the text is
		// appended. For example, page 1 and row 2 send "5#1". On channel 1 the page is always 0,
		// so the id equals the row index.
		ControllOnclickEvent.jo.Call("buy",shopPageIndex*3+fightingShopBuy.onclickIndex+"#1");
		// Hides both the confirmation window and the shop list while the purchase is being
		// handled. messgae then shows toastWindow.
		FightingUIControll.shopWindow.transform.Find("secondWindow").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		FightingUIControll.shopWindow.transform.Find("shopWindow").GetComponent<tk2dSprite>().gameObject.SetActive(false);
	}
	void exitSecondWindow()
	{
		playButtonAudio();
		// Cancelling the confirmation window returns to the shop list without buying anything.
		FightingUIControll.shopWindow.transform.Find("secondWindow").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		FightingUIControll.shopWindow.transform.Find("shopWindow").GetComponent<tk2dSprite>().gameObject.SetActive(true);
	}
	void showShopInfo()
	{
		playButtonAudio();
		// Closes the second-buy prompt filled in by Start and shows the shop list in its place.
		FightingUIControll.shopWindow.transform.Find("secondBuyWindow").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		FightingUIControll.shopWindow.transform.Find("shopWindow").GetComponent<tk2dSprite>().gameObject.SetActive(true);
	}
}
