/*
 * Plays a melee attack animation and damages the hero or a hero sub-unit on each trigger contact
 * while the clip lasts. Damage, shield absorption, sub-unit death and hero death follow the same
 * rules as EnemyAttackFarController: at least 10 damage, shield charges above 2 absorb a hit and
 * count down, and a count of 2 absorbs the hit and removes the shield. When the hero dies, all
 * units are hidden and GameOver is scheduled. The attack is not destroyed on contact; Update
 * retires it once the animation stops. Start caches the animator, hero and scene controller that
 * the other methods read.
 */
using UnityEngine;

public class EnemyAttackMeleeController : MonoBehaviour {

	public string m_EnemyID;
	private tk2dSpriteAnimator m_Sprite;
	private SenceController m_SenceController;
	private GameObject m_Hero;
	private GameObject m_Camera;
	private HeroController m_HeroController;
	private HeroController m_TriggerHeroController;
	private Transform m_TriggerGtdp;
	private tk2dSprite m_TriggerGtdpSprite;
	private HeroSubController m_TriggerHeroSubController;
	/// <summary>
	/// Raw damage before armor; at the default 0.1, the floor of 10 in OnTriggerEnter sets the
	/// damage for any non-negative armor.
	/// </summary>
	public float m_AttackPower = 0.1f;
	private GameObject[] m_TriggerHeroSub;
	private float m_HitDamage;
	private Vector3 m_Pos;
	private Transform m_Transform;

	void Awake () {
	}

	// Use this for initialization
	void Start () {
		m_Sprite = GetComponent<tk2dSpriteAnimator> ();
		// Plays Enemy_<ID>_Attack, e.g. ID 7 plays Enemy_7_Attack; Update treats the end of this
		// clip as the end of the attack.
		m_Sprite.Play ("Enemy_"+m_EnemyID+ "_Attack");
		m_Hero = GameObject.Find("Hero");
		m_Transform = transform;
		m_HeroController = m_Hero.GetComponent<HeroController>();
		m_Camera = GameObject.Find("Main Camera");
		m_SenceController = m_Camera.GetComponent<SenceController>();
	}

	// Update is called once per frame
	void Update () {
		// Detaches from its parent so it no longer moves with it, parks at a fixed far position
		// and is destroyed after 5 seconds.
		if(!m_Sprite.Playing){
			m_Transform.parent = null;
			m_Transform.position = new Vector3(100f, 100f, 100f);
			Destroy(this.gameObject, 5);
		}
	}

	void OnTriggerEnter(Collider other) {
		// There is no wall branch and no self-destroy on contact, so every trigger entry by a Hero
		// or HeroSub while the clip plays applies a separate hit.
		if (other.tag.CompareTo("Hero")==0){
			// Damage and shield use the collided controller, while the death branch stops the
			// m_HeroController and moves the m_Hero found in Start.
			m_TriggerHeroController = other.gameObject.GetComponent<HeroController>();
			m_TriggerHeroController.m_BloodBarEnable = true;
			m_HitDamage = Mathf.Max (10f, m_AttackPower - m_TriggerHeroController.m_Armor);
			// Shield counts above 2 absorb the hit and lose one charge, e.g. 3 becomes 2 and shows
			// zhao_<level>_2; the next hit at exactly 2 is absorbed, sets the count to 0 and
			// destroys the Gtdp child.
			if (m_TriggerHeroController.m_GtdpNum > 2){
				m_HitDamage = 0;
				m_TriggerHeroController.m_GtdpNum--;
				m_TriggerGtdp = other.gameObject.transform.Find("Gtdp(Clone)");
				if (m_TriggerGtdp != null){
					m_TriggerGtdpSprite = m_TriggerGtdp.GetComponent<tk2dSprite>();
					m_TriggerGtdpSprite.SetSprite("zhao_"+GameController.m_ToolLevel["ToolLevel7"].ToString()+"_"+m_TriggerHeroController.m_GtdpNum.ToString());
				}
			}else if (m_TriggerHeroController.m_GtdpNum == 2){
				m_TriggerHeroController.m_GtdpNum = 0;
				m_HitDamage = 0;
				m_TriggerGtdp = other.gameObject.transform.Find("Gtdp(Clone)");
				Destroy(m_TriggerGtdp.gameObject);
			}
			m_TriggerHeroController.m_CurrentHp -= m_HitDamage;
			// The bar value is the HP fraction, e.g. 50 of 200 HP gives 0.25; at or below 0 the
			// hero dies.
			m_TriggerHeroController.m_BloodBar.Value = m_TriggerHeroController.m_CurrentHp / m_TriggerHeroController.m_Hp;
			if (m_TriggerHeroController.m_BloodBar.Value <= 0f) {
				SenceController.PauseMusic();
				
				if (m_SenceController.m_Score > GameController.m_TopScore){
					GameController.m_TopScore = m_SenceController.m_Score;
				}
				if (m_SenceController.m_Kill > GameController.m_TopKill){
					GameController.m_TopKill = m_SenceController.m_Kill;
				}
				if (m_SenceController.m_Coin > GameController.m_TopSingleCoin){
					GameController.m_TopSingleCoin = m_SenceController.m_Coin;
				}

				// Clears each sub-unit's commands, parks it at x,y 100 with its z kept and spawns
				// HeroDead where it stood. It then does the same for the hero and schedules
				// GameOver one second later.
				m_TriggerHeroSub = GameObject.FindGameObjectsWithTag("HeroSub");
				foreach (GameObject triggerHeroSub in m_TriggerHeroSub){
					m_Pos = triggerHeroSub.transform.position;
					m_TriggerHeroSubController = triggerHeroSub.GetComponent<HeroSubController>();
					m_TriggerHeroSubController.m_CommandList.Clear();
					triggerHeroSub.transform.position = new Vector3(100f, 100f, triggerHeroSub.transform.position.z);
					Instantiate(Resources.Load("Prefab/HeroDead"), m_Pos, Quaternion.identity);
				}
				m_HeroController.m_TeamSpeed = m_HeroController.m_Speed = 0;
				m_Pos = m_Hero.transform.position;
				m_Hero.transform.position = new Vector3(100f, 100f, m_Hero.transform.position.z);
				Instantiate(Resources.Load("Prefab/HeroDead"), m_Pos, Quaternion.identity);
				Invoke("GameOver", 1f);
			}
		}else if(other.tag.CompareTo("HeroSub")==0){
			m_TriggerHeroSubController = other.gameObject.GetComponent<HeroSubController>();
			m_TriggerHeroSubController.m_BloodBarEnable = true;
			m_HitDamage = Mathf.Max (10f, m_AttackPower - m_TriggerHeroSubController.m_Armor);
			m_TriggerHeroSubController.m_CurrentHp -= m_HitDamage;
			m_TriggerHeroSubController.m_BloodBar.Value = m_TriggerHeroSubController.m_CurrentHp / m_TriggerHeroSubController.m_Hp;
			// Removing the parent's name from the team and destroying the parent takes out the
			// whole sub-unit, not just this collider's object.
			if (m_TriggerHeroSubController.m_BloodBar.Value <= 0f) {
				m_HeroController.m_Team.Remove(other.gameObject.transform.parent.name);
				Destroy(other.gameObject.transform.parent.gameObject);
				Instantiate(Resources.Load("Prefab/HeroDead"), new Vector3(other.transform.position.x, other.transform.position.y, -0.99f), Quaternion.identity);
			}

		}
	}

	/// <summary>
	/// Saves, writes the run's stats to PlayerPrefs, builds the revive window only while the shared
	/// static is null, then pauses with a time scale of 0.
	/// </summary>
	private void GameOver(){
		GameController.SaveUserInfo();
		PlayerPrefs.SetInt("Kill", m_SenceController.m_Kill);
		PlayerPrefs.SetInt("Score", m_SenceController.m_Score);
		PlayerPrefs.SetInt("Coin", m_SenceController.m_Coin);
		
		if(FightingUIControll.ResurgenceWindow == null)
		{
			FightingUIControll.ResurgenceWindow = (GameObject)Instantiate (Resources.Load ("Prefab/ResurgenceWindow"), new Vector3 (0f, 0f, -2f), Quaternion.identity);
			// Parented under the camera's Anchor (MiddleCenter) child, then given local position
			// 0,0,-2 at that anchor.
			FightingUIControll.ResurgenceWindow.transform.parent = GameObject.Find("Main Camera").transform.Find("Anchor (MiddleCenter)").transform;
			FightingUIControll.ResurgenceWindow.transform.localPosition = new Vector3(0f, 0f, -2f);
			// Challenge mode 1 hides the revive button; other modes send its messages to the
			// object named control.
			if (GameController.m_ChallengeMode == 1)
			{
				FightingUIControll.ResurgenceWindow.transform.Find("ResurgenceBtn").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			}
			else
			{
				FightingUIControll.ResurgenceWindow.transform.Find("ResurgenceBtn").GetComponent<tk2dUIItem>().sendMessageTarget = GameObject.Find("control");
			}
			FightingUIControll.ResurgenceWindow.transform.Find("tip").GetComponent<tk2dTextMesh>().text = FightingUIControll.getTipStr();
			FightingUIControll.initResurgenceInfo();
			GameController.ProcessMisson();
			GameController.ProcessAchieve();
		}
		Time.timeScale = 0f;
	}
}
