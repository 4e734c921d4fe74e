/*
 * Moves an enemy attack sprite downward each frame and decides what happens when it touches a
 * wall, the hero or a hero sub-unit. A hit deals at least 10 damage, and a shield count on the
 * hero can absorb hits. When the hero dies, all units are hidden, death effects are spawned and
 * GameOver runs one second later. IDs 9, 12, 19, 104 and 105 stop and play an end clip instead of
 * vanishing at once, and Update retires them when that clip finishes. Start must run before any
 * trigger because it caches the animator, the scene controller and the hero.
 */
using UnityEngine;

public class EnemyAttackFarController : MonoBehaviour {

	public string m_EnemyID;

	protected tk2dSpriteAnimator m_Sprite;
	private GameObject m_Camera;
	private SenceController m_SenceController;
	private Transform m_Transform;
	private GameObject m_Hero;
	private HeroController m_HeroController;
	private HeroController m_TriggerHeroController;
	private Transform m_TriggerGtdp;
	private tk2dSprite m_TriggerGtdpSprite;
	/// <summary>
	/// Downward speed in world units per second, used in Update; it is set to 0 when an end clip
	/// starts so the sprite stops where it hit.
	/// </summary>
	public float m_Speed = 1f;
	/// <summary>
	/// Raw damage before armor; at the default 0.3, the floor of 10 in OnTriggerEnter decides the
	/// damage for any non-negative armor.
	/// </summary>
	public float m_AttackPower = 0.3f;
	private HeroSubController m_TriggerHeroSubController;
	private Transform m_TriggerEnemyAttackEffect;
	private GameObject m_TriggerAttack;
	private EnemyAttackEffectController m_TriggerEnemyAttackEffectController;
	private GameObject[] m_TriggerHeroSub;
	private float m_HitDamage;
	private Vector3 m_Pos;

	// Use this for initialization
	void Start () {
		m_Sprite = GetComponent<tk2dSpriteAnimator> ();
		m_Camera = GameObject.Find("Main Camera");
		m_Transform = transform;
		m_SenceController = m_Camera.GetComponent<SenceController>();
		// Clip names are built from the ID, so ID 9 plays Enemy_9_Attack and later
		// Enemy_9_AttackEnd.
		m_Sprite.Play ("Enemy_"+m_EnemyID+ "_Attack");
		m_Hero = GameObject.Find("Hero");
		m_HeroController = m_Hero.GetComponent<HeroController>();
	}
	
	void OnTriggerEnter(Collider other) {
		// Walls stop IDs 9, 12, 19, 104 and 105 in place with their end clip and destroy every
		// other ID at once; both paths return, so a wall never deals damage.
		if (other.tag.CompareTo("Wall")==0){
			if(m_EnemyID == "9" || m_EnemyID == "12" || m_EnemyID == "19" || m_EnemyID == "104" || m_EnemyID == "105"){
				m_Speed = 0;
				m_Sprite.Play ("Enemy_"+m_EnemyID+ "_AttackEnd");
				return;
			}else{
				Destroy (this.gameObject);
				return;
			}
		}
		if (other.tag.CompareTo("Hero")==0){
			// Replaces the controller cached in Start with the one on the collided object, while
			// the death branch still moves the m_Hero object found in Start.
			m_HeroController = other.gameObject.GetComponent<HeroController>();
			// ID 3 only affects a hero with a shield count of 0. The effect is looked up by child
			// name, and each new instance is renamed to that exact name, so a second hit while it
			// is attached adds no second effect or timer reset.
			if (m_EnemyID == "3" && m_HeroController.m_GtdpNum == 0){
				m_TriggerEnemyAttackEffect = other.transform.Find("EnemyAttackEffect(Clone)");
				if (m_TriggerEnemyAttackEffect == null){
					// The prefab path depends on the current map, e.g. map 2 loads
					// Prefab/EnemyAttackEffectMap2; it spawns just in front of the hero in z and
					// is parented to the hero so it follows.
					m_TriggerAttack = (GameObject)Instantiate(Resources.Load("Prefab/EnemyAttackEffectMap"+GameController.m_MapID), new Vector3(other.transform.position.x, other.transform.position.y, other.transform.position.z - 0.001f), other.transform.rotation);
					m_TriggerAttack.name = "EnemyAttackEffect(Clone)";
					m_TriggerEnemyAttackEffectController = m_TriggerAttack.GetComponent<EnemyAttackEffectController>();
					m_TriggerEnemyAttackEffectController.m_EnemyID = m_EnemyID;
					m_TriggerAttack.transform.parent = other.transform;
					// Sets a 3-second m_BingTime on the hero and on every object tagged HeroSub.
					m_HeroController.m_BingTime = 3f;
					m_TriggerHeroSub = GameObject.FindGameObjectsWithTag("HeroSub");
					foreach (GameObject triggerHeroSub in m_TriggerHeroSub){
						m_TriggerHeroSubController = triggerHeroSub.GetComponent<HeroSubController>();
						m_TriggerHeroSubController.m_BingTime = 3f;
					}
				}
			}
			if(m_EnemyID == "9" || m_EnemyID == "12" || m_EnemyID == "19" || m_EnemyID == "104" || m_EnemyID == "105"){
				m_Speed = 0;
				m_Sprite.Play ("Enemy_"+m_EnemyID+ "_AttackEnd");
			}
			m_HeroController.m_BloodBarEnable = true;
			// Damage never drops below 10: attack 25 against armor 5 gives 20, and attack 0.3
			// against armor 0 gives 10.
			m_HitDamage = Mathf.Max (10f, m_AttackPower - m_HeroController.m_Armor);
			// Shield counts above 2 absorb the whole hit and lose one charge, and the shield
			// sprite is renamed to the new count, e.g. 4 becomes 3 and shows zhao_<level>_3. At
			// exactly 2 the hit is absorbed, the count becomes 0 and the Gtdp child is destroyed.
			// Counts of 0 and 1 absorb nothing.
			if (m_HeroController.m_GtdpNum > 2){
				m_HitDamage = 0;
				m_HeroController.m_GtdpNum--;
				m_TriggerGtdp = other.gameObject.transform.Find("Gtdp(Clone)");
				if (m_TriggerGtdp != null){
					m_TriggerGtdpSprite = m_TriggerGtdp.GetComponent<tk2dSprite>();
					m_TriggerGtdpSprite.SetSprite("zhao_"+GameController.m_ToolLevel["ToolLevel7"].ToString()+"_"+m_HeroController.m_GtdpNum.ToString());
				}
			}else if (m_HeroController.m_GtdpNum == 2){
				m_HeroController.m_GtdpNum = 0;
				m_HitDamage = 0;
				m_TriggerGtdp = other.gameObject.transform.Find("Gtdp(Clone)");
				Destroy(m_TriggerGtdp.gameObject);
			}
			m_HeroController.m_CurrentHp -= m_HitDamage;
			// The bar value is the HP fraction, e.g. 30 of 120 HP gives 0.25; any value at or
			// below 0 is treated as death.
			m_HeroController.m_BloodBar.Value = m_HeroController.m_CurrentHp / m_HeroController.m_Hp;
			if (m_HeroController.m_BloodBar.Value <= 0f) {
				SenceController.PauseMusic();
				
				// Keeps the highest score, kill count and coin total across runs in
				// GameController's static fields.
				if (m_SenceController.m_Score > GameController.m_TopScore){
					GameController.m_TopScore = m_SenceController.m_Score;
				}
				if (m_SenceController.m_Kill > GameController.m_TopKill){
					GameController.m_TopKill = m_SenceController.m_Kill;
				}
				if (m_SenceController.m_Coin > GameController.m_TopSingleCoin){
					GameController.m_TopSingleCoin = m_SenceController.m_Coin;
				}
				
				// Each sub-unit has its command list cleared, is moved to x,y 100 with its z kept,
				// and leaves a HeroDead effect where it stood.
				m_TriggerHeroSub = GameObject.FindGameObjectsWithTag("HeroSub");
				foreach (GameObject triggerHeroSub in m_TriggerHeroSub){
					m_Pos = triggerHeroSub.transform.position;
					m_TriggerHeroSubController = triggerHeroSub.GetComponent<HeroSubController>();
					m_TriggerHeroSubController.m_CommandList.Clear();
					triggerHeroSub.transform.position = new Vector3(100f, 100f, triggerHeroSub.transform.position.z);
					Instantiate(Resources.Load("Prefab/HeroDead"), m_Pos, Quaternion.identity);
				}
				// Zeroes both speeds before parking the hero far away, then GameOver runs one
				// second later via Invoke.
				m_HeroController.m_TeamSpeed = m_HeroController.m_Speed = 0;
				m_Pos = m_Hero.transform.position;
				m_Hero.transform.position = new Vector3(100f, 100f, m_Hero.transform.position.z);
				Instantiate(Resources.Load("Prefab/HeroDead"), m_Pos, Quaternion.identity);
				Invoke("GameOver", 1f);
			}
			// For the five end-clip IDs the object stays and Update retires it; other IDs are
			// parked at a fixed far position and destroyed after 3 seconds.
			if(m_EnemyID != "9" && m_EnemyID != "12" && m_EnemyID != "19" && m_EnemyID != "104" && m_EnemyID != "105"){
					m_Transform.position = new Vector3(100f, 100f, 100f);
					Destroy (this.gameObject, 3);
			}
		}else if(other.tag.CompareTo("HeroSub")==0){
			m_TriggerHeroSubController = other.gameObject.GetComponent<HeroSubController>();
			if(m_EnemyID == "9" || m_EnemyID == "12" || m_EnemyID == "19" || m_EnemyID == "104" || m_EnemyID == "105"){
				m_Speed = 0;
				m_Sprite.Play ("Enemy_"+m_EnemyID+ "_AttackEnd");
			}
			m_TriggerHeroSubController.m_BloodBarEnable = true;
			m_HitDamage = Mathf.Max (10f, m_AttackPower - m_TriggerHeroSubController.m_Armor);
			m_TriggerHeroSubController.m_CurrentHp -= m_HitDamage;
			m_TriggerHeroSubController.m_BloodBar.Value = m_TriggerHeroSubController.m_CurrentHp / m_TriggerHeroSubController.m_Hp;
			if (m_TriggerHeroSubController.m_BloodBar.Value <= 0f) {
				// A sub-unit's death removes its parent's name from the hero's team and destroys
				// the whole parent object, with a HeroDead effect at z -0.99.
				m_HeroController.m_Team.Remove(other.gameObject.transform.parent.name);
				Destroy(other.gameObject.transform.parent.gameObject);
				Instantiate(Resources.Load("Prefab/HeroDead"), new Vector3(other.transform.position.x, other.transform.position.y, -0.99f), Quaternion.identity);
			}
			// Unlike a hero hit, other IDs are destroyed at once here rather than after a delay.
			if(m_EnemyID != "9" && m_EnemyID != "12" && m_EnemyID != "19" && m_EnemyID != "104" && m_EnemyID != "105"){
				Destroy (this.gameObject);
			}
			
		}
	}

	/// <summary>
	/// Saves user data and the run's kill, score and coin counts to PlayerPrefs. It builds the
	/// revive window only while the shared static FightingUIControll.ResurgenceWindow is null, so
	/// several pending GameOver calls create one window.
	/// </summary>
	private void GameOver(){
		GameController.SaveUserInfo();
		PlayerPrefs.SetInt("Kill", m_SenceController.m_Kill);
		PlayerPrefs.SetInt("Score", m_SenceController.m_Score);
		PlayerPrefs.SetInt("Coin", m_SenceController.m_Coin);
		if(FightingUIControll.ResurgenceWindow == null)
		{
			FightingUIControll.ResurgenceWindow = (GameObject)Instantiate (Resources.Load ("Prefab/ResurgenceWindow"), new Vector3 (0f, 0f, -2f), Quaternion.identity);
			FightingUIControll.ResurgenceWindow.transform.parent = GameObject.Find("Main Camera").transform.Find("Anchor (MiddleCenter)").transform;
			// Local position is set again after parenting, so the window sits at the anchor's
			// centre at z -2.
			FightingUIControll.ResurgenceWindow.transform.localPosition = new Vector3(0f, 0f, -2f);
			// In challenge mode 1 the revive button is hidden; otherwise its messages go to the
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
		// Runs even when the window already exists; a time scale of 0 halts scaled-time movement
		// such as the deltaTime translation in Update.
		Time.timeScale = 0f;
	}

	// Update is called once per frame
	void Update () {
		// Moves straight down in world space; at speed 1 and 60 frames per second, that is about
		// 0.017 units per frame.
		m_Sprite.transform.Translate(new Vector3(0f, -m_Speed * Time.deltaTime, 0f), Space.World);
		// True once the current clip is one of the five AttackEnd clips and has stopped playing;
		// the object is then parked at a fixed far position and destroyed 3 seconds later.
		if (m_Sprite.CurrentClip.name == "Enemy_9_AttackEnd" && !m_Sprite.IsPlaying("Enemy_9_AttackEnd") || m_Sprite.CurrentClip.name == "Enemy_12_AttackEnd" && !m_Sprite.IsPlaying("Enemy_12_AttackEnd") || m_Sprite.CurrentClip.name == "Enemy_19_AttackEnd" && !m_Sprite.IsPlaying("Enemy_19_AttackEnd") || m_Sprite.CurrentClip.name == "Enemy_105_AttackEnd" && !m_Sprite.IsPlaying("Enemy_105_AttackEnd") || m_Sprite.CurrentClip.name == "Enemy_104_AttackEnd" && !m_Sprite.IsPlaying("Enemy_104_AttackEnd")){
			m_Transform.position = new Vector3(100f, 100f, 100f);
			Destroy (this.gameObject, 3);
		}
	}
}
