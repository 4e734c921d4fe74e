/*
 * Spawns enemies for the scene and scales their strength. Start places three opening groups at
 * fixed points and, when challenge mode is 1, one boss. Update runs two countdowns. One tops up
 * bosses in challenge mode 1. The other, each time it expires, picks a difficulty tier from the
 * kill count on the Main Camera's SenceController, stores that tier's HP, armor and damage
 * multipliers, and spawns one more group if the number of objects tagged Enemy is below the tier's
 * cap. The spawn helpers share x, y, m_EnemyID and the m_Enemy* fields as scratch state, so each
 * call overwrites what the previous one left.
 */
using UnityEngine;

public class EnemyBuilderController : MonoBehaviour {

	/// <summary>
	/// Seconds until the next boss check. It is reset to 60 after each check in challenge mode 1.
	/// </summary>
	private float m_BossTimer=60;
	private float m_BossCount;
	private SenceController m_SenceController;
	/// <summary>
	/// Spawn cap, compared against the count of objects tagged Enemy. Update sets it from the
	/// current tier just before it is compared.
	/// </summary>
	private int m_MaxTeam;
	private GameObject m_Enemy1;
	private tk2dSprite m_Enemy1Sprite;
	private EnemyController m_EnemyController1;
	private GameObject m_Enemy2;
	private tk2dSprite m_Enemy2Sprite;
	private EnemySubController m_EnemySubController2;
	private GameObject m_Enemy3;
	private tk2dSprite m_Enemy3Sprite;
	private EnemySubController m_EnemySubController3;
	private string m_EnemyID;
	private Transform m_Transform;
	private GameObject[] m_Enemys;
	/// <summary>
	/// Countdown to the next spawn attempt. Starting at 4 means the first attempt comes about 4
	/// seconds after Start. After that it is reloaded from m_BuildTimer, which the tier sets.
	/// </summary>
	private float m_Timer=4;
	private float m_BuildTimer=4;
	private float x;
	private float y;
	/// <summary>
	/// Appended to the names of each group's leader and followers so that names differ between
	/// groups. It only advances when a group is built.
	/// </summary>
	private int m_TeamCount=1;
	/// <summary>
	/// A roll below 0.5 spawns a lone enemy. Otherwise a leader with two followers is spawned.
	/// </summary>
	private float m_SpawnRoll;


	/// <summary>
	/// Multipliers start at 1 and are overwritten with the current tier's values each time m_Timer
	/// expires.
	/// </summary>
	public float m_HpRate;
	public float m_ArmorRate;
	public float m_DamageRate;

	void Start () {
		m_HpRate=1;
		m_ArmorRate=1;
		m_DamageRate=1;
		m_Transform=transform;
		// The kill count that drives the tiers is read from this component on every spawn tick.
		m_SenceController=GameObject.Find("Main Camera").GetComponent<SenceController>();

		CreateEnemyStart(-15,-15);
		CreateEnemyStart(15,15);
		CreateEnemyStart(-15,15);

		if(GameController.m_ChallengeMode==1)
		{
			CreateBoss();
		}
	}
	
	// Update is called once per frame
	void Update () {
		m_Timer-=Time.deltaTime;
		m_BossTimer-=Time.deltaTime;
		// In challenge mode 1 the boss timer expires every 60 seconds and the living bosses are
		// counted.
		if(m_BossTimer<0 && GameController.m_ChallengeMode==1)
		{
			m_Enemys=GameObject.FindGameObjectsWithTag("Enemy");
			m_BossCount=0;
			foreach(GameObject enemy in m_Enemys)
			{
				m_EnemyController1=enemy.GetComponent<EnemyController>();
				// A three-character ID marks a boss, matching the "101" to "105" IDs set by
				// CreateBoss. For example, with two bosses alive m_BossCount is 2, which is below
				// 3, so one more boss is created.
				if(m_EnemyController1.m_EnemyID.Length==3)
				{
					m_BossCount++;
				}
			}
			if(m_BossCount<3)
			{
				CreateBoss();
			}
			// The timer is reset whether or not a boss was spawned.
			m_BossTimer=60;
		}
		if(m_Timer<=0)
		{
			m_Enemys=GameObject.FindGameObjectsWithTag("Enemy");
			int enemyCount=m_Enemys.Length;
			// Kill thresholds are tested from highest to lowest, so the first one matched wins.
			// For example, 120 kills in mode 0 selects the 100 tier: cap 11, an interval of 3
			// seconds and multipliers of 1.5.
			if(GameController.m_ChallengeMode==0)
			{
				if(m_SenceController.m_Kill>=1000)
				{
					m_MaxTeam=25;
					m_BuildTimer=0.5f;
					m_HpRate=3;
					m_ArmorRate=3;
					m_DamageRate=3;
				}
				else if(m_SenceController.m_Kill>=500)
				{
					m_MaxTeam=20;
					m_BuildTimer=1;
					m_HpRate=2.5f;
					m_ArmorRate=2.5f;
					m_DamageRate=2.5f;
				}
				else if(m_SenceController.m_Kill>=200)
				{
					m_MaxTeam=15;
					m_BuildTimer=2;
					m_HpRate=2;
					m_ArmorRate=2;
					m_DamageRate=2;
				}
				else if(m_SenceController.m_Kill>=100)
				{
					m_MaxTeam=11;
					m_BuildTimer=3;
					m_HpRate=1.5f;
					m_ArmorRate=1.5f;
					m_DamageRate=1.5f;
				}
				else if(m_SenceController.m_Kill>=50)
				{
					m_MaxTeam=8;
					m_BuildTimer=3.5f;
					m_HpRate=1.2f;
					m_ArmorRate=1.2f;
					m_DamageRate=1.2f;
				}
				else if(m_SenceController.m_Kill>=20)
				{
					m_MaxTeam=6;
					m_BuildTimer=4;
					m_HpRate=1.1f;
					m_ArmorRate=1.1f;
					m_DamageRate=1.1f;
				}
				else
				{
					m_MaxTeam=6;
					m_BuildTimer=4;
					m_HpRate=1;
					m_ArmorRate=1;
					m_DamageRate=1;
				}
			}
			else
			{
				if(m_SenceController.m_Kill>=1000)
				{
					m_MaxTeam=28;
					m_BuildTimer=0.5f;
					m_HpRate=3;
					m_ArmorRate=3;
					m_DamageRate=3;
				}
				else if(m_SenceController.m_Kill>=500)
				{
					m_MaxTeam=26;
					m_BuildTimer=1;
					m_HpRate=2.5f;
					m_ArmorRate=2.5f;
					m_DamageRate=2.5f;
				}
				else if(m_SenceController.m_Kill>=200)
				{
					m_MaxTeam=24;
					m_BuildTimer=1.5f;
					m_HpRate=2;
					m_ArmorRate=2;
					m_DamageRate=2;
				}
				else if(m_SenceController.m_Kill>=100)
				{
					m_MaxTeam=20;
					m_BuildTimer=2;
					m_HpRate=1.5f;
					m_ArmorRate=1.5f;
					m_DamageRate=1.5f;
				}
				else if(m_SenceController.m_Kill>=50)
				{
					m_MaxTeam=16;
					m_BuildTimer=2.5f;
					m_HpRate=1.2f;
					m_ArmorRate=1.2f;
					m_DamageRate=1.2f;
				}
				else if(m_SenceController.m_Kill>=20)
				{
					m_MaxTeam=10;
					m_BuildTimer=3;
					m_HpRate=1.1f;
					m_ArmorRate=1.1f;
					m_DamageRate=1.1f;
				}
				else
				{
					m_MaxTeam=6;
					m_BuildTimer=4;
					m_HpRate=1;
					m_ArmorRate=1;
					m_DamageRate=1;
				}
			}
			
			// At most one spawn happens per expiry, so the enemy count rises toward the cap one
			// spawn at a time.
			if(enemyCount<m_MaxTeam)
			{
				CreateEnemy();
			}
			// The next wait uses the interval from the tier just chosen.
			m_Timer=m_BuildTimer;
		}
	}
	/// <summary>
	/// Works like CreateEnemy, except that the spawn point is passed in rather than rolled.
	/// </summary>
	private void CreateEnemyStart(float startX,float startY)
	{
		x=startX;
		y=startY;
		m_SpawnRoll=Random.value;
		if(m_SpawnRoll<0.5f)
		{
			// Random.Range with integers excludes its upper bound, so a lone enemy's ID is 1 to 5
			// on map 1, 6 to 10 on map 2, and so on up to 21 to 25 on map 5. If the map ID is none
			// of these, m_EnemyID keeps its value from the previous call.
			if(GameController.m_MapID=="1")
			{
				m_EnemyID=Random.Range(1,6).ToString();
			}
			else if(GameController.m_MapID=="2")
			{
				m_EnemyID=Random.Range(6,11).ToString();
			}
			else if(GameController.m_MapID=="3")
			{
				m_EnemyID=Random.Range(11,16).ToString();
			}
			else if(GameController.m_MapID=="4")
			{
				m_EnemyID=Random.Range(16,21).ToString();
			}
			else if(GameController.m_MapID=="5")
			{
				m_EnemyID=Random.Range(21,26).ToString();
			}
			// The prefab is picked by map ID and instantiated at the origin. Its child "Enemy"
			// sprite is then moved to (x, y, -1). A lone enemy's name gets no team suffix.
			m_Enemy1=(GameObject)Instantiate(Resources.Load("Prefab/EnemyObjMap"+GameController.m_MapID),new Vector3(0,0,0),m_Transform.rotation);
			m_Enemy1Sprite=m_Enemy1.transform.Find("Enemy").GetComponent<tk2dSprite>();
			m_EnemyController1=m_Enemy1Sprite.GetComponent<EnemyController>();
			m_EnemyController1.m_EnemyID=m_EnemyID;
			m_Enemy1Sprite.transform.position=new Vector3(x,y,-1);
		}
		else
		{
			// Team members on map 1 draw from 2 to 5 instead of 1 to 5. Other maps use the same
			// ranges as lone enemies.
			if(GameController.m_MapID=="1")
			{
				m_EnemyID=Random.Range(2,6).ToString();
			}
			else if(GameController.m_MapID=="2")
			{
				m_EnemyID=Random.Range(6,11).ToString();
			}
			else if(GameController.m_MapID=="3")
			{
				m_EnemyID=Random.Range(11,16).ToString();
			}
			else if(GameController.m_MapID=="4")
			{
				m_EnemyID=Random.Range(16,21).ToString();
			}
			else if(GameController.m_MapID=="5")
			{
				m_EnemyID=Random.Range(21,26).ToString();
			}
			// An ID of 14 becomes 13. On map 3 a team member therefore draws from 11, 12, 13, 13
			// and 15, so 13 comes up twice as often.
			if(m_EnemyID=="14")
			{
				m_EnemyID="13";
			}
			
			m_Enemy1=(GameObject)Instantiate(Resources.Load("Prefab/EnemyObjMap"+GameController.m_MapID),new Vector3(0,0,0),m_Transform.rotation);
			// Instantiate names the clone after its prefab plus "(Clone)". With m_TeamCount at 1,
			// the leader is "EnemyObjMap3(Clone)1" on map 3.
			m_Enemy1.name=m_Enemy1.name+m_TeamCount;
			m_Enemy1Sprite=m_Enemy1.transform.Find("Enemy").GetComponent<tk2dSprite>();
			m_EnemyController1=m_Enemy1Sprite.GetComponent<EnemyController>();
			m_EnemyController1.m_EnemyID=m_EnemyID;
			m_Enemy1Sprite.transform.position=new Vector3(x,y,-1);
			if(GameController.m_MapID=="1")
			{
				m_EnemyID=Random.Range(2,6).ToString();
			}
			else if(GameController.m_MapID=="2")
			{
				m_EnemyID=Random.Range(6,11).ToString();
			}
			else if(GameController.m_MapID=="3")
			{
				m_EnemyID=Random.Range(11,16).ToString();
			}
			else if(GameController.m_MapID=="4")
			{
				m_EnemyID=Random.Range(16,21).ToString();
			}
			else if(GameController.m_MapID=="5")
			{
				m_EnemyID=Random.Range(21,26).ToString();
			}
			if(m_EnemyID=="14")
			{
				m_EnemyID="13";
			}
			// Followers come from the Enemy1ObjMap prefab of the current map and each rolls its
			// own ID.
			m_Enemy2=(GameObject)Instantiate(Resources.Load("Prefab/Enemy1ObjMap"+GameController.m_MapID),new Vector3(0,0,0),m_Transform.rotation);
			m_Enemy2.name=m_Enemy2.name+m_TeamCount+"_1";
			m_Enemy2Sprite=m_Enemy2.transform.Find("Enemy").GetComponent<tk2dSprite>();
			// The followers sit 1.5 and 3 units above the leader. Their z values of -0.999 and
			// -0.998 give the three sprites distinct depths.
			m_Enemy2Sprite.transform.position=new Vector3(x,y+1.5f,-0.999f);
			m_EnemySubController2=m_Enemy2Sprite.GetComponent<EnemySubController>();
			// Leader and followers are linked only by name. Each follower stores the leader's
			// name, and the leader's m_Team list holds each follower's name. For that reason the
			// m_TeamCount suffix must make names unique across groups.
			m_EnemySubController2.m_TeamLeader=m_Enemy1.name;
			m_EnemySubController2.m_EnemyID=m_EnemyID;
			m_EnemyController1.m_Team.Add(m_Enemy2.name);

			if(GameController.m_MapID=="1")
			{
				m_EnemyID=Random.Range(2,6).ToString();
			}
			else if(GameController.m_MapID=="2")
			{
				m_EnemyID=Random.Range(6,11).ToString();
			}
			else if(GameController.m_MapID=="3")
			{
				m_EnemyID=Random.Range(11,16).ToString();
			}
			else if(GameController.m_MapID=="4")
			{
				m_EnemyID=Random.Range(16,21).ToString();
			}
			else if(GameController.m_MapID=="5")
			{
				m_EnemyID=Random.Range(21,26).ToString();
			}
			if(m_EnemyID=="14")
			{
				m_EnemyID="13";
			}
			m_Enemy3=(GameObject)Instantiate(Resources.Load("Prefab/Enemy1ObjMap"+GameController.m_MapID),new Vector3(0,0,0),m_Transform.rotation);
			m_Enemy3.name=m_Enemy3.name+m_TeamCount+"_2";
			m_Enemy3Sprite=m_Enemy3.transform.Find("Enemy").GetComponent<tk2dSprite>();
			m_Enemy3Sprite.transform.position=new Vector3(x,y+3,-0.998f);
			m_EnemySubController3=m_Enemy3Sprite.GetComponent<EnemySubController>();
			m_EnemySubController3.m_TeamLeader=m_Enemy1.name;
			m_EnemySubController3.m_EnemyID=m_EnemyID;
			m_EnemyController1.m_Team.Add(m_Enemy3.name);
			// Advancing the counter after the group is built gives the next group a fresh suffix.
			m_TeamCount=m_TeamCount+1;
		}


	}
	/// <summary>
	/// Spawns one lone enemy or one three-member group at a random point. The float Random.Range
	/// includes both ends, so x falls in [-16, 16] and y in [-16, 17].
	/// </summary>
	private void CreateEnemy()
	{
		x=Random.Range(-16f,16f);
		y=Random.Range(-16f,17f);
		m_SpawnRoll=Random.value;
		if(m_SpawnRoll<0.5f)
		{
			if(GameController.m_MapID=="1")
			{
				m_EnemyID=Random.Range(1,6).ToString();
			}
			else if(GameController.m_MapID=="2")
			{
				m_EnemyID=Random.Range(6,11).ToString();
			}
			else if(GameController.m_MapID=="3")
			{
				m_EnemyID=Random.Range(11,16).ToString();
			}
			else if(GameController.m_MapID=="4")
			{
				m_EnemyID=Random.Range(16,21).ToString();
			}
			else if(GameController.m_MapID=="5")
			{
				m_EnemyID=Random.Range(21,26).ToString();
			}
			m_Enemy1=(GameObject)Instantiate(Resources.Load("Prefab/EnemyObjMap"+GameController.m_MapID),new Vector3(0,0,0),m_Transform.rotation);
			m_Enemy1Sprite=m_Enemy1.transform.Find("Enemy").GetComponent<tk2dSprite>();
			m_EnemyController1=m_Enemy1Sprite.GetComponent<EnemyController>();
			m_EnemyController1.m_EnemyID=m_EnemyID;
			m_Enemy1Sprite.transform.position=new Vector3(x,y,-1);
		}
		else
		{
			if(GameController.m_MapID=="1")
			{
				m_EnemyID=Random.Range(2,6).ToString();
			}
			else if(GameController.m_MapID=="2")
			{
				m_EnemyID=Random.Range(6,11).ToString();
			}
			else if(GameController.m_MapID=="3")
			{
				m_EnemyID=Random.Range(11,16).ToString();
			}
			else if(GameController.m_MapID=="4")
			{
				m_EnemyID=Random.Range(16,21).ToString();
			}
			else if(GameController.m_MapID=="5")
			{
				m_EnemyID=Random.Range(21,26).ToString();
			}
			if(m_EnemyID=="14")
			{
				m_EnemyID="13";
			}
			
			m_Enemy1=(GameObject)Instantiate(Resources.Load("Prefab/EnemyObjMap"+GameController.m_MapID),new Vector3(0,0,0),m_Transform.rotation);
			m_Enemy1.name=m_Enemy1.name+m_TeamCount;
			m_Enemy1Sprite=m_Enemy1.transform.Find("Enemy").GetComponent<tk2dSprite>();
			m_EnemyController1=m_Enemy1Sprite.GetComponent<EnemyController>();
			m_EnemyController1.m_EnemyID=m_EnemyID;
			m_Enemy1Sprite.transform.position=new Vector3(x,y,-1);
			if(GameController.m_MapID=="1")
			{
				m_EnemyID=Random.Range(2,6).ToString();
			}
			else if(GameController.m_MapID=="2")
			{
				m_EnemyID=Random.Range(6,11).ToString();
			}
			else if(GameController.m_MapID=="3")
			{
				m_EnemyID=Random.Range(11,16).ToString();
			}
			else if(GameController.m_MapID=="4")
			{
				m_EnemyID=Random.Range(16,21).ToString();
			}
			else if(GameController.m_MapID=="5")
			{
				m_EnemyID=Random.Range(21,26).ToString();
			}
			if(m_EnemyID=="14")
			{
				m_EnemyID="13";
			}
			m_Enemy2=(GameObject)Instantiate(Resources.Load("Prefab/Enemy1ObjMap"+GameController.m_MapID),new Vector3(0,0,0),m_Transform.rotation);
			m_Enemy2.name=m_Enemy2.name+m_TeamCount+"_1";
			m_Enemy2Sprite=m_Enemy2.transform.Find("Enemy").GetComponent<tk2dSprite>();
			m_Enemy2Sprite.transform.position=new Vector3(x,y+1.5f,-0.999f);
			m_EnemySubController2=m_Enemy2Sprite.GetComponent<EnemySubController>();
			m_EnemySubController2.m_TeamLeader=m_Enemy1.name;
			m_EnemySubController2.m_EnemyID=m_EnemyID;
			m_EnemyController1.m_Team.Add(m_Enemy2.name);

			if(GameController.m_MapID=="1")
			{
				m_EnemyID=Random.Range(2,6).ToString();
			}
			else if(GameController.m_MapID=="2")
			{
				m_EnemyID=Random.Range(6,11).ToString();
			}
			else if(GameController.m_MapID=="3")
			{
				m_EnemyID=Random.Range(11,16).ToString();
			}
			else if(GameController.m_MapID=="4")
			{
				m_EnemyID=Random.Range(16,21).ToString();
			}
			else if(GameController.m_MapID=="5")
			{
				m_EnemyID=Random.Range(21,26).ToString();
			}
			if(m_EnemyID=="14")
			{
				m_EnemyID="13";
			}
			m_Enemy3=(GameObject)Instantiate(Resources.Load("Prefab/Enemy1ObjMap"+GameController.m_MapID),new Vector3(0,0,0),m_Transform.rotation);
			m_Enemy3.name=m_Enemy3.name+m_TeamCount+"_2";
			m_Enemy3Sprite=m_Enemy3.transform.Find("Enemy").GetComponent<tk2dSprite>();
			m_Enemy3Sprite.transform.position=new Vector3(x,y+3,-0.998f);
			m_EnemySubController3=m_Enemy3Sprite.GetComponent<EnemySubController>();
			m_EnemySubController3.m_TeamLeader=m_Enemy1.name;
			m_EnemySubController3.m_EnemyID=m_EnemyID;
			m_EnemyController1.m_Team.Add(m_Enemy3.name);
			m_TeamCount=m_TeamCount+1;
		}
	}
	/// <summary>
	/// Places one boss at a random point. Its ID is "101" to "105" by map, and its prefab is the
	/// map's enemy prefab name followed by "Boss". No roll is made and no team is attached.
	/// </summary>
	private void CreateBoss()
	{
		x=Random.Range(-16f,16f);
		y=Random.Range(-16f,17f);
		if(GameController.m_MapID=="1")
		{
			m_EnemyID="101";
		}
		else if(GameController.m_MapID=="2")
		{
			m_EnemyID="102";
		}
		else if(GameController.m_MapID=="3")
		{
			m_EnemyID="103";
		}
		else if(GameController.m_MapID=="4")
		{
			m_EnemyID="104";
		}
		else if(GameController.m_MapID=="5")
		{
			m_EnemyID="105";
		}
		
		// The boss name is left unsuffixed because no followers refer to it.
		m_Enemy1=(GameObject)Instantiate(Resources.Load("Prefab/EnemyObjMap"+GameController.m_MapID+"Boss"),new Vector3(0,0,0),m_Transform.rotation);
		m_Enemy1Sprite=m_Enemy1.transform.Find("Enemy").GetComponent<tk2dSprite>();
		m_EnemyController1=m_Enemy1Sprite.GetComponent<EnemyController>();
		m_EnemyController1.m_EnemyID=m_EnemyID;
		m_Enemy1Sprite.transform.position=new Vector3(x,y,-1);
	}
}
