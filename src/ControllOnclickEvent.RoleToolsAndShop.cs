/*
 * Drives two menu screens built from tk2d widgets: a 15-slot panel that switches between a role
 * list and a tool list, and a shop window with tabbed pages. The panel switch reads levels and
 * unlock flags from GameController's dictionaries and tables. It fills each slot's small stars and
 * lock icon through initLowerStarInfo, and shows the first slot's details with the large stars
 * from upStartInfo. The shop opens through showShopWindow, which builds the list items once in
 * shopInitInfo before any tab fills them. The tab handlers then set shopPageIndex and repaint
 * three items with initShowInfoMM, or use a single-tab layout through initShopInfoCM when
 * channelId is 1. MainMenu.isShowToolsUI and ToolsOnclickEvent's static fields carry the current
 * view and selection to other handlers.
 */
using System;
using UnityEngine;

/// <summary>
/// 处理角色和道具界面 商店界面的控制和按钮事件
/// </summary>
public partial class ControllOnclickEvent : MonoBehaviour
{
    /// <summary>
    /// 道具按钮的点击事件
    /// </summary>
    private void showToolsUI()
    {
        playButtonAudio();
        // The slot array is built on first use; every step below indexes layoutArr[0] to
        // layoutArr[14], so it must exist before the loops run.
        if(layoutArr==null)
        {
            initRoleToolsLayoutArr();
        }
        // The flag records which view is showing now, so each call flips to the other view: true
        // means tools are showing, and this branch switches to roles.
        if (MainMenu.isShowToolsUI)
        {    
            GameObject.Find("tk2dCamera0/tk2dUIManager/roleMainUI/Btn_daoju").transform.Find("daojuText").GetComponent<tk2dTextMesh>().text = "道具";
            // The scrollable content is longer here than in the tool branch (15.5 against 10.5),
            // matching the 15 role slots against the 10 tool slots left visible there.
            roleIconScrollableArea.ContentLength = 15.5f;
            MainMenu.isShowToolsUI = false;//不显示道具界面
            roleSprite.gameObject.SetActive(true);
            CheckboxRole.gameObject.SetActive(true);
            toolsImgSprite.gameObject.SetActive(false);
            toolsInfoTextMesh.gameObject.SetActive(false);
            toolsNameTextMesh.gameObject.SetActive(false);
            // Selection returns to the first slot on every switch, so the checkbox test and
            // upgrade cost below read the hero in roleOrder[0].
            ToolsOnclickEvent.lastOnclickIndex = 0;
            
            for (int i = 0; i < 15; i++)
            {
                //MainMenu.roleOrder数组中保存的是 角色的ID 这样设置 可以轻易的调整角色的排序 

                int curHeroIndex = MainMenu.roleOrder[i]*4+int.Parse(GameController.m_HeroLevel["HeroLevel" + MainMenu.roleOrder[i]].ToString());
                // Each hero has four consecutive rows in m_HeroInfo, one per level 0 to 3, so the
                // row is hero ID * 4 + current level. For example, hero ID 2 at level 1 uses row
                // 9. Only the selected first slot's row is kept for the upgrade and info actions.
                if (i == 0) ToolsOnclickEvent.curHeroIndex = curHeroIndex;
                // The tool view may have hidden slots 10 to 14, so every slot is reactivated here.
                layoutArr[i].gameObject.SetActive(true);

                // The child whose name starts with a holds the tool icon; it is hidden so only the
                // role visuals remain.
                layoutArr[i].transform.Find("a" + i).GetComponent<tk2dSprite>().gameObject.SetActive(false);
                layoutArr[i].transform.Find("roleAnim").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);

                //int m_HeroUnLock数组 角色解锁状态 0是不解锁
                initLowerStarInfo(int.Parse(GameController.m_HeroInfo.Rows[curHeroIndex]["Level"].ToString())
               ,GameController.m_HeroUnLock["HeroUnLock"+ MainMenu.roleOrder[i]].ToString() == "0", i == 0, i);
                

                // By this point every slot already has its small stars and lock icon from the call
                // above. A slot counts as locked when its HeroUnLock value is the string 0, and
                // only slot 0 gets the leader arrow and icon.
                if (i != 0)//除了默认显示一个角色 号和角色右下角的其他角色 默认都显示为问号的图片 并且默认都不显示角色
                {
                    layoutArr[i].transform.Find("" + i).GetComponent<tk2dSprite>().gameObject.SetActive(true);
                    layoutArr[i].transform.Find("roleAnim").GetComponent<tk2dSpriteAnimator>().Stop();
                    layoutArr[i].transform.Find("roleAnim").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
                    continue;
                }

                // The checkbox is on only when the stored hero ID, compared as a string, equals
                // the ID of the hero in the selected slot.
                if(GameController.m_HeroID.Equals(MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex].ToString()))
                {
                    CheckboxRole.IsOn = true;
                }
                else
                {
                    CheckboxRole.IsOn = false;
                }

                // The clip name is built from hero ID and level, so hero 2 at level 1 plays
                // Hero_2_1_Down.
                layoutArr[i].transform.Find("roleAnim").GetComponent<tk2dSpriteAnimator>().Play("Hero_" + MainMenu.roleOrder[i] + "_" + GameController.m_HeroLevel["HeroLevel" + MainMenu.roleOrder[i]].ToString() + "_Down");
                layoutArr[i].transform.Find("roleAnim").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
                roleSprite.SetSprite(roleShowDate, 0);
                layoutArr[i].transform.Find("" + i).GetComponent<tk2dSprite>().gameObject.SetActive(false);

                // The large stars follow the Level column of the hero's current row. upStartInfo
                // also hides enableOnclickShengjiBtn.
                upStartInfo(int.Parse(GameController.m_HeroInfo.Rows[curHeroIndex]["Level"].ToString()));

                // Level 3 is the top, so there is no next row to price. Otherwise the cost comes
                // from the next row, which is the same hero one level higher: hero ID 2 at level 1
                // uses row 9 and shows Coin_Up from row 10.
                if (GameController.m_HeroLevel["HeroLevel" + MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]].ToString() == "3")
                {
                    tools_up_money.text = "Max";
                }
                else
                {
                    tools_up_money.text = GameController.m_HeroInfo.Rows[curHeroIndex + 1]["Coin_Up"].ToString() + "升级";
                }
                
            }
            
        }
        else//如果现在是角色界面 设置为道具界面
        {
            GameObject.Find("tk2dCamera0/tk2dUIManager/roleMainUI/Btn_daoju").transform.Find("daojuText").GetComponent<tk2dTextMesh>().text = "角色";
            roleIconScrollableArea.ContentLength = 10.5f;
            MainMenu.isShowToolsUI = true;//设置显示道具界面
            roleSprite.gameObject.SetActive(false);
            CheckboxRole.gameObject.SetActive(false);
            toolsImgSprite.gameObject.SetActive(true);
            toolsInfoTextMesh.gameObject.SetActive(true);
            toolsNameTextMesh.gameObject.SetActive(true);

            // The large image starts at the first tool's sprite, matching the selection reset just
            // below.
            toolsImgSprite.SetSprite(ToolsSpriteDate, 0);
            ToolsOnclickEvent.lastOnclickIndex = 0;

            for (int i = 0;i < 15 ;i ++ )
            {
                // Role placeholders and animations are hidden in every slot, including the slots
                // hidden entirely below.
                layoutArr[i].transform.Find("" + i).GetComponent<tk2dSprite>().gameObject.SetActive(false);
                layoutArr[i].transform.Find("roleAnim").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);

                if (i >= 10)//目前道具只有10个 所以数组角标大于10直接不显示
                {
                    layoutArr[i].gameObject.SetActive(false);
                }
                else
                {
                    // Tools use the same four-rows-per-item layout as heroes, but their save keys
                    // are numbered from 1, so slot i reads ToolLevel(i+1). Tool slot 2 at level 3
                    // uses row 11.
                    int curToolsIndex = i * 4 + int.Parse(GameController.m_ToolLevel["ToolLevel" + (i + 1)].ToString());
                    if (i == 0)
                    {
                        ToolsOnclickEvent.curToolsIndex = curToolsIndex;
                        // Only the first slot fills the name, description, large stars and upgrade
                        // cost shown for the selection.
                        toolsNameTextMesh.text = GameController.m_ToolInfo.Rows[curToolsIndex]["Name"].ToString();
                        string toolsInfoStr = GameController.m_ToolInfo.Rows[curToolsIndex]["Info"].ToString();
                        // When the description is longer than 12 characters, a line break is
                        // inserted after the 11th character. A 15-character text becomes 11
                        // characters, a newline, then 4 characters.
                        if (toolsInfoStr.Length > 12)
                        {
                            toolsInfoStr = toolsInfoStr.Substring(0, 11) + "\n" + toolsInfoStr.Substring(11, toolsInfoStr.Length - 11);
                        }

                        toolsInfoTextMesh.text = toolsInfoStr;

                        // upStartInfo hides enableOnclickShengjiBtn at every level from 0 to 3, so
                        // it has to run before the max-level check below. Swapping the order would
                        // leave that object hidden for a tool at level 3.
                        upStartInfo(int.Parse(GameController.m_ToolInfo.Rows[curToolsIndex]["Level"].ToString()));
                        // At level 3 that object is shown instead of a cost, because there is no
                        // next row to read.
                        if (GameController.m_ToolLevel["ToolLevel" + (ToolsOnclickEvent.lastOnclickIndex + 1)].ToString() == "3")
                        {
                            enableOnclickShengjiBtn.gameObject.SetActive(true);
                        }
                        else
                        {
                            tools_up_money.text = GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex + 1]["Coin_Up"].ToString() + "升级";
                        }
                    }

                    // Lock state comes from ToolUnLock with the same 1-based key, and the string 0
                    // marks the slot as locked; only slot 0 gets the leader markers.
                    initLowerStarInfo(int.Parse(GameController.m_ToolInfo.Rows[curToolsIndex]["Level"].ToString())
               , GameController.m_ToolUnLock["ToolUnLock" + (i + 1)].ToString() == "0", i == 0, i);
                    
                    layoutArr[i].transform.Find("a" + i).GetComponent<tk2dSprite>().gameObject.SetActive(true);


                    // The icon index equals the slot index, the same numbering used for the large
                    // image when slot 0 is selected.
                    layoutArr[i].transform.Find("a" + i).GetComponent<tk2dSprite>().SetSprite(ToolsSpriteDate, i);
                }
            }
        }
    }

    /// <summary>
    /// Sets the three large stars for a level from 0 to 3. Each earned star uses sprite 0 of
    /// starSpriteDate with its animation shown, and the rest use sprite 1 with the animation
    /// hidden; level 2, for example, lights stars 1 and 2 and dims star 3. Every handled level
    /// hides enableOnclickShengjiBtn, and a level outside 0 to 3 changes nothing.
    /// </summary>
    public void upStartInfo(int level)
    {
        if (level == 0)
        {
            starImg1.SetSprite(starSpriteDate, 1);
            starImg1.transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
            starImg2.SetSprite(starSpriteDate, 1);
            starImg2.transform.Find("starAnim2").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
            starImg3.SetSprite(starSpriteDate, 1);
            starImg3.transform.Find("starAnim3").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
            enableOnclickShengjiBtn.gameObject.SetActive(false);
        }
        else if (level == 1)
        {
            starImg1.SetSprite(starSpriteDate, 0);
            starImg1.transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
            starImg2.SetSprite(starSpriteDate, 1);
            starImg2.transform.Find("starAnim2").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
            starImg3.SetSprite(starSpriteDate, 1);
            starImg3.transform.Find("starAnim3").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
            enableOnclickShengjiBtn.gameObject.SetActive(false);
        }
        else if (level == 2)
        {
            starImg1.SetSprite(starSpriteDate, 0);
            starImg1.transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
            starImg2.SetSprite(starSpriteDate, 0);
            starImg2.transform.Find("starAnim2").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
            starImg3.SetSprite(starSpriteDate, 1);
            starImg3.transform.Find("starAnim3").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
            enableOnclickShengjiBtn.gameObject.SetActive(false);
        }
        else if (level == 3)
        {
            starImg1.SetSprite(starSpriteDate, 0);
            starImg1.transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
            starImg2.SetSprite(starSpriteDate, 0);
            starImg2.transform.Find("starAnim2").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
            starImg3.SetSprite(starSpriteDate, 0);
            starImg3.transform.Find("starAnim3").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
            enableOnclickShengjiBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Draws one slot's small stars, lock and leader markers. Levels 0 and 1 show only the middle
    /// star, dim (sprite 1) for 0 and lit (sprite 0) for 1; level 2 lights stars 1 and 2, and level
    /// 3 lights all three. isSuo shows the lock image and isLingxiu shows the arrow and icon, each
    /// hidden when false. A level outside 0 to 3 leaves the stars as they were.
    /// </summary>
    public void initLowerStarInfo(int level,bool isSuo,bool isLingxiu,int slotIndex)
    {
        // Checked again here so the method also works when it runs before showToolsUI has built
        // the slots.
        if(layoutArr==null)
        {
            initRoleToolsLayoutArr();
        }
        if (level == 0)
        {
            layoutArr[slotIndex].transform.Find("star1").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            layoutArr[slotIndex].transform.Find("star2").GetComponent<tk2dSprite>().gameObject.SetActive(true);
            layoutArr[slotIndex].transform.Find("star3").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            layoutArr[slotIndex].transform.Find("star2").GetComponent<tk2dSprite>().SetSprite(starSpriteDate, 1);
        }
        else if (level == 1)
        {
            layoutArr[slotIndex].transform.Find("star1").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            layoutArr[slotIndex].transform.Find("star2").GetComponent<tk2dSprite>().gameObject.SetActive(true);
            layoutArr[slotIndex].transform.Find("star3").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            layoutArr[slotIndex].transform.Find("star2").GetComponent<tk2dSprite>().SetSprite(starSpriteDate, 0);
        }
        else if (level == 2)
        {
            layoutArr[slotIndex].transform.Find("star1").GetComponent<tk2dSprite>().gameObject.SetActive(true);
            layoutArr[slotIndex].transform.Find("star2").GetComponent<tk2dSprite>().gameObject.SetActive(true);
            layoutArr[slotIndex].transform.Find("star3").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            layoutArr[slotIndex].transform.Find("star1").GetComponent<tk2dSprite>().SetSprite(starSpriteDate, 0);
            layoutArr[slotIndex].transform.Find("star2").GetComponent<tk2dSprite>().SetSprite(starSpriteDate, 0);

        }
        else if (level == 3)
        {
            layoutArr[slotIndex].transform.Find("star1").GetComponent<tk2dSprite>().gameObject.SetActive(true);
            layoutArr[slotIndex].transform.Find("star2").GetComponent<tk2dSprite>().gameObject.SetActive(true);
            layoutArr[slotIndex].transform.Find("star3").GetComponent<tk2dSprite>().gameObject.SetActive(true);
            layoutArr[slotIndex].transform.Find("star1").GetComponent<tk2dSprite>().SetSprite(starSpriteDate, 0);
            layoutArr[slotIndex].transform.Find("star2").GetComponent<tk2dSprite>().SetSprite(starSpriteDate, 0);
            layoutArr[slotIndex].transform.Find("star3").GetComponent<tk2dSprite>().SetSprite(starSpriteDate, 0);
        }

        if (isSuo)
        {
            layoutArr[slotIndex].transform.Find("suoImg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
        }
        else
        {
            layoutArr[slotIndex].transform.Find("suoImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
        }

        if (isLingxiu)
        {
            layoutArr[slotIndex].transform.Find("jiantou").GetComponent<tk2dSprite>().gameObject.SetActive(true);
            layoutArr[slotIndex].transform.Find("lingxiuIcon").GetComponent<tk2dSprite>().gameObject.SetActive(true);
        }
        else
        {
            layoutArr[slotIndex].transform.Find("jiantou").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            layoutArr[slotIndex].transform.Find("lingxiuIcon").GetComponent<tk2dSprite>().gameObject.SetActive(false);
        }
    }


    //--------------------
    private void exitShopWindow()
    {
        playButtonAudio();
        // Hides the shade that showShopWindow turned on, then closes the window.
        shelterSprite.gameObject.SetActive(false);
        eixtWindow();
    }

    /// <summary>
    /// 商店界面开启按钮点击事件
    /// </summary>
    private void showShopWindow()
    {
        playButtonAudio();
        shelterSprite.gameObject.SetActive(true);
        // Every opening starts on page 0, the diamond page.
        shopPageIndex = 0;

        // The list items must exist before the tab handler runs, because initShowInfoMM indexes
        // layoutArrShop. shopInitInfo creates them only on the first opening.
        shopInitInfo();
        // Opening always selects the diamond tab, which also fills the items for the current
        // channel.
        zuanshiOptionCardClickEvent();
        showWindow(shopWindow, shopWindowIndex);
    }

    /// <summary>
    /// 商店界面的金币选项卡事件
    /// </summary>
    private void moneyOptionCardClickEvent()
    {
        playButtonAudio();
        // Page 1 makes initShowInfoMM read entries 3 to 5 of the shop arrays and show coin
        // amounts.
        shopPageIndex = 1;
        shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
        shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
        shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);

        // The selected tab's label gets the brown color and the other two get the grey-blue one;
        // every tab handler uses the same pair.
        shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.5f, 0.3f, 0.2f);
        shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.45f, 0.56f, 0.6f);
        shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.45f, 0.56f, 0.6f);

        initShowInfoMM();
    }

    /// <summary>
    /// 商店界面的礼包选项卡的点击事件
    /// </summary>
    private void libaoOptionCardClickEvent()
    {
        playButtonAudio();
        // Page 2 reads entries 6 to 8 and shows the gift pack layout with both coin and gem
        // amounts.
        shopPageIndex = 2;
        shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
        shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
        shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);

        shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.45f, 0.56f, 0.6f);
        shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.5f, 0.3f, 0.2f);
        shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.45f, 0.56f, 0.6f);

        initShowInfoMM();
    }
    private void zuanshiOptionCardClickEvent()
    {
        playButtonAudio();

        // The page index is reset before the channel check, so a channel other than 0 or 1 leaves
        // the page at 0 without repainting.
        shopPageIndex = 0;

        // Channel 0 keeps the three-tab layout and highlights the diamond tab.
        if (channelId == 0)
        {
            shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(true);

            shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.5f, 0.3f, 0.2f);
            shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.45f, 0.56f, 0.6f);
            shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.45f, 0.56f, 0.6f);
            initShowInfoMM();
        }
        else if (channelId == 1)//中渠：只有一个页签（购买钻石）
        {
            shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);

            shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardText").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
            shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardText").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
            shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardText").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);


            // The tab dividers are hidden as well, leaving one plain list that initShopInfoCM
            // fills instead of initShowInfoMM.
            shopWindow.transform.Find("ShopWindowInfo/lowerOptionCardLine1").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            shopWindow.transform.Find("ShopWindowInfo/lowerOptionCardLine").GetComponent<tk2dSprite>().gameObject.SetActive(false);

            initShopInfoCM();
        }
    }



    //-----------------------------------------------

    //shopInitInfo初始化商店列表上部文字描述（商品名称，钻石数目）
    //多余的列表item 首先初始化一个item为初始位置 然后Instantiate这个Object 使位置往下偏移 使这些新增的item依次显示
    private void shopInitInfo()
    {
        // The flag makes the items get built only once, and later openings reuse them. Channel 0
        // gets 3 items and channel 1 gets 5; any other channel gets none.
        if (isHaveAddListItemShop == false)
        {
            int len = 0;
            if (channelId == 0) len = 3;
            else if (channelId == 1) len = 5;
            // The template stays hidden and only serves as the source for the copies.
            shopListItem.transform.gameObject.SetActive(false);
            float furtherY = 0;
            float oneListHiehgt = 1.15f;
            shopWindow.transform.Find("ShopWindowInfo/ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().VisibleAreaLength = 3.45f;
            // Each item is 1.15 tall, so 3 items give content of 3.45, exactly the visible length
            // and no scrolling, while 5 items give 5.75 and can scroll.
            shopWindow.transform.Find("ShopWindowInfo/ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().ContentLength = len * oneListHiehgt;
            layoutArrShop = new tk2dUILayout[len];
            for (int i = 0; i < len; i++)
            {
                layoutArrShop[i] = Instantiate(shopListItem) as tk2dUILayout;
                layoutArrShop[i].transform.parent = shopWindow.transform.Find("ShopWindowInfo/ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().contentContainer.transform;
                // Each copy sits one item height below the previous one: y is 0, then -1.15, then
                // -2.3, and so on.
                layoutArrShop[i].transform.localPosition = new Vector3(0, furtherY, 0);
                layoutArrShop[i].transform.gameObject.SetActive(true);
                furtherY -= oneListHiehgt;
                // The buy button is renamed to the item index, which lets initShowInfoMM find its
                // price label by the path i/Text.
                layoutArrShop[i].transform.Find("Btn_buy").GetComponent<tk2dSprite>().name = "" + i;
            }
        }
        isHaveAddListItemShop = true;
    }



    //initShowInfoMM初始化商店界面的图像，包括货币显示（钻石，金币，砸蛋卷），道具名称（电锯，尖刺等）
    private void initShowInfoMM()
    {
        // Fills exactly three items, so layoutArrShop must hold at least three. Item i shows entry
        // 3 * shopPageIndex + i of the shop arrays, so on page 1 item 2 reads entry 5.
        for (int i = 0; i < 3; i++)
        {
            layoutArrShop[i].transform.Find("shopName").GetComponent<tk2dTextMesh>().text = "" + shopName[3 * shopPageIndex + i];
            // The gift page hides the single amount and shows the pack view with coin and gem
            // counts.
            if (shopPageIndex == 2)
            {
                layoutArrShop[i].transform.Find("numValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
                layoutArrShop[i].transform.Find("numTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
                layoutArrShop[i].transform.Find("libao").GetComponent<tk2dSprite>().gameObject.SetActive(true);
                layoutArrShop[i].transform.Find("libao/moneyValue").GetComponent<tk2dTextMesh>().text = "x" + shopCoin[3 * shopPageIndex + i];
                layoutArrShop[i].transform.Find("libao/zuanshiValue").GetComponent<tk2dTextMesh>().text = "x" + shopGem[3 * shopPageIndex + i];
            }
            else
            {
                layoutArrShop[i].transform.Find("numValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
                layoutArrShop[i].transform.Find("numTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
                layoutArrShop[i].transform.Find("libao").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            }
            // Page 0 lists gems and pages 1 and 2 list coins. On page 2 this text is still written
            // but stays hidden.
            if (shopPageIndex == 0)
            {
                layoutArrShop[i].transform.Find("numValue").GetComponent<tk2dTextMesh>().text = "x" + shopGem[3 * shopPageIndex + i];
            }
            else
            {
                layoutArrShop[i].transform.Find("numValue").GetComponent<tk2dTextMesh>().text = "x" + shopCoin[3 * shopPageIndex + i];
            }
            // A privilegeId of -1 means the item has no badge. Any other value is used as the
            // badge's sprite index in shopImgData.
            if (privilegeId[3 * shopPageIndex + i] == -1)
            {
                layoutArrShop[i].transform.Find("privilegeImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            }
            else
            {
                layoutArrShop[i].transform.Find("privilegeImg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
                layoutArrShop[i].transform.Find("privilegeImg").GetComponent<tk2dSprite>().SetSprite(shopImgData, privilegeId[3 * shopPageIndex + i]);
            }
            // Item images begin after the first three sprites of shopImgData: page 0 uses sprites
            // 3 to 5, page 1 uses 6 to 8, and page 2 uses 9 to 11.
            layoutArrShop[i].transform.Find("shopImg").GetComponent<tk2dSprite>().SetSprite(shopImgData, 3 * (shopPageIndex + 1) + i);
            // The price label is found under the renamed buy button and prefixed with the yuan
            // sign.
            layoutArrShop[i].transform.Find(i + "/Text").GetComponent<tk2dTextMesh>().text = "￥" + shopPrice[3 * shopPageIndex + i];
        }
    }
}
