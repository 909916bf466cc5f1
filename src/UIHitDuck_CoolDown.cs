/*
 * Shows a countdown on a sprite. StartCoolDown activates the object, then Update uses real time,
 * unaffected by time scale, to show the prefix plus a number from m_MaxNum down to 1, one per
 * interval, and hides the object after that.
 */
using UnityEngine;

public class UIHitDuck_CoolDown : MonoBehaviour {

    [SerializeField]
    UISprite m_Num;
    [SerializeField]
    string m_SpritePrefix;
    [SerializeField]
    float m_Interval = 1;
    [SerializeField]
    int m_MaxNum = 3;

    bool m_CoolDowning;
    float m_CurTime;
    int m_CurNum;

	// Use this for initialization
	void Start () 
    {
        gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
        if (m_CoolDowning && Time.realtimeSinceStartup - m_CurTime >= m_Interval)
        {
            // With m_MaxNum 3, the ticks show 3, 2, 1 and leave m_CurNum at 0, so the next tick
            // ends the countdown.
            m_CoolDowning = m_CurNum > 0;
            if (!m_CoolDowning)
            {
                gameObject.SetActive(false);
                return;
            }
            m_CurTime = Time.realtimeSinceStartup;
            SetSprite(m_SpritePrefix + m_CurNum);
            m_CurNum--;

        }
	}

    public void StartCoolDown()
    {
        m_CoolDowning = true;
        m_CurNum = m_MaxNum;
        // Backdating by one interval makes the next Update show the first number at once.
        m_CurTime = Time.realtimeSinceStartup-m_Interval;
        gameObject.SetActive(true);
    }

    void SetSprite(string spriteName)
    {
        if (m_Num != null)
        {
            // The digit is hidden when there is no name or atlas to draw it from.
            if (string.IsNullOrEmpty(spriteName) || m_Num.atlas == null)
            {
                m_Num.gameObject.SetActive(false);
            }
            else
            {
                m_Num.gameObject.SetActive(true);

                m_Num.spriteName = spriteName;

                m_Num.gameObject.transform.localScale = GlobalFunc.SpriteScale(m_Num.atlas, spriteName);

            }
        }

    }

}
