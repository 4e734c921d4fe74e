/*
 * Drives the player hero for one run. Awake reads the hero's stats from GameController tables
 * keyed by hero ID and level. Start wires the swipe handler and finds the scene and UI objects.
 * Swipes only set a requested direction. Each Update turns that request into movement of the hero
 * and camera, queues turn commands for the followers named in m_Team, then runs Attack,
 * ControlBloodBar and ChangeMap in that order. OnTriggerEnter handles death, pickups, recruiting
 * followers, doors and collisions with the hero's own followers. It shares state with Update
 * through the power-up flags on the ToolTipController fields, m_NewMapID and the cooldown timers.
 */
using System;
using System.Data;
using System.Collections;
using UnityEngine;

////////////////////////////////////
//Control Player State
///////////////////////////////////

public class HeroController : MonoBehaviour
{
    public string m_HeroID;                          //玩家角色ID
    /// <summary>
    /// Swipes write only m_Direction. Update copies it into m_CurrentDirection when the hero
    /// actually turns, and it never does so for a request opposite to the current motion.
    /// </summary>
    public string m_Direction        = "Down";       //运动方向
    public string m_CurrentDirection = "Down";       //当前运动方向
    /// <summary>
    /// Attack branches on this value. 0 spawns a projectile rotated toward the target. 1 spawns an
    /// effect one unit ahead of the hero and parents it to the hero.
    /// </summary>
    private int   m_AttackType       = 0;            //攻击类型，0是远程，1是近战
    private int   m_AttackPrefabID   = 0;            //攻击道具ID            
    public  float m_Hp               = 0.0f;         //玩家角色生命值
    public  float m_CurrentHp        = 0.0f;         //当前生命值
    public  int   m_Armor            = 0;            //玩家角色护甲
    /// <summary>
    /// Cooldown copied into m_CurrentAttackTime after each attack. Update sets it to m_AttackRate,
    /// or to half of it while the Sj power-up is enabled.
    /// </summary>
    private float m_CurrentAttackRate= 0.0f;         //当前攻击速率
    private float m_AttackRate       = 0.0f;         //玩家角色攻击速率
    /// <summary>
    /// Update lowers this by Time.deltaTime every frame, and Attack does nothing while it is still
    /// above zero.
    /// </summary>
    private float m_CurrentAttackTime= 0.0f;         //当前攻击累计时间
    /// <summary>
    /// Only enemies no farther than this are considered targets. Awake overwrites the default of 8
    /// from the hero table.
    /// </summary>
    private float m_AttactDistance   = 8.0f;         //攻击距离
    /// <summary>
    /// Full width in degrees of the firing cone, centered on the facing direction. Attack uses half
    /// of it on each side.
    /// </summary>
    private int   m_AttackAngle      = 0;            //玩家角色攻击角度
    /// <summary>
    /// Damage handed to each spawned attack. Update sets it to m_Damage, or to twice that while the
    /// Dlw power-up is enabled.
    /// </summary>
    private int   m_CurrentDamage    = 0;            //当前伤害
    private int   m_Damage           = 0;            //玩家角色攻击力
    /// <summary>
    /// Counts down by Time.deltaTime in Update, and the hero moves at half speed while it is
    /// positive. New followers copy the current value when they join.
    /// </summary>
    public  float m_BingTime         = 0.0f;         //冰冻时间
    public  float m_Speed            = 0.0f;         //玩家角色移动速度
    /// <summary>
    /// Base speed. Update recomputes m_Speed from it every frame, so setting this to zero is what
    /// keeps the hero stopped after death.
    /// </summary>
    public  float m_TeamSpeed        = 0.0f;         //战队速度
    private int   m_Level            = 0;            //玩家角色等级
    private GameObject m_Camera      = null;         //GameObject - 摄像头    
    protected                  tk2dSpriteAnimator m_Sprite               = null;         //tk2dSpriteAnimator - 玩家动画组
    /// <summary>
    /// Holds the GameObject names (strings) of the follower root objects, oldest first. Every use
    /// looks the object up again with GameObject.Find and then takes its "Hero" child.
    /// </summary>
    [HideInInspector]public    ArrayList          m_Team                 = new ArrayList();     //ArrayList - 跟随队伍
    /// <summary>
    /// Starts at 1 and only ever grows. Each recruited follower's name gets the current value as a
    /// suffix before it is incremented, so follower names stay distinct. ChangeMap also uses it in
    /// enemy names.
    /// </summary>
    private int                m_TeamCount            = 1;            //队伍人数
    public tk2dUIProgressBar   m_BloodBar             = null;         //tk2dUIProgressBar - 玩家血条
    public bool                m_BloodBarEnable       = false;        //玩家血条显示开关
    /// <summary>
    /// Seconds the blood bar has been in its visible state. ControlBloodBar resets it once it
    /// passes 2.
    /// </summary>
    private float              m_BloodTime            = 0.0f;         //血条显示时间
    private SenceController    m_SenceController      = null;         //SenceController - 场景控制器
    /// <summary>
    /// Set to 1 second when a follower is cut off by the hero and lowered by Time.deltaTime each
    /// frame. A further cut happens only once it is zero or below.
    /// </summary>
    private float              m_ColliderTime         = 0.0f;         //碰撞时间
    private GameObject         m_MeleeTransform       = null;         //GameObject - 近战攻击效果    
    private Transform          m_Dlw                  = null;         //Transform - 大力丸图片
    public  ToolTipController  m_ToolTipController_Dlw   = null;      //ToolTipController - 大力丸提示
    private Transform          m_Sj                   = null;         //Transform - 双箭图片
    public  ToolTipController  m_ToolTipController_Sj    = null;      //ToolTipController - 双箭提示
    private Transform          m_Xcq                  = null;         //Transform - 吸尘器图片
    public  ToolTipController  m_ToolTipController_Xcq   = null;     //ToolTipController - 吸尘器提示
    private Transform          m_Coins2               = null;         //Transform - 金币加倍图片
    public  ToolTipController  m_ToolTipController_Coins2 = null;    //ToolTipController - 金币加倍提示
    private Transform          m_Lbx                  = null;         //Transform - 流冰泻图片
    public  ToolTipController  m_ToolTipController_Lbx   = null;     //ToolTipController - 流冰泻提示
    /// <summary>
    /// Set from the tool table's Fence column when a Gtdp shield is picked up. OnTriggerEnter
    /// treats a positive value as meaning a shield child may already exist.
    /// </summary>
    public  int                m_GtdpNum              = 0;            //Int - 跟踪盾牌数
    private tk2dSprite         m_MapSprite            = null;         //Tk2dSprite - 地图精灵
    /// <summary>
    /// Phase of the map switch: 0 while the old map fades out (or no switch is running), 1 while
    /// the new map fades in.
    /// </summary>
    private int                m_MapFlashDir          = 0;            //Int - 地图闪动方向
    /// <summary>
    /// Stays null until a door is touched. ChangeMap is called with it every frame and returns
    /// immediately while it is null.
    /// </summary>
    private string             m_NewMapID             = null;         //String - 新地图ID
    private int                m_HeroSubToolHashCode  = 0;            //Int - 随从遇到道具HashCode
    /// <summary>
    /// A value of "0" means attacks play no sound. Any other value names a clip under Audio/.
    /// </summary>
    private string             m_Sound                = null;         //String - 攻击音效
    private HeroSubController  m_HeroSubController    = null;         //HeroSubController - 随从控制器
    private Color              m_Color;                               //Color - 颜色    
    private GameObject         m_HeroSub              = null;         //GameObject - 第一个随从
    private Transform          m_TransformHeroSub     = null;         //Transform - 随从
    private CommandInfo        m_Cmd                  = null;         //CommandInfo - 随从转向指令
    /// <summary>
    /// The fields from here to m_AttackAngle2 are scratch state for Attack and Update. Each call
    /// overwrites them, so they carry no meaning between frames.
    /// </summary>
    private GameObject[]       m_Enemys               = null;         //GameObject[] - 敌人列表
    private GameObject         m_Enemy                = null;         //GameObject - 攻击目标
    private float              m_Distance             = 0.0f;         //与敌人的距离
    private float              m_MinDistance          = 0.0f;         //最近距离
    private Vector3            m_Pos;                                 //Vector3 - 位置
    /// <summary>
    /// Target direction in degrees from 0 to 360, measured counterclockwise from world +x, as
    /// computed in Attack.
    /// </summary>
    private float              m_Angle                = 0.0f;         //怪物和玩家的角度
    private GameObject         m_Attack               = null;         //GameObject - 远程攻击效果
    private float              m_AttackAngle1         = 0.0f;         //攻击角度下限
    private float              m_AttackAngle2         = 0.0f;         //攻击角度上限
    private HeroAttackFarController   m_HeroAttackFarController   = null;  //远程攻击控制器
    private HeroAttackMeleeController m_HeroAttackMeleeController = null;  //近战攻击控制器
    private Transform          m_Transform            = null;         //Transform - 玩家
    /// <summary>
    /// The m_Trigger fields are scratch variables for the branches of OnTriggerEnter. Each branch
    /// reassigns the ones it uses before reading them.
    /// </summary>
    private EnemyController    m_TriggerEnemyController    = null;    //碰撞 - 怪物控制器
    private EnemySubController m_TriggerEnemySubController = null;    //碰撞 - 随从怪物控制器
    private DataRow[]          m_TriggerDrs           = null;         //碰撞 - 道具数据
    private GameObject         m_TriggerTool          = null;         //碰撞 - 生成的物体
    private Transform          m_TriggerGtdp          = null;         //碰撞 - 跟踪盾牌
    private tk2dSprite         m_TriggerGtdpSprite    = null;         //碰撞 - 跟踪盾牌精灵
    private GameObject[]       m_TriggerEnemys        = null;         //碰撞 - 怪物列表
    private BingController     m_TriggerBing          = null;         //碰撞 - 冰冻控制器
    private ToolController     m_TriggerToolController = null;        //碰撞 - 道具控制器
    private Transform          m_TriggerLastHero      = null;         //碰撞 - 队尾角色
    private Vector3            m_TriggerVector3;                      //碰撞 - 队尾位置
    private ArrayList          m_TriggerList          = null;         //碰撞 - 队尾指令列表
    private Transform          m_TriggerHeroSub       = null;         //碰撞 - 随从
    private HeroSubController  m_TirggerHeroSubController = null;     //碰撞 - 随从控制器
    private CommandInfo        m_TriggerCommandInfo   = null;         //碰撞 - 指令
    private tk2dSprite         m_TirggerHeroSubSprite = null;         //碰撞 - 随从精灵
    
    ////////////////////////////////// 
    //当turn actived状态变为actived，调用此函数
    ////////////////////////////////////
	void Awake () 
    {
        // Releases unused resources and forces a garbage collection before any hero data or
        // prefabs are loaded.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        //初始胡随从
        for( int i=0; i<GameController.m_HeroUnLock.Count; i++ )
        {
            if( GameController.m_HeroUnLock[("HeroUnLock"+i)].ToString() == "1" )
            { 
                // The copy is placed far off at (100,100,100) with zero speed and level 0, and it
                // is never added to m_Team. It takes no part in the team logic and is destroyed
                // after half a second.
                GameObject PrefabHeroSub = (GameObject)Instantiate( Resources.Load("Prefab/HeroSub"+i) , new Vector3(100,100,100), Quaternion.identity );
                m_HeroSubController = PrefabHeroSub.transform.Find("Hero").GetComponent<HeroSubController>();
                
                m_HeroSubController.m_Direction          = m_Direction;
                m_HeroSubController.m_CurrentDirection   = m_CurrentDirection;
                m_HeroSubController.m_Speed              = 0.0f;
                m_HeroSubController.m_TeamSpeed          = 0.0f;
                
                m_HeroSubController.m_HeroID = i.ToString();
                m_HeroSubController.m_Level  = 0;
                                      
                Destroy( PrefabHeroSub,0.5f );
            }
        }
        //背影音乐
        GameController.m_Audio.GetComponent<AudioSource>().Stop();
        
        // Mission progress is advanced once per run, as the hero awakens.
        GameController.MoveNextMission();
        
        //角色初始化  
        m_HeroID          = GameController.m_HeroID;
        // The hero's level comes in two steps. First m_HeroLevel["HeroLevel"+id] is read, then the
        // key "Level_"+id+"_"+thatValue is looked up. For hero "3" with HeroLevel3 = 2 the key is
        // "Level_3_2". If that holds 5, every later stat uses the suffix "_3_5", for example
        // "Hp_3_5".
        m_Level           = int.Parse( GameController.m_HtHeroInfo[("Level_"+m_HeroID+"_"+GameController.m_HeroLevel[("HeroLevel"+m_HeroID)])].ToString() );
        m_AttackType      = int.Parse( GameController.m_HtHeroInfo[("AttackType_"+m_HeroID+"_"+m_Level)].ToString() );
        m_AttackPrefabID  = int.Parse( GameController.m_HtHeroInfo[("AttackPrefabID_"+m_HeroID+"_"+m_Level)].ToString() );
        m_Hp              = float.Parse( GameController.m_HtHeroInfo[("Hp_"+m_HeroID+"_"+m_Level)].ToString() );
        // The run starts at full health, and current rate and damage start at their base values.
        // Update later changes rate and damage with power-ups.
        m_CurrentHp       = m_Hp;
	    m_Armor           = int.Parse( GameController.m_HtHeroInfo[("Armor_"+m_HeroID+"_"+m_Level)].ToString() );
        // AttackRate and AttactDistance are parsed with the invariant culture, so a value such as
        // "0.8" reads the same on any device locale. Hp and Speed use the current culture instead.
        m_AttackRate      = float.Parse( GameController.m_HtHeroInfo[("AttackRate_"+m_HeroID+"_"+m_Level)].ToString(), System.Globalization.CultureInfo.InvariantCulture );
        m_CurrentAttackRate = m_AttackRate;
        m_Damage          = int.Parse( GameController.m_HtHeroInfo[("Damage_"+m_HeroID+"_"+m_Level)].ToString() ); 
        m_CurrentDamage   = m_Damage;
        m_AttackAngle     = int.Parse( GameController.m_HtHeroInfo[("AttackAngle_"+m_HeroID+"_"+m_Level)].ToString() );
        m_Speed           = float.Parse( GameController.m_HtHeroInfo[("Speed_"+m_HeroID+"_"+m_Level)].ToString() );
        m_TeamSpeed       = m_Speed;
        
        m_AttactDistance  = float.Parse( GameController.m_HtHeroInfo[("AttactDistance_"+m_HeroID+"_"+m_Level)].ToString(), System.Globalization.CultureInfo.InvariantCulture );
        
        // A hero whose table entry is "0" plays no attack sound, as checked in Attack.
        m_Sound = GameController.m_HtHeroInfo[("sound1_"+m_HeroID+"_"+m_Level)].ToString();
	}
    
    ////////////////////////////////// 
    //初始化
    ////////////////////////////////////
    void Start () 
    { 
        // Swipes on this object's SwipeRecognizer now call swipe_OnGesture, which only changes
        // m_Direction.
        gameObject.GetComponent<SwipeRecognizer>().OnGesture += swipe_OnGesture;
        m_Sprite = gameObject.GetComponent<tk2dSpriteAnimator>();
        m_Camera = GameObject.Find("Main Camera");
        // The Map1 sprite is the one ChangeMap fades out and re-skins when the hero goes through a
        // door.
        m_MapSprite = GameObject.Find("Map1").GetComponent<tk2dSprite>();
        m_Transform = this.transform;
        m_SenceController = m_Camera.GetComponent<SenceController>();
        
        // Each power-up icon is found under Main Camera/Anchor (UpperRight). The m_TipEnable and
        // m_Time fields on their ToolTipControllers act as the live power-up state that Update and
        // OnTriggerEnter read and set.
        m_Dlw = GameObject.Find("Main Camera").transform.Find("Anchor (UpperRight)").transform.Find("Dlw");
        m_ToolTipController_Dlw = m_Dlw.GetComponent<ToolTipController>();
        
        m_Sj = GameObject.Find("Main Camera").transform.Find("Anchor (UpperRight)").transform.Find("Sj");
        m_ToolTipController_Sj = m_Sj.GetComponent<ToolTipController>();
        
        m_Xcq = GameObject.Find("Main Camera").transform.Find("Anchor (UpperRight)").transform.Find("Xcq");
        m_ToolTipController_Xcq = m_Xcq.GetComponent<ToolTipController>();
        
        m_Coins2 = GameObject.Find("Main Camera").transform.Find("Anchor (UpperRight)").transform.Find("Coins2");
        m_ToolTipController_Coins2 = m_Coins2.GetComponent<ToolTipController>();
        
        m_Lbx = GameObject.Find("Main Camera").transform.Find("Anchor (UpperRight)").transform.Find("Lbx");
        m_ToolTipController_Lbx = m_Lbx.GetComponent<ToolTipController>();
        
        // The single-run score is reset here. Pickups in OnTriggerEnter add to it.
        GameController.m_SingleScore = 0;
        
        // m_BloodBar must be assigned in the Inspector before Start runs. Its background and
        // highlight sprites are what ControlBloodBar fades.
        m_BloodBarBackground  = m_BloodBar.transform.Find("Background").GetComponent<tk2dSprite>();
        m_BloodBarHighlight = m_BloodBar.transform.Find("Background").Find("ProgressBarHighlight").GetComponent<tk2dClippedSprite>();
        
        // Both bar sprites start fully transparent. The bar only shows once a pickup sets
        // m_BloodBarEnable.
        m_Color = m_BloodBarBackground.color;
        m_Color.a = 0.0f;
        m_BloodBarBackground.color = m_Color;
        
        m_Color = m_BloodBarHighlight.color;
        m_Color.a = 0.0f;
        m_BloodBarHighlight.color = m_Color; 
    }

    ////////////////////////////////// 
    //Swipe handling
    ////////////////////////////////////
    void swipe_OnGesture(SwipeGesture gesture) 
    {       
        //Swipe方向
        if( gesture.Direction.ToString()=="Left" ||
            gesture.Direction.ToString()=="Right"||
            gesture.Direction.ToString()=="Down" ||
            gesture.Direction.ToString()=="Up"  
            )
        {
            // Straight swipes are stored as they are, including a reverse of the current motion.
            // Update keeps moving the old way while the request is opposite, so a reverse swipe
            // has no visible effect until a perpendicular one replaces it.
            m_Direction = gesture.Direction.ToString();
        }
        else
        {
            //如果是对角线滑动，已当前方向为准计算出来方向
            if( gesture.Direction.ToString() == "UpperRightDiagonal" )
            {
                // A diagonal swipe is resolved to the component perpendicular to the current
                // motion, so it always produces a turn. Moving Left or Right, upper-right gives
                // Up. Moving Up or Down, it gives Right.
                if( m_CurrentDirection == "Left" || m_CurrentDirection == "Right" )
                {
                    m_Direction = "Up";
                }
                else if( m_CurrentDirection == "Up" || m_CurrentDirection == "Down" )
                {
                    m_Direction = "Right";
                }
            }
            // Upper-left gives Up when moving horizontally and Left when moving vertically.
            if( gesture.Direction.ToString() == "UpperLeftDiagonal" )
            {
                if( m_CurrentDirection == "Left" || m_CurrentDirection == "Right" )
                {
                    m_Direction = "Up";
                }
                else if( m_CurrentDirection == "Up" || m_CurrentDirection == "Down" )
                {
                    m_Direction = "Left";
                }
            }
            // Lower-left gives Down when moving horizontally and Left when moving vertically.
            if( gesture.Direction.ToString() == "LowerLeftDiagonal" )
            {
                if( m_CurrentDirection == "Left" || m_CurrentDirection == "Right" )
                {
                    m_Direction = "Down";
                }
                else if( m_CurrentDirection == "Up" || m_CurrentDirection == "Down" )
                {
                    m_Direction = "Left";
                }
            }
            // Lower-right gives Down when moving horizontally and Right when moving vertically.
            // Any other gesture direction leaves m_Direction unchanged.
            if( gesture.Direction.ToString() == "LowerRightDiagonal" )
            {
                if( m_CurrentDirection == "Left" || m_CurrentDirection == "Right" )
                {
                    m_Direction = "Down";
                }
                else if( m_CurrentDirection == "Up" || m_CurrentDirection == "Down" )
                {
                    m_Direction = "Right";
                }
            }
        }   
    }
    
    #region 协同程序
    ////////////////////////////////// 
    //协同程序操作
    ////////////////////////////////////
    IEnumerator WaitSomeSeconds( float time ) 
    {   
        // Waits the given time in scaled game time and then ends, doing nothing else. Under
        // Time.timeScale 0 the wait does not advance.
        yield return new WaitForSeconds( time );  
    }
    #endregion
    
    #region 碰撞检测
    ////////////////////////////////// 
    //碰撞检测
    ////////////////////////////////////
    void OnTriggerEnter(Collider other) 
    {
        #region 碰到墙壁
        //没能破坏墙壁
        if( other.tag.CompareTo("Wall") == 0 )
        {
            //停止背影音乐
            SenceController.PauseMusic();
            //更新最高纪录
            if( m_SenceController.m_Score > GameController.m_TopScore )
            {
                GameController.m_TopScore = m_SenceController.m_Score;
            }
            if( m_SenceController.m_Kill > GameController.m_TopKill )
            {
                GameController.m_TopKill = m_SenceController.m_Kill;
            }
            if( m_SenceController.m_Coin > GameController.m_TopSingleCoin )
            {
                GameController.m_TopSingleCoin = m_SenceController.m_Coin;
            }
            
            //随从死亡
            for( int i=0; i<m_Team.Count; i++ )
            {
                // Each follower's pending turn commands are cleared. It is moved off to x,y =
                // 100,100 at the hero's depth, and a HeroDead effect appears where it stood. Its
                // name stays in m_Team.
                m_TriggerHeroSub =  GameObject.Find(m_Team[i].ToString()).transform.Find("Hero").transform;
                m_TirggerHeroSubController = m_TriggerHeroSub.GetComponent<HeroSubController>();
                m_TirggerHeroSubController.m_CommandList.Clear();
                m_Pos = m_TriggerHeroSub.position;
                m_TriggerHeroSub.position= new Vector3(
                                                    100,
                                                    100,
                                                    m_Sprite.transform.position.z
                                                    );
                Instantiate( Resources.Load("Prefab/HeroDead"), m_Pos, Quaternion.identity );
            }
            
            //玩家死亡
            m_Speed = m_TeamSpeed = 0.0f;
            m_Pos = m_Sprite.transform.position;
            m_Sprite.transform.position = new Vector3(
                                                100,
                                                100,
                                                m_Sprite.transform.position.z
                                            );
            Instantiate( Resources.Load("Prefab/HeroDead"), m_Pos, Quaternion.identity );
           
            // GameOver runs after one second of scaled time, which leaves room for the death
            // effects to show.
            Invoke("GameOver",1.0f);

        }
        #endregion
        
        #region 碰到怪物
        //碰到怪物
        if( other.tag.CompareTo("Enemy") == 0 )
        {
            m_TriggerEnemyController = other.gameObject.GetComponent<EnemyController>();
            // An enemy kills the hero only once its m_LiveTime exceeds its m_FlashTime. Contact
            // while the enemy is still within that flash period is ignored.
            if( m_TriggerEnemyController.m_LiveTime > m_TriggerEnemyController.m_FlashTime )
            {
                //停止背影音乐
                SenceController.PauseMusic();
                //更新最高纪录
                if( m_SenceController.m_Score > GameController.m_TopScore )
                {
                    GameController.m_TopScore = m_SenceController.m_Score;
                }
                if( m_SenceController.m_Kill > GameController.m_TopKill )
                {
                    GameController.m_TopKill = m_SenceController.m_Kill;
                }
                if( m_SenceController.m_Coin > GameController.m_TopSingleCoin )
                {
                    GameController.m_TopSingleCoin = m_SenceController.m_Coin;
                }
                
                //随从死亡
                for( int i=0; i<m_Team.Count; i++ )
                {
                    // Same follower death sequence as the wall branch: clear commands, move away,
                    // spawn HeroDead.
                    m_TriggerHeroSub =  GameObject.Find(m_Team[i].ToString()).transform.Find("Hero").transform;
                    m_TirggerHeroSubController = m_TriggerHeroSub.GetComponent<HeroSubController>();
                    m_TirggerHeroSubController.m_CommandList.Clear();
                    m_Pos = m_TriggerHeroSub.position;
                    m_TriggerHeroSub.position= new Vector3(
                                                        100,
                                                        100,
                                                        m_Sprite.transform.position.z
                                                        );
                    Instantiate( Resources.Load("Prefab/HeroDead"), m_Pos, Quaternion.identity );
                }
                
                //玩家死亡
                m_Speed = m_TeamSpeed = 0.0f;
                m_Pos = m_Sprite.transform.position;
                m_Sprite.transform.position = new Vector3(
                                                    100,
                                                    100,
                                                    m_Sprite.transform.position.z
                                                    );
                Instantiate( Resources.Load("Prefab/HeroDead"), m_Pos, Quaternion.identity );
               
                Invoke("GameOver",1.0f); 
            }
        }
        #endregion
        
        #region 获得道具
        //获得道具
        if( other.tag.CompareTo("Tool") == 0 && other.gameObject.name != "ToolDoor" )
        {
            // Destroy takes effect at the end of the frame, so other.gameObject.name can still be
            // read by the branches below.
            Destroy(other.gameObject); 
            //宝箱
            if( other.gameObject.name == "Box" )
            {
                // The DataTable filter picks the tool row for the current upgrade level, for
                // example "ToolID=1 and Level=2". Only the first matching row is used. Its Score
                // is added to the scene score, the single-run score and the overall total.
                m_TriggerDrs = GameController.m_ToolInfo.Select("ToolID=1 and Level="+GameController.m_ToolLevel["ToolLevel1"] );
                m_SenceController.m_Score += int.Parse( m_TriggerDrs[0]["Score"].ToString() );//宝箱获得分数
                GameController.m_SingleScore += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                GameController.m_ScoreSum += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                int CoinNumber = int.Parse( m_TriggerDrs[0]["Coin"].ToString() );
                // The loop starts at 1, so a Coin value of N spawns N-1 coins. A value of 5 spawns
                // 4, and a value of 1 or less spawns none. Each coin lands at a random x from -15
                // to 12 and y from -13 to 12, at z -0.99.
                for( int i=1; i<CoinNumber; i++ )
                {
                    float x = UnityEngine.Random.Range( -15f,12f );
                    float y = UnityEngine.Random.Range( -13f,12f );
                    m_TriggerTool = (GameObject)Instantiate( Resources.Load("Prefab/ToolCoin"),new Vector3(x,y,-0.99f),Quaternion.identity);
                    m_TriggerTool.GetComponent<ToolController>().m_SpriteName = "Coin";
                    m_TriggerTool.name = "Coin";
                }
                
                GameController.m_ToolSum++;
                
                // Sound pattern repeated throughout this class: a temporary object with an
                // AudioSource plays one clip at the global effect volume and is destroyed when the
                // clip's length has elapsed.
                GameObject audioPlayer = new GameObject("AudioPlayer");
                AudioSource audioSource = (AudioSource)audioPlayer.AddComponent("AudioSource");
                audioSource.clip = Resources.Load("Audio/baoxiang") as AudioClip;
                audioSource.volume = GameController.effectVolume;
                audioSource.Play();
                Destroy(audioPlayer, audioSource.clip.length);
            }
            //钱柜
            else if( other.gameObject.name == "Box1" )
            {
                // Box1 gives a fixed 1000 coins, counted both in the scene total and in
                // GameController's coin sum, with no table lookup.
                m_SenceController.m_Coin += 1000;//钱柜获得金币
                GameController.AddCoinSum( 1000 );
                GameObject audioPlayer = new GameObject("AudioPlayer");
                AudioSource audioSource = (AudioSource)audioPlayer.AddComponent("AudioSource");
                audioSource.clip = Resources.Load("Audio/baoxiang") as AudioClip;
                audioSource.volume = GameController.effectVolume;
                audioSource.Play();
                Destroy(audioPlayer, audioSource.clip.length);
            }
            //钻石
            else if( other.gameObject.name == "Diamond" )
            {
                GameController.m_GemNum += 1;
                GameObject audioPlayer = new GameObject("AudioPlayer");
                AudioSource audioSource = (AudioSource)audioPlayer.AddComponent("AudioSource");
                audioSource.clip = Resources.Load("Audio/jinbi") as AudioClip;
                audioSource.volume = GameController.effectVolume;
                audioSource.Play();
                Destroy(audioPlayer, audioSource.clip.length);
            }
            //金钱
            else if( other.gameObject.name == "Coin" )
            {
                // A coin is worth 2 while the Coins2 power-up is enabled and 1 otherwise. While
                // Xcq is also enabled, the same amount is recorded separately through
                // AddXcqCoinSum.
                if( m_ToolTipController_Coins2.m_TipEnable )
                {
                    if( m_ToolTipController_Xcq.m_TipEnable )
                    {
                        GameController.AddXcqCoinSum( 2 );
                    }
                    GameController.AddCoinSum( 2 );
                    GameController.AddCoins2Sum();
                    m_SenceController.m_Coin += 2;
                }
                else
                {
                    if( m_ToolTipController_Xcq.m_TipEnable )
                    {
                        GameController.AddXcqCoinSum( 1 );
                    }
                    GameController.AddCoinSum( 1 );
                    m_SenceController.m_Coin += 1;
                }
                
                // Each coin also heals 5 HP, capped at maximum, and shows the bar. With m_Hp 100
                // and current 97, the heal gives 102, which is clamped to 100, so the bar value is
                // 1.0.
                m_BloodBarEnable = true;
                m_CurrentHp += 5;
                if( m_CurrentHp > m_Hp )
                {
                    m_CurrentHp = m_Hp;
                }
                m_BloodBar.Value = m_CurrentHp/m_Hp;
                
                GameObject audioPlayer = new GameObject("AudioPlayer");
                AudioSource audioSource = (AudioSource)audioPlayer.AddComponent("AudioSource");
                audioSource.clip = Resources.Load("Audio/jinbi") as AudioClip;
                audioSource.volume = GameController.effectVolume;
                audioSource.Play();
                Destroy(audioPlayer, audioSource.clip.length);
            }
            //小龙包
            else if( other.gameObject.name == "Xlb" )
            {
                GameController.AddXlbSum();
                m_TriggerDrs = GameController.m_ToolInfo.Select("ToolID=2 and Level="+GameController.m_ToolLevel["ToolLevel2"] );
                m_SenceController.m_Score += int.Parse( m_TriggerDrs[0]["Score"].ToString() );//小龙包获得分数
                GameController.m_SingleScore += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                GameController.m_ScoreSum += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                // Recovery is a fraction of maximum HP, parsed with the invariant culture. With
                // Recovery 0.3 and m_Hp 200 the hero regains 60, capped at 200.
                float Recovery = float.Parse( m_TriggerDrs[0]["Recovery"].ToString(), System.Globalization.CultureInfo.InvariantCulture );
                
                m_BloodBarEnable = true;
                m_CurrentHp += m_Hp*Recovery;
                if( m_CurrentHp > m_Hp )
                {
                    m_CurrentHp = m_Hp;
                }
                m_BloodBar.Value = m_CurrentHp/m_Hp;
                
                // The same fractional heal applies to every object tagged HeroSub, using each
                // follower's own maximum HP and blood bar.
                GameObject[] Heros = GameObject.FindGameObjectsWithTag("HeroSub");
                foreach( GameObject Hero in Heros )
                {
                    HeroSubController heroSubController = Hero.GetComponent<HeroSubController>();
                    heroSubController.m_BloodBarEnable = true;
                    heroSubController.m_CurrentHp += heroSubController.m_Hp*Recovery;
                    if( heroSubController.m_CurrentHp > heroSubController.m_Hp )
                    {
                        heroSubController.m_CurrentHp = heroSubController.m_Hp;
                    }
                    heroSubController.m_BloodBar.Value = heroSubController.m_CurrentHp/heroSubController.m_Hp;
                }
                
                GameController.m_ToolSum++;
                
                GameObject audioPlayer = new GameObject("AudioPlayer");
                AudioSource audioSource = (AudioSource)audioPlayer.AddComponent("AudioSource");
                audioSource.clip = Resources.Load("Audio/xiaolongbao") as AudioClip;
                audioSource.volume = GameController.effectVolume;
                audioSource.Play();
                Destroy(audioPlayer, audioSource.clip.length);
            }
            //大力丸
            else if( other.gameObject.name == "Dlw" )
            {
                m_TriggerDrs = GameController.m_ToolInfo.Select("ToolID=3 and Level="+GameController.m_ToolLevel["ToolLevel3"] );
                m_SenceController.m_Score += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                GameController.m_SingleScore += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                GameController.m_ScoreSum += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                // Dlw stores its duration on its ToolTipController and enables it. While enabled,
                // Update doubles m_CurrentDamage.
                m_ToolTipController_Dlw.m_Time = float.Parse( m_TriggerDrs[0]["Time"].ToString() );
                m_ToolTipController_Dlw.m_TipEnable = true;
                
                GameController.m_ToolSum++;
                
                GameObject audioPlayer = new GameObject("AudioPlayer");
                AudioSource audioSource = (AudioSource)audioPlayer.AddComponent("AudioSource");
                audioSource.clip = Resources.Load("Audio/daliwan") as AudioClip;
                audioSource.volume = GameController.effectVolume;
                audioSource.Play();
                Destroy(audioPlayer, audioSource.clip.length);
            }
            //双箭
            else if( other.gameObject.name == "Sj" )
            {
                m_TriggerDrs = GameController.m_ToolInfo.Select("ToolID=4 and Level="+GameController.m_ToolLevel["ToolLevel4"] );
                m_SenceController.m_Score += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                GameController.m_SingleScore += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                GameController.m_ScoreSum += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                // While Sj is enabled, Update halves the attack cooldown. A rate of 0.8 s becomes
                // 0.4 s.
                m_ToolTipController_Sj.m_Time = float.Parse( m_TriggerDrs[0]["Time"].ToString() );
                m_ToolTipController_Sj.m_TipEnable = true;
                
                GameController.m_ToolSum++;
                
                GameObject audioPlayer = new GameObject("AudioPlayer");
                AudioSource audioSource = (AudioSource)audioPlayer.AddComponent("AudioSource");
                audioSource.clip = Resources.Load("Audio/shuangjian") as AudioClip;
                audioSource.volume = GameController.effectVolume;
                audioSource.Play();
                Destroy(audioPlayer, audioSource.clip.length);
            }
            //吸尘器
            else if( other.gameObject.name == "Xcq" )
            {
                // Only when the current hero ID is "7" is the Xcq pickup also counted through
                // AddLblXcqSum.
                if( m_HeroID == "7" )
                {
                    GameController.AddLblXcqSum();
                }
                
                m_TriggerDrs = GameController.m_ToolInfo.Select("ToolID=5 and Level="+GameController.m_ToolLevel["ToolLevel5"] );
                m_SenceController.m_Score += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                GameController.m_SingleScore += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                GameController.m_ScoreSum += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                // While Xcq is enabled, coin pickups also report to AddXcqCoinSum, as handled in
                // the Coin branch above.
                m_ToolTipController_Xcq.m_Time = float.Parse( m_TriggerDrs[0]["Time"].ToString() );
                m_ToolTipController_Xcq.m_TipEnable = true;
                
                GameController.m_ToolSum++;
                
                GameObject audioPlayer = new GameObject("AudioPlayer");
                AudioSource audioSource = (AudioSource)audioPlayer.AddComponent("AudioSource");
                audioSource.clip = Resources.Load("Audio/xichenqi") as AudioClip;
                audioSource.volume = GameController.effectVolume;
                audioSource.Play();
                Destroy(audioPlayer, audioSource.clip.length);
            }
            //炸弹
            else if( other.gameObject.name == "Zd" )
            {
                m_TriggerDrs = GameController.m_ToolInfo.Select("ToolID=6 and Level="+GameController.m_ToolLevel["ToolLevel6"] );
                m_SenceController.m_Score += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                GameController.m_SingleScore += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                GameController.m_ScoreSum += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                // The Boom prefab appears where the bomb was and is scaled evenly by the table's
                // Range value. A Range of 2 doubles it on all three axes.
                m_TriggerTool = (GameObject)Instantiate( Resources.Load("Prefab/Boom"), other.gameObject.transform.position, Quaternion.identity );
                float scale = float.Parse( m_TriggerDrs[0]["Range"].ToString() );
                m_TriggerTool.transform.localScale = new Vector3(scale,scale,scale);
                
                GameController.m_ToolSum++;
                
                GameObject audioPlayer = new GameObject("AudioPlayer");
                AudioSource audioSource = (AudioSource)audioPlayer.AddComponent("AudioSource");
                audioSource.clip = Resources.Load("Audio/zhadan") as AudioClip;
                audioSource.volume = GameController.effectVolume;
                audioSource.Play();
                Destroy(audioPlayer, audioSource.clip.length);
            }
            //跟踪盾牌
            else if( other.gameObject.name == "Gtdp" )
            {
                GameController.AddGtdpSum();
                
                m_TriggerDrs = GameController.m_ToolInfo.Select("ToolID=7 and Level="+GameController.m_ToolLevel["ToolLevel7"] );
                m_SenceController.m_Score += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                GameController.m_SingleScore += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                GameController.m_ScoreSum += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                
                // With a shield count already positive, the count is reset to the table's Fence
                // value. The existing shield child is looked up by its instantiated name
                // "Gtdp(Clone)" and only its sprite is changed. If that child is missing, a new
                // one is made.
                if( m_GtdpNum > 0 )
                {
                    m_GtdpNum = int.Parse( m_TriggerDrs[0]["Fence"].ToString() );
                    m_TriggerGtdp = m_Transform.Find("Gtdp(Clone)");
                    if( m_TriggerGtdp != null )
                    {
                        m_TriggerGtdpSprite = m_TriggerGtdp.GetComponent<tk2dSprite>();
                        // Shield sprite names combine the Gtdp tool level and the remaining count.
                        // Level 2 with Fence 3 gives "zhao_2_3".
                        m_TriggerGtdpSprite.SetSprite( "zhao_"+GameController.m_ToolLevel["ToolLevel7"]+"_"+m_GtdpNum );
                    }
                    else
                    {
                        m_TriggerTool = (GameObject)Instantiate( Resources.Load("Prefab/Gtdp"),new Vector3(m_Transform.position.x,m_Transform.position.y,m_Transform.position.z-0.001f),Quaternion.identity);
                        m_TriggerTool.transform.parent = m_Transform;
                        m_TriggerGtdpSprite = m_TriggerTool.GetComponent<tk2dSprite>();
                        m_GtdpNum = int.Parse( m_TriggerDrs[0]["Fence"].ToString() );
                        m_TriggerGtdpSprite.SetSprite( "zhao_"+GameController.m_ToolLevel["ToolLevel7"]+"_"+m_GtdpNum );
                    }
                }
                else
                {
                    // The new shield sits at the hero's position with z 0.001 lower and is
                    // parented to the hero, so it moves with it.
                    m_TriggerTool = (GameObject)Instantiate( Resources.Load("Prefab/Gtdp"),new Vector3(m_Transform.position.x,m_Transform.position.y,m_Transform.position.z-0.001f),Quaternion.identity);
                    m_TriggerTool.transform.parent = m_Transform;
                    m_TriggerGtdpSprite = m_TriggerTool.GetComponent<tk2dSprite>();
                    m_GtdpNum = int.Parse( m_TriggerDrs[0]["Fence"].ToString() );
                    m_TriggerGtdpSprite.SetSprite( "zhao_"+GameController.m_ToolLevel["ToolLevel7"]+"_"+m_GtdpNum );
                }
                
                GameController.m_ToolSum++;
                
                GameObject audioPlayer = new GameObject("AudioPlayer");
                AudioSource audioSource = (AudioSource)audioPlayer.AddComponent("AudioSource");
                audioSource.clip = Resources.Load("Audio/dunpai") as AudioClip;
                audioSource.volume = GameController.effectVolume;
                audioSource.Play();
                Destroy(audioPlayer, audioSource.clip.length);
            }
            //大雪球
            else if( other.gameObject.name == "Dxq" )
            {
                m_TriggerDrs = GameController.m_ToolInfo.Select("ToolID=8 and Level="+GameController.m_ToolLevel["ToolLevel8"] );
                m_SenceController.m_Score += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                GameController.m_SingleScore += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                GameController.m_ScoreSum += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                 
                // Every Enemy-tagged object gets a Bing child at its position and the table's
                // freeze Time written to its m_BingTime.
                m_TriggerEnemys = GameObject.FindGameObjectsWithTag("Enemy");
                foreach( GameObject enemy in m_TriggerEnemys )
                {
                    m_TriggerTool = (GameObject)Instantiate( Resources.Load("Prefab/Bing"),new Vector3(enemy.transform.position.x,enemy.transform.position.y,enemy.transform.position.z-0.001f),Quaternion.identity );
                    m_TriggerBing = m_TriggerTool.GetComponent<BingController>();
                    m_TriggerBing.m_Time = float.Parse( m_TriggerDrs[0]["Time"].ToString() );
                    m_TriggerEnemyController = enemy.GetComponent<EnemyController>();
                    m_TriggerEnemyController.m_BingTime = m_TriggerBing.m_Time;
                    m_TriggerTool.transform.parent = enemy.transform;
                }
                // The same freeze is applied to every EnemySub-tagged object through its
                // EnemySubController.
                m_TriggerEnemys = GameObject.FindGameObjectsWithTag("EnemySub");
                foreach( GameObject enemy in m_TriggerEnemys )
                {
                    m_TriggerTool = (GameObject)Instantiate( Resources.Load("Prefab/Bing"),new Vector3(enemy.transform.position.x,enemy.transform.position.y,enemy.transform.position.z-0.001f),Quaternion.identity );
                    m_TriggerBing = m_TriggerTool.GetComponent<BingController>();
                    m_TriggerBing.m_Time = float.Parse( m_TriggerDrs[0]["Time"].ToString() );
                    m_TriggerEnemySubController = enemy.GetComponent<EnemySubController>();
                    m_TriggerEnemySubController.m_BingTime = m_TriggerBing.m_Time;
                    m_TriggerTool.transform.parent = enemy.transform;
                }
                
                GameController.m_ToolSum++;
                
                GameObject audioPlayer = new GameObject("AudioPlayer");
                AudioSource audioSource = (AudioSource)audioPlayer.AddComponent("AudioSource");
                audioSource.clip = Resources.Load("Audio/daxueqiu") as AudioClip;
                audioSource.volume = GameController.effectVolume;
                audioSource.Play();
                Destroy(audioPlayer, audioSource.clip.length);
            }
            //金币加倍
            else if( other.gameObject.name == "Coins2" )
            {
                m_TriggerDrs = GameController.m_ToolInfo.Select("ToolID=9 and Level="+GameController.m_ToolLevel["ToolLevel9"] );
                m_SenceController.m_Score += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                GameController.m_SingleScore += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                GameController.m_ScoreSum += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                
                // While Coins2 is enabled, each coin is worth 2 in the Coin branch.
                m_ToolTipController_Coins2.m_Time = float.Parse( m_TriggerDrs[0]["Time"].ToString() );
                m_ToolTipController_Coins2.m_TipEnable = true;
                
                GameController.m_ToolSum++;
                
                GameObject audioPlayer = new GameObject("AudioPlayer");
                AudioSource audioSource = (AudioSource)audioPlayer.AddComponent("AudioSource");
                audioSource.clip = Resources.Load("Audio/dabble") as AudioClip;
                audioSource.volume = GameController.effectVolume;
                audioSource.Play();
                Destroy(audioPlayer, audioSource.clip.length);
            }
            else if( other.gameObject.name == "Lbx" )
            {

                m_TriggerDrs = GameController.m_ToolInfo.Select("ToolID=10 and Level="+GameController.m_ToolLevel["ToolLevel10"] );
                m_SenceController.m_Score += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                GameController.m_SingleScore += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                GameController.m_ScoreSum += int.Parse( m_TriggerDrs[0]["Score"].ToString() );
                
                // While Lbx is enabled and the hero is not frozen, Update doubles the hero's
                // speed.
                m_ToolTipController_Lbx.m_Time = float.Parse( m_TriggerDrs[0]["Time"].ToString() );
                m_ToolTipController_Lbx.m_TipEnable = true;
                
                GameController.m_ToolSum++;
                
                GameObject audioPlayer = new GameObject("AudioPlayer");
                AudioSource audioSource = (AudioSource)audioPlayer.AddComponent("AudioSource");
                audioSource.clip = Resources.Load("Audio/liubingxie") as AudioClip;
                audioSource.volume = GameController.effectVolume;
                audioSource.Play();
                Destroy(audioPlayer, audioSource.clip.length);
            }
        }
        #endregion
        //碰到传送门
        if( other.tag.CompareTo("Tool") == 0 && other.gameObject.name == "ToolDoor" )
        {    
            // The door is moved to (0,0,2) instead of being destroyed.
            other.gameObject.transform.position = (new Vector3(0,0,2));   
            
            // The target map ID is the door's sprite name with "Door" removed, so "Door3" gives
            // "3". Storing it is all this branch does. ChangeMap picks it up on the following
            // frames.
            m_NewMapID = other.gameObject.GetComponent<DoorController>().m_SpriteName.Replace("Door","");
            
            GameObject audioPlayer = new GameObject("AudioPlayer");
            AudioSource audioSource = (AudioSource)audioPlayer.AddComponent("AudioSource");
            audioSource.clip = Resources.Load("Audio/chuansongmen") as AudioClip;
            audioSource.volume = GameController.effectVolume;
            audioSource.Play(); 
            Destroy(audioPlayer, audioSource.clip.length);
        }
        //碰到随从
        if( other.tag.CompareTo("Tool_Hero") == 0 )
        {
            // The tag on a recruitable follower pickup is on the root, while its ToolController is
            // on the "Hero" child.
            Destroy(other.gameObject);
            m_HeroSubToolHashCode = other.gameObject.GetHashCode();
            
            m_TriggerToolController = other.gameObject.transform.Find("Hero").gameObject.GetComponent<ToolController>();
            // The follower's hero ID is the second '_'-separated part of the pickup's sprite name.
            // A name of the form "x_4" gives "4". The name needs at least one '_' here.
            string HeroID = m_TriggerToolController.m_SpriteName.Split('_')[1];
            string Direction =string.Empty;
            string CurrentDirection =string.Empty;
            // A new follower copies its direction, pending commands and position from the current
            // tail of the team. If the team is empty, it copies from the hero itself, which has no
            // command list.
            if( m_Team.Count > 0  )
            {
                m_TriggerLastHero = GameObject.Find(m_Team[m_Team.Count-1].ToString()).transform.Find("Hero").GetComponent<tk2dSpriteAnimator>().transform;
                m_TirggerHeroSubController = m_TriggerLastHero.GetComponent<HeroSubController>();
                m_TriggerList = m_TirggerHeroSubController.m_CommandList;
                Direction = m_TirggerHeroSubController.m_Direction;
                CurrentDirection = m_TirggerHeroSubController.m_CurrentDirection;
                m_TriggerVector3 = m_TriggerLastHero.position;
            }
            else
            {
                m_TriggerLastHero = this.transform;
                m_TriggerList = null;
                Direction = m_Direction;
                CurrentDirection = m_CurrentDirection;
                m_TriggerVector3 = m_Sprite.transform.position;
            }
            m_TriggerTool = (GameObject)Instantiate( Resources.Load("Prefab/HeroSub"+HeroID) , new Vector3(0,0,0), Quaternion.identity );
            m_TriggerHeroSub = m_TriggerTool.transform;
            // The instance name gets the current m_TeamCount as a suffix, and that name is what
            // m_Team stores and what every later lookup uses. With m_TeamCount at 3, the
            // Instantiate-generated name gains "3" and m_TeamCount becomes 4.
            m_TriggerHeroSub.name = m_TriggerHeroSub.name+(m_TeamCount++);
            m_Team.Add(m_TriggerHeroSub.name);
            m_TirggerHeroSubController = m_TriggerHeroSub.Find("Hero").GetComponent<HeroSubController>();
            
            m_TirggerHeroSubController.m_Direction = Direction;
            m_TirggerHeroSubController.m_CurrentDirection = CurrentDirection;
            m_TirggerHeroSubController.m_Speed = m_TeamSpeed;  
            m_TirggerHeroSubController.m_TeamSpeed = m_TeamSpeed;     
            
            m_TirggerHeroSubController.m_HeroID = HeroID;
            // The follower's level comes straight from m_HeroLevel, without the Level_ table step
            // Awake uses for the hero.
            m_TirggerHeroSubController.m_Level  = int.Parse(GameController.m_HeroLevel["HeroLevel"+HeroID].ToString());
            m_TirggerHeroSubController.m_BingTime = m_BingTime;
                                  
            // The predecessor's queued turn commands are added to the new follower's list as the
            // same CommandInfo objects, so it turns at the same points as the follower ahead.
            if( m_TriggerList != null )
            {
                for( int i = 0; i<m_TriggerList.Count; i++ )
                {
                    m_TriggerCommandInfo = (CommandInfo)m_TriggerList[i];
                    m_TirggerHeroSubController.m_CommandList.Add(m_TriggerCommandInfo);
                }
            }
            // The new follower is placed 2 units behind the predecessor, opposite its current
            // direction. Moving Down puts it 2 units higher. Moving Right puts it 2 units to the
            // left.
            if( CurrentDirection == "Down")
            {
                m_TirggerHeroSubSprite = m_TriggerHeroSub.Find("Hero").GetComponent<tk2dSprite>();
                m_TirggerHeroSubSprite.transform.position = new Vector3(
                                                                    m_TriggerVector3.x,
                                                                    m_TriggerVector3.y+2.0f,
                                                                    m_TriggerVector3.z
                                                                    );
            }
            if( CurrentDirection == "Up" )
            {
                m_TirggerHeroSubSprite = m_TriggerHeroSub.Find("Hero").GetComponent<tk2dSprite>();
                m_TirggerHeroSubSprite.transform.position = new Vector3(
                                                                    m_TriggerVector3.x,
                                                                    m_TriggerVector3.y-2.0f,
                                                                    m_TriggerVector3.z
                                                                    );
            }
            if( CurrentDirection == "Left" )
            {
                m_TirggerHeroSubSprite = m_TriggerHeroSub.Find("Hero").GetComponent<tk2dSprite>();
                m_TirggerHeroSubSprite.transform.position = new Vector3(
                                                                    m_TriggerVector3.x+2.0f,
                                                                    m_TriggerVector3.y,
                                                                    m_TriggerVector3.z
                                                                    );
            }
            if( CurrentDirection == "Right" )
            {
                m_TirggerHeroSubSprite = m_TriggerHeroSub.Find("Hero").GetComponent<tk2dSprite>();
                m_TirggerHeroSubSprite.transform.position = new Vector3(
                                                                    m_TriggerVector3.x-2.0f,
                                                                    m_TriggerVector3.y,
                                                                    m_TriggerVector3.z
                                                                    );
            }
            
            GameObject audioPlayer = new GameObject("AudioPlayer");
            AudioSource audioSource = (AudioSource)audioPlayer.AddComponent("AudioSource");
            audioSource.clip = Resources.Load("Audio/add") as AudioClip;
            audioSource.volume = GameController.effectVolume;
            audioSource.Play();
            Destroy(audioPlayer, audioSource.clip.length);
        }
        //碰到随从
        if( other.tag.CompareTo("HeroSub") == 0 )
        {
            // Followers at team index 3 or later can be cut off by the hero running into them; the
            // first three never can. A head-on meeting (opposite directions) is ignored, as is a
            // follower moving the same way as the hero.
            m_TirggerHeroSubController = other.gameObject.GetComponent<HeroSubController>();
            
            if( m_Team.IndexOf(other.gameObject.transform.parent.name)>2 )
            {
                if( !((m_CurrentDirection == "Up" && m_TirggerHeroSubController.m_CurrentDirection == "Down") ||
                      (m_CurrentDirection == "Down" && m_TirggerHeroSubController.m_CurrentDirection == "Up" ) ||
                      (m_CurrentDirection == "Left" && m_TirggerHeroSubController.m_CurrentDirection == "Right" ) ||
                      (m_CurrentDirection == "Right"&& m_TirggerHeroSubController.m_CurrentDirection == "Left" ) 
                    ) )
                { 
                    // The cut also needs m_ColliderTime at zero or below. After a cut, the
                    // follower's name leaves m_Team, its root is destroyed and a HeroDead effect
                    // appears at z -0.99. The 1-second cooldown blocks another cut in that time.
                    if( m_CurrentDirection != m_TirggerHeroSubController.m_CurrentDirection && m_ColliderTime <= 0.0f  )
                    { 
                        m_Team.Remove(other.gameObject.transform.parent.name); 
                        Destroy( other.gameObject.transform.parent.gameObject );
                        
                        Instantiate(Resources.Load("Prefab/HeroDead"),new Vector3((other.transform.position.x),(other.transform.position.y),-0.99f),Quaternion.identity); 
                        m_ColliderTime = 1.0f;
                    }
                }
            }
        }
    }
    #endregion
    
    ////////////////////////////////// 
    //游戏结束
    ////////////////////////////////////
    void GameOver()
    {
        // Saving happens before the game is paused with Time.timeScale 0. The run's kill, score
        // and coin values are written to PlayerPrefs.
        GameController.SaveUserInfo();
        Time.timeScale = 0;
        PlayerPrefs.SetInt( "Kill",m_SenceController.m_Kill );
        PlayerPrefs.SetInt( "Score",m_SenceController.m_Score );
        PlayerPrefs.SetInt( "Coin",m_SenceController.m_Coin );
        // The revive window is created only while the static FightingUIControll.ResurgenceWindow
        // is null. Only then are missions and achievements processed, so a second GameOver call
        // during the same window does neither.
        if( FightingUIControll.ResurgenceWindow == null )
        {
            FightingUIControll.ResurgenceWindow = (GameObject)Instantiate( Resources.Load("Prefab/ResurgenceWindow"), new Vector3(0,0,-2), Quaternion.identity );
            FightingUIControll.ResurgenceWindow.transform.parent = GameObject.Find("Main Camera").transform.Find("Anchor (MiddleCenter)").transform;
            FightingUIControll.ResurgenceWindow.transform.localPosition = new Vector3(0,0,-2);
            // In challenge mode 1 the revive button is hidden. Otherwise its messages go to the
            // object named "control".
            if( GameController.m_ChallengeMode == 1 )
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
        
    }
    
    ////////////////////////////////// 
    //移动
    ////////////////////////////////////
	void Update () 
    {
        // Speed is rebuilt every frame. Frozen gives half speed, and frozen wins over Lbx.
        // Otherwise Lbx gives double speed, and with neither the base speed applies. With
        // m_TeamSpeed 6: frozen 3, Lbx 12, neither 6.
        m_BingTime = m_BingTime - Time.deltaTime;
        if( m_BingTime > 0.0f )
        {
            m_Speed = m_TeamSpeed*0.5f;
        }
        else
        {
            if( m_ToolTipController_Lbx.m_TipEnable )
            {
                m_Speed = m_TeamSpeed*2.0f;
            }
            else
            {
                m_Speed = m_TeamSpeed;
            }
        }
        m_ColliderTime = m_ColliderTime - Time.deltaTime;
        
        // Round time accumulates scaled time, so it does not advance while ChangeMap or GameOver
        // holds Time.timeScale at 0.
        GameController.m_RoundTime += Time.deltaTime;
        
        if( m_ToolTipController_Dlw.m_TipEnable )
        {
            m_CurrentDamage = m_Damage*2;
        }
        else
        {
            m_CurrentDamage = m_Damage;
        }
        if( m_ToolTipController_Sj.m_TipEnable )
        {
            m_CurrentAttackRate = m_AttackRate*0.5f;
        }
        else
        {
            m_CurrentAttackRate = m_AttackRate;
        }
        
        //Swipe方向
        if( m_Direction == "Down" )
        {
            // Requested Down while moving Up: the translation is +y, the current motion, so the
            // reverse request is ignored.
            if( m_CurrentDirection == "Up" ) 
            {
                m_Sprite.transform.Translate( new Vector3( 0 , m_Speed*Time.deltaTime , 0), Space.World );
                m_Camera.transform.Translate( new Vector3( 0 , m_Speed*Time.deltaTime , 0), Space.World );
            }
            else
            { 
                // The first follower's depth is set 0.002 above the hero's z when moving down and
                // 0.002 below when moving up. This changes which of the two is drawn over the
                // other. Left and Right moves leave its depth alone.
                if( m_Team.Count > 0 )
                { 
                    m_HeroSub = GameObject.Find(m_Team[0].ToString());
                    m_TransformHeroSub = m_HeroSub.transform.Find("Hero");
                    m_TransformHeroSub.position = new Vector3(
                                                            m_TransformHeroSub.position.x,
                                                            m_TransformHeroSub.position.y,
                                                            m_Sprite.transform.position.z+0.002f
                                                        );
                }
                
                // This is true only on the first frame of a turn, because m_CurrentDirection is
                // updated at the end of the block. Each follower receives exactly one command
                // holding the new direction and the hero's position at the turn.
                if( m_Direction != m_CurrentDirection )
                {
                    for( int i=0; i<m_Team.Count; i++ )
                    {
                        m_TransformHeroSub = GameObject.Find(m_Team[i].ToString()).transform;
                        m_HeroSubController = m_TransformHeroSub.Find("Hero").GetComponent<HeroSubController>();
                        m_Cmd = new CommandInfo();
                        m_Cmd.Direction = "Down";
                        m_Cmd.Position = m_Sprite.transform.position;
                        m_HeroSubController.m_CommandList.Add(m_Cmd);
                    }
                }
                
                // Animation clips are named "Hero_"+ID+"_"+level+"_"+direction, for example
                // "Hero_3_5_Down".
                m_Sprite.Play("Hero_"+m_HeroID+"_"+m_Level+"_Down");
                // The hero and camera move by the same world-space step, which keeps the camera
                // locked to the hero. With speed 6 and a 0.02 s frame, both move 0.12 units.
                m_Sprite.transform.Translate( new Vector3( 0 ,-m_Speed*Time.deltaTime , 0), Space.World );
                m_Camera.transform.Translate( new Vector3( 0 ,-m_Speed*Time.deltaTime , 0), Space.World );
                m_CurrentDirection = "Down";
            }
        }
        if( m_Direction == "Up" )
        {
            if( m_CurrentDirection == "Down" ) 
            {
                m_Sprite.transform.Translate( new Vector3( 0 ,-m_Speed*Time.deltaTime , 0), Space.World );
                m_Camera.transform.Translate( new Vector3( 0 ,-m_Speed*Time.deltaTime , 0), Space.World );
            }
            else
            {
                if( m_Team.Count > 0 )
                { 
                    m_HeroSub = GameObject.Find(m_Team[0].ToString());
                    m_TransformHeroSub = m_HeroSub.transform.Find("Hero");
                    m_TransformHeroSub.position = new Vector3(
                                                            m_TransformHeroSub.position.x,
                                                            m_TransformHeroSub.position.y,
                                                            m_Sprite.transform.position.z-0.002f
                                                        );
                }
                
                if( m_Direction != m_CurrentDirection )
                {
                    for( int i=0; i<m_Team.Count; i++ )
                    {
                        m_TransformHeroSub = GameObject.Find(m_Team[i].ToString()).transform;
                        m_HeroSubController = m_TransformHeroSub.Find("Hero").GetComponent<HeroSubController>();
                        m_Cmd = new CommandInfo();
                        m_Cmd.Direction = "Up";
                        m_Cmd.Position = m_Sprite.transform.position;
                        m_HeroSubController.m_CommandList.Add(m_Cmd);
                    }
                }
                
                m_Sprite.Play("Hero_"+m_HeroID+"_"+m_Level+"_Up");
                m_Sprite.transform.Translate( new Vector3( 0 ,m_Speed*Time.deltaTime , 0), Space.World );
                m_Camera.transform.Translate( new Vector3( 0 ,m_Speed*Time.deltaTime , 0), Space.World );
                m_CurrentDirection = "Up";
            }
        }
        if( m_Direction == "Left" )
        {
            // Requested Left while moving Right keeps moving right, the same reverse rule as the
            // vertical blocks.
            if( m_CurrentDirection == "Right" ) 
            {
                m_Sprite.transform.Translate( new Vector3( m_Speed*Time.deltaTime, 0 , 0), Space.World );
                m_Camera.transform.Translate( new Vector3( m_Speed*Time.deltaTime, 0 , 0), Space.World );
            }
            else
            {
                if( m_Direction != m_CurrentDirection )
                {
                    for( int i=0; i<m_Team.Count; i++ )
                    {
                        m_TransformHeroSub = GameObject.Find(m_Team[i].ToString()).transform;
                        m_HeroSubController = m_TransformHeroSub.Find("Hero").GetComponent<HeroSubController>();
                        m_Cmd = new CommandInfo();
                        m_Cmd.Direction = "Left";
                        m_Cmd.Position = m_Sprite.transform.position;
                        m_HeroSubController.m_CommandList.Add(m_Cmd);
                    }
                }
                 
                m_Sprite.Play("Hero_"+m_HeroID+"_"+m_Level+"_Left");
                m_Sprite.transform.Translate( new Vector3( -m_Speed*Time.deltaTime , 0 , 0), Space.World );
                m_Camera.transform.Translate( new Vector3( -m_Speed*Time.deltaTime , 0 , 0), Space.World );
                m_CurrentDirection = "Left";
            }
        }
        if( m_Direction == "Right" )
        {
            if( m_CurrentDirection == "Left" ) 
            {
                m_Sprite.transform.Translate( new Vector3( -m_Speed*Time.deltaTime , 0 , 0), Space.World );
                m_Camera.transform.Translate( new Vector3( -m_Speed*Time.deltaTime , 0 , 0), Space.World );
            }
            else
            {
                if( m_Direction != m_CurrentDirection )
                {
                    for( int i=0; i<m_Team.Count; i++ )
                    {
                        m_TransformHeroSub = GameObject.Find(m_Team[i].ToString()).transform;
                        m_HeroSubController = m_TransformHeroSub.Find("Hero").GetComponent<HeroSubController>();
                        m_Cmd = new CommandInfo();
                        m_Cmd.Direction = "Right";
                        m_Cmd.Position = m_Sprite.transform.position;
                        m_HeroSubController.m_CommandList.Add(m_Cmd);
                    }
                }
                                   
                m_Sprite.Play("Hero_"+m_HeroID+"_"+m_Level+"_Right");
                m_Sprite.transform.Translate( new Vector3( m_Speed*Time.deltaTime , 0 , 0), Space.World );
                m_Camera.transform.Translate( new Vector3( m_Speed*Time.deltaTime , 0 , 0), Space.World );
                m_CurrentDirection = "Right";
            }
        }
        
        // The cooldown is lowered before Attack checks it. ControlBloodBar and ChangeMap then run
        // every frame regardless of movement.
        m_CurrentAttackTime = m_CurrentAttackTime - Time.deltaTime;
        Attack();
        ControlBloodBar();
        ChangeMap( m_NewMapID );
	}
    
    ////////////////////////////////// 
    //攻击
    ////////////////////////////////////
    void Attack()
    {
        //玩家当前是否正在攻击
        if( m_CurrentAttackTime > 0 ) return;
        
        //查找敌人
        m_Enemys = GameObject.FindGameObjectsWithTag("Enemy");
        // Enemies are found by tag every time the cooldown has elapsed. With none in the scene,
        // the cooldown stays expired and the search repeats next frame.
        int enemyCount = m_Enemys.Length;
        if( enemyCount == 0 ) return;
        m_Enemy = null;
        // Both distances start at 100, so only enemies within 100 units can become the target. The
        // range check below narrows that further.
        m_Distance = 100;
        m_MinDistance = 100;
        for( int x = 0; x < enemyCount; x++ )
        {
            m_Distance = Vector3.Distance( m_Sprite.transform.position, m_Enemys[x].transform.position ); 
            // Using <= means that between two equally near valid enemies, the later one in the
            // array wins.
            if( m_Distance <= m_MinDistance )
            {   
                if( m_Distance > m_AttactDistance ) continue;
                
                // An enemy counts only if it is strictly ahead of the hero along the facing axis.
                // Facing Down, any enemy at or above the hero's y is skipped.
                if( m_CurrentDirection == "Down" && m_Enemys[x].transform.position.y >= m_Sprite.transform.position.y ) continue;
                if( m_CurrentDirection == "Up" && m_Enemys[x].transform.position.y <= m_Sprite.transform.position.y ) continue;
                if( m_CurrentDirection == "Left" && m_Enemys[x].transform.position.x >= m_Sprite.transform.position.x ) continue;
                if( m_CurrentDirection == "Right" && m_Enemys[x].transform.position.x <= m_Sprite.transform.position.x ) continue;
                
                m_Enemy = m_Enemys[x];
                m_MinDistance = m_Distance;
            }
        }
        // With no enemy in range and ahead, no attack happens and the cooldown is not reset.
        if( m_Enemy == null ) return;
        
        //计算怪物和玩家的角度
        m_Pos = m_Enemy.transform.position-m_Sprite.transform.position;
        // Vector3.Angle gives an unsigned angle from 0 to 180. For targets below the hero it is
        // mirrored to 360 minus that value, which yields a full counterclockwise angle. A target
        // straight below gives 90 from Angle, then 270.
        m_Angle = Vector3.Angle( m_Pos, Vector3.right );
        if( m_Enemy.transform.position.y < m_Sprite.transform.position.y ) 
        {
            m_Angle = 360.0f - m_Angle;
        }
        m_Attack = null;
        
        m_AttackAngle1 = 0.0f;
        m_AttackAngle2 = 0.0f;
        // The cone bounds are the facing angle minus and plus half the cone width, wrapped into 0
        // to 360. Facing Up with m_AttackAngle 60 gives 60 to 120.
        if( m_CurrentDirection == "Up" )
        {
            m_AttackAngle1 = 90 - m_AttackAngle*0.5f;
            if( m_AttackAngle1 < 0 ) m_AttackAngle1 = 360 + m_AttackAngle1;
            m_AttackAngle2 = 90 + m_AttackAngle*0.5f;
            if( m_AttackAngle2 > 360 ) m_AttackAngle2 = m_AttackAngle2 - 360;
        }
        else if( m_CurrentDirection == "Left" )
        {
            m_AttackAngle1 = 180 - m_AttackAngle*0.5f;
            if( m_AttackAngle1 < 0 ) m_AttackAngle1 = 180 + m_AttackAngle1;
            m_AttackAngle2 = 180 + m_AttackAngle*0.5f;
            if( m_AttackAngle2 > 360 ) m_AttackAngle2 = m_AttackAngle2 - 360;
        }
        else if( m_CurrentDirection == "Down" )
        {
            m_AttackAngle1 = 270 - m_AttackAngle*0.5f;
            if( m_AttackAngle1 < 0 ) m_AttackAngle1 = 270 + m_AttackAngle1;
            m_AttackAngle2 = 270 + m_AttackAngle*0.5f;
            if( m_AttackAngle2 > 360 ) m_AttackAngle2 = m_AttackAngle2 - 360;
        }
        else if( m_CurrentDirection == "Right" )
        {
            // Facing Right with m_AttackAngle 60: the lower bound -30 wraps to 330 and the upper
            // bound is 30. The lower bound is then above the upper, so the wrapped test below
            // accepts 330 to 360 and 0 to 30.
            m_AttackAngle1 = 0 - m_AttackAngle*0.5f;
            if( m_AttackAngle1 < 0 ) m_AttackAngle1 = 360 + m_AttackAngle1;
            m_AttackAngle2 = 0 + m_AttackAngle*0.5f;
            if( m_AttackAngle2 > 360 ) m_AttackAngle2 = m_AttackAngle2 - 360;
        }
        
        bool IfCanAttack = false;
        // When the lower bound is below the upper bound, the target angle must lie between them,
        // inclusive. Otherwise the cone wraps past 0 degrees and the target angle must lie above
        // the lower or below the upper bound.
        if( m_AttackAngle1 < m_AttackAngle2 )
        {
        	if( m_Angle >= m_AttackAngle1 && m_Angle <= m_AttackAngle2 ) IfCanAttack = true;
        }
        else
        {
        	if( m_Angle >= m_AttackAngle1 || m_Angle <= m_AttackAngle2 ) IfCanAttack = true;
        }
        
        if( m_AttackType == 0 && IfCanAttack )
        {    
            // The projectile prefab is named by attack prefab ID and hero ID. It spawns at the
            // hero and is turned about z by the target angle plus 90.
            m_Attack = (GameObject)Instantiate( Resources.Load("Prefab/HeroAttack_"+m_AttackPrefabID+"_"+m_HeroID), m_Sprite.transform.position,m_Transform.rotation );
            if( m_Attack != null )
            {
                m_Attack.transform.Rotate(Vector3.forward, m_Angle+90);
                m_HeroAttackFarController = m_Attack.GetComponent<HeroAttackFarController>();
                m_HeroAttackFarController.m_HeroID = m_HeroID;
                m_HeroAttackFarController.m_AttackPower = m_CurrentDamage;
                m_HeroAttackFarController.m_Level = m_Level.ToString();
                // The cooldown restarts only when a projectile was actually created.
                m_CurrentAttackTime = m_CurrentAttackRate;
                
                if( m_Sound != "0" )
                {
                    GameObject audioPlayer = new GameObject("AudioPlayer");
                    AudioSource audioSource = (AudioSource)audioPlayer.AddComponent("AudioSource");
                    audioSource.clip = Resources.Load("Audio/"+m_Sound) as AudioClip;
                    audioSource.volume = GameController.effectVolume;
                    audioSource.Play();
                    Destroy(audioPlayer, audioSource.clip.length);
                }
            }
            return;
        }
        if( m_AttackType == 1 && IfCanAttack )
        {
            // The melee effect spawns one unit ahead of the hero. It is rotated about z by 270, 90
            // or 180 for Down, Up and Left, and is left unrotated for Right.
            if( m_CurrentDirection == "Down" )
            {
                m_MeleeTransform = (GameObject)Instantiate( Resources.Load("Prefab/HeroAttack_"+m_AttackPrefabID+"_"+m_HeroID),
                                                         new Vector3( m_Sprite.transform.position.x ,
                                                                      m_Sprite.transform.position.y - 1 ,
                                                                      m_Sprite.transform.position.z )
                                                          ,m_Transform.rotation );
                m_MeleeTransform.transform.Rotate(Vector3.forward,270);
            }
            else if( m_CurrentDirection == "Up" )
            {
                m_MeleeTransform = (GameObject)Instantiate( Resources.Load("Prefab/HeroAttack_"+m_AttackPrefabID+"_"+m_HeroID), 
                                                         new Vector3( m_Sprite.transform.position.x ,
                                                                      m_Sprite.transform.position.y + 1 ,
                                                                      m_Sprite.transform.position.z )
                                                          ,m_Transform.rotation );
                m_MeleeTransform.transform.Rotate(Vector3.forward,90);
            }
            else if( m_CurrentDirection == "Left" )
            {
                m_MeleeTransform = (GameObject)Instantiate( Resources.Load("Prefab/HeroAttack_"+m_AttackPrefabID+"_"+m_HeroID), 
                                                         new Vector3( m_Sprite.transform.position.x - 1,
                                                                      m_Sprite.transform.position.y ,
                                                                      m_Sprite.transform.position.z )
                                                          ,m_Transform.rotation );
                m_MeleeTransform.transform.Rotate(Vector3.forward,180);
            }
            else if( m_CurrentDirection == "Right" )
            {
                m_MeleeTransform = (GameObject)Instantiate( Resources.Load("Prefab/HeroAttack_"+m_AttackPrefabID+"_"+m_HeroID),
                                                         new Vector3( m_Sprite.transform.position.x + 1,
                                                                      m_Sprite.transform.position.y ,
                                                                      m_Sprite.transform.position.z )
                                                          ,m_Transform.rotation );
            }
            
            if( m_MeleeTransform != null )
            {
                m_CurrentAttackTime = m_CurrentAttackRate;
                m_HeroAttackMeleeController = m_MeleeTransform.GetComponent<HeroAttackMeleeController>();
                m_HeroAttackMeleeController.m_HeroID = m_HeroID;
                m_HeroAttackMeleeController.m_AttackPower = m_CurrentDamage;
                m_HeroAttackMeleeController.m_Level = m_Level.ToString();
                // Parenting to the hero makes the melee effect move with the hero.
                m_MeleeTransform.transform.parent = m_Transform;
                
                if( m_Sound != "0" )
                {
                    GameObject audioPlayer = new GameObject("AudioPlayer");
                    AudioSource audioSource = (AudioSource)audioPlayer.AddComponent("AudioSource");
                    audioSource.clip = Resources.Load("Audio/"+m_Sound) as AudioClip;
                    audioSource.volume = GameController.effectVolume;
                    audioSource.Play();
                    Destroy(audioPlayer, audioSource.clip.length);
                }
            }
            return;
        }
    }

    ////////////////////////////////// 
    //控制血条
    ////////////////////////////////////
    private void ControlBloodBar()
    {
        // Fading happens per frame, not per second. The background's alpha rises by 0.05 and
        // reaches 1 in 20 frames. The highlight's rises by 0.2 and reaches 1 in 5 frames.
        if( m_BloodBarEnable )
        {
            m_Color = m_BloodBarBackground.color;
            m_Color.a += 0.05f;
            if( m_Color.a > 1.0f )
            {
                m_Color.a = 1.0f;
            }
            m_BloodBarBackground.color = m_Color;
            
            m_Color = m_BloodBarHighlight.color;
            m_Color.a += 0.2f;
            if( m_Color.a > 1.0f )
            {
                m_Color.a = 1.0f;
            }
            m_BloodBarHighlight.color = m_Color;
            
            // After a little over 2 seconds of accumulated time the bar switches to fading out.
            // Pickups set m_BloodBarEnable but do not reset m_BloodTime, so a pickup while the bar
            // is showing does not restart the 2-second window.
            m_BloodTime += Time.deltaTime;
            if( m_BloodTime > 2.0f )
            {
                m_BloodTime = 0.0f;
                m_BloodBarEnable = false;
            }
        }
        else
        {
            // Fading out uses the same per-frame steps and stops at 0. At 0 the bar stays
            // invisible until the next pickup.
            m_Color = m_BloodBarBackground.color;
            m_Color.a -= 0.05f;
            if( m_Color.a <= 0.0f )
            {
                m_Color.a = 0.0f;
            }
            m_BloodBarBackground.color = m_Color;
            
            m_Color = m_BloodBarHighlight.color;
            m_Color.a -= 0.2f;
            if( m_Color.a <= 0.0f )
            {
                m_Color.a = 0.0f;
            }
            m_BloodBarHighlight.color = m_Color;
        }
    }
    //血条背景
    private tk2dSprite m_BloodBarBackground;
    //血条高亮
    private tk2dClippedSprite m_BloodBarHighlight;
    
    ////////////////////////////////// 
    //切换地图
    ////////////////////////////////////
    private void ChangeMap( string MapID )
    {
        // Runs every frame. It does nothing until a door has set m_NewMapID, and nothing once that
        // ID already equals GameController.m_MapID.
        if( MapID == null ) return;
        
        //地图变暗
        if( MapID != GameController.m_MapID && m_MapFlashDir == 0 )
        {
            // Phase 0: time is stopped, but Update keeps running with a Time.deltaTime of 0, so
            // the hero, the timers and the round time stand still while the map fades.
            Time.timeScale = 0;
            //先清除怪物
            GameObject[] Enemys = GameObject.FindGameObjectsWithTag("Enemy");
            // Every enemy and enemy follower is removed by destroying its parent. This repeats
            // each frame of the fade, and after the first frame none are left to find.
            foreach( GameObject enemy in Enemys )
            {
                Destroy( enemy.transform.parent.gameObject );
            }
            Enemys = GameObject.FindGameObjectsWithTag("EnemySub");
            foreach( GameObject enemy in Enemys )
            {
                Destroy( enemy.transform.parent.gameObject );
            }
            
            //屏障变暗
            GameObject[] ChopingHinders = GameObject.FindGameObjectsWithTag("MapHinder");
            foreach( GameObject chopingHinder in ChopingHinders )
            {
                tk2dSprite hinderSprite = chopingHinder.GetComponent<tk2dSprite>();
                Color hinderColor = hinderSprite.color;
                // Hinders lose 0.01 alpha per frame while the map fades, with no lower limit.
                hinderColor.a-=0.01f;
                hinderSprite.color = hinderColor;
            }
            
            
            //地图渐暗
            Color newcolor = m_MapSprite.color;
            newcolor.a -= 0.01f;
            // Map alpha falls 0.01 per frame, so from 1.0 it takes 80 frames to reach the 0.2
            // floor. At the floor the new map is swapped in.
            if( newcolor.a <= 0.2f )
            {
                newcolor.a = 0.2f;
                // The new map prefab is instantiated only to copy its sprite collection and
                // material onto the existing Map1 sprite, and is then destroyed.
                GameObject NewMap = (GameObject)Instantiate( Resources.Load("Prefab/Map"+MapID) );
                m_MapSprite.GetComponentInChildren<tk2dSprite>().Collection = NewMap.GetComponent<tk2dSprite>().Collection;
                m_MapSprite.GetComponentInChildren<Renderer>().material = NewMap.GetComponent<Renderer>().material;
                Destroy(NewMap);
                
                GameObject[] Hinders = GameObject.FindGameObjectsWithTag("MapHinder");
                // Destroying the parent of the first hinder found removes that hinder group from
                // the old map.
                if( Hinders.Length > 0 ) Destroy( Hinders[0].transform.parent.gameObject );
                
                // Maps "2" and "5" get their own hinder prefab at the origin, starting at alpha
                // 0.2 to match the dimmed map.
                if( MapID == "2" )
                {
                    Instantiate( Resources.Load("Prefab/Map2Hinder"), new Vector3(0,0,0),Quaternion.identity);
                    GameObject[] Hinders1 = GameObject.FindGameObjectsWithTag("MapHinder");
                    foreach( GameObject Hinder1 in Hinders1 )
                    {
                        tk2dSprite hinderSprite = Hinder1.GetComponent<tk2dSprite>();
                        Color color =hinderSprite.color;
                        color.a = 0.2f;
                        hinderSprite.color = color;
                    }
                }
                if( MapID == "5" )
                {
                    Instantiate( Resources.Load("Prefab/Map5Hinder"), new Vector3(0,0,0),Quaternion.identity);
                    GameObject[] Hinders1 = GameObject.FindGameObjectsWithTag("MapHinder");
                    foreach( GameObject Hinder1 in Hinders1 )
                    {
                        tk2dSprite hinderSprite = Hinder1.GetComponent<tk2dSprite>();
                        Color color =hinderSprite.color;
                        color.a = 0.2f;
                        hinderSprite.color = color;
                    }
                }
                
                // Switching to phase 1 means the next frames fade in instead of out.
                m_MapFlashDir = 1;
            }
            m_MapSprite.color = newcolor;
        }
        
        //地图变亮
        if( MapID != GameController.m_MapID && m_MapFlashDir == 1 )
        {
            // Phase 1: map alpha rises 0.01 per frame, 80 frames from 0.2 back to 1.0. Hinders on
            // maps 2 and 5 brighten at the same rate.
            Color newcolor = m_MapSprite.color;
            newcolor.a += 0.01f;
            
            if( MapID == "2" || MapID == "5" )
            {
                GameObject[] Hinders1 = GameObject.FindGameObjectsWithTag("MapHinder");
                foreach( GameObject Hinder1 in Hinders1 )
                {
                    tk2dSprite hinderSprite = Hinder1.GetComponent<tk2dSprite>();
                    Color hinderColor = hinderSprite.color;
                    hinderColor.a += 0.01f;
                    hinderSprite.color = hinderColor;
                }
            }
            if( newcolor.a >= 1.0f )
            {
                newcolor.a = 1.0f;
                
                if( MapID == "2" || MapID == "5" )
                {
                    GameObject[] Hinders1 = GameObject.FindGameObjectsWithTag("MapHinder");
                    foreach( GameObject Hinder1 in Hinders1 )
                    {
                        tk2dSprite hinderSprite = Hinder1.GetComponent<tk2dSprite>();
                        Color hinderColor = hinderSprite.color;
                        hinderColor.a = 1.0f;
                        hinderSprite.color = hinderColor;
                    }
                }
                
                // Setting GameController.m_MapID to the new ID completes the switch. From then on
                // both phase checks fail for this m_NewMapID, and ChangeMap is idle until another
                // door sets a different one.
                m_MapFlashDir = 0;
                GameController.m_MapID = MapID;
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
                
                //编辑敌怪ID
                string enemyID = string.Empty;
                // Random.Range with integers excludes the upper bound. Map 1 picks enemy IDs 2 to
                // 5, map 2 picks 6 to 10, map 3 picks 11 to 15, map 4 picks 16 to 20 and map 5
                // picks 21 to 25. Any other map leaves the ID empty.
                if( GameController.m_MapID == "1" )
                {
                    enemyID = UnityEngine.Random.Range(2,6).ToString();
                }
                else if( GameController.m_MapID == "2" )
                {
                    enemyID = UnityEngine.Random.Range(6,11).ToString();
                }
                else if( GameController.m_MapID == "3" )
                {
                    enemyID = UnityEngine.Random.Range(11,16).ToString();
                }
                else if( GameController.m_MapID == "4" )
                {
                    enemyID = UnityEngine.Random.Range(16,21).ToString();
                }
                else if( GameController.m_MapID == "5" )
                {
                    enemyID = UnityEngine.Random.Range(21,26).ToString();
                }
                //特殊处理
                if( enemyID == "14" ) enemyID = "13";
                
                //初始胡队长
                GameObject PrefabEnemyObj = (GameObject)Instantiate( Resources.Load("Prefab/EnemyObjMap"+GameController.m_MapID),new Vector3(100,100,100),m_Transform.rotation);
                PrefabEnemyObj.name = PrefabEnemyObj.name + m_TeamCount;
                tk2dSprite PrefabEnemy = PrefabEnemyObj.transform.Find("Enemy").GetComponent<tk2dSprite>();
                EnemyController m_EnemyController = PrefabEnemy.GetComponent<EnemyController>();
                m_EnemyController.m_EnemyID = enemyID;
                PrefabEnemy.transform.position = new Vector3(100,100,100);
                
                GameObject PrefabEnemy1Obj = (GameObject)Instantiate( Resources.Load("Prefab/Enemy1ObjMap"+GameController.m_MapID),new Vector3(100,100,100),m_Transform.rotation);
                PrefabEnemy1Obj.name = PrefabEnemy1Obj.name + m_TeamCount+"_1";
                tk2dSprite PrefabEnemy1 = PrefabEnemy1Obj.transform.Find("Enemy").GetComponent<tk2dSprite>();
                PrefabEnemy1.transform.position = new Vector3(100,100,100);
                EnemySubController m_EnemySubController = PrefabEnemy1.GetComponent<EnemySubController>();
                m_EnemySubController.m_TeamLeader = PrefabEnemyObj.name;
                m_EnemySubController.m_EnemyID = enemyID;
                m_EnemyController.m_Team.Add(PrefabEnemy1Obj.name);
                
                Destroy(PrefabEnemy1Obj,1.0f);
                Destroy(PrefabEnemyObj,1.0f);
                    
                    
                //初始胡随从
                for( int i=0; i<GameController.m_HeroUnLock.Count; i++ )
                {
                    if( GameController.m_HeroUnLock[("HeroUnLock"+i)].ToString() == "1" )
                    { 
                        GameObject PrefabHeroSub = (GameObject)Instantiate( Resources.Load("Prefab/HeroSub"+i) , new Vector3(100,100,100), Quaternion.identity );
                        m_HeroSubController = PrefabHeroSub.transform.Find("Hero").GetComponent<HeroSubController>();
                        
                        m_HeroSubController.m_Direction          = m_Direction;
                        m_HeroSubController.m_CurrentDirection   = m_CurrentDirection;
                        m_HeroSubController.m_Speed              = 0.0f;
                        m_HeroSubController.m_TeamSpeed          = 0.0f;
                        
                        m_HeroSubController.m_HeroID = i.ToString();
                        m_HeroSubController.m_Level  = 0;
                                              
                        Destroy( PrefabHeroSub,0.5f );
                    }
                }
                
                // Time resumes only here, after the fade-in has fully finished.
                Time.timeScale = 1;
            }
            m_MapSprite.color = newcolor;
        }
    }
}
