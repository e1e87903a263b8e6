/*
 * Keeps the player's saved progress in memory; GameManager.Awake fills most counters from
 * SecurityPlayerPrefs.
 */
using System.Collections.Generic;

public class GameData
{
    public int CurrentPart;
    public int CurrentStage;
    public int MyGold;
    public int MyStar;
    public int AdsFreeDisplayCnt;
    public int FreeRewardnowindex;
    public int RateStageIndex;
    public List<int> MyItemCnt = new List<int> { 0, 0, 0 };
    public bool AdsFreeChk;
    public bool sharechk;
    public bool RateRecodeChk;
    public bool Packageitem1buychk;
    public bool Packageitem2buychk;
    public bool Packageitem3buychk;
    public bool Packageitem4buychk;
    public FoodTruckData MyFoodTruckData = new FoodTruckData();
    private Dictionary<int, StageSaveData> m_StageSaves = new Dictionary<int, StageSaveData>();

    public static string StarKey(int stage)
    {
        return "StageStar" + stage;
    }

    /// <summary>
    /// A stage's record is made on first request, with its best star count read from StarKey's key
    /// (stage 5 uses "StageStar5"). It is then cached, so later calls return the same object.
    /// </summary>
    public StageSaveData SSD_GetData(int stage)
    {
        StageSaveData data;
        if (!m_StageSaves.TryGetValue(stage, out data))
        {
            data = new StageSaveData();
            data.BestStartCnt = SecurityPlayerPrefs.GetInt(StarKey(stage));
            m_StageSaves[stage] = data;
        }
        return data;
    }
}
