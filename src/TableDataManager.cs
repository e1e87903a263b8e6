/*
 * Loads the game's tables from comma-separated text assets under Resources/Table into lists the
 * rest of the game reads: stage rules with mission goals, gold-box stages, free rewards,
 * food-truck grades and localized strings. LoadTable clears and refills every list, so it can run
 * again. It also fills the world data's map from stage number to mission type, so
 * GameManager.Instance must exist first. A malformed number or enum name throws from its parse
 * call and stops the load part way.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TableDataManager : Singleton<TableDataManager>
{
    public List<StageData> m_StageList = new List<StageData>();
    public List<GoldBoxStageData> m_GoldBoxStage = new List<GoldBoxStageData>();
    public List<FreeRewardData> m_FreeRewardlist = new List<FreeRewardData>();
    public List<FoodTruckinfo> m_Foodtruck = new List<FoodTruckinfo>();              //index = grade
    public Dictionary<int, string> m_Localize = new Dictionary<int, string>();

    public void LoadTable()
    {
        m_StageList.Clear();
        // Stage columns, in order: stage number, mission type name, move limit, three score
        // thresholds for stars, goals, and the top and bottom empty values.
        foreach (string[] c in Rows("Stage", 9))
        {
            StageData row = new StageData();
            row.stage = int.Parse(c[0]);
            // Enum.Parse matches the name exactly, case included; an unknown name throws.
            row.missionType = Enum.Parse<MissionType>(c[1]);
            row.limit_Move = int.Parse(c[2]);
            row.scoreStar1 = long.Parse(c[3]);
            row.scoreStar2 = long.Parse(c[4]);
            row.scoreStar3 = long.Parse(c[5]);
            // Goals are kind:count pairs joined by '|'; for example, "Jam:12" gives one Jam goal
            // of 12. An empty goals cell has no ':', so indexing kc[1] throws.
            foreach (string goal in c[6].Split('|'))
            {
                string[] kc = goal.Split(':');
                row.m_Missions.Add(new MissionInfo { kind = Enum.Parse<MissionKind>(kc[0]), count = int.Parse(kc[1]) });
            }
            row.topEmpty = int.Parse(c[7]);
            row.bottomEmpty = int.Parse(c[8]);
            m_StageList.Add(row);
            // Keyed by the stage number as text; a repeated stage overwrites the earlier type.
            GameManager.Instance.m_WorldData.m_DicMissionType[row.stage.ToString()] = row.missionType;
        }

        m_GoldBoxStage.Clear();
        foreach (string[] c in Rows("GoldBoxStage", 2))
        {
            m_GoldBoxStage.Add(new GoldBoxStageData { stage = int.Parse(c[0]), gold = int.Parse(c[1]) });
        }

        m_FreeRewardlist.Clear();
        foreach (string[] c in Rows("FreeReward", 3))
        {
            // The cooldown is read as a long.
            m_FreeRewardlist.Add(new FreeRewardData { cooltime = long.Parse(c[0]), type = int.Parse(c[1]), reward = int.Parse(c[2]) });
        }

        m_Foodtruck.Clear();
        foreach (string[] c in Rows("FoodTruck", 4))
        {
            // Rows go in file order, so a list index equals the grade only when the file lists
            // grades from zero with no gaps.
            m_Foodtruck.Add(new FoodTruckinfo { grade = int.Parse(c[0]), moveplus = int.Parse(c[1]), scoreplus = int.Parse(c[2]), bonusplus = int.Parse(c[3]) });
        }

        m_Localize.Clear();
        foreach (string[] c in Rows("Localize", 2))
        {
            // A repeated id keeps the last text.
            m_Localize[int.Parse(c[0])] = c[1];
        }
    }

    // stage is one-based.
    public StageData GetStageData(int stage)
    {
        // Scans the list in order; when no row matches, List.Find gives the type's default.
        return m_StageList.Find(r => r.stage == stage);
    }

    public string GetLocalizeText(int id)
    {
        // An id not in the table throws KeyNotFoundException.
        return m_Localize[id];
    }

    // The lines after the header, split into at most cols fields (so the last may hold commas).
    private static List<string[]> Rows(string table, int cols)
    {
        List<string[]> rows = new List<string[]>();
        string[] lines = Resources.Load<TextAsset>("Table/" + table).text.Split('\n');
        for (int i = 1; i < lines.Length; i++)
        {
            // Trim also removes the carriage return left by Windows line endings, and blank lines
            // are dropped.
            string line = lines[i].Trim();
            if (line.Length > 0)
            {
                // The count caps the fields, so with cols 2 the line "5,Hello, world" gives "5"
                // and "Hello, world". A line with fewer fields makes later indexing throw.
                rows.Add(line.Split(',', cols));
            }
        }
        return rows;
    }
}
