/*
 * Deals contact damage from a map obstacle to the hero and to hero sub-units through trigger
 * collisions, with a shared 0.2-second cooldown that Update counts down. A hit on the hero first
 * spends shield charges held in m_GtdpNum, then lowers hit points and the blood bar. When the
 * hero's bar reaches zero, the run's kills, score and coins raise the best records and are saved.
 * Every sub-unit and the hero are then moved out of view behind death effects, and GameOver runs
 * one second later. A sub-unit at zero is removed from the hero's team and its parent object
 * destroyed. GameOver freezes time, stores the run's totals and opens the revive window.
 */
using UnityEngine;
using System.Collections;
using System.Data;
public class MapHinderController : MonoBehaviour
{
    /// <summary>
    /// Cooldown in seconds. A hit is only taken while it is at or below zero, and every hit, on
    /// hero or sub-unit, resets it to 0.2.
    /// </summary>
    private float m_ColliderTime = 0f;
    private GameObject m_Hero;
    private HeroController m_HeroController;
    private SenceController m_SenceController;
    private GameObject[] m_TriggerHeroSub;
    private Vector3 m_Pos;
    private HeroSubController m_TriggerHeroSubController;
    /// <summary>
    /// Damage before armor. After armor is subtracted the result is floored at 10, so with this
    /// value of 10 every unshielded hit costs 10 unless armor is negative.
    /// </summary>
    private int m_AttackPower= 10;

    void Start ()
    {
        m_Hero = GameObject.Find("Hero");//找到英雄对象。
        // This controller, found by name in Start, is the one whose speeds are zeroed on death,
        // not the one taken from the colliding object.
        m_HeroController = m_Hero.GetComponent<HeroController>();//英雄移动脚本。
        m_SenceController = GameObject.Find("Main Camera").GetComponent<SenceController>();//场景脚本
    }

    private void OnTriggerEnter(Collider other)
    {
		// Both branches share m_ColliderTime, so a hit on the hero also blocks a hit on a sub-unit
		// for the next 0.2 seconds, and the other way round.
		if (other.tag.CompareTo ("Hero") == 0 && m_ColliderTime <= 0) {
			HeroController _HeroController = other.gameObject.GetComponent<HeroController> ();
			_HeroController.m_BloodBarEnable = true;
			// Example: armor 3 gives Max(10, 10 - 3) = 10, while armor -5 would give 15.
			float _Harm = Mathf.Max (10, (m_AttackPower - _HeroController.m_Armor));
			// With more than 2 shield charges the hit is absorbed and one charge is spent. For
			// example, 4 becomes 3 and the shield sprite switches to "zhao_" + the level of tool 7
			// + "_3".
			if (_HeroController.m_GtdpNum > 2) {
				_Harm = 0;
				_HeroController.m_GtdpNum = _HeroController.m_GtdpNum - 1;
				Transform hudunTrn = other.gameObject.transform.Find ("Gtdp(Clone)");
				if (hudunTrn != null) {
					tk2dSprite hudunSprite = hudunTrn.GetComponent<tk2dSprite> ();
					DataRow[] mToolInfo = GameController.m_ToolInfo.Select ("ToolID=7 and Level=" + GameController.m_ToolLevel ["ToolLevel7"].ToString ());
					hudunSprite.SetSprite ("zhao_" + GameController.m_ToolLevel [ "ToolLevel7" ].ToString () + "_" + _HeroController.m_GtdpNum.ToString ());
				}
			} else if (_HeroController.m_GtdpNum == 2) {
				_HeroController.m_GtdpNum = 0;
				_Harm = 0;
				Destroy (other.gameObject.transform.Find ("Gtdp(Clone)").gameObject);
			}
			_HeroController.m_CurrentHp = _HeroController.m_CurrentHp - _Harm;
			// The bar value is the hit-point fraction, e.g. 30 of 100 gives 0.3. The death check
			// reads this fraction, not m_CurrentHp directly.
			_HeroController.m_BloodBar.Value = _HeroController.m_CurrentHp / _HeroController.m_Hp;
			if (_HeroController.m_BloodBar.Value <= 0) {
				SenceController.PauseMusic ();
				// Each best record is raised only when this run beats it, and SaveUserInfo then
				// persists them.
				if (m_SenceController.m_Score > GameController.m_TopScore) {
					GameController.m_TopScore = m_SenceController.m_Score;
				}
				if (m_SenceController.m_Kill > GameController.m_TopKill) {
					GameController.m_TopKill = m_SenceController.m_Kill;
				}
				if (m_SenceController.m_Coin > GameController.m_TopSingleCoin) {
					GameController.m_TopSingleCoin = m_SenceController.m_Coin;
				}
				GameController.SaveUserInfo ();
				// Each sub-unit's command list is cleared, it is moved to (100, 100) with its z
				// kept, and a HeroDead prefab is spawned where it stood.
				m_TriggerHeroSub = GameObject.FindGameObjectsWithTag ("HeroSub");
				foreach (GameObject heroSub in m_TriggerHeroSub) {	
					m_Pos = heroSub.transform.position;
					m_TriggerHeroSubController = heroSub.GetComponent<HeroSubController> ();
					m_TriggerHeroSubController.m_CommandList.Clear ();
					heroSub.transform.position = new Vector3 (100, 100, heroSub.transform.position.z);
					Instantiate (Resources.Load ("Prefab/HeroDead"), m_Pos, Quaternion.identity);
				}
				// Hero and team speeds go to zero before the hero is moved off to (100, 100) in
				// the same way.
				m_HeroController.m_TeamSpeed = m_HeroController.m_Speed = 0;
				m_Pos = m_Hero.transform.position;
				m_Hero.transform.position = new Vector3 (100, 100, m_Hero.transform.position.z);
				Instantiate (Resources.Load ("Prefab/HeroDead"), m_Pos, Quaternion.identity);
				// Invoke waits one second of scaled time, so the death effects play before
				// GameOver sets timeScale to 0.
				Invoke ("GameOver", 1);
			}
			m_ColliderTime = 0.2f;
		} else if (other.tag.CompareTo ("HeroSub") == 0 && m_ColliderTime <= 0) {
			HeroSubController _HeroSubController = other.gameObject.GetComponent<HeroSubController> ();
			_HeroSubController.m_BloodBarEnable = true;
			float _Harm = Mathf.Max (10, (m_AttackPower - _HeroSubController.m_Armor));
			_HeroSubController.m_CurrentHp = _HeroSubController.m_CurrentHp - _Harm;
			_HeroSubController.m_BloodBar.Value = _HeroSubController.m_CurrentHp / _HeroSubController.m_Hp;
			if (_HeroSubController.m_BloodBar.Value <= 0) {
				// The parent's name is removed from the hero's team before the parent is
				// destroyed; SenceController draws the team size from m_Team.Count.
				m_HeroController.m_Team.Remove (other.gameObject.transform.parent.name);
				Destroy (other.gameObject.transform.parent.gameObject);
			}
			m_ColliderTime = 0.2f;
		}
    }
    /// <summary>
    /// Time is frozen and the totals are written to PlayerPrefs on every call. The window, mission
    /// processing and achievement processing only run when no ResurgenceWindow exists yet.
    /// </summary>
    private void GameOver()
    {
        Time.timeScale = 0;//暂停时间
		PlayerPrefs.SetInt ("Kill",m_SenceController.m_Kill);
		PlayerPrefs.SetInt ("Score",m_SenceController.m_Score);
		PlayerPrefs.SetInt ("Coin",m_SenceController.m_Coin);
		if (FightingUIControll.ResurgenceWindow == null) {
			FightingUIControll.ResurgenceWindow = (GameObject)Instantiate (Resources.Load ("Prefab/ResurgenceWindow"), new Vector3 (0, 0, -2), Quaternion.identity);
			// The window is parented to the camera's middle-center anchor and then placed at local
			// (0, 0, -2), in front of that anchor.
			FightingUIControll.ResurgenceWindow.transform.parent = GameObject.Find ("Main Camera").transform.Find ("Anchor (MiddleCenter)").transform;
			FightingUIControll.ResurgenceWindow.transform.localPosition = new Vector3 (0, 0, -2);
			//挑战模式不允许复活
			if (GameController.m_ChallengeMode == 1) {
				FightingUIControll.ResurgenceWindow.transform.Find ("ResurgenceBtn").GetComponent<tk2dSprite> ().gameObject.SetActive (false);//复活按钮
			} else {
				// Outside challenge mode, the revive button sends its messages to the object named
				// "control".
				FightingUIControll.ResurgenceWindow.transform.Find ("ResurgenceBtn").GetComponent<tk2dUIItem> ().sendMessageTarget = GameObject.Find ("control");//复活按钮
			}
			FightingUIControll.ResurgenceWindow.transform.Find ("tip").GetComponent<tk2dTextMesh> ().text = FightingUIControll.getTipStr ();
			FightingUIControll.initResurgenceInfo ();	
			//处理任务
			GameController.ProcessMisson ();
			//处理成就
			GameController.ProcessAchieve ();
		}
    }
    public void Update()
    {
        // Runs every frame and lets the value go below zero. While timeScale is 0, deltaTime is 0,
        // so the cooldown stops as well.
        m_ColliderTime -= Time.deltaTime;
    }
	
	IEnumerator WaitSomeSeconds(float time)
	{
		// Yields a single wait of the given seconds; it only has an effect when started as a
		// coroutine.
		yield return new WaitForSeconds(time);
	}
}
