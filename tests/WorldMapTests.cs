/*
 * Tests of the world map screen, each driven through the static helpers of H. A test first calls
 * Load, which takes alternating preference keys and values as the save, or LoadWith, whose action
 * sets flags the entry is then checked against. It then reads the game manager GM, the map Map,
 * its stage Buttons and the WorldMapUI labels, moves time on with PlayerLoop.Run and stands in for
 * input with Tap. Popups lists the open popup numbers, and Pref reads a saved value back.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static H;

public class WorldMapTests
{
    [Fact] // the start loads the save and the tables, builds the map and shows it
    public void StartShowsWorldMap()
    {
        Load("MyGold", 750, "MyItem2", 4, "CurrentStage", 2);
        Assert.Equal(GAMESTATE.WorldMap, GM.m_GameState);
        Assert.Equal(new[] { true, false }, GM.m_UIList.Select(u => u.gameObject.activeSelf));
        Assert.Equal(4, GM.m_GameData.MyItemCnt[2]);
        Assert.Equal("750", WorldMapUI.instance.MyGold.text);
        Assert.Equal(19, Singleton<TableDataManager>.Instance.GetStageData(1).limit_Move);
        // With no CurrenPart saved, the player is in part 0, so TotalnowStage is just the saved
        // CurrentStage of 2.
        Assert.Equal(2, Map.TotalnowStage);
        Assert.Equal(33, Buttons.Length);
    }

    [Theory] // entry: flags reset, labels, icons, BGM; at stage 29 packages and the special notice
    [InlineData(6, false)]
    [InlineData(7, true)]
    public void Entry(int stage, bool at29)
    {
        // The flag is set before entry so that the next assert can show entry clears it.
        LoadWith(() => GM.m_adsRewardchk = true, "CurrenPart", 2, "CurrentStage", stage, "MyGold", 80);
        WorldMapUI ui = WorldMapUI.instance;
        Assert.False(GM.m_adsRewardchk);
        // The star total is 0 because no StageStar keys are saved.
        Assert.Equal(("80", "0"), (ui.MyGold.text, ui.MyStar.text));
        Assert.Equal(new[] { true, true, false, false, false, false }, On(ui.Share_icon, UI_WorldMap.Instance.carporticon, UI_WorldMap.Instance.notice, ui.supersaleicon, ui.missionicon, ui.package1));
        Assert.Equal(at29, On(ui.package2));
        Assert.Equal("intro_bgm", SoundManager.Instance.m_BGM);
        // The notice is delayed: after 0.9 seconds nothing is open, and by 1.1 seconds popup 33 is
        // open at stage 29.
        PlayerLoop.Run(0.9f);
        Assert.Empty(Popups);
        PlayerLoop.Run(0.2f);
        Assert.Equal(at29 ? new[] { 33 } : new int[0], Popups);
        Assert.Equal(at29 ? Singleton<TableDataManager>.Instance.GetLocalizeText(202) : "", Pop.popup_list[33].GetComponent<NoticePop>().m_Label.text);
    }

    [Fact] // one start popup: daily 0, else ad-free 7 (count saved), else rating 8 (2n+1 saved)
    public void StartPopupOrder()
    {
        // Daily and ad-free flags are both set, yet only the daily popup 0 opens, so it comes
        // first.
        LoadWith(() => GM.dailyrewardchk = Pop.add_displaychk = true, "CurrentStage", 7, "ratestageindex", 7, "Addfreepopupcnt", 4);
        Assert.Equal(new[] { 0 }, Popups);
        GM.dailyrewardchk = false;
        Tap("StageItem(Clone)#1");
        // Ending a stage returns to the map, which runs the start popup choice again.
        Tap("Button_End");
        Assert.Equal(new[] { 7 }, Popups);
        // The ad-free count goes from 4 to 5, both saved and in game data, while ratestageindex
        // stays 7.
        Assert.Equal((5, 5, 7), (Pref("Addfreepopupcnt"), GM.m_GameData.AdsFreeDisplayCnt, Pref("ratestageindex")));
        // The ad-free flag is cleared so that the next return falls through to the rating popup.
        Pop.addfree_popupchk = false;
        Tap("StageItem(Clone)#1");
        Tap("Button_End");
        Assert.Equal(new[] { 8 }, Popups);
        // The saved index 7 becomes 2 * 7 + 1 = 15.
        Assert.Equal(15, Pref("ratestageindex"));
        Assert.True(GM.m_ratepopchk);
        // Once m_ratepopchk is set, a third return opens no popup at all.
        Tap("StageItem(Clone)#1");
        Tap("Button_End");
        Assert.Empty(Popups);
    }

    [Fact] // a new player's buttons: numbered along the paths, the first open, stars, gold boxes
    public void NewPlayerButtons()
    {
        Load("StageStar1", 2);
        StageItem[] b = Buttons;
        Assert.Equal("33", b[32].m_Label.text);
        // Button index 11, which is stage 12, sits on the first control point of the second motion
        // path.
        Near(Map.motionPath[1].controlPoints[0], b[11].transform.localPosition);
        Assert.Equal("button0", b[0].m_BG.spriteName);
        Assert.All(b.Skip(1), s => Assert.StartsWith("g", s.m_BG.spriteName));
        Assert.Equal(new[] { true, true, false }, On(b[0].m_Stars));
        // StageNumber is zero-based, so adding 1 gives the gold box stages 5, 10, 18 and 25.
        Assert.Equal(new[] { 5, 10, 18, 25 }, b.Where(s => On(s.cgoldbox)).Select(s => s.StageNumber + 1));
        Assert.Equal(100, b[4].gold);
    }

    [Fact] // stage count, TotalnowStage over finished parts, open/locked sprites by MissionType
    public void CountsAndSprites()
    {
        Load("CurrenPart", 1, "CurrentStage", 3);
        // Part 1, stage 3 gives TotalnowStage 11 + 3 = 14, because part 0 holds 11 stages.
        Assert.Equal((33, 14), (Map.MaxStage, Map.TotalnowStage));
        string[] names = Buttons.Select(b => b.m_BG.spriteName).ToArray();
        // Stages 1 to 15 (up to TotalnowStage + 1) are open and use "button"; later ones use "g",
        // each followed by the mission type number.
        Assert.Equal(Enumerable.Range(1, 33).Select(n => (n <= 15 ? "button" : "g") + (int)Singleton<TableDataManager>.Instance.GetStageData(n).missionType), names);
        Assert.Equal(14, names.Distinct().Count());
        // The boxes at stages 5 and 10 are gone because those stages are behind the player.
        Assert.Equal(new[] { 18, 25 }, Buttons.Where(s => On(s.cgoldbox)).Select(s => s.StageNumber + 1));
    }

    [Fact] // a starred last button of a part moves progress into the next part and saves it
    public void StarredLastButtonOpensNextPart()
    {
        // Index 10 is part 0's last button, and the star on stage 11 marks it finished.
        Load("CurrentStage", 10, "StageStar11", 1);
        Assert.Equal((1, 0, 11), (Map.CurrentPart, Map.CurrentStage, Map.TotalnowStage));
        Assert.Equal((1, 0), (Pref("CurrenPart"), Pref("CurrentStage")));
        Assert.Equal("button1", Buttons[11].m_BG.spriteName);
        Assert.StartsWith("g", Buttons[12].m_BG.spriteName);
        Near(Buttons[11].transform.position, Map.Character.transform.position);
    }

    [Fact] // truck and camera at the newest button, the marker when far and its tap back, the owned grade's sprite
    public void TruckAndCamera()
    {
        Load("CurrenPart", 1, "CurrentStage", 3);
        Transform truck = Map.Character.transform, cam = GM.WorldCamera.transform;
        Near(Buttons[14].transform.position, truck.position);
        Assert.Equal(truck.position.y + 0.2f, cam.position.y, 3);
        // Camera offsets from the truck: 550 hides the marker, while 650 above or below shows it.
        foreach ((float dy, bool far) in new[] { (550f, false), (650f, true), (-650f, true) })
        {
            cam.localPosition = new Vector3(0f, truck.localPosition.y + dy, 0f);
            PlayerLoop.Run(0.3f);
            Assert.Equal(far, On(WorldMapUI.instance.mytruckpostion));
        }
        Tap("mytruckpostion");
        PlayerLoop.Run(0.3f);
        Assert.Equal(truck.position.y + 0.2f, cam.position.y, 3);
        Assert.False(On(WorldMapUI.instance.mytruckpostion));
        // The grade is set directly, and the truck sprite only picks it up after the next return
        // to the map.
        GM.m_GameData.MyFoodTruckData.m_MyFoodTruckGrade = 2;
        Tap("StageItem(Clone)#1");
        Tap("Button_End");
        Assert.Equal("2", Map.Character.GetComponent<CarPortTruck>().m_sprIcon.spriteName);
    }

    [Fact] // the parts around the camera are on, the others off
    public void PartsAroundCamera()
    {
        Load();
        Assert.Equal(new[] { true, true, false }, Map.part.Select(p => p.activeSelf));
        GM.WorldCamera.transform.localPosition = new Vector3(0f, 4500f, 0f);
        PlayerLoop.Run(0.3f);
        Assert.Equal(new[] { false, true, true }, Map.part.Select(p => p.activeSelf));
        // partdisplay takes a y position directly; 2500 gives the same parts as the start view.
        Map.partdisplay(2500f);
        Assert.Equal(new[] { true, true, false }, Map.part.Select(p => p.activeSelf));
    }
}
