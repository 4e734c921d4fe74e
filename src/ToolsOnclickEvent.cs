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
}
