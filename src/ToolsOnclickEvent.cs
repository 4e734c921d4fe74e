using UnityEngine;

/// <summary>
/// 角色和道具列表中每一格的点击事件 (the script on each roster slot)
/// </summary>
public class ToolsOnclickEvent : MonoBehaviour {
	public static int lastOnclickIndex=0;
	public static int curHeroIndex=0;
	public static int curToolsIndex=0;
	public static int curSouIndex=0;
	public static int curSouOnclickIndex=0;

	// The slot's layout is named by its index (MainMenu.Start). The chosen slot is shown as
	// showToolsUI shows slot 0; a locked one is also kept as the one to unlock.
	private void onclickEvent(){
		ControllOnclickEvent control=GameObject.Find("control").GetComponent<ControllOnclickEvent>();
		control.playButtonAudio();
		int index=int.Parse(gameObject.name);
		int level;
		bool isSuo;
		Transform last=transform.parent.Find(lastOnclickIndex+"");
		last.Find("jiantou").gameObject.SetActive(false);
		last.Find("lingxiuIcon").gameObject.SetActive(false);
		if(MainMenu.isShowToolsUI){
			level=int.Parse(GameController.m_ToolLevel["ToolLevel"+(index+1)].ToString());
			isSuo=GameController.m_ToolUnLock["ToolUnLock"+(index+1)].ToString()=="0";
			curToolsIndex=index*4+level;
			if(isSuo){
				curSouIndex=curToolsIndex;
				curSouOnclickIndex=index;
			}
			control.toolsImgSprite.SetSprite(control.ToolsSpriteDate,index);
			control.toolsNameTextMesh.text=GameController.m_ToolInfo.Rows[curToolsIndex]["Name"].ToString();
			string info=GameController.m_ToolInfo.Rows[curToolsIndex]["Info"].ToString();
			control.toolsInfoTextMesh.text=info.Length>12?info.Substring(0,11)+"\n"+info.Substring(11):info;
			control.upStartInfo(level);
			if(level==3){
				control.enableOnclickShengjiBtn.gameObject.SetActive(true);
			}else{
				control.tools_up_money.text=GameController.m_ToolInfo.Rows[curToolsIndex+1]["Coin_Up"].ToString()+"升级";
			}
		}else{
			int heroId=MainMenu.roleOrder[index];
			level=int.Parse(GameController.m_HeroLevel["HeroLevel"+heroId].ToString());
			isSuo=GameController.m_HeroUnLock["HeroUnLock"+heroId].ToString()=="0";
			curHeroIndex=heroId*4+level;
			if(isSuo){
				curSouIndex=curHeroIndex;
				curSouOnclickIndex=index;
			}
			// The last slot goes back to its still picture, and this one plays its hero.
			last.Find(lastOnclickIndex+"").gameObject.SetActive(true);
			last.Find("roleAnim").GetComponent<tk2dSpriteAnimator>().Stop();
			last.Find("roleAnim").gameObject.SetActive(false);
			transform.Find(index+"").gameObject.SetActive(false);
			transform.Find("roleAnim").gameObject.SetActive(true);
			transform.Find("roleAnim").GetComponent<tk2dSpriteAnimator>().Play("Hero_"+heroId+"_"+level+"_Down");
			control.roleSprite.SetSprite(control.roleShowDate,heroId);
			// The barrier keeps the box from being ticked for the hero in use or a locked hero.
			control.CheckboxRole.IsOn=GameController.m_HeroID.Equals(heroId+"");
			control.CheckBoxBarrier.gameObject.SetActive(control.CheckboxRole.IsOn||isSuo);
			control.upStartInfo(level);
			control.tools_up_money.text=level==3?"Max":GameController.m_HeroInfo.Rows[curHeroIndex+1]["Coin_Up"].ToString()+"升级";
		}
		control.initLowerStarInfo(level,isSuo,true,index);
		lastOnclickIndex=index;
	}
}
