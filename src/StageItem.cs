/*
 * One stage button on the world map. It shows its number, its stars and an optional gold box,
 * records a better star result in the saved data and the player's total, and on click starts its
 * stage in the three-match game if the stage is unlocked. Save data and GameStart use one-based
 * stage numbers, while StageNumber is zero-based.
 */
using UnityEngine;

public class StageItem : MonoBehaviour
{
    public int theme;
    public int StageNumber;                                                     //StageNumber is zero-based
    public int stagePart;
    public int gold;
    public int acquiredStar;
    public GoldBox cgoldbox;
    public UISprite m_BG;
    public UILabel m_Label;
    public UISprite[] m_Stars;

    public void StageNumberSetting()
    {
        // Zero-based StageNumber 0 shows as 1.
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
            // Shows the first cnt star sprites; for example, cnt 2 with three sprites shows the
            // first two, and cnt 0 hides all of them.
            m_Stars[i].gameObject.SetActive(i < cnt);
        }
    }

    // Keeps the stars when they beat the saved best, adds the gain to the player's total and
    // shows the best.
    public void acquiredStarSetting(int cnt)
    {
        GameData data = GameManager.Instance.m_GameData;
        StageSaveData save = data.SSD_GetData(StageNumber + 1);
        // Only the improvement is added to MyStar: a saved best of 1 and a new result of 3 add 2.
        // A result at or below the best saves nothing.
        if (cnt > save.BestStartCnt)
        {
            data.MyStar += cnt - save.BestStartCnt;
            SecurityPlayerPrefs.SetInt("MyStar", data.MyStar);
            save.BestStartCnt = cnt;
            SecurityPlayerPrefs.SetInt(GameData.StarKey(StageNumber + 1), cnt);
        }
        // Shows the saved best, even when this run scored lower.
        stagestarsetting(save.BestStartCnt);
    }

    public void BGSetting(string sprite, bool b)
    {
        m_BG.spriteName = sprite;
    }

    public void OnClick()
    {
        StageItemManager manager = StageItemManager.Instance;
        // Only stages whose zero-based number is at most TotalnowStage can be started.
        if (StageNumber > manager.TotalnowStage)
        {
            return;
        }
        manager.nowplaystage = StageNumber;
        manager.nowPart = stagePart;
        GameManager.Instance.SetGameState(GAMESTATE.ThreeMatch);
        // GameStart takes the one-based stage number.
        GameManager.Instance.GameStart(StageNumber + 1);
    }
}
