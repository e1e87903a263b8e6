/*
 * GameManager holds game-wide state: the GameData filled from SecurityPlayerPrefs in Awake, the
 * three cameras, and the screen list SetGameState switches between. Start loads the tables,
 * initialises the world map and shows it. GameStart prepares a stage: MatchManager.StageInit sets
 * up the missions through MissionManager, and only then does the match screen read them, followed
 * by score and move-limit setup.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public GameData m_GameData;
    public WorldData m_WorldData = new WorldData();

    public bool dailyrewardchk;
    public bool m_adsRewardchk;
    public bool m_ratepopchk;
    public bool m_specialPopchk;
    public bool m_specialmissionchk;
    public bool m_specialmissionstart;
    public bool newstageclear;
    public bool playquitchk;
    public bool m_isTouch;
    public int FreeUsecnt;
    public int FreeUseTruckGrade;
    public int m_rewardtrucklevel;

    public Camera MatchCamera;
    public Camera UICamera;
    public Camera WorldCamera;
    public UI_Base[] m_UIList;                                                  //screens by (int)GAMESTATE
    public GAMESTATE m_GameState;

    void Awake()
    {
        Instance = this;
        m_GameData = new GameData();
        m_GameData.MyGold = SecurityPlayerPrefs.GetInt("MyGold");
        m_GameData.MyStar = SecurityPlayerPrefs.GetInt("MyStar");
        for (int i = 0; i < m_GameData.MyItemCnt.Count; i++)
        {
            m_GameData.MyItemCnt[i] = SecurityPlayerPrefs.GetInt("MyItem" + i);
        }
        m_GameData.CurrentPart = SecurityPlayerPrefs.GetInt("CurrenPart");
        m_GameData.CurrentStage = SecurityPlayerPrefs.GetInt("CurrentStage");
        m_GameData.RateStageIndex = SecurityPlayerPrefs.GetInt("ratestageindex", 3);
        m_GameData.AdsFreeDisplayCnt = SecurityPlayerPrefs.GetInt("Addfreepopupcnt");
        FreeUsecnt = SecurityPlayerPrefs.GetInt("FreeUsecnt");
        FreeUseTruckGrade = SecurityPlayerPrefs.GetInt("FreeUseTruckGrade");
    }

    void Start()
    {
        Singleton<TableDataManager>.Instance.LoadTable();
        StageItemManager.Instance.Init();
        // At the start the newest stage counts as the one last played, so the camera follows the truck.
        StageItemManager.Instance.nowplaystage = StageItemManager.Instance.TotalnowStage;
        SetGameState(GAMESTATE.WorldMap);
    }

    public void SetGameState(GAMESTATE state)
    {
        // On the first call m_GameState is still its default, WorldMap, and that screen is already
        // active from loading. Its EndUI therefore runs, and it is switched off and back on before
        // StartUI.
        UI_Base shown = m_UIList[(int)m_GameState];
        if (shown.gameObject.activeSelf)
        {
            shown.EndUI();
            shown.gameObject.SetActive(false);
        }
        m_GameState = state;
        // The new screen is activated before StartUI is called on it.
        m_UIList[(int)state].gameObject.SetActive(true);
        m_UIList[(int)state].StartUI();
    }

    // stage is one-based; the match gets a copy of the row.
    public void GameStart(int stage)
    {
        MatchManager.Instance.StageInit(stage, Singleton<TableDataManager>.Instance.GetStageData(stage).Copy());
        UI_ThreeMatch ui = UI_ThreeMatch.Instance;
        ui.UI_Init();
        ui.MissionInit(MissionManager.Instance.m_Missions);
        ui.ScoreUIInit();
        ui.MoveLimitSetting(MatchManager.Instance.m_CSD.limit_Move);
    }
}
