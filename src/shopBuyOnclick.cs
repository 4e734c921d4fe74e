/*
 * Opens the buy confirmation for a shop slot button, shared by the role screen shop and the fight
 * result shop. A click plays a sound, reads the slot from the object's name, shows the shelter
 * sprite and closes the active controller's current window. It then fills in the confirmation
 * texts and shows the window scaled after a delay.
 */
using UnityEngine;

public class shopBuyOnclick : MonoBehaviour
{
	public tk2dSprite shelterSprite;
	public tk2dSprite SecondaryConfirmationWindow;
	public tk2dSprite showWindow;
	public static int onclickIndex = 0;
	/// <summary>
	/// Spawns a throwaway object that plays the button clip at the effects volume and is destroyed
	/// once the clip's length has elapsed.
	/// </summary>
	private void playButtonAudio ()
	{
		GameObject audioPlayer = new GameObject ("AudioPlayer");
		AudioSource aSrc = (AudioSource)audioPlayer.AddComponent ("AudioSource");
		aSrc.clip = Resources.Load ("Audio/button") as AudioClip;
		aSrc.volume = GameController.effectVolume;
		aSrc.Play ();
		Destroy (audioPlayer, aSrc.clip.length);
	}

	private void buyOnclickEvent ()
	{
		playButtonAudio ();

		onclickIndex = int.Parse (gameObject.name);
		shelterSprite.gameObject.SetActive (true);
		// isRoleUIShop picks which controller's item lists, page index and window helpers are
		// used.
		if (ControllOnclickEvent.isRoleUIShop) {
			ControllOnclickEvent.curSecondConfirm = ControllOnclickEvent.shopBuyWindow;
			ControllOnclickEvent.eixtWindow ();
			if (ControllOnclickEvent.channelId == 0) {
				// Three items per page, so page 1, slot 2 reads entry 5.
				SecondaryConfirmationWindow.transform.Find ("Info").GetComponent<tk2dTextMesh> ().text = "购买" + ControllOnclickEvent.shopName [3 * ControllOnclickEvent.shopPageIndex + onclickIndex] + "需要花费" + ControllOnclickEvent.shopPrice [3 * ControllOnclickEvent.shopPageIndex + onclickIndex] + "人民币,是否购买?";
			} else if (ControllOnclickEvent.channelId == 1) {
				SecondaryConfirmationWindow.transform.Find ("Info").GetComponent<tk2dTextMesh> ().text = "购买" + ControllOnclickEvent.shopCaimanName [onclickIndex] + "需要花费" + ControllOnclickEvent.shopPriceCM [onclickIndex] + "人民币,是否购买?";
			}
		} else {
			FightingResultControll.curSecondConfirm = FightingResultControll.shopBuyWindow;
			FightingResultControll.eixtWindow ();

			if (ControllOnclickEvent.channelId == 0) {
				SecondaryConfirmationWindow.transform.Find ("Info").GetComponent<tk2dTextMesh> ().text = "购买" + FightingResultControll.shopName [3 * FightingResultControll.shopPageIndex + onclickIndex] + "需要花费" + FightingResultControll.shopPrice [3 * FightingResultControll.shopPageIndex + onclickIndex] + "人民币,是否购买?";
			} else if (ControllOnclickEvent.channelId == 1) {
				// Channel 1 always uses ControllOnclickEvent's lists, indexed by slot without the
				// page.
				SecondaryConfirmationWindow.transform.Find ("Info").GetComponent<tk2dTextMesh> ().text = "购买" + ControllOnclickEvent.shopCaimanName [onclickIndex] + "需要花费" + ControllOnclickEvent.shopPriceCM [onclickIndex] + "人民币,是否购买?";
			}
		}

	
		SecondaryConfirmationWindow.transform.Find ("title").GetComponent<tk2dTextMesh> ().text = "商场购买";
		SecondaryConfirmationWindow.transform.Find ("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh> ().text = "购  买";
		// The scaled window opens 0.3 seconds later, after all its text has been set.
		Invoke ("showSeconConfirWindow", 0.3f);
	}
	void showSeconConfirWindow ()
	{
		if (ControllOnclickEvent.isRoleUIShop) {
			ControllOnclickEvent.showScaleWindow (SecondaryConfirmationWindow, ControllOnclickEvent.SecondaryConfirWindowIndex);
		} else {
			FightingResultControll.showScaleWindow (SecondaryConfirmationWindow, FightingResultControll.SecondaryConfirWindowIndex);//显示二级确认页面
		}
	}
}
