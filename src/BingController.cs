/*
 * Counts m_Time down each frame. Once three seconds or fewer remain, it fades the tk2d sprite's
 * alpha down and up by 0.1 per frame. When the time runs out, it destroys the object.
 */
using UnityEngine;

public class BingController : MonoBehaviour {
	private tk2dSprite m_Sprite;

	public float m_Time = 0;
	
	private float m_FlashTime = 3f;
	/// <summary>
	/// 0 fades the sprite out, 1 fades it back in.
	/// </summary>
	private int m_FlashDir = 0;

	private Color m_Color;

	// Use this for initialization
	void Start () {
		m_Sprite = GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		m_Time -= Time.deltaTime;
		if(m_Time <= m_FlashTime){
			if(m_FlashDir == 0){
				m_Color = m_Sprite.color;
				m_Color.a -= 0.1f;
				if(m_Color.a <= 0)
				{
					m_Color.a = 0;
					m_FlashDir = 1;
				}
				m_Sprite.color = m_Color;
			}
			else{
				m_Color = m_Sprite.color;
				m_Color.a += 0.1f;
				if(m_Color.a > 1)
				{
					m_Color.a = 1;
					m_FlashDir = 0;
				}
				m_Sprite.color = m_Color;
			}
		}
		if (m_Time <= 0) Destroy(gameObject);
	}
}
