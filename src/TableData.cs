// Rows of the data tables and the small save records.
using System.Collections.Generic;

public class MissionInfo
{
    public MissionKind kind;
    public int count;
}

public class FoodTruckinfo
{
    public int grade;
    public int moveplus;
    public int scoreplus;
    public int bonusplus;
}

public class StageData
{
    public int stage;
    public MissionType missionType;
    public int limit_Move;
    public long scoreStar1;
    public long scoreStar2;
    public long scoreStar3;
    /// <summary>
    /// Starts as an empty list; Copy calls ConvertAll on it, so a row whose list is set to null
    /// throws when copied.
    /// </summary>
    public List<MissionInfo> m_Missions = new List<MissionInfo>();
    public int topEmpty;
    public int bottomEmpty;

    // The match changes its copy (moves, goal counts), never the table row.
    public StageData Copy()
    {
        // MemberwiseClone copies every field as is, so at this point the copy still shares the
        // row's mission list.
        StageData copy = (StageData)MemberwiseClone();
        // Each MissionInfo is rebuilt too, because copying only the list would still share its
        // items, and counting a goal down would change the row.
        copy.m_Missions = m_Missions.ConvertAll(m => new MissionInfo { kind = m.kind, count = m.count });
        return copy;
    }
}

public class GoldBoxStageData
{
    public int stage;
    public int gold;
}

public class FreeRewardData
{
    public long cooltime;
    public int type;
    public int reward;
}

public class StageSaveData
{
    public int BestStartCnt;
}

public class FoodTruckData
{
    public int m_MyFoodTruckGrade;
}
