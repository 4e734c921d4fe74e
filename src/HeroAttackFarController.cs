/*
 * Moves a hero's projectile along its local down axis each frame and resolves what it hits: walls,
 * enemies that may lead a team, and team-member enemies. Start picks the attack clip and the hit
 * sound from the hero ID and level. OnTriggerEnter applies damage, updates the enemy's blood bar
 * and, on a kill, destroys the enemy, spawns an EnemyDead effect and updates scores and kill
 * statistics on SenceController and the static GameController. Heroes "4" and "11" are not
 * destroyed on impact: they stop and play an AttackEnd clip, and Update removes them once that
 * clip has finished.
 */
using UnityEngine;

public class HeroAttackFarController : MonoBehaviour
{
    protected tk2dSpriteAnimator m_Sprite;
    private SenceController m_SenceController;
    public string m_HeroID;
    public string m_Level;
    private GameObject m_Hero;
    private HeroController m_HeroController;
    private string m_Sound;
    /// <summary>
    /// Set on the first enemy hit, so the hit sound plays at most once per projectile, even when a
    /// hero "4" or "11" projectile touches several enemies.
    /// </summary>
    private bool m_IsPlay;
    private float m_HitDamage;

    /// <summary>
    /// Travel speed in units per second along local -Y. It is set to zero on a wall and, for heroes
    /// "4" and "11", on an enemy hit.
    /// </summary>
    public float m_Speed = 1f;
    /// <summary>
    /// Raw power before armor. The damage formula floors each hit at 10, so with this default of
    /// 0.3 every hit deals exactly 10.
    /// </summary>
    public float m_AttackPower = 0.3f;

    /// <summary>
    /// The m_Trigger fields are scratch references filled within one OnTriggerEnter call; Update
    /// never reads them.
    /// </summary>
    private EnemyController m_TriggerEnemyController;
    private Transform m_TriggerHeroAttackEffect;
    private GameObject m_TriggerAttack;
    private HeroAttackEffectController m_TriggerHeroAttackEffectController;
    private GameObject m_TriggerEnemy;
    private EnemySubController m_TriggerEnemySubController;
    private GameObject m_TriggerEnemyDead;
    private EnemyDeadController m_TriggerEnemyDeadController;

    void Start()
    {
        m_Sprite = this.GetComponent<tk2dSpriteAnimator>();
        // The scene controller is taken from the object named "Main Camera" and the hero is found
        // by name. Both objects must exist when the projectile starts, or the GetComponent calls
        // throw.
        m_SenceController = GameObject.Find("Main Camera").GetComponent<SenceController>();
        m_Hero = GameObject.Find("Hero");
        m_HeroController = m_Hero.GetComponent<HeroController>();
        m_Sprite.Play("Hero_" + m_HeroID + "_" + m_Level + "_Attack");
        // A value of "0" in the hero info table means this hero level has no hit sound;
        // OnTriggerEnter checks for it before playing anything.
        m_Sound = GameController.m_HtHeroInfo[("sound2_" + m_HeroID + "_" + m_Level)].ToString();
    }

    /// <summary>
    /// Handles three tags: Wall, Enemy (which may carry an m_Team list of member names) and
    /// EnemySub (a member that names its leader). Any other tag is ignored.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        //如果是墙壁
        if (other.tag.CompareTo("Wall") == 0)
        {
            m_Speed = 0f;
            // Speed is zeroed first. Heroes "4" and "11" then play their end clip, and Update
            // destroys them when it finishes. Every other hero is destroyed here.
            if (m_HeroID == "4" || m_HeroID == "11")
            {
                m_Speed = 0f;
                //攻击结束
                m_Sprite.Play("Hero_" + m_HeroID + "_AttackEnd");
            }
            else
            {
                GameObject.Destroy(this.gameObject);
            }
        }
        //如果是敌人
        else if (other.tag.CompareTo("Enemy") == 0)
        {
            if (m_Sound != "0" && !m_IsPlay)
            {
                m_IsPlay = true;
                // A separate temporary object carries the sound and is destroyed after the clip's
                // length, so the audio outlives the projectile, which may be destroyed just below.
                GameObject m_AudioPlayer = new GameObject("AudioPlayer");
                AudioSource m_AudioSource = (AudioSource)m_AudioPlayer.AddComponent("AudioSource");
                m_AudioSource.clip = Resources.Load("Audio/" + m_Sound) as AudioClip;
                m_AudioSource.volume = GameController.effectVolume;
                m_AudioSource.Play();
                GameObject.Destroy(m_AudioPlayer, m_AudioSource.clip.length);
            }
            if (m_HeroID != "4" && m_HeroID != "11")
            {
                // Destroy takes effect only at the end of the frame, so the damage and kill
                // handling below still runs for this projectile.
                GameObject.Destroy(this.gameObject);
            }
            m_TriggerEnemyController = other.gameObject.GetComponent<EnemyController>();
            m_TriggerEnemyController.m_BloodBarEnable = true;
            // Example: armor 5 and power 0.3 give max(10, -4.7) = 10 damage. Because of the floor
            // of 10, armor never reduces a hit below 10.
            m_HitDamage = Mathf.Max(10f, m_AttackPower - m_TriggerEnemyController.m_Armor);
            m_TriggerEnemyController.m_CurrentHp -= m_HitDamage;
            // The blood bar value is the remaining HP fraction. For example, 20 of 100 HP minus 10
            // damage gives 0.1. Death is detected from this value, not from m_CurrentHp directly.
            m_TriggerEnemyController.m_BloodBar.Value = m_TriggerEnemyController.m_CurrentHp / m_TriggerEnemyController.m_Hp;
            m_TriggerEnemyController.m_AttackTime = 0f;
            // Piercing heroes stop at their first enemy and play the end clip. Update then
            // destroys them, so they do not travel on.
            if (m_HeroID == "4" || m_HeroID == "11")
            {
                m_Speed = 0f;
                //攻击结束
                m_Sprite.Play("Hero_" + m_HeroID + "_AttackEnd");
            }
            //如果敌人死了
            if (m_TriggerEnemyController.m_BloodBar.Value <= 0f)
            {
                // The hit collider sits on a child object; destroying its parent removes the whole
                // enemy.
                GameObject.Destroy(other.gameObject.transform.parent.gameObject);
                // A dying enemy takes its whole team with it. Each name in m_Team is looked up
                // with GameObject.Find, and that object's "Enemy" child supplies the score, ID and
                // state used for the same kill bookkeeping as the enemy itself.
                if (m_TriggerEnemyController.m_Team.Count > 0)
                {
                    for (int i = 0; i < m_TriggerEnemyController.m_Team.Count; i++)
                    {
                        m_TriggerEnemy = GameObject.Find(m_TriggerEnemyController.m_Team[i].ToString());
                        m_TriggerEnemySubController = m_TriggerEnemy.transform.Find("Enemy").GetComponent<EnemySubController>();
                        // Each team member adds its own score and its own kill to the scene and
                        // global totals.
                        m_SenceController.m_Kill++;
                        m_SenceController.m_Score += m_TriggerEnemySubController.m_Score;
                        GameController.m_SingleScore += m_TriggerEnemySubController.m_Score;
                        GameController.m_ScoreSum += m_TriggerEnemySubController.m_Score;
                        // Death effects for team members are spawned with isBuilderTool false,
                        // while a directly killed enemy gets true below.
                        m_TriggerEnemyDead = (GameObject)Instantiate(Resources.Load("Prefab/EnemyDead"), new Vector3(m_TriggerEnemy.transform.Find("Enemy").transform.position.x, m_TriggerEnemy.transform.Find("Enemy").transform.position.y, -0.99f), Quaternion.identity);
                        m_TriggerEnemyDeadController = m_TriggerEnemyDead.GetComponent<EnemyDeadController>();
                        m_TriggerEnemyDeadController.isBuilderTool = false;
                        m_TriggerEnemyDeadController.m_EnemyID = m_TriggerEnemySubController.m_EnemyID;
                        GameObject.Destroy(m_TriggerEnemy);
                        //杀敌统计
                        if (GameController.m_MapID == "1")
                        {
                            // Map "1" advances two separate counters; maps "2", "3" and "4"
                            // advance one each.
                            GameController.AddKillMap1Sum();
                            GameController.AddKillMap1Sum2();
                        }
                        if (GameController.m_MapID == "2")
                        {
                            GameController.AddKillMap2Sum();
                        }
                        if (GameController.m_MapID == "4")
                        {
                            GameController.AddKillMap4Sum();
                        }
                        if (GameController.m_MapID == "3")
                        {
                            GameController.AddKillMap3Sum();
                        }
                        if (m_TriggerEnemySubController.m_EnemyID == "3")
                        {
                            GameController.AddKillZZGSum();
                        }
                        // A kill is also counted separately when the enemy's m_BingTime is still
                        // positive at the moment it dies.
                        if (m_TriggerEnemySubController.m_BingTime > 0)
                        {
                            GameController.AddBingKillSum();
                        }
                        // These three checks read tip states on the hero's HeroController. A kill
                        // adds to the counter of every tip that is enabled at that moment.
                        if (m_HeroController.m_ToolTipController_Dlw.m_TipEnable == true)
                        {
                            GameController.AddDlwKillSum();
                        }
                        if (m_HeroController.m_ToolTipController_Sj.m_TipEnable == true)
                        {
                            GameController.AddSjKillSum();
                        }
                        if (m_HeroController.m_ToolTipController_Lbx.m_TipEnable == true)
                        {
                            GameController.AddLbxKillSum();
                        }
                        // Some counters depend on both the firing hero and the enemy ID, such as
                        // hero "8" with enemy "25" and hero "9" with enemy "2". Hero "5" counts
                        // every kill.
                        if (m_HeroID == "8" && m_TriggerEnemySubController.m_EnemyID == "25")
                        {
                            GameController.AddQtzKillUfoSum();
                        }
                        if (m_HeroID == "5")
                        {
                            GameController.AddHlwKillSum();
                        }
                        if (m_HeroID == "9" && m_TriggerEnemySubController.m_EnemyID == "2")
                        {
                            GameController.AddSbKillJzsSum();
                        }
                        GameController.m_KillSum++;
                        // m_Kill stores counts as strings, keyed by "Kill" plus the enemy ID. The
                        // entry is parsed, incremented and written back, so "4" becomes "5". The
                        // key must already exist and hold an integer, or the lookup or parse
                        // throws.
                        GameController.m_Kill["Kill" + m_TriggerEnemySubController.m_EnemyID] = (int.Parse(GameController.m_Kill["Kill" + m_TriggerEnemySubController.m_EnemyID].ToString()) + 1).ToString();
                        GameController.AddAchieveKillNumber(m_TriggerEnemySubController.m_EnemyID);
                        GameController.AddAchieveKillSum ();
                    }
                }
                // After the team loop the enemy itself is counted, so killing an enemy with two
                // members adds three to m_Kill and to GameController.m_KillSum.
                m_SenceController.m_Kill++;
                m_SenceController.m_Score += m_TriggerEnemyController.m_Score;
                GameController.m_SingleScore += m_TriggerEnemyController.m_Score;
                GameController.m_ScoreSum += m_TriggerEnemyController.m_Score;
                // The effect is placed at the enemy's x and y, with z fixed at -0.99.
                m_TriggerEnemyDead = (GameObject)Instantiate(Resources.Load("Prefab/EnemyDead"), new Vector3(other.transform.position.x, other.transform.position.y, -0.99f), Quaternion.identity);
                m_TriggerEnemyDeadController = m_TriggerEnemyDead.GetComponent<EnemyDeadController>();
                m_TriggerEnemyDeadController.isBuilderTool = true;
                m_TriggerEnemyDeadController.m_EnemyID = m_TriggerEnemyController.m_EnemyID;
                //杀敌统计
                if (GameController.m_MapID == "1")
                {
                    GameController.AddKillMap1Sum();
                    GameController.AddKillMap1Sum2();
                }
                if (GameController.m_MapID == "2")
                {
                    GameController.AddKillMap2Sum();
                }
                if (GameController.m_MapID == "4")
                {
                    GameController.AddKillMap4Sum();
                }
                if (GameController.m_MapID == "3")
                {
                    GameController.AddKillMap3Sum();
                }
                // The same statistics block runs in the team loop, here, and in the EnemySub
                // branch. Each kill path has its own copy, so a new counter must be added to all
                // three.
                if (m_TriggerEnemyController.m_EnemyID == "3")
                {
                    GameController.AddKillZZGSum();
                }
                if (m_TriggerEnemyController.m_BingTime > 0)
                {
                    GameController.AddBingKillSum();
                }
                if (m_HeroController.m_ToolTipController_Dlw.m_TipEnable == true)
                {
                    GameController.AddDlwKillSum();
                }
                if (m_HeroController.m_ToolTipController_Sj.m_TipEnable == true)
                {
                    GameController.AddSjKillSum();
                }
                if (m_HeroController.m_ToolTipController_Lbx.m_TipEnable == true)
                {
                    GameController.AddLbxKillSum();
                }
                if (m_HeroID == "8" && m_TriggerEnemyController.m_EnemyID == "25")
                {
                    GameController.AddQtzKillUfoSum();
                }
                if (m_HeroID == "5")
                {
                    GameController.AddHlwKillSum();
                }
                if (m_HeroID == "9" && m_TriggerEnemyController.m_EnemyID == "2")
                {
                    GameController.AddSbKillJzsSum();
                }
                GameController.m_KillSum++;
                GameController.m_Kill["Kill" + m_TriggerEnemyController.m_EnemyID] = (int.Parse(GameController.m_Kill["Kill" + m_TriggerEnemyController.m_EnemyID].ToString()) + 1).ToString();
                GameController.AddAchieveKillNumber(m_TriggerEnemyController.m_EnemyID);
                GameController.AddAchieveKillSum ();
            }
        }
        //如果是分支敌人
        else if (other.tag.CompareTo("EnemySub") == 0)
        {
            // Team members follow the same sound and self-destroy rules as enemies in the branch
            // above.
            if (m_Sound != "0" && !m_IsPlay)
            {
                m_IsPlay = true;
                GameObject m_AudioPlayer = new GameObject("AudioPlayer");
                AudioSource m_AudioSource = (AudioSource)m_AudioPlayer.AddComponent("AudioSource");
                m_AudioSource.clip = Resources.Load("Audio/" + m_Sound) as AudioClip;
                m_AudioSource.volume = GameController.effectVolume;
                m_AudioSource.Play();
                GameObject.Destroy(m_AudioPlayer, m_AudioSource.clip.length);
            }
            if (m_HeroID != "4" && m_HeroID != "11")
            {
                GameObject.Destroy(this.gameObject);
            }
            m_TriggerEnemySubController = other.gameObject.GetComponent<EnemySubController>();
            m_TriggerEnemySubController.m_BloodBarEnable = true;
            m_HitDamage = Mathf.Max(10f, m_AttackPower - m_TriggerEnemySubController.m_Armor);
            m_TriggerEnemySubController.m_CurrentHp -= m_HitDamage;
            // Example: a member with 50 HP and 15 left drops to 5 after a 10-point hit, so its bar
            // reads 0.1.
            m_TriggerEnemySubController.m_BloodBar.Value = m_TriggerEnemySubController.m_CurrentHp / m_TriggerEnemySubController.m_Hp;
            m_TriggerEnemySubController.m_AttackTime = 0f;
            if (m_HeroID == "4" || m_HeroID == "11")
            {
                m_Speed = 0f;
                //攻击结束
                m_Sprite.Play("Hero_" + m_HeroID + "_AttackEnd");
            }
            //如果敌人死了
            if (m_TriggerEnemySubController.m_BloodBar.Value <= 0f)
            {
                // Unlike a leader's death, a member's death counts only itself.
                m_SenceController.m_Kill++;
                m_SenceController.m_Score += m_TriggerEnemySubController.m_Score;
                GameController.m_SingleScore += m_TriggerEnemySubController.m_Score;
                GameController.m_ScoreSum += m_TriggerEnemySubController.m_Score;
                // A member names its leader in m_TeamLeader. The leader is found by that name, and
                // this member's parent name is removed from its m_Team. Because of this, the
                // leader's later death does not count or destroy the member a second time. The
                // leader object must still exist, or Find returns null and the next line throws.
                m_TriggerEnemy = GameObject.Find(m_TriggerEnemySubController.m_TeamLeader);
                m_TriggerEnemyController = m_TriggerEnemy.transform.Find("Enemy").GetComponent<EnemyController>();
                m_TriggerEnemyController.m_Team.Remove(other.gameObject.transform.parent.name);
                GameObject.Destroy(other.gameObject.transform.parent.gameObject);
                m_TriggerEnemyDead = (GameObject)Instantiate(Resources.Load("Prefab/EnemyDead"), new Vector3(other.transform.position.x, other.transform.position.y, -0.99f), Quaternion.identity);
                m_TriggerEnemyDeadController = m_TriggerEnemyDead.GetComponent<EnemyDeadController>();
                // A directly killed member gets isBuilderTool true, like a directly killed leader.
                m_TriggerEnemyDeadController.isBuilderTool = true;
                m_TriggerEnemyDeadController.m_EnemyID = m_TriggerEnemySubController.m_EnemyID;
                //杀敌统计
                if (GameController.m_MapID == "1")
                {
                    GameController.AddKillMap1Sum();
                    GameController.AddKillMap1Sum2();
                }
                if (GameController.m_MapID == "2")
                {
                    GameController.AddKillMap2Sum();
                }
                if (GameController.m_MapID == "4")
                {
                    GameController.AddKillMap4Sum();
                }
                if (GameController.m_MapID == "3")
                {
                    GameController.AddKillMap3Sum();
                }
                if (m_TriggerEnemySubController.m_EnemyID == "3")
                {
                    GameController.AddKillZZGSum();
                }
                if (m_TriggerEnemySubController.m_BingTime > 0)
                {
                    GameController.AddBingKillSum();
                }
                if (m_HeroController.m_ToolTipController_Dlw.m_TipEnable == true)
                {
                    GameController.AddDlwKillSum();
                }
                if (m_HeroController.m_ToolTipController_Sj.m_TipEnable == true)
                {
                    GameController.AddSjKillSum();
                }
                if (m_HeroController.m_ToolTipController_Lbx.m_TipEnable == true)
                {
                    GameController.AddLbxKillSum();
                }
                if (m_HeroID == "8" && m_TriggerEnemySubController.m_EnemyID == "25")
                {
                    GameController.AddQtzKillUfoSum();
                }
                if (m_HeroID == "5")
                {
                    GameController.AddHlwKillSum();
                }
                if (m_HeroID == "9" && m_TriggerEnemySubController.m_EnemyID == "2")
                {
                    GameController.AddSbKillJzsSum();
                }
                // m_KillSum rises once for each destroyed enemy, and AddAchieveKillNumber receives
                // the enemy ID to count kills per ID.
                GameController.m_KillSum++;
                GameController.m_Kill["Kill" + m_TriggerEnemySubController.m_EnemyID] = (int.Parse(GameController.m_Kill["Kill" + m_TriggerEnemySubController.m_EnemyID].ToString()) + 1).ToString();
                GameController.AddAchieveKillNumber(m_TriggerEnemySubController.m_EnemyID);
                GameController.AddAchieveKillSum ();
            }
        }
    }

    void Update()
    {
        // Moves the sprite along its own local -Y axis. At speed 1 the projectile covers one unit
        // per second, and at speed 0 it stays in place while its end clip plays.
        m_Sprite.transform.Translate(new Vector3(0f, -m_Speed * Time.deltaTime, 0f), Space.Self);
        // Only the clips for heroes "4" and "11" can end the projectile here. They are the only
        // AttackEnd clips this class plays, so every other hero is removed only in OnTriggerEnter.
        if (m_Sprite.CurrentClip.name == "Hero_4_AttackEnd" && !m_Sprite.IsPlaying("Hero_4_AttackEnd"))
        {
            GameObject.Destroy(this.gameObject);
        }
        if (m_Sprite.CurrentClip.name == "Hero_11_AttackEnd" && !m_Sprite.IsPlaying("Hero_11_AttackEnd"))
        {
            GameObject.Destroy(this.gameObject);
        }
    }
}
