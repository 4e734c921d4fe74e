/*
 * Plays the attack-end animation named from m_EnemyID; once m_Timer runs out, it moves the object
 * to (100, 100, 100) and asks for its destruction five seconds later.
 */
using UnityEngine;

public class EnemyAttackEffectController : MonoBehaviour 
{
	public string m_EnemyID;

	private tk2dSpriteAnimator m_Sprite;
	private Transform m_Transform;

	public float m_Timer = 3.0f;

	// Use this for initialization
	void Start () 
	{
		m_Transform = transform;
		m_Sprite = GetComponent<tk2dSpriteAnimator>();
		m_Sprite.Play("Enemy_"+m_EnemyID+"_AttackEnd");
	}
	
	// Update is called once per frame
	void Update () 
	{
		m_Timer -= Time.deltaTime;
		if (m_Timer <= 0)
		{
			m_Transform.position = new Vector3(100, 100, 100);
			Destroy(gameObject, 5.0f);
		}
	}
}
