/*
 * Runs one enemy that leads a team of followers across a walled playfield and attacks the hero.
 * Start loads the enemy's stats from GameController.m_HtEnemyInfo, using keys built from a field
 * name plus m_EnemyID, and scales some of them by EnemyBuilderController rates. Each Update picks
 * a direction from the sprite's distance to four wall objects and moves the sprite. On each turn
 * it queues a CommandInfo for every team member named in m_Team. It then fires a ranged or melee
 * attack when the hero is within range and inside a cone around the facing direction, and updates
 * the spawn and hit flashing and the blood bar fade. When a hero team piece touches this enemy,
 * that piece is destroyed, and for most IDs this enemy and its whole team are destroyed and added
 * to the kill and score totals.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Data;

public class EnemyController : MonoBehaviour
{
	public string m_EnemyID;
	public int m_AttackType;
	public int m_AttackPrefabID;
	/// <summary>
	/// Maximum HP is the table value times the builder's m_HpRate; m_CurrentHp starts equal to it.
	/// </summary>
	public float m_Hp;
	public float m_CurrentHp;
    
	public float m_Armor;
	public float m_AttackRate;
	public float m_CurrentAttackTime;
    
	public float m_Damage;
	public float m_Speed;
    /// <summary>
    /// Holds the unfrozen speed, so Update can restore m_Speed after an m_BingTime freeze has set
    /// it to zero.
    /// </summary>
    public float m_TeamSpeed;

	protected tk2dSpriteAnimator m_Sprite;
	
	/// <summary>
	/// Full width in degrees of the attack cone, centred on the facing direction; Attack adds and
	/// subtracts half of it.
	/// </summary>
	int m_AttackAngle;
	
	GameObject m_MeleeTransform;

	public tk2dUIProgressBar m_BloodBar;
	public bool m_BloodBarEnable = false;
	/// <summary>
	/// Seconds the blood bar has been shown; ControlBloodBar hides the bar once this passes 2.
	/// </summary>
	float m_BloodTime = 0f;

	/// <summary>
	/// Seconds since spawn. While this is at or below m_FlashTime the enemy flashes, cannot attack
	/// and ignores hero collisions.
	/// </summary>
	public float m_LiveTime = 0f;
	
	/// <summary>
	/// Flash phase: 0 means the alpha is falling, 1 means it is rising. It flips at alpha 0 and 1.
	/// </summary>
	int m_FlashDir;
	
	/// <summary>
	/// Names of the follower GameObjects, resolved with GameObject.Find on each use. Every name
	/// must belong to an active object with an "Enemy" child that carries an EnemySubController.
	/// </summary>
	public ArrayList m_Team;

	/// <summary>
	/// Cooldown after a hero collision. It is set to 1 second on a hit and counted down in
	/// EnemyFlash.
	/// </summary>
	float m_ColliderTime = 0f;
	
	/// <summary>
	/// Freeze timer: while positive, Update sets the speed to zero and skips Attack. Update lowers
	/// it every frame, so it keeps going negative when unused.
	/// </summary>
	public float m_BingTime = 0f;
	
	public int m_Score;
	
	tk2dSprite m_BloodBarBackground;
	tk2dClippedSprite m_BloodBarHighlight;
	tk2dSprite m_tk2dSprite;
	/// <summary>
	/// Seconds left before the next random direction roll. It starts at 5 and is later re-rolled to
	/// an int in [m_TurnTimeMin, m_TurnTimeMax), i.e. 1 to 5.
	/// </summary>
	protected float m_Timer = 5f;
	
	/// <summary>
	/// Direction chosen by SetNextDirection. m_CurrentDirection is the one the sprite actually
	/// moved in last frame.
	/// </summary>
	string m_Direction = "Down";
	
	public string m_CurrentDirection = "Down";
	
	/// <summary>
	/// Maximum distance from the sprite to the hero at which Attack can fire.
	/// </summary>
	float m_AttactDistance = 3f;
	GameObject m_Hero;
    HeroController m_HeroController;
    
    /// <summary>
    /// Spawn grace length in seconds. m_AttackTime starts above m_FlashTimeAttack, so no hit flash
    /// plays until it is set to 0.5 or less.
    /// </summary>
    public float m_FlashTime = 2.0f;
    public float m_AttackTime = 1.0f;
    float m_FlashTimeAttack = 0.5f;

	Transform m_Transform;
	
	/// <summary>
	/// Transform of the "Enemy" child of the first team member, used to layer that member against
	/// the lead when moving vertically.
	/// </summary>
	Transform m_NextEnemySub;
	
	GameObject wallDown;
	GameObject wallUp;
	GameObject wallLeft;
	GameObject wallRight;
	
	/// <summary>
	/// Distance to a wall below which SetNextDirection treats the sprite as touching that wall.
	/// </summary>
	float m_Distince = 2.0f;
	
	DataRow[] m_Drs;
	
	Color m_Color;

	float yDown;
	float yUp;
	float xLeft;
	float xRight;
	
	int m_TurnTimeMin = 1;
	int m_TurnTimeMax = 6;
	
	float m_NextDirRandomIndex;
    
	Transform m_Enemy;
	EnemySubController m_EnemySubController;
	
	CommandInfo m_Cmd;
	
	float m_Distance;
	
	Vector3 m_ToHero;
	GameObject m_Attack;
	float m_Angle;
	
	float m_AttackAngle1;
	float m_AttackAngle2;
	
	EnemyAttackFarController m_EnemyAttackFarController;
	EnemyAttackMeleeController m_EnemyAttackMeleeController;
	
	EnemyBuilderController m_EnemyBuilderController;
	SenceController m_SenceController;

	GameObject m_TriggerEnemy;

	EnemySubController m_TriggerEnemySubController;
	
	GameObject m_TriggerEnemyDead;
	
	EnemyDeadController m_TriggerEnemyDeadController;
		
	void Awake()
    {
		// Created in Awake rather than Start, so team names can be added before this object's
		// first Update.
		m_Team = new ArrayList();
    }

	/// <summary>
	/// Applies only to "HeroSub" colliders, and only after the spawn grace and the 1-second hit
	/// cooldown have both elapsed.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if(other.tag.CompareTo("HeroSub") == 0 && m_ColliderTime <= 0 && m_LiveTime > m_FlashTime)
		{
			// The hero team stores parent object names, so the parent's name is removed and the
			// parent is destroyed, not the collider object itself.
			m_HeroController.m_Team.Remove(other.gameObject.transform.parent.name);
			Destroy(other.gameObject.transform.parent.gameObject);
			Instantiate(Resources.Load("Prefab/HeroDead"), new Vector3(other.transform.position.x, other.transform.position.y, -0.99f), Quaternion.identity);				
			// Blocks further collisions for the next second; EnemyFlash counts it down.
			m_ColliderTime = 1.0f;	
			
			// Enemies whose ID is exactly three characters long survive the contact; only they
			// skip the death, scoring and team clean-up below.
			if(m_EnemyID.Length != 3)
			{
			    // Destroy takes effect at the end of the frame, so the rest of this method still
			    // runs with this object's fields intact.
			    Destroy(gameObject);
			    
			    m_TriggerEnemyDead = (GameObject)Instantiate(Resources.Load("Prefab/EnemyDead"), new Vector3(other.transform.position.x, other.transform.position.y, -0.99f), Quaternion.identity);
			    m_TriggerEnemyDeadController = m_TriggerEnemyDead.GetComponent<EnemyDeadController>();
			    m_TriggerEnemyDeadController.isBuilderTool = true;
			    
			    m_TriggerEnemyDeadController.m_EnemyID = m_EnemyID;

				// The lead adds only to the kill count and the scores. The per-map, achievement
				// and per-ID kill counters below are updated only for team members.
				m_SenceController.m_Kill ++;
				m_SenceController.m_Score += m_Score;
	
				GameController.m_SingleScore += m_Score;
				GameController.m_ScoreSum += m_Score;

				if(m_Team.Count > 0)
				{
				    for(int i=0; i<m_Team.Count; i++)
				    {
				        // Each member is found by name; a missing name makes Find return null and
				        // the next line throws.
				        m_TriggerEnemy = GameObject.Find(m_Team[i].ToString());
				        
				        m_TriggerEnemySubController = m_TriggerEnemy.transform.Find("Enemy").GetComponent<EnemySubController>();
				    
						m_SenceController.m_Kill ++;
						m_SenceController.m_Score += m_TriggerEnemySubController.m_Score;
						
    					GameController.m_SingleScore += m_TriggerEnemySubController.m_Score;
						GameController.m_ScoreSum += m_TriggerEnemySubController.m_Score;
        				
				        Destroy(m_TriggerEnemy);
            
				        // Map IDs are compared as strings. Map 1 bumps two counters, maps 2 to 4
				        // bump one each, and any other map bumps none.
				        if(GameController.m_MapID == "1")
				        {
			                GameController.AddKillMap1Sum();
			                GameController.AddKillMap1Sum2();
            
				        }
				        else if(GameController.m_MapID == "2")
				        {
			                GameController.AddKillMap2Sum();
            
				        }
				        else if(GameController.m_MapID == "4")
				        {
			                GameController.AddKillMap4Sum();
				        
				        }
				        else if(GameController.m_MapID == "3")
				        {
			                GameController.AddKillMap3Sum();
				        
				        }
						
						if(m_TriggerEnemySubController.m_EnemyID == "3") {
							GameController.AddKillZZGSum();				    
						}
				        
				        // A member that was still frozen (positive m_BingTime) when it died counts
				        // toward AddBingKillSum.
				        if(m_TriggerEnemySubController.m_BingTime > 0)
				        {
				            GameController.AddBingKillSum();
				        }
				        
				        // These counters depend on which of the hero's tooltip controllers
				        // currently has m_TipEnable set, not on the member itself.
				        if(m_HeroController.m_ToolTipController_Dlw.m_TipEnable)
				        {
				            GameController.AddDlwKillSum();
				        }
				        
				        if(m_HeroController.m_ToolTipController_Sj.m_TipEnable)
				        {
				            GameController.AddSjKillSum();
				        }

				        if(m_HeroController.m_ToolTipController_Lbx.m_TipEnable)
				        {
				            GameController.AddLbxKillSum();
				        }
				        
				        GameController.m_KillSum ++;
				        // The kill table stores counts as strings, so the value is parsed,
				        // incremented and written back: "4" becomes "5". The key "Kill" plus the
				        // member's ID must already exist.
				        GameController.m_Kill["Kill" + m_TriggerEnemySubController.m_EnemyID] = (int.Parse(GameController.m_Kill["Kill" + m_TriggerEnemySubController.m_EnemyID].ToString()) + 1).ToString();
				        
				        GameController.AddAchieveKillNumber(m_TriggerEnemySubController.m_EnemyID);
				        GameController.AddAchieveKillSum();
				    }
				}
			}
		}
	}
	
	void Start()
	{
		// Scene objects are found by fixed names; each must exist before this runs, or the
		// following GetComponent calls throw.
		m_SenceController = GameObject.Find("Main Camera").GetComponent<SenceController>();
		m_EnemyBuilderController = GameObject.Find("EnemyBuilder").GetComponent<EnemyBuilderController>();
		
		m_Sprite = GetComponent<tk2dSpriteAnimator>();		
	    m_tk2dSprite = m_Sprite.transform.GetComponent<tk2dSprite>();
		
		m_BloodBarBackground = m_BloodBar.transform.Find("Background").GetComponent<tk2dSprite>();
		m_BloodBarHighlight = m_BloodBar.transform.Find("Background").Find("ProgressBarHighlight").GetComponent<tk2dClippedSprite>();

		m_Hero = GameObject.Find("Hero");
		m_HeroController = m_Hero.GetComponent<HeroController>();
		m_Transform = transform;

		// This is a first attempt only. Update retries LoadNextEnemySub while m_NextEnemySub is
		// still null, in case team names are added later.
		LoadNextEnemySub();
		
		wallDown = GameObject.Find("WallDown");
		wallUp = GameObject.Find("WallUp");
		wallLeft = GameObject.Find("WallLeft");
		wallRight = GameObject.Find("WallRight");
		
		// Every key is the field name, an underscore and m_EnemyID. For ID "5", the HP is read
		// from "Hp_5".
		m_AttackType = int.Parse(GameController.m_HtEnemyInfo["AttackType_"+ m_EnemyID].ToString());
		m_AttackPrefabID = int.Parse(GameController.m_HtEnemyInfo["AttackPrefabID_"+ m_EnemyID].ToString());
				
		// Hp, Armor and Damage are scaled by the builder's rates; for example, a base of 100 with
		// m_HpRate 1.5 gives 150. Speed, range and score are used unscaled.
		m_Hp = float.Parse(GameController.m_HtEnemyInfo["Hp_" + m_EnemyID].ToString()) * m_EnemyBuilderController.m_HpRate;
		m_CurrentHp = m_Hp;
		m_Armor = float.Parse(GameController.m_HtEnemyInfo["Armor_" + m_EnemyID].ToString()) * m_EnemyBuilderController.m_ArmorRate;
		// Only AttackRate is parsed with the invariant culture, so its text must use '.' as the
		// decimal separator. The other floats follow the current culture.
		m_AttackRate = float.Parse(GameController.m_HtEnemyInfo["AttackRate_" + m_EnemyID].ToString(), System.Globalization.CultureInfo.InvariantCulture);
		m_Damage = float.Parse(GameController.m_HtEnemyInfo["Damage_" + m_EnemyID].ToString()) * m_EnemyBuilderController.m_DamageRate;		
		m_Speed = float.Parse(GameController.m_HtEnemyInfo["Speed_" + m_EnemyID].ToString());			
		m_AttackAngle = int.Parse(GameController.m_HtEnemyInfo["AttackAngle_" + m_EnemyID].ToString());			
		m_AttactDistance = float.Parse(GameController.m_HtEnemyInfo["AttactDistance_" + m_EnemyID].ToString());
		// Copies the loaded speed so freezes can be undone later.
		m_TeamSpeed = m_Speed;

		m_Score = int.Parse(GameController.m_HtEnemyInfo["Score_" + m_EnemyID].ToString());	

		// Both blood bar sprites start fully transparent, so the bar stays hidden until
		// m_BloodBarEnable is set.
		m_Color = m_BloodBarBackground.color;
		m_Color.a = 0;
		m_BloodBarBackground.color = m_Color;
		
		m_Color = m_BloodBarHighlight.color;
		m_Color.a = 0;
		m_BloodBarHighlight.color = m_Color;
	}

	/// <summary>
	/// Caches the first team member's "Enemy" child. With an empty team the field stays null.
	/// </summary>
	void LoadNextEnemySub()
	{
	    if(m_Team.Count > 0)
	    {
	        m_NextEnemySub = GameObject.Find(m_Team[0].ToString()).transform.Find("Enemy");
	    }
	}
	
	/// <summary>
	/// Sets m_Direction from the sprite's distance to the four walls. Corners force a turn away
	/// from the walls. Along an edge the sprite either turns at once or rolls 50/50 when its timer
	/// runs out. In open space it rolls one of four directions each time the timer expires. A wall
	/// distance exactly equal to m_Distince fails both the &lt; and &gt; tests, so no branch may
	/// match and the previous choice stands.
	/// </summary>
	void SetNextDirection()
	{
		m_Timer = m_Timer - Time.deltaTime;

		// Distances are absolute, so walls work on either side of the sprite without sign checks.
		yDown = Mathf.Abs(m_Sprite.transform.position.y - wallDown.transform.position.y);
		yUp = Mathf.Abs(m_Sprite.transform.position.y - wallUp.transform.position.y);
		xLeft = Mathf.Abs(m_Sprite.transform.position.x - wallLeft.transform.position.x);
		xRight = Mathf.Abs(m_Sprite.transform.position.x - wallRight.transform.position.x);
		
		// Top-left corner: moving Up turns Right and moving Left turns Down. Down and Right
		// already lead away, so they are kept.
		if(yUp < m_Distince && xLeft < m_Distince)
		{
		    if(m_CurrentDirection == "Up")
			{
			    m_Direction = "Right";
			}
		    else if(m_CurrentDirection == "Left")
			{
			    m_Direction = "Down";
			}
		    else if(m_CurrentDirection == "Down")
			{
			    m_Direction = "Down";
			}
		    else if(m_CurrentDirection == "Right")
			{
			    m_Direction = "Right";
			}
		}
		else if(yUp < m_Distince && xLeft > m_Distince && xRight > m_Distince)
		{
		    // Along the top wall, a sprite still heading Up turns at once, with a random.value of
		    // 0.5 or less giving Left and above 0.5 giving Right. The other directions only roll
		    // when the timer expires.
		    if(m_CurrentDirection == "Up")
			{
				m_NextDirRandomIndex = UnityEngine.Random.value;
				if (m_NextDirRandomIndex >= 0.0f && m_NextDirRandomIndex <= 0.5f) 
				{
				    m_Direction = "Left";
				}
				if (m_NextDirRandomIndex > 0.5f && m_NextDirRandomIndex <= 1.0f) 
				{
				    m_Direction = "Right";
				}
			}
		    else if(m_CurrentDirection == "Left")
			{
				if(m_Timer <= 0)
				{
				    m_Timer = UnityEngine.Random.Range(m_TurnTimeMin, m_TurnTimeMax);
    				m_NextDirRandomIndex = UnityEngine.Random.value;
					
    				if (m_NextDirRandomIndex >= 0.0f && m_NextDirRandomIndex <= 0.5f) 
    				{
    				    m_Direction = "Left";
    				}
    				if (m_NextDirRandomIndex > 0.5f && m_NextDirRandomIndex <= 1.0f) 
    				{
    				    m_Direction = "Down";
    				}
				}
			}
		    else if(m_CurrentDirection == "Down")
			{
				if(m_Timer <= 0)
				{
				    m_Timer = UnityEngine.Random.Range(m_TurnTimeMin, m_TurnTimeMax);
    				m_NextDirRandomIndex = UnityEngine.Random.value;
					
    				if (m_NextDirRandomIndex >= 0.0f && m_NextDirRandomIndex <= 0.5f) 
    				{
    				    m_Direction = "Left";
    				}
    				if (m_NextDirRandomIndex > 0.5f && m_NextDirRandomIndex <= 1.0f) 
    				{
    				    m_Direction = "Down";
    				}
				}
			}
		    else if(m_CurrentDirection == "Right")
			{
				if(m_Timer <= 0)
				{
				    m_Timer = UnityEngine.Random.Range(m_TurnTimeMin, m_TurnTimeMax);
    				m_NextDirRandomIndex = UnityEngine.Random.value;
					
    				if (m_NextDirRandomIndex >= 0.0f && m_NextDirRandomIndex <= 0.5f) 
    				{
    				    m_Direction = "Right";
    				}
    				if (m_NextDirRandomIndex > 0.5f && m_NextDirRandomIndex <= 1.0f) 
    				{
    				    m_Direction = "Down";
    				}
				}
			}
		}
		else if(yUp < m_Distince && xRight < m_Distince)
		{
		    // Top-right corner: moving Up turns Left and moving Right turns Down.
		    if(m_CurrentDirection == "Up")
			{
			    m_Direction = "Left";
			}
		    else if(m_CurrentDirection == "Left")
			{
			    m_Direction = "Left";
			}
		    else if(m_CurrentDirection == "Down")
			{
			    m_Direction = "Down";
			}
		    else if(m_CurrentDirection == "Right")
			{
			    m_Direction = "Down";
			}
		}		
		else if(yUp > m_Distince && xLeft < m_Distince && yDown > m_Distince)
		{
		    // Along the left wall, a sprite heading Left turns Up or Down at once, while Up and
		    // Down may turn Right when the timer expires.
		    if(m_CurrentDirection == "Up")
			{
				if(m_Timer <= 0)
				{
				    m_Timer = UnityEngine.Random.Range(m_TurnTimeMin, m_TurnTimeMax);
    				m_NextDirRandomIndex = UnityEngine.Random.value;
					
    				if (m_NextDirRandomIndex >= 0.0f && m_NextDirRandomIndex <= 0.5f) 
    				{
    				    m_Direction = "Up";
    				}
    				if (m_NextDirRandomIndex > 0.5f && m_NextDirRandomIndex <= 1.0f) 
    				{
    				    m_Direction = "Right";
    				}
				}
			}
		    else if(m_CurrentDirection == "Left")
			{
				m_NextDirRandomIndex = UnityEngine.Random.value;
				if (m_NextDirRandomIndex >= 0.0f && m_NextDirRandomIndex <= 0.5f) 
				{
				    m_Direction = "Up";
				}
				if (m_NextDirRandomIndex > 0.5f && m_NextDirRandomIndex <= 1.0f) 
				{
				    m_Direction = "Down";
				}
			}
		    else if(m_CurrentDirection == "Down")
			{
				if(m_Timer <= 0)
				{
				    m_Timer = UnityEngine.Random.Range(m_TurnTimeMin, m_TurnTimeMax);
    				m_NextDirRandomIndex = UnityEngine.Random.value;
					
    				if (m_NextDirRandomIndex >= 0.0f && m_NextDirRandomIndex <= 0.5f) 
    				{
    				    m_Direction = "Down";
    				}
    				if (m_NextDirRandomIndex > 0.5f && m_NextDirRandomIndex <= 1.0f) 
    				{
    				    m_Direction = "Right";
    				}
				}
			}
		    else if(m_CurrentDirection == "Right")
			{
			    m_Direction = "Right";
			}
		}
		else if(yUp > m_Distince && xLeft > m_Distince && yDown > m_Distince && xRight > m_Distince)
		{
			// Open space: each roll splits random.value into four quarters. For example, 0.6 falls
			// in (0.5, 0.75] and picks Left. The timer gets a new value of 1 to 5 seconds.
			if(m_Timer <= 0)
			{
			    m_Timer = UnityEngine.Random.Range(m_TurnTimeMin, m_TurnTimeMax);
				
				m_NextDirRandomIndex = UnityEngine.Random.value;
				
				if (m_NextDirRandomIndex >= 0.0f && m_NextDirRandomIndex <= 0.25f) 
				{
				    m_Direction = "Up";
				}
				if (m_NextDirRandomIndex > 0.25f && m_NextDirRandomIndex <= 0.5f) 
				{
				    m_Direction = "Down";
				}
				if (m_NextDirRandomIndex > 0.5f && m_NextDirRandomIndex <= 0.75f) 
				{
				    m_Direction = "Left";
				}
				if (m_NextDirRandomIndex > 0.75f && m_NextDirRandomIndex <= 1.0f) 
				{
				    m_Direction = "Right";
				}
			}
		}
		else if(yUp > m_Distince && xRight < m_Distince && yDown > m_Distince)
		{
		    // Along the right wall, a sprite heading Right turns Up or Down at once, while Up and
		    // Down may turn Left when the timer expires.
		    if(m_CurrentDirection == "Up")
			{
				if(m_Timer <= 0)
				{
				    m_Timer = UnityEngine.Random.Range(m_TurnTimeMin, m_TurnTimeMax);
    				m_NextDirRandomIndex = UnityEngine.Random.value;
					
    				if (m_NextDirRandomIndex >= 0.0f && m_NextDirRandomIndex <= 0.5f) 
    				{
    				    m_Direction = "Up";
    				}
    				if (m_NextDirRandomIndex > 0.5f && m_NextDirRandomIndex <= 1.0f) 
    				{
    				    m_Direction = "Left";
    				}
				}
			}
		    else if(m_CurrentDirection == "Right")
			{
				m_NextDirRandomIndex = UnityEngine.Random.value;
				if (m_NextDirRandomIndex >= 0.0f && m_NextDirRandomIndex <= 0.5f) 
				{
				    m_Direction = "Up";
				}
				if (m_NextDirRandomIndex > 0.5f && m_NextDirRandomIndex <= 1.0f) 
				{
				    m_Direction = "Down";
				}
			}
		    else if(m_CurrentDirection == "Down")
			{
				if(m_Timer <= 0)
				{
				    m_Timer = UnityEngine.Random.Range(m_TurnTimeMin, m_TurnTimeMax);
    				m_NextDirRandomIndex = UnityEngine.Random.value;
					
    				if (m_NextDirRandomIndex >= 0.0f && m_NextDirRandomIndex <= 0.5f) 
    				{
    				    m_Direction = "Down";
    				}
    				if (m_NextDirRandomIndex > 0.5f && m_NextDirRandomIndex <= 1.0f) 
    				{
    				    m_Direction = "Left";
    				}
				}
			}
		    else if(m_CurrentDirection == "Left")
			{
			    m_Direction = "Left";
			}
		}
		else if(yDown < m_Distince && xLeft < m_Distince)
		{
		    // Bottom-left corner: moving Left turns Up and moving Down turns Right.
		    if(m_CurrentDirection == "Up")
			{
			    m_Direction = "Up";
			}
		    else if(m_CurrentDirection == "Left")
			{
			    m_Direction = "Up";
			}
		    else if(m_CurrentDirection == "Down")
			{
			    m_Direction = "Right";
			}
		    else if(m_CurrentDirection == "Right")
			{
			    m_Direction = "Right";
			}
		}
		else if(yDown < m_Distince && xLeft > m_Distince && xRight > m_Distince)
		{
		    // Along the bottom wall, a sprite heading Down turns Left or Right at once, while the
		    // other directions roll when the timer expires.
		    if(m_CurrentDirection == "Up")
			{
				if(m_Timer <= 0)
				{
				    m_Timer = UnityEngine.Random.Range(m_TurnTimeMin, m_TurnTimeMax);
    				m_NextDirRandomIndex = UnityEngine.Random.value;
					
    				if (m_NextDirRandomIndex >= 0.0f && m_NextDirRandomIndex <= 0.5f) 
    				{
    				    m_Direction = "Left";
    				}
    				if (m_NextDirRandomIndex > 0.5f && m_NextDirRandomIndex <= 1.0f) 
    				{
    				    m_Direction = "Down";
    				}
				}
			}
		    else if(m_CurrentDirection == "Left")
			{
				if(m_Timer <= 0)
				{
				    m_Timer = UnityEngine.Random.Range(m_TurnTimeMin, m_TurnTimeMax);
    				m_NextDirRandomIndex = UnityEngine.Random.value;
					
    				if (m_NextDirRandomIndex >= 0.0f && m_NextDirRandomIndex <= 0.5f) 
    				{
    				    m_Direction = "Left";
    				}
    				if (m_NextDirRandomIndex > 0.5f && m_NextDirRandomIndex <= 1.0f) 
    				{
    				    m_Direction = "Up";
    				}
				}
			}
		    else if(m_CurrentDirection == "Down")
			{
				m_NextDirRandomIndex = UnityEngine.Random.value;
				if (m_NextDirRandomIndex >= 0.0f && m_NextDirRandomIndex <= 0.5f) 
				{
				    m_Direction = "Left";
				}
				if (m_NextDirRandomIndex > 0.5f && m_NextDirRandomIndex <= 1.0f) 
				{
				    m_Direction = "Right";
				}
			}
		    else if(m_CurrentDirection == "Right")
			{
				if(m_Timer <= 0)
				{
				    m_Timer = UnityEngine.Random.Range(m_TurnTimeMin, m_TurnTimeMax);
    				m_NextDirRandomIndex = UnityEngine.Random.value;
					
    				if (m_NextDirRandomIndex >= 0.0f && m_NextDirRandomIndex <= 0.5f) 
    				{
    				    m_Direction = "Right";
    				}
    				if (m_NextDirRandomIndex > 0.5f && m_NextDirRandomIndex <= 1.0f) 
    				{
    				    m_Direction = "Up";
    				}
				}
			}
		}
		else if(yDown < m_Distince && xRight < m_Distince)
		{
		    // Bottom-right corner: moving Down turns Left and moving Right turns Up.
		    if(m_CurrentDirection == "Up")
			{
			    m_Direction = "Up";
			}
		    else if(m_CurrentDirection == "Left")
			{
			    m_Direction = "Left";
			}
		    else if(m_CurrentDirection == "Down")
			{
			    m_Direction = "Left";
			}
		    else if(m_CurrentDirection == "Right")
			{
			    m_Direction = "Up";
			}
		}		
		
		// Runs on every call in which the chosen direction differs from the one being moved, so
		// the timer is re-rolled each frame until the two match.
		if(m_CurrentDirection != m_Direction)
		{
			m_Timer = UnityEngine.Random.Range(m_TurnTimeMin, m_TurnTimeMax);
		}
	}
	
	/// <summary>
	/// The order matters: freeze state, then direction choice, movement, attack cooldown, attack,
	/// flash and blood bar. Attack reads the m_CurrentDirection that movement has just set.
	/// </summary>
	void Update()
	{
	    // While the freeze is positive the enemy stands still; once it reaches zero the saved team
	    // speed is restored.
	    m_BingTime -= Time.deltaTime;
	    if(m_BingTime > 0)
	    {
	        m_Speed = 0;
	    }
	    else
	    {
	        m_Speed = m_TeamSpeed;
	    }
		
	    SetNextDirection();
	    
		if(m_Direction == "Down")
		{
		    // A direct reversal is not taken. The sprite keeps moving the old way, and neither the
		    // animation nor m_CurrentDirection changes.
		    if(m_CurrentDirection == "Up")
			{
				m_Sprite.transform.Translate(new Vector3(0, m_Speed * Time.deltaTime, 0), Space.World);
			}
			else
			{
				if(m_NextEnemySub == null)
				{
				    LoadNextEnemySub();
				}
				
				if(m_NextEnemySub != null)
				{
		    	    // Moving down, the first follower's z is set 0.001 greater than the lead's.
		    	    // Moving up (below) it is set 0.001 less, which keeps their layering fixed
		    	    // relative to the lead.
		    	    m_NextEnemySub.position = new Vector3(m_NextEnemySub.position.x, m_NextEnemySub.position.y, m_Sprite.transform.position.z + 0.001f);
				}
				
				// Commands are sent only on the frame the direction actually changes, each
				// carrying the lead's position at that moment. They are appended in order to every
				// member's m_CommandList.
				if(m_Direction != m_CurrentDirection)
				{
				    for(int i=0; i<m_Team.Count; i++)
				    {
					    m_Enemy = GameObject.Find(m_Team[i].ToString()).transform;
					    m_EnemySubController = m_Enemy.Find("Enemy").GetComponent<EnemySubController>();
					    
						m_Cmd = new CommandInfo();
						m_Cmd.Direction = "Down";
						m_Cmd.Position = m_Sprite.transform.position;
						m_EnemySubController.m_CommandList.Add(m_Cmd);
					}
				}

				m_Sprite.Play("Enemy_" + m_EnemyID + "_Down");	
				m_Sprite.transform.Translate(new Vector3(0, -m_Speed * Time.deltaTime, 0), Space.World);
				
				m_CurrentDirection = "Down";
			}
		}
		else if(m_Direction == "Up")
		{
			if(m_CurrentDirection == "Down")
			{
				// Refused reversal from Down to Up: the sprite keeps playing the Down animation
				// and keeps moving down.
				m_Sprite.Play("Enemy_" + m_EnemyID + "_Down");				
			    m_Sprite.transform.Translate(new Vector3(0, -m_Speed * Time.deltaTime, 0), Space.World);
			}
			else
			{
				if(m_NextEnemySub == null)
				{
				    LoadNextEnemySub();
				}
				
				if(m_NextEnemySub != null)
				{
		    	    m_NextEnemySub.position = new Vector3(m_NextEnemySub.position.x, m_NextEnemySub.position.y, m_Sprite.transform.position.z - 0.001f);
				}
				
				if(m_Direction != m_CurrentDirection)
				{
				    for(int i=0; i<m_Team.Count; i++)
				    {
					    m_Enemy = GameObject.Find(m_Team[i].ToString()).transform;
					    m_EnemySubController = m_Enemy.Find("Enemy").GetComponent<EnemySubController>();
					    
						m_Cmd = new CommandInfo();
						m_Cmd.Direction = "Up";
						m_Cmd.Position = m_Sprite.transform.position;
						m_EnemySubController.m_CommandList.Add(m_Cmd);
					}
				}
				
				m_Sprite.Play("Enemy_" + m_EnemyID + "_Up");	
				m_Sprite.transform.Translate(new Vector3(0, m_Speed * Time.deltaTime, 0), Space.World);
				
				m_CurrentDirection = "Up";
			}
		}
		
		if(m_Direction == "Left")
		{
			// Horizontal reversals are refused the same way. The Left and Right branches do not
			// touch follower z-order.
			if(m_CurrentDirection == "Right")
			{
				m_Sprite.transform.Translate(new Vector3(m_Speed * Time.deltaTime, 0, 0), Space.World);
			}
			else
			{
				if(m_Direction != m_CurrentDirection)
				{
				    for(int i=0; i<m_Team.Count; i++)
				    {
					    m_Enemy = GameObject.Find(m_Team[i].ToString()).transform;
					    m_EnemySubController = m_Enemy.Find("Enemy").GetComponent<EnemySubController>();
					    
						m_Cmd = new CommandInfo();
						m_Cmd.Direction = "Left";
						m_Cmd.Position = m_Sprite.transform.position;
						m_EnemySubController.m_CommandList.Add(m_Cmd);
					}
				}
				
				m_Sprite.Play("Enemy_" + m_EnemyID + "_Left");	
				m_Sprite.transform.Translate(new Vector3(-m_Speed * Time.deltaTime, 0, 0), Space.World);
				
				m_CurrentDirection = "Left";
			}
		}
		
		if(m_Direction == "Right")
		{
			if(m_CurrentDirection == "Left")
			{
				m_Sprite.transform.Translate(new Vector3(-m_Speed * Time.deltaTime, 0, 0), Space.World);
			}
			else
			{
				if(m_Direction != m_CurrentDirection)
				{
				    for(int i=0; i<m_Team.Count; i++)
				    {
					    m_Enemy = GameObject.Find(m_Team[i].ToString()).transform;
					    m_EnemySubController = m_Enemy.Find("Enemy").GetComponent<EnemySubController>();
					    
						m_Cmd = new CommandInfo();
						m_Cmd.Direction = "Right";
						m_Cmd.Position = m_Sprite.transform.position;
						m_EnemySubController.m_CommandList.Add(m_Cmd);
					}
				}
					
				m_Sprite.Play("Enemy_" + m_EnemyID + "_Right");	
				m_Sprite.transform.Translate(new Vector3(m_Speed * Time.deltaTime, 0, 0), Space.World);
				
				m_CurrentDirection = "Right";
			}
		}

		// Counts down between attacks. Attack fires only once this is at or below zero, then
		// resets it to m_AttackRate; a rate of 1.5 allows at most one attack every 1.5 seconds.
		m_CurrentAttackTime -= Time.deltaTime;
		
		
		// A frozen enemy, or one whose hero reference has become null, does not attack.
		if(m_Hero != null && m_BingTime <= 0)
		{		    
			Attack();
		}
		
		EnemyFlash();
		ControlBloodBar();
	}
	
	/// <summary>
	/// Fades the blood bar in or out by a fixed step per frame. The background changes alpha by
	/// 0.05 (20 frames from 0 to 1) and the highlight by 0.2 (5 frames). Alpha is clamped to the
	/// 0–1 range.
	/// </summary>
	void ControlBloodBar() {
	    
	    if(m_BloodBarEnable) 
	    {
	        m_Color = m_BloodBarBackground.color;
	        m_Color.a += 0.05f;

	        if (m_Color.a > 1)
	        {
	            m_Color.a = 1;
	        }
	        m_BloodBarBackground.color = m_Color;
	        
	        m_Color = m_BloodBarHighlight.color;
	        m_Color.a += 0.2f;

	        if (m_Color.a > 1)
	        {
	            m_Color.a = 1;
	        }
	        m_BloodBarHighlight.color = m_Color;
			
			// After more than 2 seconds of display, the bar switches to fading out and the timer
			// resets to 0 for the next showing.
			m_BloodTime += Time.deltaTime;
			
			if(m_BloodTime > 2)
			{
				m_BloodTime = 0;
				m_BloodBarEnable = false;
			}
	    }
	    else
	    {
	        m_Color = m_BloodBarBackground.color;
	        m_Color.a -= 0.05f;

	        if (m_Color.a <= 0)
	        {
	            m_Color.a = 0;
	        }
	        m_BloodBarBackground.color = m_Color;
	        
	        m_Color = m_BloodBarHighlight.color;
	        m_Color.a -= 0.2f;

	        if (m_Color.a <= 0)
	        {
	            m_Color.a = 0;
	        }
	        m_BloodBarHighlight.color = m_Color;
		}
	}
	
	/// <summary>
	/// Advances the life, collision-cooldown and attack timers, then sets sprite alpha. During the
	/// first m_FlashTime seconds alpha swings by 0.1 per frame. While m_AttackTime is at most
	/// m_FlashTimeAttack it swings by 0.2 per frame. Otherwise alpha is held at 1.
	/// </summary>
	void EnemyFlash() {

		m_LiveTime += Time.deltaTime;
		m_ColliderTime -= Time.deltaTime;
		// This class only increases m_AttackTime, so the fast flash plays only after m_AttackTime
		// has been set to 0.5 or less.
		m_AttackTime += Time.deltaTime;
		if(m_LiveTime <= m_FlashTime)
		{
			if (m_FlashDir == 0)
		   	{
				m_Color = m_tk2dSprite.color;
				m_Color.a -= 0.1f;
				if (m_Color.a <= 0)
				{
					m_Color.a = 0;
					m_FlashDir = 1;
				}
				m_tk2dSprite.color = m_Color;
		   	}
		   	else 
		   	{
				m_Color = m_tk2dSprite.color;
				m_Color.a += 0.1f;
				
				if (m_Color.a > 1)
				{
					m_Color.a = 1;
					m_FlashDir = 0;
				}
				m_tk2dSprite.color = m_Color;
		   	}
		}
		else if(m_AttackTime <= m_FlashTimeAttack)
		{
			if (m_FlashDir == 0)
		   	{
				m_Color = m_tk2dSprite.color;
				m_Color.a -= 0.2f;
				if (m_Color.a <= 0)
				{
					m_Color.a = 0;
					m_FlashDir = 1;
				}
				m_tk2dSprite.color = m_Color;
		   	}
		   	else 
		   	{
				m_Color = m_tk2dSprite.color;
				m_Color.a += 0.2f;
				
				if (m_Color.a > 1)
				{
					m_Color.a = 1;
					m_FlashDir = 0;
				}
				m_tk2dSprite.color = m_Color;
		   	}
		}
		else
		{
		    // Restores full opacity so a flash never ends part-way transparent.
		    m_Color = m_tk2dSprite.color;
			m_Color.a = 1;
			m_tk2dSprite.color = m_Color;
		}
	}

	/// <summary>
	/// Fires only when the hero is within m_AttactDistance, the cooldown has run out and the spawn
	/// grace is over. It computes the hero's bearing, tests it against the facing cone, then spawns
	/// a ranged or melee attack prefab.
	/// </summary>
	void Attack()
	{
		m_Distance = Vector3.Distance(m_Sprite.transform.position, m_Hero.transform.position);
		
		if(m_Distance > m_AttactDistance || m_CurrentAttackTime > 0 || m_LiveTime < m_FlashTime)
		{
			return;
		}
		
		m_ToHero = m_Hero.transform.position - m_Sprite.transform.position;
		// Vector3.Angle returns 0 to 180 regardless of side, so a hero below the sprite is
		// mirrored to 360 minus the angle. For example, a hero at offset (1, -1) gives 45, which
		// becomes 315. A hero at (-1, 1) stays at 135.
		m_Angle = Vector3.Angle(m_ToHero, Vector3.right);
		
		if(m_Hero.transform.position.y < m_Sprite.transform.position.y) {
			m_Angle = 360 - m_Angle;
		}
		
		m_Attack = null;
		m_AttackAngle1 = 0;
		m_AttackAngle2 = 0;
		
		// Each facing sets the cone centre: Up 90, Left 180, Down 270, Right 0. With m_AttackAngle
		// 60 facing Up, the bounds are 60 and 120.
		if(m_CurrentDirection == "Up")
		{
			m_AttackAngle1 = 90 - m_AttackAngle * 0.5f;
			if (m_AttackAngle1 < 0)
			{
				m_AttackAngle1 = 360 + m_AttackAngle1;
			}
			
			m_AttackAngle2 = 90 + m_AttackAngle * 0.5f;
			if (m_AttackAngle2 > 360)
			{
				m_AttackAngle2 = m_AttackAngle2 - 360;
			}
		}
		else if(m_CurrentDirection == "Left")
		{
			m_AttackAngle1 = 180 - m_AttackAngle * 0.5f;
			if (m_AttackAngle1 < 0)
			{
				m_AttackAngle1 = 180 + m_AttackAngle1;
			}
			
			m_AttackAngle2 = 180 + m_AttackAngle * 0.5f;
			if (m_AttackAngle2 > 360)
			{
				m_AttackAngle2 = m_AttackAngle2 - 360;
			}
		}
		else if(m_CurrentDirection == "Down")
		{
			m_AttackAngle1 = 270 - m_AttackAngle * 0.5f;
			if (m_AttackAngle1 < 0)
			{
				m_AttackAngle1 = 270 + m_AttackAngle1;
			}
			
			m_AttackAngle2 = 270 + m_AttackAngle * 0.5f;
			if (m_AttackAngle2 > 360)
			{
				m_AttackAngle2 = m_AttackAngle2 - 360;
			}
		}
		else if(m_CurrentDirection == "Right")
		{
			// Facing Right with m_AttackAngle 60 gives bounds of -30 and 30. The lower bound is
			// wrapped to 330, so the hero must be at 330 or above, or at 30 or below.
			m_AttackAngle1 = 0 - m_AttackAngle * 0.5f;
			if (m_AttackAngle1 < 0)
			{
				m_AttackAngle1 = 360 + m_AttackAngle1;
			}
			
			m_AttackAngle2 = 0 + m_AttackAngle * 0.5f;
			if (m_AttackAngle2 > 360)
			{
				m_AttackAngle2 = m_AttackAngle2 - 360;
			}
		}
		
		bool isAttack = false;
		
		// When the cone wraps past 0 degrees, the lower bound is above the upper one and the angle
		// must lie above the lower or below the upper bound.
		if(m_AttackAngle1 < m_AttackAngle2)
		{
			if(m_Angle >= m_AttackAngle1 && m_Angle <= m_AttackAngle2) 
			{
				isAttack = true;
			}
		}
		else
		{
			if(m_Angle >= m_AttackAngle1 || m_Angle <= m_AttackAngle2) 
			{
				isAttack = true;
			}
		}

		// Attack type 0 is ranged and type 1 is melee. The prefab path combines the attack prefab
		// ID and the map ID, such as "Prefab/EnemyAttack2Map1".
		if(m_AttackType == 0 && isAttack)
		{
			m_Attack = (GameObject)Instantiate(Resources.Load("Prefab/EnemyAttack" + m_AttackPrefabID + "Map" + GameController.m_MapID), m_Sprite.transform.position, m_Transform.rotation);
			if(m_Attack != null)
			{
				// Turns the projectile to the hero's bearing plus 90 degrees about z.
				m_Attack.transform.Rotate(Vector3.forward, m_Angle + 90);
				
		        m_EnemyAttackFarController = m_Attack.GetComponent<EnemyAttackFarController>();
				m_EnemyAttackFarController.m_EnemyID = m_EnemyID;
				m_EnemyAttackFarController.m_AttackPower = m_Damage;
				// The cooldown is reset only when the prefab was spawned.
				m_CurrentAttackTime = m_AttackRate;
			}
		}
		else if(m_AttackType == 1 && isAttack)
		{			
			// The melee prefab is placed one unit ahead in the facing direction and rotated 270,
			// 90 or 180 degrees to match. Right uses no extra rotation.
			if(m_CurrentDirection == "Down")
			{
				m_MeleeTransform = (GameObject)Instantiate(Resources.Load("Prefab/EnemyAttack" + m_AttackPrefabID + "Map" + GameController.m_MapID), new Vector3(m_Sprite.transform.position.x, m_Sprite.transform.position.y - 1, m_Sprite.transform.position.z), m_Transform.rotation);
				m_MeleeTransform.transform.Rotate(Vector3.forward, 270);
			}
			else if(m_CurrentDirection == "Up")
			{
				m_MeleeTransform = (GameObject)Instantiate(Resources.Load("Prefab/EnemyAttack" + m_AttackPrefabID + "Map" + GameController.m_MapID), new Vector3(m_Sprite.transform.position.x, m_Sprite.transform.position.y + 1, m_Sprite.transform.position.z), m_Transform.rotation);				
				m_MeleeTransform.transform.Rotate(Vector3.forward, 90);
			}
			else if(m_CurrentDirection == "Left")
			{
				m_MeleeTransform = (GameObject)Instantiate(Resources.Load("Prefab/EnemyAttack" + m_AttackPrefabID + "Map" + GameController.m_MapID), new Vector3(m_Sprite.transform.position.x - 1, m_Sprite.transform.position.y, m_Sprite.transform.position.z), m_Transform.rotation);
				m_MeleeTransform.transform.Rotate(Vector3.forward, 180);
			}
			else if(m_CurrentDirection == "Right")
			{
				m_MeleeTransform = (GameObject)Instantiate(Resources.Load("Prefab/EnemyAttack" + m_AttackPrefabID + "Map" + GameController.m_MapID), new Vector3(m_Sprite.transform.position.x + 1, m_Sprite.transform.position.y, m_Sprite.transform.position.z), m_Transform.rotation);
			}
			
			if(m_MeleeTransform != null)
			{
                m_CurrentAttackTime = m_AttackRate;
                
			    m_EnemyAttackMeleeController = m_MeleeTransform.GetComponent<EnemyAttackMeleeController>();
			    m_EnemyAttackMeleeController.m_EnemyID = m_EnemyID;
			    m_EnemyAttackMeleeController.m_AttackPower = m_Damage;
				// Parenting the melee attack to this enemy makes it move with the enemy. It is
				// also destroyed along with the enemy.
				m_MeleeTransform.transform.parent = m_Transform;
			}
		}
	}
}
