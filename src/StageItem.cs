using UnityEngine;

public class StageItem : MonoBehaviour
{
    public int theme, StageNumber, stagePart, gold, acquiredStar;               //StageNumber is zero-based
    public GoldBox cgoldbox;
    public UISprite m_BG;
    public UILabel m_Label;
    public UISprite[] m_Stars;

    public void StageNumberSetting()
    {
        m_Label.text = (StageNumber + 1).ToString();
    }

    public void GoldBoxSetting()
    {
        cgoldbox.gameObject.SetActive(true);
    }

    public void stagestarsetting(int cnt)
    {
        acquiredStar = cnt;
        for (int i = 0; i < m_Stars.Length; i++)
        {
            m_Stars[i].gameObject.SetActive(i < cnt);
        }
    }

    // Shows the stars and keeps them when they beat the saved best.
    public void aquiredStarSetting(int cnt)
    {
        stagestarsetting(cnt);
        string key = GameData.StarKey(StageNumber + 1);
        if (cnt > SecurityPlayerPrefs.GetInt(key))
        {
            SecurityPlayerPrefs.SetInt(key, cnt);
            GameManager.Instance.m_GameData.SSD_GetData(StageNumber + 1).BestStartCnt = cnt;
        }
    }

    public void BGSetting(string sprite, bool b)
    {
        m_BG.spriteName = sprite;
    }

    public void OnClick()
    {
        StageItemManager manager = StageItemManager.Instance;
        if (StageNumber > manager.TotalnowStage)
        {
            return;
        }
        manager.nowplaystage = StageNumber;
        manager.nowPart = stagePart;
        GameManager.Instance.SetGameState(GAMESTATE.ThreeMatch);
        GameManager.Instance.GameStart(StageNumber + 1);
    }
}
