/*
 * Drives the popup windows, the menu fade and the bobbing role sprite from one per-frame Update,
 * and fetches update, ranking and challenge data from the game server. The static show and exit
 * methods only set shared static flags plus curWindow and curWindowIndex. Update reads those flags
 * each frame and moves, scales or fades the window until it reaches a clamp point, which clears
 * the flag. Only one window animation runs at a time, because Update tests the flags in an else-if
 * chain and each show or exit method clears the other flags. The ranking and challenge replies are
 * split on '#', ',' and '@' into fields, and then rankInitListItemInfo or exitNetWaiting refreshes
 * the UI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public partial class ControllOnclickEvent : MonoBehaviour
{
	/// <summary>
	/// Holds one ranking row as the raw strings the server sent, in the order rankId, iconId, name,
	/// score; nothing is converted to numbers.
	/// </summary>
	private class rankBean
	{
		public string rankId;
		public string iconId;
		public string name;
		public string score;
	}
	
	/// <summary>
	/// At most one of rise, drop, grow, shrink, menu fade-in or fade-out advances per frame, in
	/// that priority, so a fadeOff requested by showWindow only progresses once the window has
	/// stopped rising; the role bobbing at the end runs regardless.
	/// </summary>
	void Update ()
	{
		if (upWindow == true) {
			// Rising eases out: speed drops by one each frame, but while the window is still far
			// below its target the matching case adds the one back, holding 9 per frame. The set
			// window from -58 goes -49, -40, -31, -22, then speeds 8, 7, 6, 5, 4, 3 give -14, -7,
			// -1, 4, 8, 11, clamped to 10.
			windowSpeed = windowSpeed - 1;
			// Flooring at 1 keeps the window creeping up so it cannot stall or reverse before its
			// clamp; speed only changes here in whole steps from 10, so the equality test is
			// exact.
			if (windowSpeed == 0) {
				windowSpeed = 1;
			}
			curWindow.transform.position = new Vector3 (curWindow.transform.position.x, 
			                                            curWindow.transform.position.y + windowSpeed, curWindow.transform.position.z);
			
			// Each index has its own acceleration threshold and rest height, and in every case the
			// rest height is 40 above the threshold; passing it snaps the window there and ends
			// the rise.
			switch (curWindowIndex) {
			case setWindowIndex:
				if (curWindow.transform.position.y < -30) {
					windowSpeed++;
				}
				if (curWindow.transform.position.y >= 10) {
					curWindow.transform.position = new Vector3 (curWindow.transform.position.x, 10, curWindow.transform.position.z);
					upWindow = false;
				}
				break;
				
			case aboutWindowIndex:
				if (curWindow.transform.position.y < -40) {
					windowSpeed++;
				}
				
				if (curWindow.transform.position.y >= 0) {
					curWindow.transform.position = new Vector3 (curWindow.transform.position.x, 0, curWindow.transform.position.z);
					upWindow = false;
				}
				break;
				
			case challengeWindowIndex:
				if (curWindow.transform.position.y < -43) {
					windowSpeed++;
				}
				
				if (curWindow.transform.position.y >= -3) {
					curWindow.transform.position = new Vector3 (curWindow.transform.position.x, -3, curWindow.transform.position.z);
					upWindow = false;
				}
				break;
				
			case helpWindowIndex:
				if (curWindow.transform.position.y < -30) {
					windowSpeed++;
				}
				if (curWindow.transform.position.y >= 10) {
					curWindow.transform.position = new Vector3 (curWindow.transform.position.x, 10, curWindow.transform.position.z);
					upWindow = false;
				}
				break;
				
			case msgWindowIndex:
				if (curWindow.transform.position.y < -30) {
					windowSpeed++;
				}
				if (curWindow.transform.position.y >= 10) {
					curWindow.transform.position = new Vector3 (curWindow.transform.position.x, 10, curWindow.transform.position.z);
					upWindow = false;
				}
				break;
				
			case shopWindowIndex:
				if (curWindow.transform.position.y < -40) {
					windowSpeed++;
				}
				
				if (curWindow.transform.position.y >= 0) {
					curWindow.transform.position = new Vector3 (curWindow.transform.position.x, 0, curWindow.transform.position.z);
					upWindow = false;
				}
				break;
				
			case creadRoleWindowIndex:
				if (curWindow.transform.position.y < -30) {
					windowSpeed++;
				}
				if (curWindow.transform.position.y >= 10) {
					curWindow.transform.position = new Vector3 (curWindow.transform.position.x, 10, curWindow.transform.position.z);
					upWindow = false;
				}
				break;
				
			case SecondaryConfirWindowIndex:
				if (curWindow.transform.position.y < -40) {
					windowSpeed++;
				}
				
				if (curWindow.transform.position.y >= 0) {
					curWindow.transform.position = new Vector3 (curWindow.transform.position.x, 0, curWindow.transform.position.z);
					upWindow = false;
				}
				break;
				
			case heroInfoWindowIndex:
				if (curWindow.transform.position.y < -40) {
					windowSpeed++;
				}
				
				if (curWindow.transform.position.y >= 0) {
					curWindow.transform.position = new Vector3 (curWindow.transform.position.x, 0, curWindow.transform.position.z);
					upWindow = false;
				}
				break;
				
			case rankTaskChengjiuWindowIndex:
				if (curWindow.transform.position.y < -40) {
					windowSpeed++;
				}
				
				if (curWindow.transform.position.y >= 0) {
					curWindow.transform.position = new Vector3 (curWindow.transform.position.x, 0, curWindow.transform.position.z);
					upWindow = false;
				}
				break;
				
			case rankWindowIndex:
				if (curWindow.transform.position.y < -40) {
					windowSpeed++;
				}
				
				if (curWindow.transform.position.y >= 0) {
					curWindow.transform.position = new Vector3 (curWindow.transform.position.x, 0, curWindow.transform.position.z);
					upWindow = false;
				}
				break;
				
			case taskTiaoguoWindowIndex:
				if (curWindow.transform.position.y < -40) {
					windowSpeed++;
				}
				
				if (curWindow.transform.position.y >= 0) {
					curWindow.transform.position = new Vector3 (curWindow.transform.position.x, 0, curWindow.transform.position.z);
					upWindow = false;
				}
				break;
				
			case ToastWindowIndex:
				if (curWindow.transform.position.y < -40) {
					windowSpeed++;
				}
				
				if (curWindow.transform.position.y >= 0) {
					curWindow.transform.position = new Vector3 (curWindow.transform.position.x, 0, curWindow.transform.position.z);
					upWindow = false;
				}
				break;
			}
		} else if (downWindow == true) {
			// Dropping accelerates from whatever speed the rise left: after the set window's rise
			// ends at speed 3 it falls 4, 5, 6 units per frame.
			windowSpeed++;
			curWindow.transform.position = new Vector3 (curWindow.transform.position.x,
			                                            curWindow.transform.position.y - windowSpeed, curWindow.transform.position.z);
			
			// Each rest point below the screen equals the start height showWindow gives that
			// index, so a reopened window starts where it was left; reaching it hides the object.
			switch (curWindowIndex) {
			case setWindowIndex:
				if (curWindow.transform.position.y <= -58) {
					curWindow.transform.position = new Vector3 (curWindow.transform.position.x, -58, curWindow.transform.position.z);
					downWindow = false;
					curWindow.gameObject.SetActive (false);
				}
				break;
				
			case aboutWindowIndex:
				if (curWindow.transform.position.y <= -62) {
					curWindow.transform.position = new Vector3 (curWindow.transform.position.x, -62, curWindow.transform.position.z);
					downWindow = false;
					curWindow.gameObject.SetActive (false);
				}
				break;
				
			case helpWindowIndex:
				if (curWindow.transform.position.y <= -62) {
					curWindow.transform.position = new Vector3 (curWindow.transform.position.x, -62, curWindow.transform.position.z);
					downWindow = false;
					curWindow.gameObject.SetActive (false);
				}
				break;
				
			case challengeWindowIndex:
				if (curWindow.transform.position.y <= -73) {
					curWindow.transform.position = new Vector3 (curWindow.transform.position.x, -73, curWindow.transform.position.z);
					downWindow = false;
					curWindow.gameObject.SetActive (false);
				}
				break;
				
			case msgWindowIndex:
				if (curWindow.transform.position.y <= -58) {
					curWindow.transform.position = new Vector3 (curWindow.transform.position.x, -58, curWindow.transform.position.z);
					downWindow = false;
					curWindow.gameObject.SetActive (false);
				}
				break;
				
			case shopWindowIndex:
				if (curWindow.transform.position.y <= -70) {
					curWindow.transform.position = new Vector3 (curWindow.transform.position.x, -70, curWindow.transform.position.z);
					downWindow = false;
					curWindow.gameObject.SetActive (false);
				}
				break;
				
			case creadRoleWindowIndex:
				if (curWindow.transform.position.y <= -58) {
					curWindow.transform.position = new Vector3 (curWindow.transform.position.x, -58, curWindow.transform.position.z);
					downWindow = false;
					curWindow.gameObject.SetActive (false);
				}
				break;
				
			case SecondaryConfirWindowIndex:
				if (curWindow.transform.position.y <= -58) {
					curWindow.transform.position = new Vector3 (curWindow.transform.position.x, -58, curWindow.transform.position.z);
					downWindow = false;
					// A confirmation showing upNoMoneyWindow stays active after sliding down; any
					// other confirmation is hidden.
					if (curSecondConfirm != upNoMoneyWindow) {
						curWindow.gameObject.SetActive (false);
					}
				}
				break;
				
			case heroInfoWindowIndex:
				if (curWindow.transform.position.y <= -70) {
					curWindow.transform.position = new Vector3 (curWindow.transform.position.x, -70, curWindow.transform.position.z);
					downWindow = false;
					curWindow.gameObject.SetActive (false);
				}
				break;
				
			case rankTaskChengjiuWindowIndex:
				if (curWindow.transform.position.y <= -70) {
					curWindow.transform.position = new Vector3 (curWindow.transform.position.x, -70, curWindow.transform.position.z);
					downWindow = false;
					curWindow.gameObject.SetActive (false);
				}
				break;
				
			case rankWindowIndex:
				if (curWindow.transform.position.y <= -70) {
					curWindow.transform.position = new Vector3 (curWindow.transform.position.x, -70, curWindow.transform.position.z);
					downWindow = false;
					curWindow.gameObject.SetActive (false);
				}
				break;
				
			case taskTiaoguoWindowIndex:
				if (curWindow.transform.position.y <= -58) {
					curWindow.transform.position = new Vector3 (curWindow.transform.position.x, -58, curWindow.transform.position.z);
					downWindow = false;
					curWindow.gameObject.SetActive (false);
				}
				break;
				
			case ToastWindowIndex:
				if (curWindow.transform.position.y <= -58) {
					curWindow.transform.position = new Vector3 (curWindow.transform.position.x, -58, curWindow.transform.position.z);
					downWindow = false;
					curWindow.gameObject.SetActive (false);
				}
				break;
			}
		} else if (scaleBig == true) {
			// Grows 0.02 per frame from the 0.75 set by showScaleWindow, reaching the clamp at 1
			// on the 13th frame.
			scaleNum += 0.02f;
			if (scaleNum >= 1f) {
				scaleNum = 1f;
				scaleBig = false;
			}
			
			curWindow.transform.localScale = new Vector3 (scaleNum, scaleNum, 1f);
		} else if (scaleSmall == true) {
			scaleNum -= 0.02f;
			// Shrinks back to the 0.75 start size and hides the window there.
			if (scaleNum <= 0.75f) {
				scaleNum = 0.75f;
				scaleSmall = false;
				curWindow.gameObject.SetActive (false);
			}
			
			curWindow.transform.localScale = new Vector3 (scaleNum, scaleNum, 1f);
		} else if (fadeOn == true) {
			// Alpha moves 0.05 per frame, so a full fade takes 20 frames; the panel colour and the
			// shared text colour of the five named child buttons change together.
			fadeNum += 0.05f;
			if (fadeNum >= 1f) {
				fadeNum = 1f;
				fadeOn = false;
			}
			
			menuWindowColor.a = fadeNum;
			menuWindow.color = menuWindowColor;
			menuTextColor.a = fadeNum;
			menuWindow.transform.Find ("aboutBtn").GetComponent<tk2dTextMesh> ().color = menuTextColor;
			menuWindow.transform.Find ("fankuiBtn").GetComponent<tk2dTextMesh> ().color = menuTextColor;
			menuWindow.transform.Find ("helpBtn").GetComponent<tk2dTextMesh> ().color = menuTextColor;
			menuWindow.transform.Find ("rankBtn").GetComponent<tk2dTextMesh> ().color = menuTextColor;
			menuWindow.transform.Find ("setBtn").GetComponent<tk2dTextMesh> ().color = menuTextColor;
		} else if (fadeOff == true) {
			fadeNum -= 0.05f;
			if (fadeNum <= 0f) {
				fadeNum = 0f;
				fadeOff = false;
				// The menu is hidden at alpha 0, and the colour writes below still run on that
				// frame.
				menuWindow.gameObject.SetActive (false);
			}
			
			menuWindowColor.a = fadeNum;
			menuWindow.color = menuWindowColor;
			menuTextColor.a = fadeNum;
			menuWindow.transform.Find ("aboutBtn").GetComponent<tk2dTextMesh> ().color = menuTextColor;
			menuWindow.transform.Find ("fankuiBtn").GetComponent<tk2dTextMesh> ().color = menuTextColor;
			menuWindow.transform.Find ("helpBtn").GetComponent<tk2dTextMesh> ().color = menuTextColor;
			menuWindow.transform.Find ("rankBtn").GetComponent<tk2dTextMesh> ().color = menuTextColor;
			menuWindow.transform.Find ("setBtn").GetComponent<tk2dTextMesh> ().color = menuTextColor;
		} 
		
		// Bobs the role sprite between roleSpriteY and 3.2 above it while the tools UI is hidden
		// and the role UI is active. Each leg restarts the step at 0.14 and shrinks it by 0.003
		// per frame down to 0.005, so the motion starts fast and slows toward each end.
		if (MainMenu.isShowToolsUI == false && roleMainUI.gameObject.activeSelf == true) {
			if (isRoleUp == true) {
				roleUpDownStep -= 0.003f;
				if (roleUpDownStep <= 0.005f) {
					roleUpDownStep = 0.005f;
				}
				RoleUpDownDistance += roleUpDownStep;
				if (RoleUpDownDistance >= 3.2f) {
					isRoleUp = false;
					roleUpDownStep = 0.14f;
				}
			} else {
				roleUpDownStep -= 0.003f;
				if (roleUpDownStep <= 0.005f) {
					roleUpDownStep = 0.005f;
				}
				RoleUpDownDistance -= roleUpDownStep;
				if (RoleUpDownDistance <= 0f) {
					isRoleUp = true;
					roleUpDownStep = 0.14f;
				}
			}
			roleSprite.transform.position = new Vector3 (roleSprite.transform.position.x,
		                                            roleSpriteY + RoleUpDownDistance, roleSprite.transform.position.z);
		}
	}

	/// <summary>
	/// Opens a window with the slide-up animation. The previous window is hidden at once, skipping
	/// its exit animation, and a menu that is fading in or fully shown switches to fading out. The
	/// speed restarts at 10, the value the rise in Update counts down from.
	/// </summary>
	public static void  showWindow (tk2dSprite window, int index)
	{
		if (curWindow != null) {
			curWindow.gameObject.SetActive (false);
		}
		
		if (fadeOn == true || fadeNum == 1f) {
			fadeOff = true;
			fadeOn = false;
		}
		
		windowSpeed = 10f;
		
		upWindow = true;
		downWindow = false;
		scaleBig = false;
		scaleSmall = false;
		curWindow = window;
		curWindowIndex = index;
		// Places the window at its off-screen start height, the same value Update uses as that
		// index's drop target; creadRoleWindowIndex keeps its current position.
		switch (index) {
		case setWindowIndex:
			curWindow.transform.position = new Vector3 (curWindow.transform.position.x, -58, curWindow.transform.position.z);
			break;
		case aboutWindowIndex:
			curWindow.transform.position = new Vector3 (curWindow.transform.position.x, -62, curWindow.transform.position.z);
			break;
		case helpWindowIndex:
			curWindow.transform.position = new Vector3 (curWindow.transform.position.x, -62, curWindow.transform.position.z);
			break;
		case msgWindowIndex:
			curWindow.transform.position = new Vector3 (curWindow.transform.position.x, -58, curWindow.transform.position.z);
			break;
		case shopWindowIndex:
			curWindow.transform.position = new Vector3 (curWindow.transform.position.x, -70, curWindow.transform.position.z);
			break;
		case creadRoleWindowIndex:
			break;
		case SecondaryConfirWindowIndex:
			curWindow.transform.position = new Vector3 (curWindow.transform.position.x, -58, curWindow.transform.position.z);
			break;
		case heroInfoWindowIndex:
			curWindow.transform.position = new Vector3 (curWindow.transform.position.x, -70, curWindow.transform.position.z);
			break;
		case rankTaskChengjiuWindowIndex:
			curWindow.transform.position = new Vector3 (curWindow.transform.position.x, -70, curWindow.transform.position.z);
			break;
		case challengeWindowIndex:
			curWindow.transform.position = new Vector3 (curWindow.transform.position.x, -73, curWindow.transform.position.z);
			break;
		case rankWindowIndex:
			curWindow.transform.position = new Vector3 (curWindow.transform.position.x, -70, curWindow.transform.position.z);
			break;
		case taskTiaoguoWindowIndex:
			curWindow.transform.position = new Vector3 (curWindow.transform.position.x, -58, curWindow.transform.position.z);
			break;
		case ToastWindowIndex:
			curWindow.transform.position = new Vector3 (curWindow.transform.position.x, -58, curWindow.transform.position.z);
			break;
		}
		curWindow.gameObject.SetActive (true);
	}

	/// <summary>
	/// Only sets flags. Update then drops the window using the speed left from the rise and hides
	/// it at its rest height.
	/// </summary>
	public static void eixtWindow ()
	{
		downWindow = true;
		upWindow = false;
		scaleBig = false;
		scaleSmall = false;
	}

	/// <summary>
	/// Same hand-off as showWindow, but with the grow animation: the window appears in place at
	/// 0.75 scale with its position untouched.
	/// </summary>
	public static void showScaleWindow (tk2dSprite window, int index)
	{
		if (curWindow != null) {
			curWindow.gameObject.SetActive (false);
		}
		
		if (fadeOn == true || fadeNum == 1f) {
			fadeOff = true;
			fadeOn = false;
		}
		
		scaleBig = true;
		upWindow = false;
		downWindow = false;
		scaleSmall = false;
		curWindow = window;
		curWindowIndex = index;
		scaleNum = 0.75f;
		curWindow.transform.localScale = new Vector3 (scaleNum, scaleNum, 1f);
		curWindow.gameObject.SetActive (true);
	}

	public static void exitScaleWindow ()
	{
		scaleSmall = true;
		upWindow = false;
		downWindow = false;
		scaleBig = false;
	}
#region pravite Method
	/// <summary>
	/// Coroutine that waits for a plain request and then closes the waiting indicator in both
	/// outcomes; netIsConnect is cleared only on success, and the reply is only logged.
	/// </summary>
	private IEnumerator GET (string url)
	{
		WWW www = new WWW (url);
		yield return www;
		if (www.error != null) {
			Debug.Log ("error is :" + www.error);
			exitNetWaiting ();
		} else {
			Debug.Log ("request ok : " + www.text);
			netIsConnect = false;
			exitNetWaiting ();
		}
	}
	
	//检查更新
	private void verUpdate ()
	{
		// Runs at most once each time Loading.isUpdate is set, because the flag is cleared before
		// the request is sent.
		if (Loading.isUpdate == false) {
			return;
		}
		
		Loading.isUpdate = false;
		string url = "http://203.0.113.4:3001/tclmupdate";
		WWWForm form = new WWWForm ();
		form.AddField ("Ver", GameController.m_Ver);
		form.AddField ("TerminalCode", GameController.m_TerminalCode);
		
		WWW w = new WWW (url, form);
		
		// Spins on isDone instead of yielding, so this call returns only after the reply or error
		// has arrived.
		while (!w.isDone) {
		}
		
		if (w.error != null) {
			Debug.Log ("error:::");
		} else {				
			Debug.Log ("getData:::" + w.text);
			
			//检查是否连接失败;
			if (w.text == "-1" || w.text.Equals ("-1") || w.text.StartsWith ("-1") || w.text.Contains ("error")) {
				// A reply that begins with -1 or contains error means no update is offered, so
				// nothing is shown.
				return;
			}
			
			// Otherwise the whole reply is kept as updateUrl, and curSecondConfirm is set to
			// updateApk before showSecondConfirmWindow runs.
			updateUrl = w.text;
			ControllOnclickEvent.curSecondConfirm = updateApk;
			showSecondConfirmWindow ();
		}
	}
	
	/// <summary>
	/// Posts rankTime and rankType, turned into strings by appending string.Empty, together with
	/// GameController.m_Imei. Like verUpdate it waits on isDone, and only a successful reply
	/// reaches parseRankInfo.
	/// </summary>
	private void getRankInfo ()
	{
		string url = "http://203.0.113.4:3001/tclmpaihang";
		WWWForm form = new WWWForm ();
		
		form.AddField ("Time", rankTime + string.Empty);
		form.AddField ("ChallengeMode", rankType + string.Empty);
		form.AddField ("Imei", GameController.m_Imei);
		
		WWW w = new WWW (url, form);
		
		while (!w.isDone) {
		}
		
		if (w.error != null) {
			Debug.Log ("error:::");
		} else {
			parseRankInfo (w.text);
			Debug.Log ("scuess:::" + w.text);
		}
	}
	
	/// <summary>
	/// Expects the player's own entry before '#' and the list after it, with entries joined by '@'
	/// and fields by ','. For example "3,1,A,500#1,2,B,900@2,4,C,700" gives myRankInfo rank 3 and a
	/// two-row rankInfo. Both results are nulled first, so a section of two characters or fewer
	/// leaves its result null; rankInitListItemInfo runs in every case.
	/// </summary>
	private void parseRankInfo (string str)
	{
		myRankInfo = null;
		rankInfo = null;
		string[] part = Regex.Split (str, "#", RegexOptions.IgnoreCase);
		if (part.Length > 0 && part [0].Length > 2) {
			string[] rankFields = Regex.Split (part [0], ",", RegexOptions.IgnoreCase);
			
			myRankInfo = new rankBean ();
			myRankInfo.rankId = rankFields [0];
			myRankInfo.iconId = rankFields [1];
			myRankInfo.name = rankFields [2];
			myRankInfo.score = rankFields [3];
		}
		
		if (part.Length > 1 && part [1].Length > 2) {
			string[] rankEntries = Regex.Split (part [1], "@", RegexOptions.IgnoreCase);		
			// One rankBean per '@'-separated entry, kept in server order.
			rankInfo = new rankBean[rankEntries.Length];
			
			for (int i = 0; i < rankEntries.Length; i++) {
				string[] rankFields = Regex.Split (rankEntries [i], ",", RegexOptions.IgnoreCase);
				rankInfo [i] = new rankBean ();
				rankInfo [i].rankId = rankFields [0];
				rankInfo [i].iconId = rankFields [1];
				rankInfo [i].name = rankFields [2];
				rankInfo [i].score = rankFields [3];
			}
		}
		
		rankInitListItemInfo ();
	}
	
	/// <summary>
	/// Yields on the request instead of spinning. On error it closes the waiting indicator itself;
	/// on success parseChallengeInfo does so.
	/// </summary>
	private IEnumerator getChallengeInfo ()
	{
		string url = "http://203.0.113.4:3001/tclmfindleader";
		WWWForm form = new WWWForm ();
		form.AddField ("Imei", GameController.m_Imei);
		
		WWW w = new WWW (url, form);
		
		yield return w;
		
		if (w.error != null) {
			Debug.Log ("error:::");
			exitNetWaiting ();
		} else {				
			Debug.Log ("getData:::" + w.text);
			parseChallengeInfo (w.text);
		}
	}
	
	private void parseChallengeInfo (string str)
	{
		string[] part = Regex.Split (str, "#", RegexOptions.IgnoreCase);	
		// With fewer than six '#' parts, every challenge field keeps its previous value.
		if (part.Length < 6) {
			exitNetWaiting ();
			return;
		}
		
		// Parts are: 0 header id, 1 "name,score" for the max score, 2 "day,hour,minute,second"
		// remaining, 3 curRankId, 4 historyMaxRankId, 5 isFree; for example part 2 "1,2,3,4" sets
		// surplusDay to 1 and surplusSecond to 4.
		challengeHeaderId = part [0];
		
		curRankId = part [3];
		historyMaxRankId = part [4];
		isFree = part [5];
		
		string[] maxScores = Regex.Split (part [1], ",", RegexOptions.IgnoreCase);
		challengeMaxScoreName = maxScores [0];
		challengeMaxScore = maxScores [1];
		
		string[] surplusTimeParts = Regex.Split (part [2], ",", RegexOptions.IgnoreCase);
		surplusDay = surplusTimeParts [0];
		surplusHour = surplusTimeParts [1];
		surplusMinutes = surplusTimeParts [2];
		surplusSecond = surplusTimeParts [3];
		
		netIsConnect = false;
		exitNetWaiting ();
	}
#endregion
}
