/*
 * Holds the button handlers for a paged help window whose object is kept in
 * ControllOnclickEvent.loadingWidow. Each next handler hides child loadingN and shows loadingN+1,
 * stepping through pages 1 to 9 in order. The exit handler records that the user has seen the
 * window, saves, and destroys it. Every handler throws a null reference if the window or the named
 * child is missing.
 */
using UnityEngine;

public class LoadingOnclickEvent : MonoBehaviour
{


	void eixtBtn ()
	{
		// Setting isNewUser to "1" before saving also stops Loading.startGame from playing its
		// button sound on later loads.
		GameController.isNewUser="1";
		GameController.SaveUserInfo();
		
			// After this, loadingWidow refers to a destroyed object, which Unity treats as null in
			// comparisons.
			Destroy(ControllOnclickEvent.loadingWidow);
		
		
	}
	
	
	void loading1NextBtnOnclick ()
	{
			// Only the next page is turned on. The last handler opens loading9, and no handler
			// here goes past it.
			ControllOnclickEvent.loadingWidow.transform.Find("loading1").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			ControllOnclickEvent.loadingWidow.transform.Find("loading2").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		
		
	}
	
	
	void loading2NextBtnOnclick ()
	{
		ControllOnclickEvent.loadingWidow.transform.Find("loading2").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		ControllOnclickEvent.loadingWidow.transform.Find("loading3").GetComponent<tk2dSprite>().gameObject.SetActive(true);
	}
	void loading3NextBtnOnclick ()
	{
		ControllOnclickEvent.loadingWidow.transform.Find("loading3").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		ControllOnclickEvent.loadingWidow.transform.Find("loading4").GetComponent<tk2dSprite>().gameObject.SetActive(true);
	}
	
	
	void loading4NextBtnOnclick ()
	{
		ControllOnclickEvent.loadingWidow.transform.Find("loading4").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		ControllOnclickEvent.loadingWidow.transform.Find("loading5").GetComponent<tk2dSprite>().gameObject.SetActive(true);
	}
	
	void loading5NextBtnOnclick ()
	{
		ControllOnclickEvent.loadingWidow.transform.Find("loading5").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		ControllOnclickEvent.loadingWidow.transform.Find("loading6").GetComponent<tk2dSprite>().gameObject.SetActive(true);
	}
	
	void loading6NextBtnOnclick ()
	{
		ControllOnclickEvent.loadingWidow.transform.Find("loading6").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		ControllOnclickEvent.loadingWidow.transform.Find("loading7").GetComponent<tk2dSprite>().gameObject.SetActive(true);
	}
	
	void loading7NextBtnOnclick ()
	{
		ControllOnclickEvent.loadingWidow.transform.Find("loading7").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		ControllOnclickEvent.loadingWidow.transform.Find("loading8").GetComponent<tk2dSprite>().gameObject.SetActive(true);
	}
	
	void loading8NextBtnOnclick ()
	{
		ControllOnclickEvent.loadingWidow.transform.Find("loading8").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		ControllOnclickEvent.loadingWidow.transform.Find("loading9").GetComponent<tk2dSprite>().gameObject.SetActive(true);
	}
}
