/*
 * Shows a door sprite for 60 seconds, blinks it during the last 3 and then parks it at z 2. Every
 * 180 seconds of m_LiveTime the door returns to the origin, showing the door of a randomly chosen
 * map other than the current one. The sprite name is reapplied every frame, so changing
 * m_SpriteName is enough to switch the picture.
 */
using UnityEngine;

public class DoorController : MonoBehaviour {

    public float m_LiveTime;

    public tk2dSprite m_Sprite;
    public int m_FlashDir;
    public string m_SpriteName;

    public float m_Time = 60.0f;
    private float m_FlashTime = 3.0f;

    // Use this for initialization
    void Start () {
        m_Sprite = GetComponent<tk2dSprite>();
        m_SpriteName = "Door1";
        m_LiveTime = 0;
    }
	
	// Update is called once per frame
	void Update () {
        m_LiveTime += Time.deltaTime;
        if (m_LiveTime >= 180.0f && m_LiveTime <= 180.5f)
        {
            if (m_Sprite.transform.position.z != 0.99f)
            {
                // Integer Range excludes its upper bound, giving 1 to 5; a roll equal to
                // GameController.m_MapID moves up one, or down to 4 when the roll is 5.
                int targetMapID = UnityEngine.Random.Range(1, 6);
                if (targetMapID == int.Parse(GameController.m_MapID))
                {
                    if (targetMapID + 1 > 5)
                    {
                        targetMapID -= 1;
                    }
                    else
                    {
                        targetMapID = targetMapID + 1;
                    }
                }
                m_Sprite.transform.position = new Vector3(0, 0, -0.99f);
                m_Time = 60;
                m_SpriteName = "Door" + targetMapID.ToString();
                m_FlashDir = 0;
                Color tempColor = m_Sprite.color;
                tempColor.a = 1;
                m_Sprite.color = tempColor;
                this.m_LiveTime = 0;
            }
        }

        m_Sprite.SetSprite(m_SpriteName);

        m_Time -= Time.deltaTime;
        // Alpha steps 0.1 per frame and reverses at 0 and 1, so each half of a blink lasts about
        // ten frames.
        if (m_Time <= m_FlashTime)
        {
            if (m_FlashDir == 0)
            {
                Color tempColor = m_Sprite.color;
                tempColor.a -= 0.1f;
                if (tempColor.a <= 0)
                {
                    tempColor.a = 0;
                    m_FlashDir = 1;
                }
                m_Sprite.color = tempColor;
            }
            else
            {
                Color tempColor = m_Sprite.color;
                tempColor.a += 0.1f;
                if (tempColor.a > 1)
                {
                    tempColor.a = 1;
                    m_FlashDir = 0;
                }
                m_Sprite.color = tempColor;
            }
        }

        if (m_Time <= 0)
        {
            transform.position = new Vector3(0, 0, 2);
        }
    }
}
