/*
 * Runs a loading screen. While loading, each frame raises a counter by one, updates the bar and
 * percent text to match, and walks the hero animators right, wrapping them back to the left edge.
 * At 100 it calls startGame, which may play a click sound and then loads the mainMenu scene. Swipe
 * gestures reach swipe_OnGesture, which only sets m_Direction; once loading is over, Update reads
 * that value to slide the leadingImg pages. Start sets the music volume from user data and hooks
 * the gesture event, so it must run before any of this.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
	
	public tk2dSpriteAnimator[] roleAnimArr;
	tk2dSpriteCollectionData roleData;
	/// <summary>
	/// Hero id shown by each animator. It starts equal to the animator index, which matches the
	/// clips Start plays, so roleAnimArr can hold at most eight entries.
	/// </summary>
	int[] roleId = new int[]{0,1,2,3,4,5,6,7};
	/// <summary>
	/// Horizontal distance each hero moves per frame. Going from -27 to the wrap point at 27 takes
	/// about 270 frames.
	/// </summary>
	float sleep=0.2f;
	public  tk2dUIProgressBar progress;
	public tk2dTextMesh progressValueText;
	bool left=false;
	bool right=false;
	/// <summary>
	/// Index of the leadingImg page now in place. Update keeps it between 0 and 2, so leadingImg
	/// needs at least three entries.
	/// </summary>
	int curImgIndex=0;
	public string m_Direction = "Stop";
	public tk2dSprite[] leadingImg;
	public SwipeRecognizer swipe;
	/// <summary>
	/// Distance the two moving leading pages travel per frame during a swipe.
	/// </summary>
	float imgSleep=2;
	bool isShowLoading=true;
	public static AudioSource source;
public static 	string messgae1;
	int i;
	int progressValue;
	public static bool isUpdate=true;
	void Start ()
	{
		Time.timeScale=1;
		// The volume is read as text from the first user info row, so a non-numeric value makes
		// float.Parse throw.
		source=GameObject.Find("Music").GetComponent<AudioSource>();
		source.volume=float.Parse((GameController.m_UserInfo.Rows[0]["MusicVolume"].ToString()));
		SwipeRecognizer swipe = GetComponent<SwipeRecognizer>();
		this.swipe.OnGesture += swipe_OnGesture;
		
		for(int i=0;i<roleAnimArr.Length;i++){
			roleAnimArr[i].Play("Hero_"+i+"_3_Right");
		}
	
		// The Java bridge is kept in static fields of ControllOnclickEvent. It is created, and
		// initDialog called, only by the first load that finds it null.
		if(ControllOnclickEvent.jc==null)
		{
			ControllOnclickEvent.jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			ControllOnclickEvent.jo=ControllOnclickEvent.jc.GetStatic<AndroidJavaObject>("currentActivity");
			ControllOnclickEvent.jo.Call("initDialog", "");
		}
	}
	
	void Update ()
	{
		if(isShowLoading==true){
			// Advances one percent per frame regardless of frame time, so loading always lasts 100
			// frames.
			progressValue++;
			progressValueText.text=progressValue+"%";
			progress.Value=((float)progressValue)/100;
			// isShowLoading turns false here, so startGame runs only once.
			if(progressValue>=100){
				progressValue=100;
				isShowLoading=false;
				startGame();
			}
			for(i=0;i<roleAnimArr.Length;i++){
				if(roleAnimArr[i].transform.position.x+sleep>=27){
					roleAnimArr[i].transform.position=new Vector3(-27,roleAnimArr[i].transform.position.y,
						                               roleAnimArr[i].transform.position.z);
				
					// A hero that wraps switches to another id: add 6, and subtract 14 when the
					// result passes 14. Starting from 0 the ids go 0, 6, 12, 4, 10, 2.
					roleId[i]=roleId[i]+6;
					if(roleId[i]>14){
						roleId[i]=roleId[i]-14;
					}
				}else{
					roleAnimArr[i].transform.position=new Vector3(roleAnimArr[i].transform.position.x+sleep,roleAnimArr[i].transform.position.y,
						                               roleAnimArr[i].transform.position.z);
				}
				roleAnimArr[i].Play("Hero_"+roleId[i]+"_3_Right");
			}
		}else{
			// A left swipe moves the current page and the next one left by imgSleep each frame.
			// When the next page reaches x 0 it is snapped there, curImgIndex advances and the
			// direction is cleared. On page 2 nothing moves, and any direction other than Left or
			// Right leaves the pages still.
			if(m_Direction.Equals("Left")&&curImgIndex!=2){
			
				leadingImg[curImgIndex].transform.position=new Vector3(leadingImg[curImgIndex].transform.position.x-imgSleep,leadingImg[curImgIndex].transform.position.y,
				                                                       leadingImg[curImgIndex].transform.position.z);
				leadingImg[curImgIndex+1].transform.position=new Vector3(leadingImg[curImgIndex+1].transform.position.x-imgSleep,leadingImg[curImgIndex+1].transform.position.y,
				                                                         leadingImg[curImgIndex+1].transform.position.z);
				
				if(leadingImg[curImgIndex+1].transform.position.x<0||leadingImg[curImgIndex+1].transform.position.x==0){
					leadingImg[curImgIndex+1].transform.position=new Vector3(0,leadingImg[curImgIndex+1].transform.position.y,
					                                                         leadingImg[curImgIndex+1].transform.position.z);
					curImgIndex++;
					m_Direction="stop";
				}
			}else if(m_Direction.Equals("Left")&&curImgIndex==2){
				
			}else if(m_Direction.Equals("Right")&&curImgIndex!=0){
			
				// Mirror of the Left case, stepping back toward page 0 until the previous page
				// reaches x 0.
				leadingImg[curImgIndex].transform.position=new Vector3(leadingImg[curImgIndex].transform.position.x+imgSleep,leadingImg[curImgIndex].transform.position.y,
				                                                       leadingImg[curImgIndex].transform.position.z);
				leadingImg[curImgIndex-1].transform.position=new Vector3(leadingImg[curImgIndex-1].transform.position.x+imgSleep,leadingImg[curImgIndex-1].transform.position.y,
				                                                         leadingImg[curImgIndex-1].transform.position.z);
				
				if(leadingImg[curImgIndex-1].transform.position.x>0||leadingImg[curImgIndex-1].transform.position.x==0){
					leadingImg[curImgIndex-1].transform.position=new Vector3(0,leadingImg[curImgIndex-1].transform.position.y,
					                                                         leadingImg[curImgIndex-1].transform.position.z);
					curImgIndex--;
				m_Direction="stop";
				}
			}
		}
	}
	
	void swipe_OnGesture(SwipeGesture gesture)
	{
		// Each diagonal maps to the horizontal side it leans toward. Up and Down are stored, but
		// Update acts on neither.
		if(gesture.Direction.ToString()=="Left"||gesture.Direction.ToString()=="Right"||gesture.Direction.ToString()=="Down"||gesture.Direction.ToString()=="Up"){
			m_Direction=gesture.Direction.ToString();
		}else if(gesture.Direction.ToString()=="UpperRightDiagonal"){
			m_Direction="Right";
		}else if(gesture.Direction.ToString()=="UpperLeftDiagonal"){
			m_Direction="Left";
		}else if(gesture.Direction.ToString()=="LowerLeftDiagonal"){
			m_Direction="Left";
		}else if(gesture.Direction.ToString()=="LowerRightDiagonal"){
			m_Direction="Right";
		}
	}
	
	void startGame ()
	{
		// The button sound plays only when isNewUser is "0". Its own object outlives the level load
		// and is destroyed when the clip ends.
		if(GameController.isNewUser.Equals("0")){
		GameObject audioPlayer=new GameObject("AudioPlayer");
		DontDestroyOnLoad(audioPlayer);
		AudioSource buttonSource=(AudioSource)audioPlayer.AddComponent("AudioSource");
		buttonSource.clip=Resources.Load("Audio/button") as AudioClip;
		buttonSource.volume=GameController.effectVolume;
		buttonSource.Play();
			Destroy(audioPlayer,buttonSource.clip.length);
		}
		// Makes MainMenu.Start show the main panel instead of the role panel.
		MainMenu.showUIIndex=MainMenu.showMainMenuUI;
		Application.LoadLevel("mainMenu");
	}
	
	void messgae ( string str)
	{
		// Keeps the received string in the static messgae1.
		messgae1=str;
	}
}
