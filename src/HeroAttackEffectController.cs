/*
 * Plays the hero's attack-end animation on start and destroys its object once that clip stops or
 * m_Timer, three seconds by default, runs out.
 */
using UnityEngine;

public class HeroAttackEffectController : MonoBehaviour
{
    public string m_HeroID;
    private tk2dSpriteAnimator m_Sprite;

    public float m_Timer = 3f;

    void Start()
    {
        m_Sprite = this.GetComponent<tk2dSpriteAnimator>();
        m_Sprite.Play("Hero_" + m_HeroID + "_AttackEnd");
    }

    void Update()
    {
        m_Timer -= Time.deltaTime;
        if (m_Timer <= 0f || !m_Sprite.Playing)
        {
            GameObject.Destroy(this.gameObject);
        }
    }
}
