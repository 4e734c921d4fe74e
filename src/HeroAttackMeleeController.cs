/*
 * Runs one melee attack animation and applies its hits. On creation it looks up the scene
 * controller, the hero and the hero's sound entry, plays the matching attack clip, and destroys
 * itself once that clip stops. Each enemy collider that enters while it lives takes armor-reduced
 * damage with a floor of 10, and its health bar is updated. For hero "3" the enemy also gets a
 * single attached effect. When health reaches zero, the enemy is removed and replaced by a corpse
 * prefab; a killed leader also takes down every team member it still lists. Each kill is credited
 * to the scene score and the static GameController counters, with leaders ("Enemy" tag) and
 * members ("EnemySub" tag) handled in separate branches that keep the leader's team list in step.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class HeroAttackMeleeController : MonoBehaviour
{
        /// <summary>
        /// Drives the attack animation; Update uses its Playing flag to decide when this object is
        /// removed.
        /// </summary>
        protected tk2dSpriteAnimator m_Sprite;
	// Use this for initialization
	void Start () {
        // All lookups run once here, so objects named "Main Camera" and "Hero" must exist when
        // this attack is spawned. m_HeroID and m_Level must be set before Start, because they form
        // both the clip name and the sound key.
        m_Sprite = this.GetComponent<tk2dSpriteAnimator>();
        m_SenceController = GameObject.Find("Main Camera").GetComponent<SenceController>();
        m_Hero = GameObject.Find("Hero");
        m_HeroController = m_Hero.GetComponent<HeroController>();
        // For example, m_HeroID "3" and m_Level "2" play the clip "Hero_3_2_Attack".
        m_Sprite.Play("Hero_" + m_HeroID + "_" + m_Level + "_Attack");
        // The sound entry is read as text; OnTriggerEnter treats the value "0" as no sound.
        m_Sound = GameController.m_HtHeroInfo["sound2_" + m_HeroID + "_" + m_Level].ToString();
	}

    //特效管理
    public float m_AttackPower = 0.1f;//攻击强度
    public string m_HeroID;//英雄ID
    public string m_Level;//英雄等级
    private SenceController m_SenceController;//界面控制脚本
    private GameObject m_Hero;//英雄
    private HeroController m_HeroController;//英雄控制脚本
    private string m_Sound;//音效
    /// <summary>
    /// Set on the first hit, so one attack plays its sound at most once even when it touches
    /// several enemies.
    /// </summary>
    private bool m_IsPlay = false;//是否播放
    /// <summary>
    /// Holds the damage of the latest hit and is overwritten on every trigger.
    /// </summary>
    private float m_HitDamage;

    /// <summary>
    /// Scratch references reused by every OnTriggerEnter call; none of them carries meaning from
    /// one call to the next.
    /// </summary>
    private EnemyController m_TriggerEnemyController;
    private Transform m_TriggerHeroAttackEffect;
    private GameObject m_TriggerAttack;
    private HeroAttackEffectController m_TriggerHeroAttackEffectController;
    private GameObject m_TriggerEnemy;
    private EnemySubController m_TriggerEnemySubController;
    private GameObject m_TriggerEnemyDead;
    private EnemyDeadController m_TriggerEnemyDeadController;

	// Update is called once per frame
	void Update () {
        // The attack exists only while its clip plays, so hits can land only during the animation.
        if (!m_Sprite.Playing)
        {
            Destroy(this.gameObject);
        }
	}

    /// <summary>
    /// Unity calls this each time another collider enters this object's trigger, so the same enemy
    /// is hit again only if it leaves and re-enters. Tag "Enemy" marks a team leader whose m_Team
    /// holds member object names; "EnemySub" marks a member that knows its leader by name; any
    /// other tag is ignored.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.tag.CompareTo("Enemy") == 0)
        {
            //播放音效
            if (m_Sound != "0" && !m_IsPlay)
            {
                // The sound lives on a throwaway object destroyed after the clip length, so it
                // keeps playing even if this attack is destroyed first.
                m_IsPlay = true;
                GameObject m_AudioPlayer = new GameObject("AudioPlayer");
                AudioSource m_AudioSource = (AudioSource)m_AudioPlayer.AddComponent(typeof(AudioSource));
                m_AudioSource.clip = Resources.Load("Audio/" + m_Sound) as AudioClip;
                m_AudioSource.volume = GameController.effectVolume;
                m_AudioSource.Play();
                Destroy(m_AudioPlayer, m_AudioSource.clip.length);
            }
            // The collider's own object must carry EnemyController. Showing the blood bar and
            // resetting m_AttackTime happen on every hit, lethal or not.
            m_TriggerEnemyController = other.gameObject.GetComponent<EnemyController>();
            m_TriggerEnemyController.m_BloodBarEnable = true;
            //计算伤害值
            m_HitDamage = Mathf.Max(10 ,m_AttackPower - m_TriggerEnemyController.m_Armor);
            // Damage is attack minus armor, never below 10: attack 50 against armor 15 deals 35,
            // while attack 0.1 against armor 5 gives -4.9, which is raised to 10. The bar value is
            // the remaining fraction, so 100 max hp with 20 left, taking 35, gives -15/100 =
            // -0.15.
            m_TriggerEnemyController.m_CurrentHp -= m_HitDamage;
            m_TriggerEnemyController.m_BloodBar.Value = m_TriggerEnemyController.m_CurrentHp / m_TriggerEnemyController.m_Hp;
            m_TriggerEnemyController.m_AttackTime = 0;
            //all 幽光传品特效控制
            if (m_HeroID == "3")
            {
                //from 判断是否有攻击特效
                m_TriggerHeroAttackEffect = other.transform.Find("HeroAttackEffect(Clone)");
                // Find matches the name Instantiate gives the effect prefab,
                // "HeroAttackEffect(Clone)", so later hits do not stack a second effect on the
                // same enemy.
                if (m_TriggerHeroAttackEffect == null)
                {
                    //添加特效
                    m_TriggerAttack = (GameObject)Instantiate(Resources.Load("Prefab/HeroAttackEffect"), new Vector3(other.transform.position.x, other.transform.position.y, other.transform.position.z - 0.001f), other.transform.rotation);
                    // The effect is spawned 0.001 lower in z than the enemy and parented to it, so
                    // it follows the enemy and goes away when the enemy's hierarchy is destroyed.
                    m_TriggerHeroAttackEffectController = m_TriggerAttack.GetComponent<HeroAttackEffectController>();
                    m_TriggerHeroAttackEffectController.m_HeroID = m_HeroID;
                    m_TriggerAttack.transform.parent = other.transform;
                }
            }
            //剩余血量为0，怪物死亡
            if (m_TriggerEnemyController.m_BloodBar.Value <= 0)
            {
                //from 队员死亡
                Destroy(other.gameObject.transform.parent.gameObject);
                // Death is judged from the bar ratio, so it triggers once current hp is zero or
                // below. The leader's root (the collider's parent) was just queued for
                // destruction; Unity defers Destroy to the end of the frame, so the collider's
                // position is still readable for the corpse further down.
                if (m_TriggerEnemyController.m_Team.Count > 0)
                {
                    // Each listed member dies with the leader: it is looked up by name, its score
                    // and kill are counted, a corpse is left at its "Enemy" child, and its root is
                    // destroyed. Member names must be unique and still present in the scene, since
                    // Find returns a single object by name. Members killed earlier were already
                    // removed from the list by the EnemySub branch.
                    for (int i = 0; i < m_TriggerEnemyController.m_Team.Count; i++)
                    {
                        //all 统计总人头数、总分数
                        //统计数量
                        //统计分数
                        m_TriggerEnemy = GameObject.Find(m_TriggerEnemyController.m_Team[i].ToString());
                        m_TriggerEnemySubController = m_TriggerEnemy.transform.Find("Enemy").GetComponent<EnemySubController>();
                        // Members killed this way count toward the scene kill count, the scene
                        // score and both static score totals, the same as a member killed
                        // directly.
                        m_SenceController.m_Kill++;
                        m_SenceController.m_Score += m_TriggerEnemySubController.m_Score;
                        GameController.m_SingleScore += m_TriggerEnemySubController.m_Score;
                        GameController.m_ScoreSum += m_TriggerEnemySubController.m_Score;
                        //from 统计——尸体个数
                        m_TriggerEnemyDead = (GameObject)Instantiate(Resources.Load("Prefab/EnemyDead"), new Vector3(m_TriggerEnemy.transform.Find("Enemy").transform.position.x, m_TriggerEnemy.transform.Find("Enemy").transform.transform.position.y, -0.99f), Quaternion.identity);
                        // isBuilderTool is false for corpses of members taken down with their
                        // leader and true for directly killed enemies; what the flag changes lies
                        // in EnemyDeadController.
                        m_TriggerEnemyDeadController = m_TriggerEnemyDead.GetComponent<EnemyDeadController>();
                        m_TriggerEnemyDeadController.isBuilderTool = false;
                        m_TriggerEnemyDeadController.m_EnemyID = m_TriggerEnemySubController.m_EnemyID;
                        Destroy(m_TriggerEnemy);
                        //from 统计——击败怪物个数
                        if (GameController.m_MapID == "1")
                        {
                            // Map counters use separate ifs on the map ID: map "1" feeds two
                            // counters, and an ID outside "1" to "4" feeds none. This statistics
                            // block is repeated for the leader and in the EnemySub branch, so any
                            // change to kill statistics has to be made in all three places.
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
                        // The counters that follow depend on the dead enemy's state (m_BingTime
                        // above zero), on the hero's three tooltip flags at the moment of the
                        // kill, and on specific hero and enemy ID pairs.
                        if (m_TriggerEnemySubController.m_BingTime > 0)
                        {
                            GameController.AddBingKillSum();
                        }
                        if (m_HeroController.m_ToolTipController_Dlw.m_TipEnable)
                        {
                            GameController.AddDlwKillSum();
                        }
                        if (m_HeroController.m_ToolTipController_Sj.m_TipEnable)
                        {
                            GameController.AddSjKillSum();
                        }
                        if (m_HeroController.m_ToolTipController_Lbx.m_TipEnable)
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
                        GameController.m_KillSum++;
                        // m_Kill stores counts as strings keyed "Kill" plus the enemy ID, so the
                        // entry is parsed, increased and written back; for example, enemy "25"
                        // with "4" stored becomes "5". The key must already exist and hold a
                        // number.
                        GameController.m_Kill["Kill" + m_TriggerEnemySubController.m_EnemyID] = (int.Parse(GameController.m_Kill["Kill" + m_TriggerEnemySubController.m_EnemyID].ToString()) + 1).ToString();
                        //记录击杀数
                        GameController.AddAchieveKillNumber(m_TriggerEnemySubController.m_EnemyID);
                        GameController.AddAchieveKillSum();
                    }
                }
                //from 统计——杀死队长个数
                m_SenceController.m_Kill++;
                // The leader's own kill is recorded after its members', using the same statistics
                // as each member.
                m_SenceController.m_Score += m_TriggerEnemyController.m_Score;
                GameController.m_SingleScore += m_TriggerEnemyController.m_Score;
                GameController.m_ScoreSum += m_TriggerEnemyController.m_Score;
                m_HitDamage = UnityEngine.Random.value;
                // The corpse uses the leader collider's x and y with the fixed z of -0.99 used for
                // every corpse here.
                m_TriggerEnemyDead = (GameObject)Instantiate(Resources.Load("Prefab/EnemyDead"), new Vector3(other.transform.position.x, other.transform.position.y, -0.99f), Quaternion.identity);
                m_TriggerEnemyDeadController = m_TriggerEnemyDead.GetComponent<EnemyDeadController>();
                m_TriggerEnemyDeadController.isBuilderTool = true;
                m_TriggerEnemyDeadController.m_EnemyID = m_TriggerEnemyController.m_EnemyID;
                //from 统计——击败怪物个数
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
                if (m_TriggerEnemyController.m_EnemyID == "3")
                {
                    GameController.AddKillZZGSum();
                }
                if (m_TriggerEnemyController.m_BingTime > 0)
                {
                    GameController.AddBingKillSum();
                }
                if (m_HeroController.m_ToolTipController_Dlw.m_TipEnable)
                {
                    GameController.AddDlwKillSum();
                }
                if (m_HeroController.m_ToolTipController_Sj.m_TipEnable)
                {
                    GameController.AddSjKillSum();
                }
                if (m_HeroController.m_ToolTipController_Lbx.m_TipEnable)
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
                // Kill totals and the per-ID kill entry are updated here just as for each member
                // above.
                GameController.m_KillSum++;
                GameController.m_Kill["Kill" + m_TriggerEnemyController.m_EnemyID] = (int.Parse(GameController.m_Kill["Kill" + m_TriggerEnemyController.m_EnemyID].ToString()) + 1).ToString();
                //记录击杀数
                GameController.AddAchieveKillNumber(m_TriggerEnemyController.m_EnemyID);
                GameController.AddAchieveKillSum();
            }
        }
        else if (other.tag.CompareTo("EnemySub") == 0)
        {
            //播放音效
            if (m_Sound != "0" && !m_IsPlay)
            {
                m_IsPlay = true;
                GameObject m_AudioPlayer = new GameObject("AudioPlayer");
                AudioSource m_AudioSource = (AudioSource)m_AudioPlayer.AddComponent(typeof(AudioSource));
                m_AudioSource.clip = Resources.Load("Audio/" + m_Sound) as AudioClip;
                m_AudioSource.volume = GameController.effectVolume;
                m_AudioSource.Play();
                Destroy(m_AudioPlayer, m_AudioSource.clip.length);
            }
            // The member's object must carry EnemySubController. It has its own hp, armor and bar,
            // so hitting a member leaves its leader's health unchanged.
            m_TriggerEnemySubController = other.gameObject.GetComponent<EnemySubController>();
            m_TriggerEnemySubController.m_BloodBarEnable = true;
            //计算伤害值
            m_HitDamage = Mathf.Max(10 ,m_AttackPower - m_TriggerEnemySubController.m_Armor);
            // Same damage rule as for a leader: max(10, attack - armor), with the bar then set to
            // current over max hp.
            m_TriggerEnemySubController.m_CurrentHp -= m_HitDamage;
            m_TriggerEnemySubController.m_AttackTime = 0;
            m_TriggerEnemySubController.m_BloodBar.Value = m_TriggerEnemySubController.m_CurrentHp / m_TriggerEnemySubController.m_Hp;
            //all 幽光传品特效控制
            if (m_HeroID == "3")
            {
                //from 判断是否有攻击特效
                m_TriggerHeroAttackEffect = other.transform.Find("HeroAttackEffect(Clone)");
                // As in the leader branch, the "(Clone)" name check keeps one effect per enemy.
                if (m_TriggerHeroAttackEffect == null)
                {
                    //添加特效
                    m_TriggerAttack = (GameObject)Instantiate(Resources.Load("Prefab/HeroAttackEffect"), new Vector3(other.transform.position.x, other.transform.position.y, other.transform.position.z - 0.001f), other.transform.rotation);
                    m_TriggerHeroAttackEffectController = m_TriggerAttack.GetComponent<HeroAttackEffectController>();
                    m_TriggerHeroAttackEffectController.m_HeroID = m_HeroID;
                    m_TriggerAttack.transform.parent = other.transform;
                }
            }
            //剩余血量为0，怪物死亡
            if (m_TriggerEnemySubController.m_BloodBar.Value <= 0)
            {
                //all 统计总人头数、总分数
                //统计数量
                m_SenceController.m_Kill++;
                //统计分数
                m_SenceController.m_Score += m_TriggerEnemySubController.m_Score;
                // A member's kill and score are recorded before its leader's team list is updated.
                GameController.m_SingleScore += m_TriggerEnemySubController.m_Score;
                GameController.m_ScoreSum += m_TriggerEnemySubController.m_Score;
                //from 队员死亡
                GameObject m_Leader = GameObject.Find(m_TriggerEnemySubController.m_TeamLeader);
                // The leader is found by the name in m_TeamLeader, and its EnemyController sits on
                // its "Enemy" child. Removing this member's root name from m_Team keeps the
                // leader's later death from looking it up or counting it again. The leader object
                // must still exist, because the lookup chain needs the found object.
                EnemyController m_LeaderController = m_Leader.transform.Find("Enemy").GetComponent<EnemyController>();
                m_LeaderController.m_Team.Remove(other.gameObject.transform.parent.name);
                // Destroy is deferred to the end of the frame, so the position read for the corpse
                // on the next line is still valid.
                Destroy(other.gameObject.transform.parent.gameObject);
                m_TriggerEnemyDead = (GameObject)Instantiate(Resources.Load("Prefab/EnemyDead"), new Vector3(other.gameObject.transform.position.x, other.gameObject.transform.position.y, -0.99f), Quaternion.identity);
                m_TriggerEnemyDeadController = m_TriggerEnemyDead.GetComponent<EnemyDeadController>();
                // Directly killed members get the same corpse flag as directly killed leaders.
                m_TriggerEnemyDeadController.isBuilderTool = true;
                m_TriggerEnemyDeadController.m_EnemyID = m_TriggerEnemySubController.m_EnemyID;
                //from 统计——击败怪物个数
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
                if (m_HeroController.m_ToolTipController_Dlw.m_TipEnable)
                {
                    GameController.AddDlwKillSum();
                }
                if (m_HeroController.m_ToolTipController_Sj.m_TipEnable)
                {
                    GameController.AddSjKillSum();
                }
                if (m_HeroController.m_ToolTipController_Lbx.m_TipEnable)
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
                GameController.m_KillSum++;
                // Same string counter update as for leaders; the entry for this enemy ID must
                // already hold a number.
                GameController.m_Kill["Kill" + m_TriggerEnemySubController.m_EnemyID] = (int.Parse(GameController.m_Kill["Kill" + m_TriggerEnemySubController.m_EnemyID].ToString()) + 1).ToString();
                //记录击杀数
                GameController.AddAchieveKillNumber(m_TriggerEnemySubController.m_EnemyID);
                GameController.AddAchieveKillSum();
            }
        }
    }
}
