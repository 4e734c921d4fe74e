/*
 * Shows a tip sprite from a public countdown and flag set elsewhere: while m_TipEnable is on, the
 * sprite is opaque with 3 or more seconds left, blinks in 0.2 alpha steps below 3, and at zero
 * hides and clears the flag.
 */
using UnityEngine;

public class ToolTipController : MonoBehaviour {
	public float m_Time;
	public bool m_TipEnable;
	private tk2dSprite m_Sprite;
	private int m_FlashDir = 0; // 0减 1加
	
	// Use this for initialization
	void Start () {
		m_Sprite = this.GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		// m_Time keeps falling while the tip is off, so turning m_TipEnable on without first
		// giving m_Time a new positive value hides the tip and clears the flag on the next frame.
		m_Time -= Time.deltaTime;
		ControlTip ();
	}
	
	void ControlTip()
	{
		if (m_TipEnable) {
			if (m_Time >= 3.0f) {
				Color color = m_Sprite.color;
				color.a = 1.0f;
				m_Sprite.color = color;
			} else if(m_Time < 3.0f && m_Time > 0.0f) {
				// 消失前闪烁
				if(m_FlashDir == 0)
				{
					Color color = m_Sprite.color;
					color.a -= 0.2f;
					if(color.a <= 0.0f){
						color.a = 0.0f;
						m_FlashDir = 1;
					}
					m_Sprite.color = color;
				}
				else
				{
					Color color = m_Sprite.color;
					color.a += 0.2f;
					if(color.a >1.0f){
						color.a = 1.0f;
						m_FlashDir = 0;
					}
					m_Sprite.color = color;
				}
			}else {
				m_TipEnable = false;
				Color color = m_Sprite.color;
				color.a = 0.0f;
				m_Sprite.color = color;
			}
		} else {
			Color color = m_Sprite.color;
			color.a = 0.0f;
			m_Sprite.color = color;
		}
	}
}
