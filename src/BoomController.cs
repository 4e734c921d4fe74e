/*
 * Runs an explosion effect that lives as long as its tk2d animation plays and kills any enemy that
 * enters its trigger. Start caches the scene controller on "Main Camera" and the hero's
 * controller, which OnTriggerEnter later reads for kill counts and hero-specific tallies. Hitting
 * an "Enemy" destroys it and every teammate named in its team list, then spawns a death effect.
 * Hitting an "EnemySub" removes that member from its leader's team before destroying it. Both
 * paths update the static counters on GameController.
 */
using UnityEngine;

public class BoomController : MonoBehaviour {
	protected tk2dSpriteAnimator m_Sprite;

	private SenceController m_SenceController;
	private GameObject m_Hero;
	private HeroController m_HeroController;
	private EnemyController m_EnemyController;
	private EnemySubController m_EnemySubController;
	private GameObject m_Enemy;
	private Vector3 m_Pos;
	private GameObject m_Dead;
	private EnemyDeadController m_EnemyDeadController;

	// Use this for initialization
	void Start () {
		m_Sprite = GetComponent<tk2dSpriteAnimator> ();
		m_SenceController = GameObject.Find ("Main Camera").GetComponent <SenceController> ();
		m_Hero = GameObject.Find ("Hero");
		m_HeroController = m_Hero.GetComponent <HeroController> ();
	}
	
	// Update is called once per frame
	void Update () {

		// Ends the effect once the clip stops, so the trigger can only kill while the animation is
		// playing.
		if (!m_Sprite.Playing)
			Destroy (gameObject);

	}

	void OnTriggerEnter(Collider other){
		if (other.tag.CompareTo ("Enemy") == 0) {
			m_EnemyController = other.gameObject.GetComponent <EnemyController> ();
			m_SenceController.m_Kill++;
			//其他怪物
			if (m_EnemyController.m_Team.Count > 0){
				for (int i = 0; i < m_EnemyController.m_Team.Count; i++){
					m_Enemy = GameObject.Find(m_EnemyController.m_Team[i].ToString());
					Destroy(m_Enemy);
					GameController.AddBoomKillSum();
				}
			}
			m_Pos = other.transform.position;
			// The collider sits on a child object, so its parent root is destroyed. The position
			// is read first so the death effect can be placed there.
			Destroy (other.gameObject.transform.parent.gameObject);
			GameController.AddBoomKillSum();
			GameController.AddBoomKillSum2();
			m_Dead = (GameObject)Instantiate(Resources.Load("Prefab/EnemyDead"), new Vector3(m_Pos.x, m_Pos.y, -0.99f), Quaternion.identity);
			m_EnemyDeadController = m_Dead.GetComponent<EnemyDeadController>();
			m_EnemyDeadController.isBuilderTool = true;
			m_EnemyDeadController.m_EnemyID = m_EnemyController.m_EnemyID;
			if (GameController.m_MapID == "1") {
				GameController.AddKillMap1Sum();
				GameController.AddKillMap1Sum2();
			}
			if (GameController.m_MapID == "2") {
				GameController.AddKillMap2Sum();
			}
			if (GameController.m_MapID == "4") {
				GameController.AddKillMap4Sum();
			}
			if (GameController.m_MapID == "3") {
				GameController.AddKillMap3Sum();
			}
			if (m_EnemyController.m_BingTime > 0) {
				GameController.AddBingKillSum ();
			}
			if (m_HeroController.m_ToolTipController_Sj.m_TipEnable == true) {
				GameController.AddSjKillSum ();
			}
			if (m_HeroController.m_ToolTipController_Lbx.m_TipEnable == true) {
				GameController.AddLbxKillSum ();
			}
			if (m_HeroController.m_HeroID == "8" && m_EnemyController.m_EnemyID == "25") {
				GameController.AddQtzKillUfoSum();
			}
			if (m_HeroController.m_HeroID == "5") {
				GameController.AddHlwKillSum();
			}
			if (m_HeroController.m_HeroID == "9" && m_EnemyController.m_EnemyID == "2") {
				GameController.AddSbKillJzsSum();
			}
			GameController.m_KillSum++;
			// Per-enemy kill counts are stored as strings under "Kill" plus the ID, so the value
			// is parsed, incremented and written back: "Kill3" holding "4" becomes "5".
			GameController.m_Kill ["Kill" + m_EnemyController.m_EnemyID] = (int.Parse (GameController.m_Kill ["Kill" + m_EnemyController.m_EnemyID].ToString ()) + 1).ToString ();
			GameController.AddAchieveKillNumber (m_EnemyController.m_EnemyID);
			GameController.AddAchieveKillSum ();
		}
		else if (other.tag.CompareTo ("EnemySub") == 0) {
			m_EnemySubController = other.gameObject.GetComponent <EnemySubController> ();
			m_SenceController.m_Kill++;

			//移除自己
			m_Enemy = GameObject.Find(m_EnemySubController.m_TeamLeader);
			m_EnemyController = m_Enemy.transform.Find("Enemy").GetComponent<EnemyController>();
			m_EnemyController.m_Team.Remove(other.gameObject.transform.parent.name);
			Destroy (other.gameObject.transform.parent.gameObject);

			if (GameController.m_MapID == "1") {
				GameController.AddKillMap1Sum();
				GameController.AddKillMap1Sum2();
			}
			if (GameController.m_MapID == "2") {
				GameController.AddKillMap2Sum();
			}
			if (GameController.m_MapID == "4") {
				GameController.AddKillMap4Sum();
			}
			if (GameController.m_MapID == "3") {
				GameController.AddKillMap3Sum();
			}
			if (m_EnemySubController.m_BingTime > 0) {
				GameController.AddBingKillSum ();
			}
			if (m_HeroController.m_ToolTipController_Sj.m_TipEnable == true) {
				GameController.AddSjKillSum ();
			}
			if (m_HeroController.m_ToolTipController_Lbx.m_TipEnable == true) {
				GameController.AddLbxKillSum ();
			}
			if (m_HeroController.m_HeroID == "8" && m_EnemySubController.m_EnemyID == "25") {
				GameController.AddQtzKillUfoSum();
			}
			if (m_HeroController.m_HeroID == "5") {
				GameController.AddHlwKillSum();
			}
			if (m_HeroController.m_HeroID == "9" && m_EnemySubController.m_EnemyID == "2") {
				GameController.AddSbKillJzsSum();
			}
			GameController.AddBoomKillSum();
			GameController.AddBoomKillSum2();
			GameController.m_KillSum++;
			GameController.m_Kill ["Kill" + m_EnemySubController.m_EnemyID] = (int.Parse (GameController.m_Kill ["Kill" + m_EnemySubController.m_EnemyID].ToString ()) + 1).ToString ();
			GameController.AddAchieveKillNumber (m_EnemySubController.m_EnemyID);
			GameController.AddAchieveKillSum ();

		}
	}
}
