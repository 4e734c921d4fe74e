/*
 * Drives a timed pickup that counts down from 10 seconds, blinks its sprite alpha during the last
 * 3 seconds, and destroys itself at zero. A pickup whose sprite name is "Coin" also moves toward
 * the Hero at 8 units per second on frames where the Xcq tip's m_TipEnable flag is set.
 */
using UnityEngine;

public class ToolController : MonoBehaviour {	
	private tk2dSprite m_Sprite;
	private int m_FlashDir = 0;  //0减 1加
	public string m_SpriteName;
	private GameObject m_Hero;
	private Transform m_Xcq;
	private ToolTipController m_ToolTipController_Xcq;

	void Start () {
		m_Sprite = this.GetComponent<tk2dSprite>();
		m_Sprite.SetSprite(m_SpriteName);
		m_Hero = GameObject.Find ("Hero");
		m_Xcq = GameObject.Find ("Main Camera").transform.Find("Anchor (UpperRight)").transform.FindChild("Xcq");
		m_ToolTipController_Xcq = m_Xcq.GetComponent<ToolTipController>();
	}
	private float m_Time = 10.0f;
	private float m_FlashTime = 3.0f;
	// Update is called once per frame
	void Update () {
		// 倒计时
		m_Time -= Time.deltaTime;
		
		// 消失前闪烁
		if(m_Time <= m_FlashTime){
			// Alpha changes by a fixed 0.1 per frame rather than by time, so the blink speed
			// follows the frame rate.
			if(m_FlashDir == 0)
			{
				Color color = m_Sprite.color;
				color.a -= 0.1f;
				if(color.a <= 0.0f){
					color.a = 0.0f;
					m_FlashDir = 1;
				}
				m_Sprite.color = color;
			}
			else
			{
				Color color = m_Sprite.color;
				color.a += 0.1f;
				if(color.a >1.0f){
					color.a = 1.0f;
					m_FlashDir = 0;
				}
				m_Sprite.color = color;
			}
		}

		// The flag is read every frame, so attraction stops as soon as ToolTipController clears
		// it.
		if (m_SpriteName == "Coin" && m_ToolTipController_Xcq.m_TipEnable) {
			transform.position = Vector3.MoveTowards(m_Sprite.transform.position, m_Hero.transform.position, Time.deltaTime * 8);
		}
		// 倒计时结束
		if(m_Time <= 0.0f){
			Destroy(this.gameObject);
		}
	}
}
