using System.Linq;
using UnityEngine;
using Xunit;
using static H;

public class StageTests
{
    [Fact] // a tap on an open button starts its stage (a locked one does nothing)
    public void StageStart()
    {
        Load("MyItem0", 2, "ItemCovers0", 0, "ItemCovers1", 0, "FreeUsecnt", 2, "FreeUseTruckGrade", 3);
        Tap("StageItem(Clone)#2");
        Assert.Equal(GAMESTATE.WorldMap, GM.m_GameState);
        Tap("StageItem(Clone)#1");
        Assert.Equal(new[] { false, true }, GM.m_UIList.Select(u => u.gameObject.activeSelf));
        Assert.Equal("1", TM.Stage.text);
        GoalItem[] g = TM.m_ListGoalItem.Where(On).ToArray();
        Assert.Equal(new[] { "13", "20", "27" }, g.Select(i => i.m_Label.text));
        Assert.Equal(new[] { "item_06", "item_04", "item_02" }, g.Select(i => i.m_Sprite.spriteName));
        Near(new Vector3(-60f, -20f), g[1].transform.localPosition);
        Assert.Equal("0", TM.ScoreLabel.text);
        Assert.Equal(-39.4f, TM.Score1_trm.localPosition.x, 3);
        Assert.Equal(11.8f, TM.Score2_trm.localPosition.x, 3);
        Assert.Equal(("3", "X2", 1, 3), (TM.m_TruckSprite.spriteName, TM.FreeTruckLabel.text, Pref("FreeUsecnt"), Pref("FreeUseTruckGrade")));
        Assert.Equal("2", TM.List_CashItemLabel[0].text);
        Assert.Equal(new[] { true, false, false, false, true, false }, On(TM.List_CashItemLabel.Concat<Component>(TM.List_CashItemPlus.Select(p => p.transform)).ToArray()));
        Assert.False(AdMob_Manager.Instance.m_BannerVisible);
        PlayerLoop.Run(0.2f);
        Assert.Equal("19", TM.MoveLabel.text);
        Assert.Equal(0, ObjectPool.Instance.GetComponentsInChildren<UILabel>(true).Count(l => l.name == "PF_ScoreText(Clone)"));
        PlayerLoop.Run(2f);
        Assert.Equal(90, ObjectPool.Instance.GetComponentsInChildren<UILabel>(true).Count(l => l.name == "PF_ScoreText(Clone)"));
    }

    [Fact] // the loaned truck's last use clears its grade; the next start has the own truck
    public void LoanedTruckLastUse()
    {
        Load("FreeUsecnt", 1, "FreeUseTruckGrade", 3);
        Tap("StageItem(Clone)#1");
        Assert.Equal(("3", "X1", 0, 0), (TM.m_TruckSprite.spriteName, TM.FreeTruckLabel.text, Pref("FreeUsecnt"), Pref("FreeUseTruckGrade")));
        Tap("Button_End");
        Tap("StageItem(Clone)#1");
        Assert.Equal(("0", false), (TM.m_TruckSprite.spriteName, On(TM.FreeTruckLabel)));
    }

    [Fact] // a clear of the newest stage: stars saved, the truck drives on, the next stage starts
    public void ClearDrivesOn()
    {
        Load();
        Tap("StageItem(Clone)#1");
        Clear(3500);
        Assert.Equal(GAMESTATE.WorldMap, GM.m_GameState);
        Assert.Equal(new[] { true, true, false }, On(Buttons[0].m_Stars));
        Assert.Equal((2, 2, "2"), (Pref("StageStar1"), Pref("MyStar"), WorldMapUI.instance.MyStar.text));
        Assert.False(MM.GameField.activeSelf);
        PlayerLoop.Run(0.5f);
        Assert.InRange(Map.Character.transform.position.y, Buttons[0].transform.position.y + 0.05f, Buttons[1].transform.position.y - 0.05f);
        PlayerLoop.Run(1.5f);
        Assert.True(Played("5m"));
        Assert.Equal((0, 1), (Pref("CurrenPart"), Pref("CurrentStage")));
        Assert.Equal("button0", Buttons[1].m_BG.spriteName);
        Assert.Equal((GAMESTATE.ThreeMatch, "2"), (GM.m_GameState, TM.Stage.text));
        Assert.True(AdMob_Manager.Instance.m_BannerVisible);
    }

    [Fact] // a replay adds only its gain over the best to the star total; a worse one keeps the best shown
    public void ReplayStars()
    {
        Load("CurrentStage", 2, "StageStar1", 1, "MyStar", 1);
        TapStage(1);
        Clear(3500);
        TapStage(1);
        Clear(1200);
        Assert.Equal(new[] { true, true, false }, On(Buttons[0].m_Stars));
        SceneBuilder.Load();
        PlayerLoop.Frame();
        Assert.Equal((2, "2"), (Pref("StageStar1"), WorldMapUI.instance.MyStar.text));
    }

    [Fact] // a clear at a gold box stage opens the box, pays its gold once it has opened, then drives on
    public void ClearAtGoldBoxPaysThenDrivesOn()
    {
        Load("CurrentStage", 4, "MyGold", 30);
        TapStage(5);
        Clear(1200);
        Assert.True(Buttons[4].cgoldbox.GetComponent<Animation>().isPlaying);
        PlayerLoop.Run(0.9f);
        Assert.Equal((30, true), (GM.m_GameData.MyGold, Map.goldboxchk));
        Near(Buttons[4].transform.position, Map.Character.transform.position);
        PlayerLoop.Run(0.2f);
        Assert.Equal((130, "130", false), (Pref("MyGold"), WorldMapUI.instance.MyGold.text, Map.goldboxchk));
        PlayerLoop.Run(2f);
        Assert.Equal((5, GAMESTATE.ThreeMatch, "6"), (Pref("CurrentStage"), GM.m_GameState, TM.Stage.text));
    }

    [Fact] // a drive held by the ad-free offer 7, the rating popup 8 or the special notice 33 goes on when it is closed
    public void PopupCloseReleasesDrive()
    {
        LoadWith(() => Pop.add_displaychk = true, "CurrentStage", 2);
        TapStage(3);
        foreach ((int stage, int popup) in new[] { (3, 7), (4, 8) })
        {
            Clear(1200);
            PlayerLoop.Run(2f);
            Assert.Equal(new[] { popup }, Popups);
            Near(Buttons[stage - 1].transform.position, Map.Character.transform.position);
            Tap("Close");
            Assert.Empty(Popups);
            PlayerLoop.Run(2f);
            Assert.Equal((GAMESTATE.ThreeMatch, (stage + 1).ToString()), (GM.m_GameState, TM.Stage.text));
        }
        Load("CurrenPart", 2, "CurrentStage", 7);
        TapStage(30);
        Clear(9000);
        PlayerLoop.Run(2f);
        Assert.Equal(new[] { 33 }, Popups);
        Tap("Close");
        Assert.True(GM.m_specialPopchk);
        PlayerLoop.Run(2f);
        Assert.Equal((GAMESTATE.ThreeMatch, "31"), (GM.m_GameState, TM.Stage.text));
    }

    [Fact] // a clear of a part's last stage carries on into the next part
    public void ClearOfPartsLastStage()
    {
        Load("CurrentStage", 10);
        TapStage(11);
        Clear(1200);
        PlayerLoop.Run(2f);
        Assert.Equal((1, 0), (Pref("CurrenPart"), Pref("CurrentStage")));
        Assert.Equal((GAMESTATE.ThreeMatch, "12"), (GM.m_GameState, TM.Stage.text));
        Near(Buttons[11].transform.position, Map.Character.transform.position);
    }

    [Fact] // a clear of the map's last stage leaves the truck there
    public void ClearOfLastStageStops()
    {
        Load("CurrenPart", 2, "CurrentStage", 10);
        TapStage(33);
        Clear(9000);
        PlayerLoop.Run(2f);
        Assert.Equal((GAMESTATE.WorldMap, 10, 3), (GM.m_GameState, Pref("CurrentStage"), Pref("StageStar33")));
        Assert.False(Played("5m"));
        Near(Buttons[32].transform.position, Map.Character.transform.position);
    }

    [Fact] // the frames sit at the top and bottom edges of the stage's used rows
    public void FieldFrame()
    {
        Load("CurrenPart", 1, "CurrentStage", 8);
        TapStage(20);
        UIBlock block = MM.GameField.GetComponentInChildren<UIBlock>();
        float top = (MM.m_Boards[0, 2].transform.position.y + 0.36f) * 100f / 640f;
        Assert.Null(MM.m_Boards[0, 1]);
        Assert.Equal(top + 20f / 640f, block.Top_spr.transform.position.y, 3);
        float bottom = (MM.m_Boards[0, 8].transform.position.y - 0.36f) * 100f / 640f;
        Assert.Null(MM.m_Boards[0, 9]);
        Assert.Equal(bottom - 20f / 640f, block.Bottom_spr.transform.position.y, 3);
    }
}
