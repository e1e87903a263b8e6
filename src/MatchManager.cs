/*
 * MatchManager runs one match. StageInit builds or reuses a 9×10 grid of Board cells under
 * GameField and deals each a random colour, StartGame opens the board to swaps, and SetMatchState
 * ends the match, counting stars on a clear and returning to the world map. Score, touch mode and
 * the grid are kept here and reached by Board, AbilityManager and UI_ThreeMatch through Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MatchManager : MonoBehaviour
{
    public static MatchManager Instance;
    public int m_StageIndex;
    public StageData m_CSD;
    public StepType m_StepType;
    public MatchState m_MatchState;
    public bool isSwitching;
    public GameObject GameField;
    public int TopEmptyCnt;
    public int BottomEmptyCnt;
    public int m_Score;
    public TouchState m_TouchState;
    /// <summary>
    /// Indexed [x, y], with x from 0 to 8 for columns and y from 0 to 9 for rows. An entry is null
    /// where StageInit has cut the row off.
    /// </summary>
    public Board[,] m_Boards = new Board[9, 10];

    private void Awake()
    {
        Instance = this;
    }

    public void StageInit(int stage, StageData row)
    {
        GameField.SetActive(false);
        m_StageIndex = stage;
        m_CSD = row;
        m_Score = 0;
        m_StepType = StepType.Normal;
        isSwitching = false;
        TopEmptyCnt = row.topEmpty;
        BottomEmptyCnt = row.bottomEmpty;
        MissionManager.Instance.MissionInit(m_CSD.m_Missions);
        for (int x = 0; x < 9; x++)
        {
            for (int y = 0; y < 10; y++)
            {
                Board board = m_Boards[x, y];
                // Rows outside TopEmptyCnt .. 10 - BottomEmptyCnt - 1 hold no cell.
                if (y < TopEmptyCnt || y > 9 - BottomEmptyCnt)
                {
                    if (board != null)
                    {
                        Destroy(board.gameObject);
                    }
                    m_Boards[x, y] = null;
                    continue;
                }
                if (board == null)
                {
                    GameObject go = new GameObject("Board_" + x + "_" + y);
                    go.transform.SetParent(GameField.transform, false);
                    // Columns run from x -2.88 (column 0) to 2.88 (column 8) in steps of 0.72,
                    // centred on GameField. Rows run downward from 0 to -6.48.
                    go.transform.localPosition = new Vector3(-2.88f + 0.72f * x, -0.72f * y, 0f);
                    go.AddComponent<UISprite>();
                    board = go.AddComponent<Board>();
                    board.m_X = x;
                    board.m_Y = y;
                    m_Boards[x, y] = board;
                }
                // The upper bound of the int Random.Range is exclusive, so + 1 includes GREEN:
                // colours 1 to 6, never NONE. A reused cell also gets a fresh Item, which drops
                // its old bonus flag.
                board.m_Item = new Item { m_Color = (Color_Type)Random.Range((int)Color_Type.ORANGE, (int)Color_Type.GREEN + 1) };
                board.RefreshSprite();
            }
        }
        GameField.SetActive(true);
    }

    public void StartGame()
    {
        m_MatchState = MatchState.Play;
        SetTouchState(TouchState.Switching);
    }

    public void SetTouchState(TouchState state)
    {
        m_TouchState = state;
    }

    public void ScoreTextShow(int score)
    {
        m_Score += score;
        UI_ThreeMatch.Instance.ScoreUpdate(m_Score);
    }

    public Board GetNormalItemBoard()
    {
        List<Board> list = new List<Board>();
        foreach (Board board in m_Boards)
        {
            if (board != null && board.IsItemExist && !board.m_Item.m_Bonus)
            {
                list.Add(board);
            }
        }
        // Returns null when no plain piece is left. Otherwise Range(0, Count) always gives a valid
        // index.
        return list.Count > 0 ? list[Random.Range(0, list.Count)] : null;
    }

    public IEnumerator CreateBonusItem(Board board, bool truck)
    {
        yield return StartCoroutine(UI_ThreeMatch.Instance.Co_BonusTimeEffect(board, truck));
        // The piece may have been removed while the star flew.
        if (board.IsItemExist)
        {
            board.m_Item.m_Bonus = true;
            board.RefreshSprite();
        }
    }

    public void SetMatchState(MatchState state)
    {
        m_MatchState = state;
        if (state == MatchState.GameClear)
        {
            int stars = 0;
            // Each threshold is checked on its own. With thresholds 100, 200 and 300, a score of
            // 250 earns 2 stars.
            foreach (long need in new[] { m_CSD.scoreStar1, m_CSD.scoreStar2, m_CSD.scoreStar3 })
            {
                if (m_Score >= need)
                {
                    stars++;
                }
            }
            StageItemManager.Instance.StageStarSetting(stars);
            // Only clearing the newest stage counts as a new clear and lets the map move the truck
            // on.
            if (StageItemManager.Instance.nowplaystage == StageItemManager.Instance.TotalnowStage)
            {
                GameManager.Instance.newstageclear = true;
                StageItemManager.Instance.nextplaychk = true;
            }
        }
        // Clear and fail both hide the field and return to the world map; Play changes only the
        // state.
        if (state == MatchState.GameClear || state == MatchState.GameFail)
        {
            GameField.SetActive(false);
            GameManager.Instance.SetGameState(GAMESTATE.WorldMap);
        }
    }
}
