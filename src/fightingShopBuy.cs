/*
 * Handles a purchase button in the fighting shop by playing a click sound and swapping the shop
 * window for its confirmation window. It then fills that window with the chosen item's name and
 * price.
 */
using UnityEngine;

public class fightingShopBuy : MonoBehaviour {
	public static int onclickIndex = 0;
	public fightingShopBuy ()
	{
	}
	private void playButtonAudio() {
		GameObject audioPlayer = new GameObject ("AudioPlayer");
		AudioSource aSrc = (AudioSource)audioPlayer.AddComponent("AudioSource");
		aSrc.clip = Resources.Load( "Audio/button") as AudioClip;
		aSrc.volume = GameController.effectVolume;
		aSrc.Play ();
		Destroy (audioPlayer, aSrc.clip.length);
	}
	private void buyOnclickEvent () {
		playButtonAudio ();
		// The GameObject's name must parse as an integer, or int.Parse throws.
		onclickIndex = int.Parse (gameObject.name);
		FightingUIControll.shopWindow.transform.Find ("secondWindow").GetComponent<tk2dSprite> ().gameObject.SetActive (true);//显示二级确认页面
		FightingUIControll.shopWindow.transform.Find ("shopWindow").GetComponent<tk2dSprite> ().gameObject.SetActive (false);

		if (ControllOnclickEvent.channelId == 0) {
			// Channel 0 pages items three at a time, so page 2, slot 1 reads entry 7.
			FightingUIControll.shopWindow.transform.Find ("secondWindow/info").GetComponent<tk2dTextMesh> ().text = "购买" + FightingShopControl.shopName [3 * FightingShopControl.shopPageIndex + onclickIndex] + "需要花费" + FightingShopControl.shopPrice [3 * FightingShopControl.shopPageIndex + onclickIndex] + "人民币,是否购买?";
		} else if (ControllOnclickEvent.channelId == 1) {
			// Channel 1 indexes by slot alone, and any other channel value leaves the text
			// unchanged.
			FightingUIControll.shopWindow.transform.Find ("secondWindow/info").GetComponent<tk2dTextMesh> ().text = "购买" + ControllOnclickEvent.shopCaimanName [onclickIndex] + "需要花费" + ControllOnclickEvent.shopPriceCM [onclickIndex] + "人民币,是否购买?";
		}
	}
}
