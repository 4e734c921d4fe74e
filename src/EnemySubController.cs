/*
 * Drives one follower in a chain of enemies that trails a team leader, handling its stats,
 * movement, blinking, health bar, firing and collision with the hero. Start loads stats from
 * GameController.m_HtEnemyInfo under keys made of a stat name and m_EnemyID, scales some of them
 * by the EnemyBuilderController rates, and finds the leader and the members before and after this
 * one through the leader's m_Team list of object names. Each Update applies freezing and spacing
 * to the speed, takes turn commands from the head of m_CommandList, moves and layers the sprite,
 * then calls Attack, EnemyFlash and ControlBloodBar in that order. A collision with a hero member
 * after the spawn blink destroys both and credits kill counters and scores.
 */
using UnityEngine;
using System.Collections;
using System.Data;
using System;

/// <summary>
/// Each instance sits on the "Enemy" child of a team member object; the parent's name identifies it
/// in the leader's m_Team list, and destroying that parent removes the whole member.
/// </summary>
public class EnemySubController : MonoBehaviour {
	public string m_EnemyID;
	public int m_AttackType = 0;//0=Far,1=Melee
	public int m_AttackPrefabID;
	public float m_Hp = 0;
	public float m_CurrentHp = 0;
	public float m_Armor = 0;
	public float m_AttackRate = 0;
	/// <summary>
	/// Width of the firing arc in whole degrees, read in Start; Attack centres it on the facing
	/// direction with half on each side, so 90 allows 45 degrees either way.
	/// </summary>
	private int m_AttackAngle = 0;//哪个角度能攻击主角
	/// <summary>
	/// Cooldown lowered every frame in Update; Attack fires only once it is at or below zero and
	/// then sets it back to m_AttackRate.
	/// </summary>
	public float m_CurrentAttackTime;//当前攻击时间
	/// <summary>
	/// Direction taken from the latest reached command, while m_CurrentDirection is the way the
	/// sprite actually moves; a command opposite to the current way is never applied, so the sprite
	/// keeps going as before.
	/// </summary>
	private string m_Direction = "Down";
	public string m_CurrentDirection = "Down";//当前方向
	public float m_Damage = 0;
	
	public float m_Speed = 0;//移动速度
	/// <summary>
	/// Base speed copied from the leader in Start; m_Speed is rebuilt from it every frame.
	/// </summary>
	public float m_TeamSpeed = 0;//队伍移动速度
	private GameObject m_MeleeTransform;
	private tk2dSpriteAnimator m_Sprite;
	
	public tk2dUIProgressBar m_BloodBar;
	/// <summary>
	/// While true, ControlBloodBar fades the bar in and clears this after about two seconds.
	/// </summary>
	public bool m_BloodBarEnable = false;
	private float m_BloodTime = 0;
	
	/// <summary>
	/// Seconds since spawn, grown in EnemyFlash; until it passes m_FlashTime the enemy blinks,
	/// cannot attack and ignores hero collisions.
	/// </summary>
	public float m_LiveTime = 0;
	public float m_FlashTime = 2;//闪烁时间
	/// <summary>
	/// Grows every frame in EnemyFlash from a start of 1, which is above m_FlashTimeAttack, so the
	/// faster attack blink only shows once this is set back to 0.5 or less.
	/// </summary>
	public float m_AttackTime = 1;//攻击开始时间
	private float m_FlashTimeAttack = 0.5f;//攻击开始时间
	
	/// <summary>
	/// 0 while the sprite alpha is falling, 1 while it is rising.
	/// </summary>
	private int m_FlashDir = 0;
	
	public ArrayList m_CommandList;
	
	public string m_TeamLeader;
	
	/// <summary>
	/// Counted down in EnemyFlash; a collision sets it to 1 so further hero hits in the next second
	/// are ignored.
	/// </summary>
	private float m_ColliderTime = 0;//碰撞计时器
	/// <summary>
	/// Freeze timer lowered every frame in Update; while above zero the enemy stops, skips spacing
	/// changes and does not attack.
	/// </summary>
	public float m_BingTime = 0;
	
	public int m_Score = 0;
	private Transform m_Enemy;
	private EnemyController m_EnemyController;
	private tk2dSprite m_BloodBarBackground ;
	private tk2dClippedSprite m_BloodBarHighlight ;
	private tk2dSprite m_tk2dSprite;
	private Transform m_Transform;
	private Transform m_PreviousEnemy;//队伍中前一个怪物脚本
	private EnemySubController m_PreviousEnemySubController;//队伍中前一个怪物脚本
	private Transform m_NextEnemySub;//队伍中后一个怪的位置
	private GameObject m_Hero;
	private HeroController m_HeroController;
	private Color m_Color;
	private DataRow[] m_Drs;
	private float m_Distance;//和队列首领距离
	private CommandInfo m_Cmd;//移动指令
	private float m_DepthOffset;
	private Vector3 m_ToHero;//角度
	private GameObject m_Attack;
	private float m_Angle;//怪物与主角攻击角度
	private float m_AttackAngle1;
	private float m_AttackAngle2;
	private EnemyAttackFarController m_EnemyAttackFarController;
	private EnemyAttackMeleeController m_EnemyAttackMeleeController;
	private EnemyBuilderController m_EnemyBuilderController;
	private GameObject m_TriggerEnemyDead;
	private SenceController m_SenceController;
	private EnemyDeadController m_TriggerEnemyDeadController;
	private float m_AttactDistance = 3f;
	/// <summary>
	/// 999.999 marks that no distance to the current command has been recorded yet.
	/// </summary>
	private float m_LastDistance = 999.999f;
	void Awake(){
		// Built in Awake, which Unity runs at instantiation before any Start, so commands can be
		// queued before this object's Start runs.
		m_CommandList = new ArrayList();
	}
	void Start () {
		m_SenceController = GameObject.Find("Main Camera").GetComponent<SenceController>();
		m_EnemyBuilderController = GameObject.Find("EnemyBuilder").GetComponent<EnemyBuilderController>();
		m_Sprite = (tk2dSpriteAnimator)GetComponent(typeof(tk2dSpriteAnimator));
		m_tk2dSprite = (tk2dSprite)m_Sprite.transform.GetComponent(typeof(tk2dSprite));
		
		// Both blood bar sprites start fully transparent; ControlBloodBar fades them in later.
		m_BloodBarBackground = (tk2dSprite)m_BloodBar.transform.Find("Background").GetComponent(typeof(tk2dSprite));
		m_BloodBarHighlight = (tk2dClippedSprite)m_BloodBar.transform.Find("Background").Find("ProgressBarHighlight").GetComponent(typeof(tk2dClippedSprite));
		m_Color = m_BloodBarBackground.color;
		m_Color.a = 0;
		m_BloodBarBackground.color = m_Color;
		m_Color = m_BloodBarHighlight.color;
		m_Color.a = 0;
		m_BloodBarHighlight.color = m_Color;
		
		// Each stat lives under a key of stat name, underscore and enemy ID, for example
		// AttackType_3.
		m_AttackType = int.Parse(GameController.m_HtEnemyInfo["AttackType_"+m_EnemyID].ToString());
		m_AttackPrefabID = int.Parse(GameController.m_HtEnemyInfo["AttackPrefabID_"+m_EnemyID].ToString());
		// Hp, Armor and Damage are multiplied by the builder's rates, so a table Hp of 100 with
		// m_HpRate 1.5 gives 150, and current health starts full.
		m_Hp = float.Parse(GameController.m_HtEnemyInfo["Hp_"+m_EnemyID].ToString())*m_EnemyBuilderController.m_HpRate;
		m_CurrentHp = m_Hp;
		m_Armor = float.Parse(GameController.m_HtEnemyInfo["Armor_"+m_EnemyID].ToString())*m_EnemyBuilderController.m_ArmorRate;
		// Only the attack rate is parsed with the invariant culture; the other values use the
		// current culture's number format.
		m_AttackRate = float.Parse(GameController.m_HtEnemyInfo["AttackRate_"+m_EnemyID].ToString(), System.Globalization.CultureInfo.InvariantCulture);
		m_Damage = float.Parse(GameController.m_HtEnemyInfo["Damage_"+m_EnemyID].ToString())*m_EnemyBuilderController.m_DamageRate;
		m_AttackAngle = int.Parse(GameController.m_HtEnemyInfo["AttackAngle_"+m_EnemyID].ToString());
		m_AttactDistance = float.Parse(GameController.m_HtEnemyInfo["AttactDistance_"+m_EnemyID].ToString());
	
		m_Score = int.Parse(GameController.m_HtEnemyInfo["Score_"+m_EnemyID].ToString());
		m_Transform = gameObject.transform;
		// The leader is the "Enemy" child of the object named by m_TeamLeader, and its
		// EnemyController owns the m_Team list of member names used below.
		m_Enemy = GameObject.Find(m_TeamLeader).transform.Find("Enemy");//首领
		m_EnemyController = (EnemyController)m_Enemy.GetComponent(typeof(EnemyController));//首领脚本
		m_Hero = GameObject.Find("Hero");//英雄
		m_HeroController = (HeroController)m_Hero.GetComponent(typeof(HeroController));
		m_Speed = m_EnemyController.m_TeamSpeed; //向主角移动的速度
		m_TeamSpeed = m_Speed;//记录队伍速度
		// Both neighbours are found by looking up this object's parent name in that list.
		LoadPreviousEnemy();//队伍前一个怪物
		LoadNextEnemySub();//队伍后一个怪物
	}
	/// <summary>
	/// Finds the member one slot behind this one; the last member keeps m_NextEnemySub null, and
	/// Update retries the lookup while it is null.
	/// </summary>
	private void LoadNextEnemySub(){
		int lIndex = m_EnemyController.m_Team.IndexOf(m_Transform.parent.name);//怪物在队伍中的位置
		if(m_EnemyController.m_Team.Count > (lIndex+ 1)){
			m_NextEnemySub = GameObject.Find(m_EnemyController.m_Team[(lIndex+1)].ToString()).transform.Find("Enemy");//怪物
		}
	}
	/// <summary>
	/// Finds the member one slot ahead and its controller; slot 0 has none because it follows the
	/// leader directly. Update calls this again once the previous member is destroyed, by which
	/// time the list has shifted.
	/// </summary>
	private void LoadPreviousEnemy(){
		int lIndex = m_EnemyController.m_Team.IndexOf(m_Transform.parent.name);//怪物在队伍中的位置
		if(lIndex> 0){
			m_PreviousEnemy = GameObject.Find(m_EnemyController.m_Team[(lIndex-1)].ToString()).transform.Find("Enemy");//前一个怪物
			m_PreviousEnemySubController = (EnemySubController)m_PreviousEnemy.GetComponent(typeof(EnemySubController));
		}
	}
	void OnTriggerEnter ( Collider other  ) {
		// Only hero members count, and only after the spawn blink and outside the one-second
		// cooldown.
		if (other.tag.CompareTo("HeroSub")==0 && m_ColliderTime <= 0 && m_LiveTime > m_FlashTime) {//闪烁时间之前不与主角碰撞
			// The hero member is removed from the hero team by its parent's name, and that whole
			// parent is destroyed.
			m_HeroController.m_Team.Remove(other.gameObject.transform.parent.name);//头队伍中移除
			Destroy(other.gameObject.transform.parent.gameObject);
			//英雄死亡分解
			GameObject heroDestroy=(GameObject)Instantiate(Resources.Load("Prefab/HeroDead"),new Vector3(other.transform.position.x,other.transform.position.y,-0.99f),Quaternion.identity);
			
			// Destroy takes effect at the end of the frame, so the rest of this handler still runs
			// after this enemy's parent is scheduled for removal.
			m_EnemyController.m_Team.Remove(gameObject.transform.parent.transform.name);//从队伍中移除
			Destroy(gameObject.transform.parent.gameObject);
			//建造工具新加分解效果
			m_TriggerEnemyDead = (GameObject)Instantiate(Resources.Load("Prefab/EnemyDead"),new Vector3(other.transform.position.x,other.transform.position.y,-0.99f),Quaternion.identity);
			m_TriggerEnemyDeadController = m_TriggerEnemyDead.GetComponent<EnemyDeadController>();
			m_TriggerEnemyDeadController.isBuilderTool = true;
			m_TriggerEnemyDeadController.m_EnemyID = m_EnemyID;//敌人死亡id
			//怪物击杀主角积分
			m_SenceController.m_Kill += 1;
			m_SenceController.m_Score+=m_Score;
			GameController.m_SingleScore += m_Score;
			GameController.m_ScoreSum += m_Score;
			// Per-map counters keyed by m_MapID; map 1 raises two of them.
			if(GameController.m_MapID=="1"){
				GameController.AddKillMap1Sum();
				GameController.AddKillMap1Sum2();
			}
			if(GameController.m_MapID=="2"){
				GameController.AddKillMap2Sum();
			}
			if(GameController.m_MapID=="4"){
				GameController.AddKillMap4Sum();
			}
			if(GameController.m_MapID=="3"){
				GameController.AddKillMap3Sum();
			}
			if(m_EnemyID=="3"){
				GameController.AddKillZZGSum();
			}
			// Extra counters apply when the enemy was frozen or when the hero's matching tooltip
			// flags are set.
			if(m_BingTime>0){
				GameController.AddBingKillSum();
			}
			if(m_HeroController.m_ToolTipController_Dlw.m_TipEnable){
				GameController.AddDlwKillSum();
			}
			if(m_HeroController.m_ToolTipController_Sj.m_TipEnable){
				GameController.AddSjKillSum();
			}
			if(m_HeroController.m_ToolTipController_Lbx.m_TipEnable){
				GameController.AddLbxKillSum();
			}
			GameController.m_KillSum++;
			// Per-enemy kill counts are kept as strings, so the value is parsed, raised and stored
			// back, turning "4" into "5".
			GameController.m_Kill["Kill"+m_EnemyID]=(int.Parse(GameController.m_Kill["Kill"+m_EnemyID].ToString())+1).ToString();
			GameController.AddAchieveKillNumber(m_EnemyID);
			GameController.AddAchieveKillSum();
			// Blocks repeat triggers from other hero members before the pending Destroy completes.
			m_ColliderTime = 1f;//碰撞后1秒钟内不能碰撞
		}
	}
	void Update () {
		// The timer keeps falling below zero; only whether it is above zero matters.
		m_BingTime -= Time.deltaTime;//冰冻时间减少
		if(m_BingTime>0){
			m_Speed = 0;
		}else{
			m_Speed = m_TeamSpeed;
		}
		// Slot 0 keeps its spacing against the leader, every later slot against the member ahead.
		int lIndex = m_EnemyController.m_Team.IndexOf(m_Transform.parent.name);//怪物在队伍中的位置
		if(lIndex==0){
			// Vector2.Distance ignores z, so the depth offsets set below do not affect the
			// spacing.
			m_Distance = Vector2.Distance(m_Enemy.position,m_Sprite.transform.position);
			if(m_EnemyController.m_CurrentDirection == m_CurrentDirection && m_BingTime<=0)//同一直线上,并且前面怪物不是冰冻状态
			{
				// Only when both move the same way: closer than 1.57 slows by 1, farther than 1.58
				// speeds up by 1, in between keeps base speed; with base 3, a gap of 1.2 gives 2
				// and a gap of 2.0 gives 4.
				if(m_Distance<1.57f){//带怪前进
					m_Speed = m_TeamSpeed - 1f;//与队长距离越近横向速度越慢
				}else if(m_Distance > 1.58f)
				{
					m_Speed = m_TeamSpeed +1f;//与队长距离越近横向速度越慢
				}else{
					m_Speed = m_TeamSpeed;
				}
			}
		}else{
			// A destroyed Unity object compares equal to null, so this picks up the new member
			// ahead after the list has shifted.
			if(m_PreviousEnemy==null){//放一下，第一个怪物可能会被碰死
				LoadPreviousEnemy();
			}
			if(m_PreviousEnemy!=null){
				m_Distance = Vector2.Distance(m_PreviousEnemy.position,m_Sprite.transform.position);//无队首地方领队是前一个敌人
				if(m_PreviousEnemySubController.m_CurrentDirection == m_CurrentDirection && m_BingTime<=0)//同一直线上
				{
					if(m_Distance <1.57f)
					{
						m_Speed = m_TeamSpeed - 1f;//与队长距离越近横向速度越慢
					}else if(m_Distance > 1.58f)
					{
						m_Speed = m_TeamSpeed + 1f;//与队长距离越近横向速度越慢
					}else{
						m_Speed = m_TeamSpeed;
					}
				}
			}
		}
		// m_Distance is reused from here on as the gap to the next command point.
		m_Distance = 0;//移动间距
		if(m_CommandList.Count>0)//读取新方向后清除前面的指令
		{
			// Commands are taken in order from the head; each holds a point and the direction to
			// take there.
			m_Cmd = (CommandInfo)m_CommandList[0];//第一条消息
			m_Distance = Vector2.Distance(m_Cmd.Position,this.transform.position);//与第一个指令距离
			// Arriving within 0.05 of the point adopts its direction, drops the command and snaps
			// the sprite onto the point at z -1, so the turn happens exactly where the command was
			// placed.
			if(m_Distance < 0.05f){
				m_Direction = m_Cmd.Direction;
				m_CommandList.RemoveAt(0);//接到新的方向移除以前的方向
				m_Sprite.transform.position = new Vector3(m_Cmd.Position.x, m_Cmd.Position.y ,-1);//接到新的方向调整位置
				m_LastDistance = 999.999f;
			}
			else if(m_LastDistance != 999.999f && m_Distance > m_LastDistance){
				m_Direction = m_Cmd.Direction;
				m_CommandList.RemoveAt(0);//接到新的方向移除以前的方向
				m_Sprite.transform.position = new Vector3(m_Cmd.Position.x, m_Cmd.Position.y ,-1);//接到新的方向调整位置
				m_LastDistance = 999.999f;
			}else{
				// Otherwise remember this gap for the next frame's overshoot test.
				m_LastDistance = m_Distance;
			}
		}
		if(m_Direction=="Down")
		{
			if(m_CurrentDirection=="Up")
			{
				// A reversal is not taken: the sprite keeps moving up and m_CurrentDirection stays
				// Up.
				m_Sprite.transform.Translate(new Vector3(0,(m_Speed*Time.deltaTime), 0),Space.World);
			}else{
				int lEnemyIndex =m_EnemyController.m_Team.IndexOf(m_Transform.parent.name) + 1;
				m_DepthOffset = float.Parse(lEnemyIndex<10 ? "0.00"+lEnemyIndex : "0.0"+lEnemyIndex, System.Globalization.CultureInfo.InvariantCulture);
				// Depth offset comes from the team slot: index 0 gives "0.001" and index 11 gives
				// "0.012", read with a dot in every locale. The member facing Down sits slightly
				// further from the camera than -1.
				m_Sprite.transform.position = new Vector3(m_Sprite.transform.position.x, m_Sprite.transform.position.y ,-1+ m_DepthOffset);
				if(m_NextEnemySub==null)
				{
					LoadNextEnemySub();
				}
				if(m_NextEnemySub!=null)
				{
					// The member behind is set 0.001 further along z than this one, keeping a
					// fixed layering between neighbours while moving down.
					m_NextEnemySub.position = new Vector3(m_NextEnemySub.position.x, m_NextEnemySub.position.y,m_Sprite.transform.position.z+0.001f);
				}
				m_Sprite.Play("Enemy_"+m_EnemyID+"_Down");
				m_Sprite.transform.Translate(new Vector3(0, -m_Speed * Time.deltaTime, 0), Space.World);
				m_CurrentDirection = "Down";
			}
		}else if(m_Direction == "Up")
		{
			if(m_CurrentDirection == "Down")
			{
				m_Sprite.transform.Translate(new Vector3(0,-m_Speed*Time.deltaTime, 0),Space.World);
			}else{
				int lEnemyIndex =m_EnemyController.m_Team.IndexOf(m_Transform.parent.name) + 1;
				m_DepthOffset = float.Parse(lEnemyIndex<10 ? "0.00"+lEnemyIndex : "0.0"+lEnemyIndex, System.Globalization.CultureInfo.InvariantCulture);
				// Moving up, the offset is subtracted instead, so slot 2 sits at z -1.003 and the
				// member behind 0.001 lower still, the opposite layering to the Down branch.
				m_Sprite.transform.position = new Vector3(m_Sprite.transform.position.x, m_Sprite.transform.position.y ,-1- m_DepthOffset);
				if(m_NextEnemySub==null)
				{
					LoadNextEnemySub();
				}
				if(m_NextEnemySub!=null)
				{
					m_NextEnemySub.position = new Vector3(m_NextEnemySub.position.x, m_NextEnemySub.position.y,m_Sprite.transform.position.z-0.001f);
				}
				// The clip name is built from the enemy ID and direction, such as Enemy_3_Up.
				m_Sprite.Play("Enemy_"+m_EnemyID+"_Up");
				m_Sprite.transform.Translate(new Vector3(0, m_Speed * Time.deltaTime, 0), Space.World);
				m_CurrentDirection = "Up";
			}
		}
		// Horizontal moves change animation and direction but leave z unchanged.
		if(m_Direction == "Left")
		{
			if(m_CurrentDirection == "Right")
			{
				m_Sprite.transform.Translate(new Vector3(m_Speed*Time.deltaTime,0, 0),Space.World);
			}else{
				m_Sprite.Play("Enemy_"+m_EnemyID+"_Left");
				m_Sprite.transform.Translate(new Vector3(-m_Speed * Time.deltaTime, 0, 0), Space.World);
				m_CurrentDirection = "Left";
			}
		}
		if(m_Direction == "Right")
		{
			if(m_CurrentDirection == "Left")
			{
				m_Sprite.transform.Translate(new Vector3(-m_Speed*Time.deltaTime,0, 0),Space.World);
			}else{
				m_Sprite.Play("Enemy_"+m_EnemyID+"_Right");
				m_Sprite.transform.Translate(new Vector3(m_Speed * Time.deltaTime, 0, 0), Space.World);
				m_CurrentDirection = "Right";
			}
		}
		m_CurrentAttackTime -= Time.deltaTime;
		// A destroyed hero compares equal to null, which stops attacks; frozen enemies do not
		// attack either.
		if(m_Hero!=null && m_BingTime<=0){
			Attack();//攻击
		}
		EnemyFlash();//闪烁
		ControlBloodBar();//控制血条
	}
	/// <summary>
	/// Fades per frame rather than per second: the background gains 0.05 alpha each frame and the
	/// highlight 0.2, reaching full alpha after 20 and 5 frames, both clamped to 1.
	/// </summary>
	private void ControlBloodBar()
	{
		if(m_BloodBarEnable)
		{
			m_Color = m_BloodBarBackground.color;
			m_Color.a += 0.05f;
			if(m_Color.a>1)
			{
				m_Color.a = 1;
			}
			m_BloodBarBackground.color = m_Color;
			
			m_Color = m_BloodBarHighlight.color;
			m_Color.a += 0.2f;
			if(m_Color.a>1)
			{
				m_Color.a = 1;
			}
			m_BloodBarHighlight.color = m_Color;
			
			// The visible spell is counted in seconds; after 2 the flag clears and the bar fades
			// out at the same per-frame rates. Setting the flag again while it is still true does
			// not restart the count.
			m_BloodTime += Time.deltaTime;
			if(m_BloodTime>2)
			{
				m_BloodTime = 0;
				m_BloodBarEnable = false;
			}
			
		}else{
			
			m_Color = m_BloodBarBackground.color;
			m_Color.a -= 0.05f;
			if(m_Color.a <= 0)
			{
				m_Color.a = 0;
			}
			m_BloodBarBackground.color = m_Color;
			
			m_Color = m_BloodBarHighlight.color;
			m_Color.a -= 0.2f;
			if(m_Color.a <= 0)
			{
				m_Color.a = 0;
			}
			m_BloodBarHighlight.color = m_Color;
			
		}
	}
	//颜色变淡效果
	private void EnemyFlash(){
		// Besides blinking, this advances the live, collision and attack timers, so it has to run
		// every frame.
		m_LiveTime += Time.deltaTime;//怪物存活时间
		m_ColliderTime -= Time.deltaTime;
		m_AttackTime += Time.deltaTime;
		// During the spawn blink alpha moves 0.1 per frame, sweeping between 0 and 1 every 10
		// frames, with m_FlashDir flipping at each end.
		if(m_LiveTime <= m_FlashTime){//怪物闪烁时间
			if(m_FlashDir==0){
				m_Color = m_tk2dSprite.color;
				m_Color.a -= 0.1f;
				if(m_Color.a<=0){
					m_Color.a=0;
					m_FlashDir = 1;
				}
				m_tk2dSprite.color = m_Color;
			}else{
				m_Color = m_tk2dSprite.color;
				m_Color.a += 0.1f;
				if(m_Color.a>1){
					m_Color.a=1;
					m_FlashDir = 0;
				}
				m_tk2dSprite.color = m_Color;
			}
		}else if(m_AttackTime <= m_FlashTimeAttack){//开始攻击
			if(m_FlashDir==0){
				m_Color = m_tk2dSprite.color;
				m_Color.a -= 0.2f;
				if(m_Color.a<=0){
					m_Color.a = 0;
					m_FlashDir = 1;
				}
				m_tk2dSprite.color = m_Color;
			}else{
				m_Color = m_tk2dSprite.color;
				m_Color.a += 0.2f;
				if(m_Color.a>1){
					m_Color.a = 1;
					m_FlashDir = 0;
				}
				m_tk2dSprite.color = m_Color;
			}
		}else{
			// Outside both blinks alpha is forced to 1, which also restores full opacity if a
			// blink ended mid-fade.
			m_Color = m_tk2dSprite.color;
			m_Color.a = 1;
			m_tk2dSprite.color = m_Color;
		}
	}
	/// <summary>
	/// Fires at most once per cooldown, only in range and after the spawn blink; range uses full 3D
	/// distance here, unlike the 2D spacing checks.
	/// </summary>
	private void Attack(){//开火	
		m_Distance = Vector3.Distance(m_Sprite.transform.position, m_Hero.transform.position);
		if(m_Distance > m_AttactDistance || m_CurrentAttackTime > 0 || m_LiveTime < m_FlashTime){//在角色攻击距离以外不攻击;m_CurrentAttackTime攻击频率发射间隔
			return;
		}
		m_ToHero = m_Hero.transform.position - m_Sprite.transform.position;//主角与地方角度
		// Vector3.Angle gives 0 to 180 without sign, so a hero below is mirrored to 360 minus
		// that, giving 0 to 360 counterclockwise from the right; a hero straight below gives 270.
		m_Angle = Vector3.Angle(m_ToHero, Vector3.right);
		if(m_Hero.transform.position.y< m_Sprite.transform.position.y){
			m_Angle = 360-m_Angle;
		}
		m_Attack = null;
		m_AttackAngle1 = 0;
		m_AttackAngle2 = 0;
		// The arc is centred on the facing direction: 90 for Up, 180 for Left, 270 for Down, 0 for
		// Right; with a width of 90 facing Right the bounds become 315 and 45.
		if(m_CurrentDirection == "Up")//向上开枪
		{
				m_AttackAngle1 = 90-m_AttackAngle*0.5f;//个攻角度
				if(m_AttackAngle1<0)
				{
					m_AttackAngle1 = 360+m_AttackAngle1;
				}
				m_AttackAngle2 = 90+m_AttackAngle*0.5f;
				if(m_AttackAngle2 > 360)
				{
					m_AttackAngle2 = m_AttackAngle2-360;
				}
		}else if(m_CurrentDirection == "Left")
		{
				m_AttackAngle1 = 180-m_AttackAngle*0.5f;{
					if(m_AttackAngle1<0)
					{
						m_AttackAngle1 = 180+m_AttackAngle1;
					}
				}
				m_AttackAngle2 = 180+m_AttackAngle*0.5f;
				if(m_AttackAngle2 > 360)
				{
					m_AttackAngle2 = m_AttackAngle2-360;
				}
				
		}else if(m_CurrentDirection == "Down")//向下开枪
		{
				m_AttackAngle1 = 270-m_AttackAngle*0.5f;
				if(m_AttackAngle1<0)
				{
					m_AttackAngle1 = 270+m_AttackAngle1;
				}
				m_AttackAngle2 = 270+m_AttackAngle*0.5f;
				if(m_AttackAngle2 > 360)
				{
					m_AttackAngle2 = m_AttackAngle2-360;
				}
		}else if(m_CurrentDirection == "Right")
		{
				m_AttackAngle1 = 0-m_AttackAngle*0.5f;
				if(m_AttackAngle1<0)
				{
					m_AttackAngle1 = 360+m_AttackAngle1;
				}
				m_AttackAngle2 = 0+m_AttackAngle*0.5f;
				if(m_AttackAngle2 > 360)
				{
					m_AttackAngle2 = m_AttackAngle2-360;
				}
		}
		// Set when the hero angle falls inside the arc.
		bool lFanKao = false;
		// When the arc wraps past 0 degrees, the lower bound is above the upper one and the hero
		// must lie above the lower or below the upper bound.
		if(m_AttackAngle1 < m_AttackAngle2){
				if(m_Angle>=m_AttackAngle1 && m_Angle<=m_AttackAngle2)//在攻击方向则开始攻击
				{
					lFanKao = true;
				}
		}else{
				if(m_Angle>=m_AttackAngle1 || m_Angle<=m_AttackAngle2)//在攻击方向则开始攻击
				{
					lFanKao = true;
				}
		}
		//远程攻击
		if(m_AttackType == 0 && lFanKao)//远程攻击
		{
				// The prefab path joins the attack prefab ID and map ID, such as
				// Prefab/EnemyAttack2Map1, and the shot starts at the sprite's position.
				m_Attack = (GameObject)Instantiate(Resources.Load("Prefab/EnemyAttack"+m_AttackPrefabID+"Map"+GameController.m_MapID),m_Sprite.transform.position,m_Transform.rotation);//远程
				if(m_Attack != null)
				{
					// The shot is turned by the hero angle plus 90 about z, so a hero directly to
					// the right gives a 90 degree turn.
					m_Attack.transform.Rotate(Vector3.forward,m_Angle+90);//发射方向
					m_EnemyAttackFarController = (EnemyAttackFarController)m_Attack.GetComponent(typeof(EnemyAttackFarController));
					m_EnemyAttackFarController.m_EnemyID = m_EnemyID;
					m_EnemyAttackFarController.m_AttackPower = m_Damage;
					// The cooldown restarts only after a shot is created.
					m_CurrentAttackTime = m_AttackRate;
				}
		}else if(m_AttackType == 1 && lFanKao)//近程枪
		{
				
				// Melee attacks ignore the exact hero angle: they spawn one unit ahead in the
				// facing direction and turn 270, 90 or 180 for Down, Up and Left, with Right left
				// unturned.
				if(m_CurrentDirection == "Down")
				{
					m_MeleeTransform = (GameObject)Instantiate(Resources.Load("Prefab/EnemyAttack"+m_AttackPrefabID+"Map"+GameController.m_MapID),new Vector3(m_Sprite.transform.position.x,m_Sprite.transform.position.y-1,m_Sprite.transform.position.z),m_Transform.rotation);//近程
					m_MeleeTransform.transform.Rotate(Vector3.forward,270);//发射方向
				}else if(m_CurrentDirection == "Up")
				{
					m_MeleeTransform = (GameObject)Instantiate(Resources.Load("Prefab/EnemyAttack"+m_AttackPrefabID+"Map"+GameController.m_MapID),new Vector3(m_Sprite.transform.position.x,m_Sprite.transform.position.y+1,m_Sprite.transform.position.z),m_Transform.rotation);//近程
					m_MeleeTransform.transform.Rotate(Vector3.forward,90);//发射方向
				}else if(m_CurrentDirection == "Left")
				{
					m_MeleeTransform = (GameObject)Instantiate(Resources.Load("Prefab/EnemyAttack"+m_AttackPrefabID+"Map"+GameController.m_MapID),new Vector3(m_Sprite.transform.position.x-1,m_Sprite.transform.position.y,m_Sprite.transform.position.z),m_Transform.rotation);//近程
					m_MeleeTransform.transform.Rotate(Vector3.forward,180);//发射方向	
				}else if(m_CurrentDirection == "Right"){
					m_MeleeTransform = (GameObject)Instantiate(Resources.Load("Prefab/EnemyAttack"+m_AttackPrefabID+"Map"+GameController.m_MapID),new Vector3(m_Sprite.transform.position.x+1,m_Sprite.transform.position.y,m_Sprite.transform.position.z),m_Transform.rotation);//近程	
				}
				if(m_MeleeTransform != null)
				{
					m_CurrentAttackTime = m_AttackRate;
					m_EnemyAttackMeleeController = (EnemyAttackMeleeController)m_MeleeTransform.GetComponent(typeof(EnemyAttackMeleeController));
					m_EnemyAttackMeleeController.m_EnemyID = m_EnemyID;
					m_EnemyAttackMeleeController.m_AttackPower = m_Damage;
					// Parented to this enemy so the attack follows it as it moves.
					m_MeleeTransform.transform.parent = m_Transform;//在原来对象下
				}		
		}
	}
}
