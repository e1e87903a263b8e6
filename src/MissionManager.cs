/*
 * Holds the current stage's mission goals and how many jam pieces are left. MissionInit must run
 * with the stage's list before Jam_RemainCnt means anything. MoveAddCnt raises the match manager's
 * move limit and shows it.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionManager : MonoBehaviour
{
    public enum MoveAddType
    {
        TruckStat
    }

    public static MissionManager Instance;
    public List<MissionInfo> m_Missions;
    public int Jam_RemainCnt;
    public FailType m_FailType;

    private void Awake()
    {
        Instance = this;
    }

    public void MissionInit(List<MissionInfo> list)
    {
        m_Missions = list;
        MissionInfo jam = list.Find(m => m.kind == MissionKind.Jam);
        // A list with no Jam goal sets the count to zero.
        Jam_RemainCnt = jam != null ? jam.count : 0;
    }

    public void MoveAddCnt(MoveAddType type)
    {
        if (type == MoveAddType.TruckStat)
        {
            // One extra move per call; the UI gets the new limit at once.
            MatchManager.Instance.m_CSD.limit_Move++;
            UI_ThreeMatch.Instance.MoveLimitSetting(MatchManager.Instance.m_CSD.limit_Move);
        }
    }
}
