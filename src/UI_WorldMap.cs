using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sets up the world map screen. StartUI clears special-mission and ad-reward flags, initialises
/// the popup manager, logs the screen, and pushes at most one startup popup in priority order:
/// daily reward, ad-free offer, then rating request. It then calls MyDataSetting, which refreshes
/// the player's position, gold and star counts, event and package icons and music, and either shows
/// a special notice popup or starts the map. MyDataSetting decides on the special popup from the
/// same daily-reward and ad-free flags, so it must run after those popups are chosen.
/// </summary>
public class UI_WorldMap : UI_Base {

    public static UI_WorldMap Instance;

    public UI_CarPort ui_carport;
    public UISprite notice;
    public UISprite carporticon;

    void Awake()
    {
        // Awake stores this component as the shared instance used by other code.
        Instance = this;
    }

    public override void StartUI()
    {
        AdMob_Manager.Instance.AdMob_Banner_Hide();

        GameManager.Instance.m_specialmissionchk = false;
        GameManager.Instance.m_specialmissionstart = false;
        GameManager.Instance.m_adsRewardchk = false;

        Popup_Manager.INSTANCE.Init();

        GoogleAnalytics_Manager.Instance.LogScreen("WorldMap Screen",-1);

        if (GameManager.Instance.m_GameData.sharechk)
        {
            WorldMapUI.instance.Share_icon.gameObject.SetActive(false);
        }
        else
        {
            WorldMapUI.instance.Share_icon.gameObject.SetActive(true);
        }

        // The flag makes TimeManager initialise only on the first world map entry.
        if (!Singleton<TimeManager>.Instance.timemanagerInitchk)
        {
            Singleton<TimeManager>.Instance.Init();
        }

        // A pending daily reward takes priority, and the ad-free and rating popups are not
        // considered on this pass.
        if (GameManager.Instance.dailyrewardchk)
        {
            Popup_Manager.INSTANCE.popup_index = 0;
            Popup_Manager.INSTANCE.Popup_Push();
        }
        else
        {
            if (Popup_Manager.INSTANCE.add_displaychk)
            {
                // The display flag is cleared before AddFreePopSetting runs, so the setup happens
                // once; addfree_popupchk is read afterwards on the same pass.
                Popup_Manager.INSTANCE.add_displaychk = false;
                Popup_Manager.INSTANCE.AddFreePopSetting();
            }
            if (Popup_Manager.INSTANCE.addfree_popupchk)
            {
                // The ad-free popup display count is incremented and saved under the key
                // "Addfreepopupcnt".
                GameManager.Instance.m_GameData.AdsFreeDisplayCnt++;
                SecurityPlayerPrefs.SetInt("Addfreepopupcnt", GameManager.Instance.m_GameData.AdsFreeDisplayCnt);
                
                Popup_Manager.INSTANCE.popup_index = 7;
                Popup_Manager.INSTANCE.Popup_Push();
            }
            else if (!GameManager.Instance.m_GameData.RateRecodeChk && StageItemManager.Instance.TotalnowStage == GameManager.Instance.m_GameData.RateStageIndex && StageItemManager.Instance.TotalnowStage < 100)
            {
                // After a rating prompt the next prompt stage becomes index * 2 + 1, so prompts at
                // 4 move on to 9, 19, 39 and 79, and no prompt is shown from stage 100 on.
                GameManager.Instance.m_GameData.RateStageIndex = GameManager.Instance.m_GameData.RateStageIndex*2 + 1 ;
                SecurityPlayerPrefs.SetInt("ratestageindex", GameManager.Instance.m_GameData.RateStageIndex);

                if(!GameManager.Instance.dailyrewardchk)
                {
                    GameManager.Instance.m_ratepopchk = true;
                    Popup_Manager.INSTANCE.popup_index = 8;
                    Popup_Manager.INSTANCE.Popup_Push();
                }
            }
        }

        

        MyDataSetting();

        WorldMapUI.instance.FreeCoinSetting();

        // The carport animation and notice are reset first and switched on only during a truck
        // sale while the truck grade is below 29.
        carporticon.GetComponent<Animator>().SetBool("IDLE_ANI", false);
        notice.gameObject.SetActive(false);

        if (Singleton<TimeManager>.Instance.trucksaletimechk && GameManager.Instance.m_GameData.MyFoodTruckData.m_MyFoodTruckGrade < 29)
        {
            notice.gameObject.SetActive(true);
            carporticon.GetComponent<Animator>().SetBool("IDLE_ANI", true);
        }
    }
    
    IEnumerator SpecialPopDisplay()
    {
        // The popup appears after a one-second delay.
        yield return new WaitForSeconds(1f);

        Popup_Manager.INSTANCE.popup_index = 33;
        // Popup 33 is a NoticePop filled with localised text 202 before it is pushed.
        Popup_Manager.INSTANCE.popup_list[33].GetComponent<NoticePop>().notice_setting(Singleton<TableDataManager>.Instance.GetLocalizeText(202), null);
        Popup_Manager.INSTANCE.Popup_Push();
    }
    
    public override void EndUI()
    {

    }

    public void MyDataSetting()
    {
        StageItemManager.Instance.MyPostionSetting();
        StageItemManager.Instance.MyBestFoodTruckSetting();

        WorldMapUI.instance.MyGold.text = "" + GameManager.Instance.m_GameData.MyGold.ToString ("N0");
        WorldMapUI.instance.MyStar.text = "" + GameManager.Instance.m_GameData.MyStar.ToString("N0");

        StageItemManager.Instance.EnterWorldMap();

        // The carport icon stays hidden until TotalnowStage reaches m_rewardtrucklevel - 1, so
        // with a reward level of 10 it appears from stage 9.
        if (StageItemManager.Instance.TotalnowStage < GameManager.Instance.m_rewardtrucklevel - 1)
        {
            carporticon.gameObject.SetActive(false);
        }
        else
        {
            carporticon.gameObject.SetActive(true);
        }

        
        if (Singleton<TimeManager>.Instance.supersaletimechk)
        {
            WorldMapUI.instance.supersaleicon.gameObject.SetActive(true);
            WorldMapUI.instance.supersaleAnimation.special_ani = true;
        }
        else
        {
            WorldMapUI.instance.supersaleicon.gameObject.SetActive(false);
            WorldMapUI.instance.supersaleAnimation.special_ani = false;
        }

        
        if (Singleton<TimeManager>.Instance.missiontimechk)
        {
            WorldMapUI.instance.missionicon.gameObject.SetActive(true);
        }
        else
        {
            WorldMapUI.instance.missionicon.gameObject.SetActive(false);
        }
        

        // Both package banners start hidden and are shown only from stage 29 onward.
        WorldMapUI.instance.package1.gameObject.SetActive(false);
        WorldMapUI.instance.package2.gameObject.SetActive(false);

        if (StageItemManager.Instance.TotalnowStage >= 29)
        {
            // Once all four packages are bought, neither banner appears.
            if (GameManager.Instance.m_GameData.Packageitem1buychk && GameManager.Instance.m_GameData.Packageitem2buychk && GameManager.Instance.m_GameData.Packageitem3buychk && GameManager.Instance.m_GameData.Packageitem4buychk)
            {
                WorldMapUI.instance.package1.gameObject.SetActive(false);
                WorldMapUI.instance.package2.gameObject.SetActive(false);
            }
            else
            {
                // The banner choice depends on the mission icon state set just above, so those
                // steps must stay in this order; only one banner is ever shown.
                if (WorldMapUI.instance.missionicon.gameObject.activeSelf)
                {
                    WorldMapUI.instance.package1.gameObject.SetActive(true);
                    WorldMapUI.instance.package2.gameObject.SetActive(false);
                }
                else
                {
                    WorldMapUI.instance.package1.gameObject.SetActive(false);
                    WorldMapUI.instance.package2.gameObject.SetActive(true);
                }
            }
        }

        // The intro music starts unless the player is moving straight on to the next stage without
        // having exited play.
        if (!StageItemManager.Instance.nextplaychk || StageItemManager.Instance.playExitchk)
        {
            Singleton<SoundManager>.Instance.PlayBGM("intro_bgm", true, true, 1);
        }

        // The special popup is shown only when neither the daily reward nor the ad-free popup is
        // pending; in that branch WorldmapStart is not called here.
        if(!GameManager.Instance.dailyrewardchk && !Popup_Manager.INSTANCE.addfree_popupchk)
        {
            if (StageItemManager.Instance.TotalnowStage == 29 && !GameManager.Instance.m_specialPopchk)
            {
                StartCoroutine(SpecialPopDisplay());
            }
            else{
                WorldMapUI.instance.WorldmapStart();
            }
        }
        else{
            WorldMapUI.instance.WorldmapStart();
        }
    }
}
