/*
 * Drives one member of a marching column of heroes. Start reads its stats from
 * GameController.m_HtHeroInfo by hero id and level, caches scene references and finds its
 * neighbours through HeroController.m_Team, a list of parent object names in column order. Each
 * Update then sets speed from the gap to the hero ahead, consumes queued CommandInfo waypoints to
 * change heading, moves the sprite and sets depth relative to its neighbours, tries an attack, and
 * fades the health bar. Awake must create m_CommandList before any waypoints are queued, and
 * Update relies on every reference Start caches.
 */
using UnityEngine;
using System.Collections;

public class HeroSubController : MonoBehaviour {
	
	//Hero id
	public string m_HeroID;
	
	//攻击方式,0:远程,1:近战
	private int m_AttackType;
	
	// 攻击特效
	private int m_AttackPrefabID;
	
	//生命
	public float m_Hp;
	
	//当前生命
	public float m_CurrentHp;
	
	//护甲
	public int m_Armor;
	
	//攻击速度
	private float m_AttackRate;	
	
	//攻击范围
	private int m_AttackAngle;
	
	//计算攻击时间
	private float m_CurrentAttackTime;
	
	//攻击伤害
	private int m_Damage;
	
	//移动速度
	public float m_Speed;
	
	//等级
	public int m_Level;
	
	protected tk2dSpriteAnimator m_Sprite;

	/// <summary>
	/// Requested heading, taken from consumed waypoints; m_CurrentDirection is the heading actually
	/// being moved and animated, and it lags when a straight reversal is requested.
	/// </summary>
	public string m_Direction = "Down";
	
	public string m_CurrentDirection = "Down";
	
	//血条
	public tk2dUIProgressBar m_BloodBar;
	/// <summary>
	/// Set to show the health bar; ControlBloodBar clears it again after two seconds.
	/// </summary>
	public bool m_BloodBarEnable;
	private float m_BloodTime;
	
	/// <summary>
	/// Waypoint queue with the front at index 0; Update pops the front once the hero reaches or
	/// overshoots it and adopts its direction.
	/// </summary>
	public ArrayList m_CommandList;
	
	/// <summary>
	/// Base speed; Update recomputes m_Speed from it every frame, so values written straight into
	/// m_Speed last only one frame.
	/// </summary>
	public float m_TeamSpeed;
	
	/// <summary>
	/// Countdown in seconds that keeps falling below zero; while it is positive, speed is halved
	/// and the spacing adjustments are skipped.
	/// </summary>
	public float m_BingTime;
	
	/// <summary>
	/// Distance to the front waypoint on the previous frame; 999.999 marks "no reading yet" and is
	/// restored after each waypoint is consumed.
	/// </summary>
	public float m_LastDistance = 999.999f;
	
	private GameObject m_MeleeTransform;
	private Transform m_Lbx;
	private ToolTipController m_ToolTipController_Lbx;
	
	//声音
	private string m_Sound;
	
	private System.Data.DataRow[] m_Drs;
	
	/// <summary>
	/// Created here so the list exists before any Start or Update runs.
	/// </summary>
	void Awake () {
		m_CommandList = new ArrayList();
	}
	
	// Use this for initialization
	void Start () {
		// Every stat key has the form "<Stat>_<heroID>_<level>", e.g. "Hp_3_2" for hero 3 at level
		// 2; a value that does not parse makes Start throw and leaves the rest uncached.
		m_AttackType = System.Int32.Parse(GameController.m_HtHeroInfo["AttackType_" + m_HeroID + "_" + m_Level].ToString());
		m_AttackPrefabID = System.Int32.Parse(GameController.m_HtHeroInfo["AttackPrefabID_" + m_HeroID + "_" + m_Level].ToString());
		m_Hp = System.Single.Parse(GameController.m_HtHeroInfo["Hp_" + m_HeroID + "_" + m_Level].ToString());
		m_CurrentHp = m_Hp;
		m_Armor = System.Int32.Parse(GameController.m_HtHeroInfo["Armor_" + m_HeroID + "_" + m_Level].ToString());
		// These fractional stats parse with the invariant culture, so "0.5" reads the same on any
		// locale, while Hp above uses the current culture.
		m_AttackRate = System.Single.Parse(GameController.m_HtHeroInfo["AttackRate_" + m_HeroID + "_" + m_Level].ToString(), System.Globalization.CultureInfo.InvariantCulture);
		m_Damage = System.Int32.Parse(GameController.m_HtHeroInfo["Damage_" + m_HeroID + "_" + m_Level].ToString());
		m_AttackAngle = System.Int32.Parse(GameController.m_HtHeroInfo["AttackAngle_" + m_HeroID + "_" + m_Level].ToString());
		m_AttactDistance = System.Single.Parse(GameController.m_HtHeroInfo["AttactDistance_" + m_HeroID + "_" + m_Level].ToString(), System.Globalization.CultureInfo.InvariantCulture);
		// The value "0" means the hero has no attack sound; Attack checks for it.
		m_Sound = GameController.m_HtHeroInfo["sound1_" + m_HeroID + "_" + m_Level].ToString();
		
		// The ToolTipController on Lbx supplies m_TipEnable, which Update reads every frame as the
		// slow-time flag.
		m_Lbx = GameObject.Find("Main Camera").transform.Find("Anchor (UpperRight)").transform.Find("Lbx");
		m_ToolTipController_Lbx = m_Lbx.GetComponent<ToolTipController>();
		
		m_Sprite = transform.GetComponent<tk2dSpriteAnimator>();
		
		// Both health bar sprites start fully transparent and stay so until m_BloodBarEnable is
		// set.
		m_BloodBarBackground = m_BloodBar.transform.Find("Background").GetComponent<tk2dSprite>();
		m_BloodBarHighlight = m_BloodBar.transform.Find("Background").Find("ProgressBarHighlight").GetComponent<tk2dClippedSprite>();
		m_Color = m_BloodBarBackground.color;
		m_Color.a = 0;
		m_BloodBarBackground.color = m_Color;
		m_Color = m_BloodBarHighlight.color;
		m_Color.a = 0;
		m_BloodBarHighlight.color = m_Color;
		
		m_HeroObj = GameObject.Find("HeroObj").transform.Find("Hero");
		m_HeroController = m_HeroObj.GetComponent<HeroController>();
		m_Transform = transform;
		
		// Either neighbour may not be found yet, so Update retries these lookups while the
		// references are null.
		LoadPreviousHero();
		LoadNextHeroSub();
	}
	private Transform m_HeroObj;
	private HeroController m_HeroController;
	private Transform m_Transform;
	private tk2dSprite m_BloodBarBackground;
	private tk2dClippedSprite m_BloodBarHighlight;
	private Transform m_PreviousHero;
	private HeroSubController m_PreviousHeroSubController;
	private Transform m_NextHeroSub;
	/// <summary>
	/// Finds the Hero child of the member right after this one; the last member leaves
	/// m_NextHeroSub null. If this hero's parent is not in the team, IndexOf gives -1 and index 0
	/// picks the first member.
	/// </summary>
	void LoadNextHeroSub () {
		int index = m_HeroController.m_Team.IndexOf(m_Transform.parent.name) + 1;
		if(m_HeroController.m_Team.Count - 1>=index){
			m_NextHeroSub = GameObject.Find(m_HeroController.m_Team[index].ToString()).transform.Find("Hero");
		}
	}
	/// <summary>
	/// Finds the hero directly ahead; the leader at index 0, or a parent missing from the team
	/// (-1), leaves both fields unset.
	/// </summary>
	void LoadPreviousHero () {
		int index = m_HeroController.m_Team.IndexOf(m_Transform.parent.name);
		if(index>0){
			m_PreviousHero = GameObject.Find(m_HeroController.m_Team[index-1].ToString()).transform.Find("Hero");
			m_PreviousHeroSubController = m_PreviousHero.GetComponent<HeroSubController>();
		}
	}
	// Update is called once per frame
	void Update () {
		
		m_BingTime-=Time.deltaTime;
		if(m_BingTime>0){
			m_Speed = m_TeamSpeed * 0.5f;
		}else{
			m_Speed = m_TeamSpeed;
		}

		// Slot 0 keeps its distance to the lead Hero object; every later slot keeps its distance
		// to the member just ahead of it.
		int teamIndex = m_HeroController.m_Team.IndexOf(m_Transform.parent.name) ;
		//大英雄紧跟控制
		if(teamIndex==0){
			m_Distance = Vector2.Distance(m_HeroObj.position, m_Sprite.transform.position);
			// In slow time the base speed is doubled before adjusting, e.g. team speed 3 at a gap
			// of 2.5 gives 3*2+1.5 = 7.5; gaps from 2 to 2.01 take the plain doubled speed.
			if(m_ToolTipController_Lbx.m_TipEnable){//慢时间状态
				if(m_BingTime<=0){
					if(m_Distance<2){
						m_Speed = m_TeamSpeed*2-1;
					}else if(m_Distance>2.01f&&m_Distance<=3){//当距离大于一定值的时候,加速
						m_Speed = m_TeamSpeed*2+1.5f;
					}else if(m_Distance>3){//当距离大于一定值的时候,加速
						m_Speed = m_TeamSpeed*2+4;
					}else{
						m_Speed = m_TeamSpeed*2;
					}
				}
			}else{
				//大英雄紧跟控制
				if(m_BingTime<=0&&m_CurrentDirection==m_HeroController.m_CurrentDirection){
					if(m_Distance<2){
						m_Speed = m_TeamSpeed-1;
					}else if(m_Distance>2.1f&&m_Distance<=3){//当距离大于一定值的时候,加速
						m_Speed = m_TeamSpeed+1.5f;
					}else if(m_Distance>3){//当距离大于一定值的时候,加速
						m_Speed = m_TeamSpeed+10;
					}else{
						m_Speed = m_TeamSpeed;
					}
				}
			}
		//英雄跟随控制
		}else if(teamIndex>0){
			// Retried every frame because the member ahead may not have been found when Start ran.
			if(m_PreviousHero==null){
				LoadPreviousHero();
			}
			m_Distance = Vector2.Distance(m_PreviousHero.position, m_Sprite.transform.position);
			if(m_ToolTipController_Lbx.m_TipEnable){//慢时间状态
				if(m_BingTime<=0){
					if(m_Distance<2){
						m_Speed = m_TeamSpeed*2-1;
					}else if(m_Distance>2.01f&&m_Distance<=3){//当距离大于一定值的时候,加速
						m_Speed = m_TeamSpeed*2+1.5f;
					}else if(m_Distance>3){//当距离大于一定值的时候,加速
						m_Speed = m_TeamSpeed*2+4;
					}else{
						m_Speed = m_TeamSpeed*2;
					}
				}
			}else{
				// Same distance bands as for slot 0, but the heading is compared with the member
				// ahead instead of the leader.
				if(m_BingTime<=0&&m_CurrentDirection==m_PreviousHeroSubController.m_CurrentDirection){
					if(m_Distance<2){
						m_Speed = m_TeamSpeed-1;
					}else if(m_Distance>2.1f&&m_Distance<=3){//当距离大于一定值的时候,加速
						m_Speed = m_TeamSpeed+1.5f;
					}else if(m_Distance>3){//当距离大于一定值的时候,加速
						m_Speed = m_TeamSpeed+10;
					}else{
						m_Speed = m_TeamSpeed;
					}
				}
			}
		}

		// A waypoint is consumed when within 0.05 units or when the distance starts growing,
		// meaning the hero passed it within one frame; the sprite then snaps onto it at z -1. E.g.
		// readings 0.3, 0.2, 0.1 keep approaching, while 0.1 then 0.2 consumes.
		if(m_CommandList.Count>0){
			m_Cmd = (CommandInfo)m_CommandList[0];
			m_Distance = Vector2.Distance(m_Cmd.Position, m_Transform.position);
			if(m_Distance < 0.05f){
				m_Direction = m_Cmd.Direction;
				m_CommandList.RemoveAt(0);
				m_Sprite.transform.position = new Vector3(m_Cmd.Position.x, m_Cmd.Position.y, -1);
				m_LastDistance = 999.999f;
			}else if(m_LastDistance!=999.999f&&m_Distance>m_LastDistance){
				m_Direction = m_Cmd.Direction;
				m_CommandList.RemoveAt(0);
				m_Sprite.transform.position = new Vector3(m_Cmd.Position.x, m_Cmd.Position.y, -1);
				m_LastDistance = 999.999f;
			}else{
				m_LastDistance = m_Distance;
			}
		}
		// A straight reversal is not applied: asked for Down while moving Up, the hero keeps
		// moving up and m_CurrentDirection stays Up, so only perpendicular turns take effect.
		if(m_Direction=="Down"){
			if(m_CurrentDirection=="Up"){
				m_Sprite.transform.Translate(new Vector3(0, m_Speed * Time.deltaTime, 0),Space.World);
			}else{
				// Depth offset is twice slot/1000, e.g. slot 3 parses "0.003" and doubles it to
				// 0.006, putting the sprite at z -0.994 when moving down; later slots get larger
				// z.
				int slot = m_HeroController.m_Team.IndexOf(m_Transform.parent.name) + 1;
				string depthText = string.Empty;
				// Slots 10 and up use "0.0" + slot, so slot 12 gives 0.012 and stays above slot 9's
				// 0.009.
				if(slot<10){
					depthText = "0.00" + slot;
				}else{
					depthText = "0.0" + slot;
				}
				m_DepthOffset = System.Single.Parse(depthText, System.Globalization.CultureInfo.InvariantCulture)*2;
				m_Sprite.transform.position = new Vector3(m_Sprite.transform.position.x, m_Sprite.transform.position.y, -1 + m_DepthOffset);
				
				if(m_NextHeroSub==null){
					LoadNextHeroSub();
				}
				
				// The next member is placed 0.001 above this sprite's z, so each pair keeps a
				// fixed draw order while the column moves down.
				if(m_NextHeroSub!=null){
				m_NextHeroSub.position = new Vector3(m_NextHeroSub.position.x, m_NextHeroSub.position.y, m_Sprite.transform.position.z+0.001f);
				}

				m_Sprite.Play("Hero_" + m_HeroID + "_" + m_Level + "_Down");
				m_Sprite.transform.Translate(new Vector3(0, -m_Speed * Time.deltaTime, 0),Space.World);
				m_CurrentDirection="Down";
			}
		}
		if(m_Direction=="Up"){
			if(m_CurrentDirection=="Down"){
				m_Sprite.Play("Hero_" + m_HeroID + "_" + m_Level + "_Down");
				m_Sprite.transform.Translate(new Vector3(0, -m_Speed * Time.deltaTime, 0),Space.World);
			}else{
				int slot = m_HeroController.m_Team.IndexOf(m_Transform.parent.name) + 1;
				string depthText = string.Empty;
				if(slot<10){
					depthText = "0.00" + slot;
				}else{
					depthText = "0.0" + slot;
				}
				m_DepthOffset = System.Single.Parse(depthText, System.Globalization.CultureInfo.InvariantCulture)*2;
				// Moving up flips the sign, e.g. slot 3 sits at z -1.006, and the next member goes
				// 0.001 below it.
				m_Sprite.transform.position = new Vector3(m_Sprite.transform.position.x, m_Sprite.transform.position.y, -1 - m_DepthOffset);
				
				if(m_NextHeroSub==null){
					LoadNextHeroSub();
				}
				
				if(m_NextHeroSub!=null){
					m_NextHeroSub.position = new Vector3(m_NextHeroSub.position.x, m_NextHeroSub.position.y, m_Sprite.transform.position.z-0.001f);
				}
				
				m_Sprite.Play("Hero_" + m_HeroID + "_" + m_Level + "_Up");
				m_Sprite.transform.Translate(new Vector3(0, m_Speed * Time.deltaTime, 0),Space.World);
				m_CurrentDirection="Up";
			}
		}
		// Horizontal moves leave z untouched and likewise ignore a straight reversal.
		if(m_Direction=="Left"){
			if(m_CurrentDirection=="Right"){
				m_Sprite.transform.Translate(new Vector3(m_Speed * Time.deltaTime, 0, 0),Space.World);
			}else{
				m_Sprite.Play("Hero_" + m_HeroID + "_" + m_Level + "_Left");
				m_Sprite.transform.Translate(new Vector3(-m_Speed * Time.deltaTime, 0, 0),Space.World);
				m_CurrentDirection="Left";
			}
		}
		if(m_Direction=="Right"){
			if(m_CurrentDirection=="Left"){
				m_Sprite.transform.Translate(new Vector3(-m_Speed * Time.deltaTime, 0, 0),Space.World);
			}else{
				m_Sprite.Play("Hero_" + m_HeroID + "_" + m_Level + "_Right");
				m_Sprite.transform.Translate(new Vector3(m_Speed * Time.deltaTime, 0, 0),Space.World);
				m_CurrentDirection="Right";
			}
		}
		
		// The cooldown keeps falling every frame; Attack restarts it only after an attack has
		// actually been spawned.
		m_CurrentAttackTime-=Time.deltaTime;
		Attack();
		ControlBloodBar();
	}
	
	private float m_DepthOffset;
	
	private CommandInfo m_Cmd;
	
	private float m_Distance;
	
	//攻击距离
	private float m_AttactDistance = 8f;
	//攻击目标数组
	private GameObject[] m_Enemys;
	//攻击目标
	private GameObject m_Enemy;
	//与目标的距离
	private float m_EnemyDistance;
	//最近距离
	private float m_MinDistance;
	
	private Vector3 m_Pos;
	private float m_Angle;
	private GameObject m_Attack;
	
	private float m_AttackAngle1;
	private float m_AttackAngle2;
	private HeroAttackFarController m_HeroAttackFarController;
	private HeroAttackMeleeController m_HeroAttackMeleeController;
	
	
	
	/// <summary>
	/// Picks the nearest Enemy-tagged object within m_AttactDistance that lies ahead of the
	/// heading, checks that its bearing falls inside the m_AttackAngle cone centred on that
	/// heading, then spawns a ranged or melee attack and restarts the cooldown. If any check fails
	/// the cooldown stays expired, so the search repeats next frame.
	/// </summary>
	void Attack () {
		//检测攻击冷却，如果攻击冷却大于0，直接返回
		if(m_CurrentAttackTime > 0){
			return;	
		}
		
		//搜索场景中的怪
		m_Enemys = GameObject.FindGameObjectsWithTag("Enemy");
		//获取怪的数量
		int enemyCount = m_Enemys.Length;
		//如果场景中什么都没有，直接返回
		if(enemyCount == 0){
			return;	
		}
		
		//设置m_Enemy为空物体，后面判断是否有攻击对象
		m_Enemy = null;
		//设置攻击距离为100，后面计算其他怪物距离
		m_EnemyDistance = 100;
		//设置最小距离为100，后面计算其他怪物距离
		m_MinDistance = 100;
		
		//开始循环，获取所有怪中到小于攻击距离的怪，并且比较谁离角色最近，存储最近的怪在m_Enemy里面
		for(int i = 0; i < enemyCount; i++){
			//获取怪与角色距离
			m_EnemyDistance = Vector3.Distance(m_Sprite.transform.position, m_Enemys[i].transform.position); 
			//比较当前怪是否小于最小距离并且满足攻击距离
			if(m_EnemyDistance <= m_MinDistance && m_EnemyDistance <= m_AttactDistance){

				// Ahead is judged on the facing axis alone, so an enemy far to the side still
				// counts if it is slightly past the sprite; with the <= test above, a later enemy
				// at an equal distance replaces an earlier one.
				bool inFront = (m_CurrentDirection=="Down"&&m_Enemys[i].transform.position.y<m_Sprite.transform.position.y)
					|| (m_CurrentDirection=="Up"&&m_Enemys[i].transform.position.y>m_Sprite.transform.position.y)
					|| (m_CurrentDirection=="Left"&&m_Enemys[i].transform.position.x<m_Sprite.transform.position.x)
					|| (m_CurrentDirection=="Right"&&m_Enemys[i].transform.position.x>m_Sprite.transform.position.x);
				if(!inFront){
					continue;
				}

				//存储此距离的怪
				m_Enemy = m_Enemys[i];
				//将最小距离设置为此距离
				m_MinDistance = m_EnemyDistance;
			
			}
		}
		
		//如果m_Enemy是空的，直接返回
		if(m_Enemy == null){
			return;	
		}
		
		//计算怪与角色夹角
		m_Pos = m_Enemy.transform.position- m_Sprite.transform.position;
		// Vector3.Angle returns 0 to 180, so targets below are mapped to 180 to 360, giving a full
		// counterclockwise bearing from +x; an enemy straight below gives 90, which becomes 270.
		m_Angle = Vector3.Angle(m_Pos, Vector3.right);
		if(m_Enemy.transform.position.y < m_Sprite.transform.position.y){
			//目标在下方时，角度用360-Angle
			m_Angle = 360 - m_Angle;
		}
		
		//弹道指向目标
		m_Attack = null;
		// The cone bounds are the heading's bearing plus or minus half m_AttackAngle, e.g. facing
		// Up with 60 gives 60 to 120.
		m_AttackAngle1 = 0;
		m_AttackAngle2 = 0;
		if(m_CurrentDirection=="Up"){
			m_AttackAngle1 = 90 - m_AttackAngle * 0.5f;
			if(m_AttackAngle1<0){
				m_AttackAngle1 = 360+m_AttackAngle1;
			}
			m_AttackAngle2 = 90 + m_AttackAngle * 0.5f;
			if(m_AttackAngle2>360){
				m_AttackAngle2 = m_AttackAngle2-360;
			}
		}else if(m_CurrentDirection=="Left"){
			m_AttackAngle1 = 180 - m_AttackAngle * 0.5f;
			if(m_AttackAngle1<0){
				m_AttackAngle1 = 180+m_AttackAngle1;
			}
			m_AttackAngle2 = 180 + m_AttackAngle * 0.5f;
			if(m_AttackAngle2>360){
				m_AttackAngle2 = m_AttackAngle2-360;
			}
		}else if(m_CurrentDirection=="Down"){
			m_AttackAngle1 = 270 - m_AttackAngle * 0.5f;
			if(m_AttackAngle1<0){
				m_AttackAngle1 = 270+m_AttackAngle1;
			}
			m_AttackAngle2 = 270 + m_AttackAngle * 0.5f;
			if(m_AttackAngle2>360){
				m_AttackAngle2 = m_AttackAngle2-360;
			}
		}else if(m_CurrentDirection=="Right"){
			// For Right the lower bound wraps past 0 (e.g. 330 for 60).
			m_AttackAngle1 = 0 - m_AttackAngle * 0.5f;
			if(m_AttackAngle1<0){
				m_AttackAngle1 = 360+m_AttackAngle1;
			}
			m_AttackAngle2 = 0 + m_AttackAngle * 0.5f;
			if(m_AttackAngle2>360){
				m_AttackAngle2 = m_AttackAngle2-360;
			}
		}
		
		
		bool attackable = false;
		// When a bound has wrapped past 0 or 360 the angle must lie above the lower or below the
		// upper bound.
		if(m_AttackAngle1<m_AttackAngle2){
			if(m_Angle >= m_AttackAngle1 && m_Angle<=m_AttackAngle2){
				attackable = true;
			}
		}else{
			// With Right and 60 the bounds are 330 and 30, so bearings of 350 or 10 pass and 180
			// fails.
			if(m_Angle >= m_AttackAngle1 || m_Angle<=m_AttackAngle2){
				attackable = true;
			}
		}
		
		if (m_AttackType == 0 && attackable) {
			// If the prefab does not load, m_Attack stays null, no cooldown starts and the next
			// frame tries again.
			m_Attack = Instantiate(Resources.Load("Prefab/HeroAttack_"+m_AttackPrefabID+"_"+m_HeroID),m_Sprite.transform.position,m_Transform.rotation) as GameObject;
			if(m_Attack!=null){
				m_Attack.transform.Rotate(Vector3.forward, m_Angle+90);
				m_HeroAttackFarController = m_Attack.GetComponent<HeroAttackFarController>();
				m_HeroAttackFarController.m_HeroID = m_HeroID;
				m_HeroAttackFarController.m_AttackPower = m_Damage;
				m_HeroAttackFarController.m_Level = m_Level.ToString();
				
				// The cooldown restarts only once a projectile exists.
				m_CurrentAttackTime = m_AttackRate;
				
				//播放音乐
				if(m_Sound!="0"){
					// The sound plays on a throwaway object destroyed after the clip's length, so
					// overlapping attacks each get their own source.
					GameObject audioPlayer = new GameObject("AudioPlayer");
					AudioSource source = (AudioSource)audioPlayer.AddComponent("AudioSource");
					source.clip = Resources.Load("Audio/" + m_Sound) as AudioClip;
					source.volume = GameController.effectVolume;
					source.Play();
					Destroy(audioPlayer,source.clip.length);		
				}
			}
			
		}else if(m_AttackType == 1&&attackable){
			// Melee effects spawn one unit toward the heading and are rotated to its bearing (270,
			// 90, 180; Right keeps 0); below they are parented to this hero, so they move with it.
			if(m_CurrentDirection=="Down"){
				m_MeleeTransform = Instantiate(Resources.Load("Prefab/HeroAttack_"+m_AttackPrefabID+"_"+m_HeroID),new Vector3(m_Sprite.transform.position.x, m_Sprite.transform.position.y-1, m_Sprite.transform.position.z),m_Transform.rotation) as GameObject;
				m_MeleeTransform.transform.Rotate(Vector3.forward, 270);
			}else if(m_CurrentDirection=="Up"){
				m_MeleeTransform = Instantiate(Resources.Load("Prefab/HeroAttack_"+m_AttackPrefabID+"_"+m_HeroID),new Vector3(m_Sprite.transform.position.x, m_Sprite.transform.position.y+1, m_Sprite.transform.position.z),m_Transform.rotation) as GameObject;
				m_MeleeTransform.transform.Rotate(Vector3.forward, 90);
			}else if(m_CurrentDirection=="Left"){
				m_MeleeTransform = Instantiate(Resources.Load("Prefab/HeroAttack_"+m_AttackPrefabID+"_"+m_HeroID),new Vector3(m_Sprite.transform.position.x-1, m_Sprite.transform.position.y, m_Sprite.transform.position.z),m_Transform.rotation) as GameObject;
				m_MeleeTransform.transform.Rotate(Vector3.forward, 180);
			}else if(m_CurrentDirection=="Right"){
				m_MeleeTransform = Instantiate(Resources.Load("Prefab/HeroAttack_"+m_AttackPrefabID+"_"+m_HeroID),new Vector3(m_Sprite.transform.position.x+1, m_Sprite.transform.position.y, m_Sprite.transform.position.z),m_Transform.rotation) as GameObject;
			}
			if(m_MeleeTransform!=null){
			m_CurrentAttackTime = m_AttackRate;
			
			m_HeroAttackMeleeController = m_MeleeTransform.GetComponent<HeroAttackMeleeController>();
			m_HeroAttackMeleeController.m_HeroID = m_HeroID;
			m_HeroAttackMeleeController.m_AttackPower = m_Damage;
			m_HeroAttackMeleeController.m_Level = m_Level.ToString();
			m_MeleeTransform.transform.parent = m_Transform;
			
			//播放音乐
			if(m_Sound!="0"){
				GameObject audioPlayer = new GameObject("AudioPlayer");
				AudioSource source = (AudioSource)audioPlayer.AddComponent("AudioSource");
				source.clip = Resources.Load("Audio/" + m_Sound) as AudioClip;
				source.volume = GameController.effectVolume;
				source.Play();
				Destroy(audioPlayer,source.clip.length);		
			}
			}
		}
	}
	
	
	/// <summary>
	/// Scratch colour for changing alpha, since a sprite's color is read and written back as a
	/// whole struct.
	/// </summary>
	private Color m_Color;
	
	/// <summary>
	/// Alpha changes by a fixed step per frame, not per second: the background moves 0.05 and the
	/// highlight 0.2, each clamped to 0..1, so fading in takes 20 and 5 frames. Setting
	/// m_BloodBarEnable again while it is on does not reset the two-second timer.
	/// </summary>
	void ControlBloodBar () {
		//m_BloodBar
		if(m_BloodBarEnable){
			m_Color = m_BloodBarBackground.color;
			m_Color.a += 0.05f;
			if(m_Color.a>1){
				m_Color.a = 1;
			}
			m_BloodBarBackground.color = m_Color;
			m_Color = m_BloodBarHighlight.color;
			m_Color.a += 0.2f;
			if(m_Color.a>1){
				m_Color.a = 1;
			}
			m_BloodBarHighlight.color = m_Color;
		
			m_BloodTime+=Time.deltaTime;
			if(m_BloodTime>2){
				m_BloodTime = 0;
				m_BloodBarEnable = false;			
			}
		}else{
			m_Color = m_BloodBarBackground.color;
			m_Color.a -= 0.05f;
			if(m_Color.a<=0){
				m_Color.a = 0;
			}
			m_BloodBarBackground.color = m_Color;
			m_Color = m_BloodBarHighlight.color;
			m_Color.a -= 0.2f;
			if(m_Color.a<=0){
				m_Color.a = 0;
			}
			m_BloodBarHighlight.color = m_Color;
		}
	}
}
