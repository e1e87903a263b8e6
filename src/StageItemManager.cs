/*
 * Builds a world map of stage buttons along motion paths, one path and one part object per map
 * section, and moves the player's truck from button to button. Awake counts the path points whose
 * z is zero as stage points, Init turns the saved part and stage into one global stage index, and
 * StageSetting spawns and styles a button for each stage point by mission type and progress.
 * EnterWorldMap and the positioning methods place the truck and camera and show only the parts
 * near the camera. NextStageMove runs moveCharacter, which advances the indices, saves them and
 * starts the next match, so CurrentPart, CurrentStage and TotalnowStage must stay consistent with
 * each other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Used as a single scene instance through Instance, which Awake sets, so other code and
/// NextStagePlay reach it without a reference.
/// </summary>
public class StageItemManager : MonoBehaviour
{
    public static StageItemManager Instance;                                                //인스턴스
    public GameManager m_GameMgr;                                                           //게임 메니져(데이터 저장용)
    /// <summary>
    /// Copied from CurrentPart by NextStagePlay when a match is started from the map.
    /// </summary>
    public int nowPart;
    public MotionPath[] motionPath;                                                         //스테이지 경로들                                                
    /// <summary>
    /// Filled in Awake with the number of z == 0 control points on each path, counting the point at
    /// the path's end, so a part has StageCount - 1 stages of its own.
    /// </summary>
    public int[] StageCount;                                                                //스테이지그룹 스테이지수
    /// <summary>
    /// Computed in Awake as the sum of StageCount minus one per path; e.g. paths with 5 and 4 stage
    /// points give 9 - 2 = 7.
    /// </summary>
    public int MaxStage;                                                                    //최고 스테이지
    public int CurrentPart;                                                                 //현재 스테이지 파트
    public int CurrentStage;                                                                //현재 스테이지
    /// <summary>
    /// Zero-based index over all parts; it is both the index into TotalStage and one less than the
    /// stage number used for mission lookups and GameStart.
    /// </summary>
    public int TotalnowStage;                                                               //최종 현재 도달스테이지

    public StageItem StageItem;                                                             //스테이지 생성
    public GameObject Character;                                                            //캐릭터
    public float speed;                                                                     //캐릭터 스피드
    public UIPanel panel;                                                                   //패널
    public GameObject[] part;                                                               //파트
    private List<StageItem> GoldBoxStage = new List<StageItem>();                           //골드박스 스테이지 
    private List<StageItem> GateWayStage = new List<StageItem>();                           //게이트웨이 스테이지 
    /// <summary>
    /// Every spawned button in creation order, so an entry's list index equals its StageNumber.
    /// </summary>
    private List<StageItem> TotalStage = new List<StageItem>();                             //전체 스테이지 

    public MotionPath TestPath;                                                             //테스트패스
    public int Gold;                                                                        //골드갯수
    public int NeedStar;                                                                    //필요한 별갯수
    public int NowStar;                                                                     //획득한 별갯수

    public bool goldboxchk;
    public bool nextplaychk;                                                                //스테이지 종료 후 다음 스테이지로 이동 여부
    public int rewardstar;                                                                  //지급해줄 별 갯수

    /// <summary>
    /// Global index of the stage last started by NextStagePlay; StageStarSetting uses it to pick
    /// the button that receives stars.
    /// </summary>
    public int nowplaystage;                                                                //플레이한 최신 스테이지
    public bool stageclickchk;                                                              //스테이지 클릭 채크
    public bool carportclick;                                                               //카포트 클릭했는지 채크
    public GameObject nowworldpostion;                                                      // 사용한 정보 담을 객체
    public ParticleSystem arrivedeffect;
    public bool stagestarchange;
    private float BGImageHeight;                                                            //배경 이미지사이즈


    /// <summary>
    /// Half of the extra background height a screen taller than 16:9 shows; e.g. BGImageHeight 1280
    /// on a 1080x2340 screen gives ratio 2.1667, 2.1667 / 1.7778 = 1.21875, (1560 - 1280) * 0.5 =
    /// 140. It is 0 at exactly 16:9 and negative on wider screens.
    /// </summary>
    private float ResolutionOffset                                                         //카트 위치 조정을 위해
    {
        get
        {
            float ratio = (float)Screen.height / (float)Screen.width;
            return (BGImageHeight * (ratio / (16f / 9f)) - BGImageHeight) * 0.5f;
        }
    }

    /// <summary>
    /// True when the last background image of the last part lies below the truck plus 0.2 world
    /// units, meaning the truck is near the top of the map. As a side effect it stores that image's
    /// y in LastBGPosition, which callers read right after it returns true.
    /// </summary>
    private bool isMaxHeight
    {
        get
        {
            if (part == null || Character == null)
            {
                Debug.LogError("Error : part == null");
                return false;
            }

            // Looks for a child named "BG" under the last part and takes its last child as the top
            // background.
            var BGRoot = part[part.Length - 1].transform.Find("BG");
            if(BGRoot == null)
            {
                Debug.LogError("Error : BGRoot == null");
                return false;
            }

            var lastBG = BGRoot.GetChild(BGRoot.childCount - 1);
            if(lastBG == null)
            {
                Debug.LogError("Error : lastBG == null");
                return false;
            }

            LastBGPosition = lastBG.position.y;
            return lastBG.position.y < (Character.transform.position.y + 0.2f);
        }
    }
    /// <summary>
    /// Written only by isMaxHeight; valid only after that getter has run.
    /// </summary>
    private float LastBGPosition;
    public bool laststagechk;                                                                //마지막 스테이지인지 검사
    public bool charactermovechk;
    public bool playExitchk;                                                                 //게임 정장 후 맵에서 해당 스테이지 재생

    /// <summary>
    /// Awake runs before Init, so StageCount, stageindex and MaxStage are ready when Init sums
    /// them.
    /// </summary>
    void Awake()
    {
        Instance = this;
        StageCount = new int[motionPath.Length];
        for (int i = 0; i < motionPath.Length; i++)
        {
            // stageindex maps a stage number within a path to its control point index; it is sized
            // for every point but only the first StageCount[i] entries are filled.
            motionPath[i].stageindex = new int[motionPath[i].controlPoints.Length];
            for (int j = 0; j < motionPath[i].controlPoints.Length; j++)
            {
                // A control point with z equal to 0 marks a stage; other points only shape the
                // curve.
                if (motionPath[i].controlPoints[j].z == 0)
                {
                    motionPath[i].stageindex[StageCount[i]] = j;
                    StageCount[i]++;
                    MaxStage++;
                }
            }
        }
        // The end point of each path is not counted as a separate stage, so one is removed per
        // path.
        MaxStage = MaxStage - motionPath.Length;

        if (part.Length != 0)
        {
            // The height of the first part's "BG/BG1" sprite drives ResolutionOffset; when that
            // child is missing BGImageHeight stays 0 and the offset is 0.
            var bgImageTrans = part[0].transform.Find("BG/BG1");
            if (bgImageTrans != null)
            {
                BGImageHeight = bgImageTrans.GetComponent<UISprite>().height;
            }
        }
    }

    /// <summary>
    /// Loads the saved part and stage and rebuilds the buttons; GameManager.Instance must already
    /// hold game data.
    /// </summary>
    public void Init()
    {
        m_GameMgr = GameManager.Instance;
        CurrentPart = m_GameMgr.m_GameData.CurrentPart;
        CurrentStage = m_GameMgr.m_GameData.CurrentStage;
        TotalnowStage = 0;
        // Adds StageCount - 1 stages for each part before the current one; e.g. StageCount {5, 4},
        // CurrentPart 1, CurrentStage 2 gives 4 + 2 = 6.
        for (int i = 0; i < motionPath.Length; i++)
        {
            if (CurrentPart > i)
            {
                TotalnowStage = TotalnowStage + (StageCount[i] - 1);
            }
        }

        TotalnowStage = TotalnowStage + CurrentStage;

        Debug.Log("MaxStage:::::::::::::" + MaxStage);
        Debug.Log("TotalnowStage:::::::::::::" + TotalnowStage);

        arrivedeffect.Stop();
        arrivedeffect.gameObject.SetActive(false);
        stagestarchange = false;
        playExitchk = false;

        StageSetting();
    }

    /// <summary>
    /// Destroys any previous buttons and spawns one StageItem per stage point, numbering them 0, 1,
    /// 2 across all paths in order. Each button is styled by its position relative to
    /// TotalnowStage, and a final pass moves into the next part when the current part's last stage
    /// is already cleared.
    /// </summary>
    public void StageSetting()
    {
        if (CurrentPart < 0)
            return;

        GoldBoxStage.Clear();
        GateWayStage.Clear();

        for (int i = 0; i < TotalStage.Count; i++)
        {
            Destroy(TotalStage[i].gameObject);
        }
        TotalStage.Clear();


        string spritestr = string.Empty;
        int Stagecnt = 0;
        bool stopmission = false;
        for (int i = 0; i < motionPath.Length; i++)
        {
            for (int j = 0; j < motionPath[i].controlPoints.Length; j++)
            {
                if (StageCount[i] <= 0)
                    break;

                if (motionPath[i].controlPoints[j].z == 0)
                {
                    // A stage point that is the path's last control point gets no button here.
                    if (j >= motionPath[i].controlPoints.Length - 1)
                    {
                        continue;
                    }

                    StageItem stageItem = Instantiate(StageItem);
                    stageItem.theme = i;
                    stageItem.transform.parent = part[i].transform;
                    // Control points are in path space, so the path's local offset is added to
                    // place the button inside its part.
                    stageItem.transform.localPosition = motionPath[i].controlPoints[j] + motionPath[i].transform.localPosition;
                    stageItem.StageNumber = Stagecnt;
                    stageItem.stagePart = i;
                    stageItem.StageNumberSetting();

                    spritestr = string.Empty;

                    // Gold boxes are only placed on the current stage or later ones, and none when
                    // TotalnowStage + 1 equals MaxStage.
                    if (stageItem.StageNumber >= TotalnowStage)
                    {
                        // The gold box table and the mission dictionary are keyed by one-based
                        // stage numbers, hence StageNumber + 1.
                        if (Singleton<TableDataManager>.Instance.m_GoldBoxStage.Find(r => r.stage == stageItem.StageNumber + 1) != null && MaxStage != (TotalnowStage + 1))
                        {
                            stageItem.gold = Singleton<TableDataManager>.Instance.m_GoldBoxStage.Find(r => r.stage == stageItem.StageNumber + 1).gold;
                            stageItem.GoldBoxSetting();
                            GoldBoxStage.Add(stageItem);
                        }

                        stopmission = false;
                        // Stages beyond the current one get the "g" sprite set and no stars; the
                        // current and earlier stages fall through to the "button" set below.
                        if (stageItem.StageNumber > TotalnowStage)
                        {
                            stopmission = true;
                            switch (GameManager.Instance.m_WorldData.m_DicMissionType[(stageItem.StageNumber + 1).ToString()])
                            {
                                case MissionType.OrderN:
                                    spritestr = "g0";
                                    break;
                                case MissionType.OrderS:
                                    spritestr = "g1";
                                    break;
                                case MissionType.Wafer:
                                    spritestr = "g2";
                                    break;
                                case MissionType.Food:
                                    spritestr = "g3";
                                    break;
                                case MissionType.Bear:
                                    spritestr = "g4";
                                    break;
                                case MissionType.IceCream:
                                    spritestr = "g5";
                                    break;
                                case MissionType.Jam:
                                    spritestr = "g6";
                                    break;
                            }
                        }
                    }

                    if (!stopmission)
                    {
                        // Shows the best star count saved for this one-based stage number.
                        stageItem.stagestarsetting(GameManager.Instance.m_GameData.SSD_GetData(stageItem.StageNumber + 1).BestStartCnt);
                        switch (GameManager.Instance.m_WorldData.m_DicMissionType[(stageItem.StageNumber + 1).ToString()])
                        {
                            case MissionType.OrderN:
                                spritestr = "button0";
                                break;
                            case MissionType.OrderS:
                                spritestr = "button1";
                                break;
                            case MissionType.Wafer:
                                spritestr = "button2";
                                break;
                            case MissionType.Food:
                                spritestr = "button3";
                                break;
                            case MissionType.Bear:
                                spritestr = "button4";
                                break;
                            case MissionType.IceCream:
                                spritestr = "button5";
                                break;
                            case MissionType.Jam:
                                spritestr = "button6";
                                break;
                        }
                    }

                    stageItem.BGSetting(spritestr, false);


                    // Every button is shown at 85% of the prefab scale.
                    stageItem.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);

                    stageItem.gameObject.SetActive(true);
                    TotalStage.Add(stageItem);
                    Stagecnt++;
                }
            }
        }

        // Finds the current stage's button; if it already has stars and is the last stage of a
        // part other than the final part, the map advances into the next part. E.g.
        // StageCount[CurrentPart] 5 and CurrentStage 3 gives 3 + 1 >= 4, so TotalnowStage rises by
        // one and CurrentStageSetting moves to stage 0 of the next part.
        for (int i = 0; i < TotalStage.Count; i++)
        {
            if (TotalnowStage == TotalStage[i].StageNumber && TotalStage[i].acquiredStar > 0)
            {
                if (CurrentPart < motionPath.Length - 1 && (CurrentStage + 1) >= (StageCount[CurrentPart] - 1))
                {
                    TotalnowStage++;
                    CurrentStageSetting();
                    // TotalnowStage was just increased to button i + 1, so this key is its
                    // one-based number.
                    switch (GameManager.Instance.m_WorldData.m_DicMissionType[(TotalnowStage + 1).ToString()])
                    {
                        case MissionType.OrderN:
                            spritestr = "button0";
                            break;
                        case MissionType.OrderS:
                            spritestr = "button1";
                            break;
                        case MissionType.Wafer:
                            spritestr = "button2";
                            break;
                        case MissionType.Food:
                            spritestr = "button3";
                            break;
                        case MissionType.Bear:
                            spritestr = "button4";
                            break;
                        case MissionType.IceCream:
                            spritestr = "button5";
                            break;
                        case MissionType.Jam:
                            spritestr = "button6";
                            break;
                    }
                    if (i + 1 < TotalStage.Count)
                    {
                        TotalStage[i + 1].BGSetting(spritestr, false);
                    }
                    // The part and stage are saved right away, so the advance holds the next time
                    // Init reads them.
                    SecurityPlayerPrefs.SetInt("CurrenPart", CurrentPart);
                    SecurityPlayerPrefs.SetInt("CurrentStage", CurrentStage);
                }
            }
        }
    }

    /// <summary>
    /// Prepares the map on entry: hides the truck indicator and arrival effect, applies the truck's
    /// grade and refreshes laststagechk. Right after a new clear (unless playExitchk is set) the
    /// parts are set once and the indicator loop is not started; otherwise both loops run every 0.2
    /// seconds until OnDisable stops all coroutines. Each call starts new coroutines.
    /// </summary>
    public void EnterWorldMap()
    {
        WorldMapUI.instance.mytruckpostion.gameObject.SetActive(false);
        arrivedeffect.gameObject.SetActive(false);
        arrivedeffect.Stop();
        MyBestFoodTruckSetting();
        laststageitemchk();
        if (GameManager.Instance.newstageclear)
        {
            if (!playExitchk)
            {
                StartCoroutine(PartSetting(false));
            }
            else
            {
                StartCoroutine(PartSetting(true));
                StartCoroutine(mytruckpostionsetting());
            }

        }
        else
        {
            StartCoroutine(PartSetting(true));
            StartCoroutine(mytruckpostionsetting());
        }

    }

    /// <summary>
    /// laststagechk turns true once TotalnowStage reaches MaxStage - 1; e.g. with MaxStage 7 that
    /// is index 6, after which NextStageMove does nothing.
    /// </summary>
    public void laststageitemchk()
    {
        laststagechk = false;

        if (MaxStage - 1 <= TotalnowStage)
        {
            laststagechk = true;
        }
    }

    /// <summary>
    /// Keeps only the part under the camera and its two neighbours active. With loop false it runs
    /// one pass and ends; otherwise it repeats every 0.2 seconds.
    /// </summary>
    IEnumerator PartSetting(bool loop = true)
    {
        while (true)
        {
            int cameraPart = 0;
            // Takes the last part whose y is below the camera, stopping at the first one that is
            // not, so parts must be ordered by rising y. E.g. parts at 0, 2000, 4000, 6000 and
            // camera at 2500 give part 1, so parts 0 to 2 stay active and part 3 is hidden.
            for (int i = 0; i < part.Length; i++)
            {
                if (GameManager.Instance.WorldCamera.transform.localPosition.y > part[i].transform.localPosition.y)
                {
                    cameraPart = i;
                }
                else
                {
                    break;
                }
            }

            for (int i = 0; i < part.Length; i++)
            {
                if (i == cameraPart || i == cameraPart - 1 || i == cameraPart + 1)
                {
                    part[i].SetActive(true);
                    continue;
                }
                part[i].SetActive(false);
            }

            if (loop == false)
                break;
            yield return new WaitForSeconds(0.2f);
        }
    }


    /// <summary>
    /// Every 0.2 seconds shows WorldMapUI's truck indicator when the truck is more than 600 units
    /// above or below the camera in local y, and hides it otherwise.
    /// </summary>
    IEnumerator mytruckpostionsetting()
    {
        while (true)
        {
            if (Character.transform.localPosition.y - GameManager.Instance.WorldCamera.transform.localPosition.y > 600f || Character.transform.localPosition.y - GameManager.Instance.WorldCamera.transform.localPosition.y < -600f)
            {
                WorldMapUI.instance.mytruckpostion.gameObject.SetActive(true);
            }
            else
            {
                WorldMapUI.instance.mytruckpostion.gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.2f);
        }

    }

    public void MyBestFoodTruckSetting()
    {
        // Only the grade is filled in on the new FoodTruckinfo before it is passed to the truck.
        FoodTruckinfo foodinfo = new FoodTruckinfo();
        foodinfo.grade = GameManager.Instance.m_GameData.MyFoodTruckData.m_MyFoodTruckGrade;
        Character.GetComponent<CarPortTruck>().SetInfo(foodinfo);
    }

    /// <summary>
    /// Puts the truck on the current stage's button and moves the camera to it, then sets the
    /// visible parts once.
    /// </summary>
    public void returnmypostion()
    {
        float temp = motionPath[CurrentPart].GetNormalizedUV(motionPath[CurrentPart].stageindex[CurrentStage]);
        // Clamps to the last button when TotalnowStage is past the end of TotalStage.
        int stageindex = TotalnowStage >= TotalStage.Count ? (TotalStage.Count - 1) : TotalnowStage;
        Vector3 TruckPos = TotalStage[stageindex].transform.position;
        Character.SetActive(true);
        Character.GetComponent<CarPortTruck>().m_sprIcon.rawPivot = UIWidget.Pivot.Bottom;
        Character.transform.position = TruckPos;

        float CameraPos = Character.transform.position.y + 0.2f;

        // Near the start of the map (part 0, stage below 7) the camera goes to its lowest
        // position, lifted by ResolutionOffset.
        if (CurrentPart == 0 && CurrentStage < 7)
        {
            GameManager.Instance.WorldCamera.transform.localPosition = new Vector3(0, ResolutionOffset, 0);
        }
        else if (isMaxHeight)
        {
            
            // Near the top of the map the camera is set to the last background's y, then shifted
            // by minus ResolutionOffset plus a quarter of the background height.
            GameManager.Instance.WorldCamera.transform.position = new Vector3(0, LastBGPosition, 0);
            GameManager.Instance.WorldCamera.transform.localPosition += new Vector3(0, -ResolutionOffset + BGImageHeight * 0.25f, 0);
        }
        else
        {
            // Otherwise the camera follows the truck, 0.2 world units above it.
            GameManager.Instance.WorldCamera.transform.position = new Vector3(0, CameraPos, 0);
        }

        StartCoroutine(PartSetting(false));
    }

    /// <summary>
    /// Same placement as returnmypostion, but it does nothing while a stage or the carport was just
    /// clicked. In the general case the camera only moves when a next-stage move is pending or the
    /// stage last played is the current one.
    /// </summary>
    public void MyPostionSetting()
    {

        if (!stageclickchk && !carportclick)
        {
            // This early return also skips the carportclick reset and effect hiding at the end of
            // the method.
            if (motionPath.Length <= CurrentPart)
            {
                return;
            }
            int stageindex = TotalnowStage >= TotalStage.Count ? (TotalStage.Count - 1) : TotalnowStage;
            Vector3 TruckPos = TotalStage[stageindex].transform.position;
            Character.SetActive(true);
            Character.GetComponent<CarPortTruck>().m_sprIcon.rawPivot = UIWidget.Pivot.Bottom;
            Character.transform.position = TruckPos;

            float CameraPos = Character.transform.position.y + 0.2f;

            if (CurrentPart == 0 && CurrentStage < 7)
            {
                GameManager.Instance.WorldCamera.transform.localPosition = new Vector3(0, ResolutionOffset, 0);
            }
            else if (isMaxHeight)
            {
                GameManager.Instance.WorldCamera.transform.position = new Vector3(0, LastBGPosition, 0);
                GameManager.Instance.WorldCamera.transform.localPosition += new Vector3(0, -ResolutionOffset + BGImageHeight * 0.25f, 0);
            }
            else if (nextplaychk || nowplaystage == TotalnowStage)
            {
                GameManager.Instance.WorldCamera.transform.position = new Vector3(0, CameraPos, 0);
            }
        }

        carportclick = false;
        arrivedeffect.gameObject.SetActive(false);
        arrivedeffect.Stop();
    }

    /// <summary>
    /// Every 0.2 seconds passes the camera's local y to partdisplay.
    /// </summary>
    IEnumerator WorldMapPostionchk()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            partdisplay(GameManager.Instance.WorldCamera.transform.localPosition.y);
        }
    }

    /// <summary>
    /// Sets which parts are active for a camera y. If the current part is the last one it is only
    /// switched on, and other parts are left as they are.
    /// </summary>
    public void partdisplay(float pos)
    {
        if (CurrentPart == part.Length - 1)
        {
            part[CurrentPart].SetActive(true);
            return;
        }

        // First pass: a part stays active only when pos lies between its y and the next part's y;
        // the last part is always switched off here.
        for (int i = 0; i < part.Length; i++)
        {
            if ((i + 1) < part.Length)
            {
                if (pos >= part[i].transform.localPosition.y)
                {
                    if (pos <= part[i + 1].transform.localPosition.y)
                    {
                        if (part[i].activeSelf == false)
                        {
                            part[i].SetActive(true);
                        }
                        continue;
                    }
                }
            }
            part[i].SetActive(false);
        }

        if (pos < 0.0f)
        {
            part[0].SetActive(true);
        }

        // Second pass, in rising order: an active part also turns on the next part when it starts
        // within 1000 units above pos, and the previous part when pos is at most 1000 units past
        // the active part's start. E.g. parts at 0, 2000, 4000 and pos 2500: only part 1 survives
        // the first pass, 3500 < 4000 leaves part 2 off, and 1500 lies between 0 and 2000, so part
        // 0 turns on.
        for (int i = 0; i < part.Length; i++)
        {
            if (part[i].activeSelf == true)
            {
                if ((i + 1) < part.Length)
                {
                    if (pos + 1000f >= part[i + 1].transform.localPosition.y)
                    {
                        if (part[i + 1].activeSelf == false)
                        {
                            part[i + 1].SetActive(true);
                        }
                    }
                }
                if (i > 0)
                {
                    if (pos - 1000f > part[i - 1].transform.localPosition.y)
                    {
                        if (pos - 1000f <= part[i].transform.localPosition.y)
                        {
                            if (part[i - 1].activeSelf == false)
                            {
                                part[i - 1].SetActive(true);
                            }
                        }

                    }
                }
            }
        }
    }

    public void CloudSetting()
    {

    }

    /// <summary>
    /// Faces the truck by the side of the current stage point: a positive x turns it 180 degrees
    /// around y, anything else resets the rotation.
    /// </summary>
    void MyDirSetting()
    {
        if (motionPath[CurrentPart].controlPoints[motionPath[CurrentPart].stageindex[CurrentStage]].x > 0)
            Character.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        else
            Character.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
    }

    public bool GateWayChk()
    {
        bool check = true;

        return check;
    }

    /// <summary>
    /// nowplaystage must be a valid TotalStage index, which NextStagePlay ensures by copying
    /// TotalnowStage.
    /// </summary>
    public void StageStarSetting(int cnt)
    {
        TotalStage[nowplaystage].acquiredStarSetting(cnt);
    }

    /// <summary>
    /// Opens the gold box on the current stage, if any, storing its gold and setting goldboxchk.
    /// When no box opens and a next move is pending, the truck moves on unless
    /// GameManager.m_ratepopchk or Popup_Manager's addfree_popupchk is set.
    /// </summary>
    public void GoldBoxAchive()
    {
        StageItem item = null;
        foreach (var stage in GoldBoxStage)
        {
            if (stage.StageNumber == TotalnowStage)
            {
                item = stage;
                Gold = stage.gold;
                goldboxchk = true;
                stage.cgoldbox.openAniSetting();
            }
        }

        if (goldboxchk)
        {
            // Removal happens after the loop because removing from GoldBoxStage inside foreach
            // would throw.
            GoldBoxStage.Remove(item);
        }
        else
        {
            if (nextplaychk && !GameManager.Instance.m_ratepopchk && !Popup_Manager.INSTANCE.addfree_popupchk)
                NextStageMove();
        }
    }

    /// <summary>
    /// 다음 스테이지로 이동
    /// </summary>
    public void NextStageMove()
    {
        // On the last stage there is no next point on the path to move to.
        if (laststagechk)
        {
            return;
        }

        if (GateWayChk())
        {
            Character.GetComponent<CarPortTruck>().MoveTruck();
            CharactermoveStart();
        }
        else
        {
            SecurityPlayerPrefs.SetInt("CurrenPart", CurrentPart);
            SecurityPlayerPrefs.SetInt("CurrentStage", CurrentStage);
        }

    }

    public void CharactermoveStart()
    {
        StartCoroutine(moveCharacter());
    }

    /// <summary>
    /// Moves the truck along the current path from the current stage point to the next one, then
    /// advances the indices, updates the reached button, saves progress and starts the next match.
    /// Touch input is off for the whole move. CurrentStage + 1 is always a valid stage point
    /// because the part advances as soon as CurrentStage reaches StageCount - 1.
    /// </summary>
    IEnumerator moveCharacter()
    {
        // The path is rebuilt first so the normalized position lookups below work on current data.
        if (!motionPath[CurrentPart].IsRebuild)
        {
            motionPath[CurrentPart].Rebuild();
        }

        GameManager.Instance.m_isTouch = false;

        float stepSize = 1f / ((float)StageCount[CurrentPart] - 1f);
        float dur = 1;
        float time = 0;
        float tVal = 0;

        float currentlength = motionPath[CurrentPart].GetNormalizedUV(motionPath[CurrentPart].stageindex[CurrentStage]);
        float nextlength = motionPath[CurrentPart].GetNormalizedUV(motionPath[CurrentPart].stageindex[CurrentStage + 1]);

        float tDelta = nextlength - currentlength;

        Debug.Log("CurrentStage::::::::::::::::::::::" + CurrentStage);
        Character.GetComponent<CarPortTruck>().m_sprIcon.rawPivot = UIWidget.Pivot.Bottom;
        Character.GetComponent<CarPortTruck>().IdleTruck();


        // The truck faces the next point: moving to a larger x turns it 180 degrees around y.
        if (motionPath[CurrentPart].controlPoints[motionPath[CurrentPart].stageindex[CurrentStage + 1]].x > motionPath[CurrentPart].controlPoints[motionPath[CurrentPart].stageindex[CurrentStage]].x)
            Character.transform.rotation = Quaternion.Euler(0, 180f, 0f);
        else
            Character.transform.rotation = Quaternion.Euler(0f, 0, 0f);

        Vector3 pos1 = motionPath[CurrentPart].PointOnNormalizedPath(currentlength);

        Character.transform.position = pos1;

        yield return new WaitForSeconds(0.2f);

        while (time < dur)
        {
            // Adding 0.02 to each frame's delta ends the move early; at 60 fps each frame adds
            // about 0.0367, so dur 1 is reached in roughly 28 frames.
            time += Time.deltaTime + 0.02f;
            // tVal runs linearly from the current stage's normalized position to the next one's.
            tVal = currentlength + tDelta * time / dur;

            Vector3 pos = motionPath[CurrentPart].PointOnNormalizedPath(tVal);

            Character.transform.position = pos;

            yield return null;
        }

        CurrentStage++;
        TotalnowStage++;
        string spritestr = string.Empty;
        // The mission type of the reached stage is looked up by its one-based number,
        // TotalnowStage + 1, to give its button the "button" sprite set.
        switch (GameManager.Instance.m_WorldData.m_DicMissionType[(TotalnowStage+1).ToString()])
        {
            case MissionType.OrderN:
                spritestr = "button0";
                break;
            case MissionType.OrderS:
                spritestr = "button1";
                break;
            case MissionType.Wafer:
                spritestr = "button2";
                break;
            case MissionType.Food:
                spritestr = "button3";
                break;
            case MissionType.Bear:
                spritestr = "button4";
                break;
            case MissionType.IceCream:
                spritestr = "button5";
                break;
            case MissionType.Jam:
                spritestr = "button6";
                break;
        }
        TotalStage[TotalnowStage].BGSetting(spritestr, false);

        // The arrival effect is placed 10 units below the truck and shown for 0.7 seconds.
        arrivedeffect.transform.localPosition = Character.transform.localPosition + new Vector3(0, -10, 0) ;

        Singleton<SoundManager>.Instance.PlayEffect("5m", false, 1f);
        arrivedeffect.gameObject.SetActive(true);
        arrivedeffect.Play();

        yield return new WaitForSeconds(0.7f);

        arrivedeffect.gameObject.SetActive(false);
        arrivedeffect.Stop();

        Character.GetComponent<CarPortTruck>().m_sprIcon.rawPivot = UIWidget.Pivot.Bottom;

        // Reaching the part's last index, StageCount - 1, means the truck sits on the shared end
        // point, so the part advances.
        if (CurrentStage >= (StageCount[CurrentPart] - 1))
        {
            CurrentStageSetting();
        }

        GameManager.Instance.newstageclear = false;
        nextplaychk = false;

        SecurityPlayerPrefs.SetInt("CurrenPart", CurrentPart);
        SecurityPlayerPrefs.SetInt("CurrentStage", CurrentStage);


        // With playExitchk set, the truck only moves on the map and no match starts.
        if(!playExitchk)
        {
            NextStagePlay();
        }
        GameManager.Instance.playquitchk = false;
        playExitchk = false;
        GameManager.Instance.m_isTouch = true;

    }

    /// <summary>
    /// Starts the match for the current stage and records which stage and part were started so
    /// StageStarSetting and later map entry can find them.
    /// </summary>
    public void NextStagePlay()
    {
        nextplaychk = true;
        GameManager.Instance.playquitchk = false;

        StageItemManager.Instance.nowPart = StageItemManager.Instance.CurrentPart;
        StageItemManager.Instance.nowplaystage = StageItemManager.Instance.TotalnowStage;

        GameManager.Instance.SetGameState(GAMESTATE.ThreeMatch);
        // GameStart takes the one-based stage number.
        GameManager.Instance.GameStart(StageItemManager.Instance.TotalnowStage + 1);
    }

    /// <summary>
    /// Moves to stage 0 of the next part; CurrentPart + 1 must be a valid path index. TotalnowStage
    /// is left as is, and its button, TotalStage[TotalnowStage], is where the truck is placed.
    /// </summary>
    public void CurrentStageSetting()
    {
        CurrentPart++;
        CurrentStage = 0;
        float temp = motionPath[CurrentPart].GetNormalizedUVTruck(motionPath[CurrentPart].stageindex[CurrentStage]);
        Vector3 TruckPos = TotalStage[TotalnowStage].transform.position;
        Character.transform.position = TruckPos;
        MyDirSetting();
    }


    /// <summary>
    /// Stops every coroutine this component started, including the endless loops from EnterWorldMap
    /// and a running truck move.
    /// </summary>
    void OnDisable()
    {
        StopAllCoroutines();
    }
}
