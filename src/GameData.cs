using System.Collections.Generic;

public class GameData
{
    public int CurrentPart, CurrentStage, MyGold, MyStar, AdsFreeDisplayCnt, FreeRewardnowindex, RateStageIndex;
    public List<int> MyItemCnt = new List<int> { 0, 0, 0 };
    public bool AdsFreeChk, sharechk, RateRecodeChk, Packageitem1buychk, Packageitem2buychk, Packageitem3buychk, Packageitem4buychk;
    public FoodTruckData MyFoodTruckData = new FoodTruckData();
    private Dictionary<int, StageSaveData> m_StageSaves = new Dictionary<int, StageSaveData>();

    public static string StarKey(int stage)
    {
        return "StageStar" + stage;
    }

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
