/*
 * Drives the match screen through taps, direct calls on its manager and fixed-length runs of the
 * player loop. Most tests load a save, tap stage 1 to enter play, then trigger buttons, paid
 * items, goal and score updates, flights and bonuses. The checks look at UI state, saved prefs and
 * played sounds after timed animations. Durations are given in seconds and turned into 1/60 s
 * frames. Each assertion therefore falls at a point chosen between an animation's start and its
 * end.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static H;

public class InGameTests
{
    [Fact] // Pause, an item's select, Button_End back to the map, Button_Start into play
    public void InGameButtons()
    {
        Load("MyItem0", 1);
        Tap("StageItem(Clone)#1");
        Tap("Pause");
        // Pause opens only popup 17. The tap on C_Item1 that follows selects the hammer: touches
        // switch to item use, the blocker shows, and the button's widgets are raised to depth 1001
        // or above.
        Assert.Equal(new[] { 17 }, Popups);
        Tap("C_Item1");
        Assert.Equal((UI_ThreeMatch.CashItem.Hammer, TouchState.CashItemUse, true), (TM.SelectCashItem, MM.m_TouchState, TM.UI_Block.activeSelf));
        Assert.All(TM.BOTTOM_UI.Find("C_Item1").GetComponentsInChildren<UIWidget>(), w => Assert.True(w.depth >= 1001));
        Tap("Button_End");
        Assert.Equal((GAMESTATE.WorldMap, MatchState.GameFail), (GM.m_GameState, MM.m_MatchState));
        Tap("StageItem(Clone)#1");
        Tap("Button_Start");
        Assert.Equal(MatchState.Play, MM.m_MatchState);
        Assert.True(Played("play_click"));
    }

    [Fact] // with none left the buy popup 15 opens with its kind; a second tap deselects; a switch or a use lowers the old button
    public void ItemSelectRules()
    {
        Load("MyItem0", 1, "MyItem2", 1);
        Tap("StageItem(Clone)#1");
        // C_ItemN is backed by the pref MyItem(N-1). MyItem1 was never saved, so C_Item2 opens buy
        // popup 15 for item kind 1 and selects nothing.
        Tap("C_Item2");
        Assert.Equal(new[] { 15 }, Popups);
        Assert.Equal(1, Pop.popup_list[15].GetComponent<ItemBuyPop>().itemkind);
        Assert.Equal((UI_ThreeMatch.CashItem.None, false), (TM.SelectCashItem, TM.UI_Block.activeSelf));
        Tap("C_Item3");
        Assert.True(TM.UI_Block.activeSelf);
        // A second tap on the selected button deselects it: normal switching returns, the blocker
        // hides and the widgets drop back below depth 1001.
        Tap("C_Item3");
        Assert.Equal((UI_ThreeMatch.CashItem.None, TouchState.Switching, false), (TM.SelectCashItem, MM.m_TouchState, TM.UI_Block.activeSelf));
        Assert.All(TM.BOTTOM_UI.Find("C_Item3").GetComponentsInChildren<UIWidget>(), w => Assert.True(w.depth < 1001));
        Tap("C_Item3");
        Tap("C_Item1");
        Tap("C_Item2");
        Assert.Equal(UI_ThreeMatch.CashItem.Hammer, TM.SelectCashItem);
        // Using the hammer spends the single MyItem0 and lowers every other button. The buy
        // attempt on C_Item2 just before leaves the hammer selected.
        Tap("Board_0_0");
        Assert.Equal((0, false), (Pref("MyItem0"), TM.UI_Block.activeSelf));
        Assert.All(new[] { "C_Item1", "C_Item3" }.SelectMany(b => TM.BOTTOM_UI.Find(b).GetComponentsInChildren<UIWidget>()), w => Assert.True(w.depth < 1001));
    }

    [Fact] // hammer, bomb and lightning clear their cells; each use is spent and saved
    public void PaidItems()
    {
        Load("MyItem0", 1, "MyItem1", 2, "MyItem2", 1);
        Tap("StageItem(Clone)#1");
        Board[] all = MM.m_Boards.Cast<Board>().ToArray();
        Tap("C_Item1");
        Tap("Board_4_5");
        Assert.Equal((UI_ThreeMatch.CashItem.None, 0), (TM.SelectCashItem, Pref("MyItem0")));
        Assert.True(MM.m_Boards[4, 5].IsItemExist);
        PlayerLoop.Run(0.6f);
        // After 0.6 seconds, exactly the hammered cell is empty.
        Assert.Equal(new[] { MM.m_Boards[4, 5] }, all.Where(c => !c.IsItemExist));
        Tap("C_Item2");
        Tap("Board_2_3");
        PlayerLoop.Run(0.4f);
        Assert.All(all.Where(c => c.m_X == 2 || c.m_Y == 3), c => Assert.False(c.IsItemExist));
        // 19 counts the hammered cell plus every cell with x 2 or y 3, all asserted empty just
        // above. The bomb stock drops from 2 to 1.
        Assert.Equal((19, 1), (all.Count(c => !c.IsItemExist), Pref("MyItem1")));
        Color_Type color = MM.m_Boards[6, 7].m_Item.m_Color;
        // same is counted before the lightning, including the tapped piece itself. The number of
        // empty cells must then grow by exactly that count.
        int same = all.Count(c => c.IsItemExist && c.m_Item.m_Color == color);
        Tap("C_Item3");
        Tap("Board_6_7");
        PlayerLoop.Run(0.4f);
        Assert.Equal((19 + same, 0), (all.Count(c => !c.IsItemExist), Pref("MyItem2")));
        Assert.DoesNotContain(all, c => c.IsItemExist && c.m_Item.m_Color == color);
    }

    [Fact] // lightning on a cell with no coloured piece spends nothing and stays selected
    public void LightningOnColourlessCell()
    {
        Load("MyItem2", 1);
        Tap("StageItem(Clone)#1");
        // One cell is made empty and one piece colourless. Lightning on either must be rejected,
        // keeping the count in memory and in prefs, keeping the selection and removing nothing. 89
        // is the 90 cells minus the one nulled here.
        MM.m_Boards[0, 0].m_Item = null;
        MM.m_Boards[1, 0].m_Item.m_Color = Color_Type.NONE;
        Tap("C_Item3");
        Tap("Board_0_0");
        Tap("Board_1_0");
        PlayerLoop.Run(0.5f);
        Assert.Equal((1, 1), (GM.m_GameData.MyItemCnt[2], Pref("MyItem2")));
        Assert.Equal((UI_ThreeMatch.CashItem.Lightning, true), (TM.SelectCashItem, TM.UI_Block.activeSelf));
        Assert.Equal(89, MM.m_Boards.Cast<Board>().Count(c => c.IsItemExist));
    }

    [Fact] // a goal's new count, the moves label after its pulse, the move warning's sound half a second in
    public void GoalsAndMoves()
    {
        Load();
        Tap("StageItem(Clone)#1");
        PlayerLoop.Run(0.2f);
        TM.MissionUpdate(1, new MissionInfo { kind = MissionKind.Blue, count = 7 });
        // The goal label changes at once, without waiting for a frame.
        Assert.Equal("7", TM.m_ListGoalItem[1].m_Label.text);
        TM.MoveLimitSetting(5);
        PlayerLoop.Run(0.05f);
        // 0.05 seconds in, the goal is mid-pulse, scaled above 1.1, and the move label still shows
        // the previous 19. By 0.15 seconds it shows the new 5.
        Assert.True(TM.m_ListGoalItem[1].transform.localScale.x > 1.1f);
        Assert.Equal("19", TM.MoveLabel.text);
        PlayerLoop.Run(0.1f);
        Assert.Equal("5", TM.MoveLabel.text);
        TM.MoveWarning();
        Assert.True(TM.transform.Find("PF_MoveWarning(Clone)").gameObject.activeSelf);
        // The reminder sound must not have played by 0.4 seconds but must have played by 0.6,
        // which brackets its half-second delay.
        PlayerLoop.Run(0.4f);
        Assert.False(Played("5move_reminder"));
        PlayerLoop.Run(0.2f);
        Assert.True(Played("5move_reminder"));
    }

    [Fact] // a jam goal shows percent done; another goal shows a check mark at zero
    public void JamPercentAndCheck()
    {
        // The save sets CurrentStage to 8 before stage 9 is tapped.
        Load("CurrentStage", 8);
        TapStage(9);
        GoalItem jam = TM.m_ListGoalItem[0], other = TM.m_ListGoalItem[1];
        Assert.Equal("0%", jam.m_Label.text);
        TM.MissionUpdate(0, new MissionInfo { kind = MissionKind.Jam, count = 12 });
        Assert.Equal("60%", jam.m_Label.text);
        // The count is what remains, so 0 left reads "100%". The jam goal keeps its label and
        // shows no check. A non-jam goal at 0 swaps its label for the check mark.
        TM.MissionUpdate(0, new MissionInfo { kind = MissionKind.Jam, count = 0 });
        Assert.Equal(("100%", true, false), (jam.m_Label.text, On(jam.m_Label), On(jam.m_Check)));
        TM.MissionUpdate(1, new MissionInfo { kind = MissionKind.Yellow, count = 0 });
        Assert.Equal((false, true), (On(other.m_Label), On(other.m_Check)));
    }

    [Fact] // score with stars and gauge, a tinted score pop, shuffle and bonus-time texts back to the pool
    public void Score()
    {
        Load();
        Tap("StageItem(Clone)#1");
        MM.ScoreTextShow(1500);
        // 1500 lights only the first star, and the gauge fill is 0.3 scaled by 128/136. A further
        // 3500 brings the label to the sum, "5000", after 0.15 seconds of counting, with all stars
        // on.
        Assert.Equal(new[] { true, false, false }, new[] { TM.Star1, TM.Star2, TM.Star3 }.Select(s => s.activeSelf));
        Assert.Equal(0.3f * 128f / 136f, TM.ScoreGauge.fillAmount, 3);
        MM.ScoreTextShow(3500);
        PlayerLoop.Run(0.15f);
        Assert.Equal(("5000", true, true), (TM.ScoreLabel.text, TM.Star2.activeSelf, TM.Star3.activeSelf));
        TM.ScoreText(50, MM.m_Boards[4, 5].transform.position, ColorType.RED);
        UILabel pop = TM.GetComponentsInChildren<UILabel>().Single(l => l.text == "50");
        // A red score pop is tinted with green at 40/255, checked to 2 decimal places.
        Assert.Equal(40 / 255f, pop.color.g, 2);
        Cheat.Instance.ShowLeftMove = true;
        TM.BonusTime();
        TM.ShufflingText();
        // With the cheat on, the stage label shows the move count of 19.
        Assert.Equal("1 LeftMove : 19", TM.Stage.text);
        Assert.Equal(6, Array.FindIndex(TM.GetComponentInChildren<Text_Ani>().m_Anis, a => a.gameObject.activeSelf));
        Assert.NotNull(TM.GetComponentInChildren<EffectRestore>());
        // After 3 seconds, the pop is hidden and the shuffle and bonus texts, along with their
        // restore helper, are gone from the screen.
        PlayerLoop.Run(3f);
        Assert.False(On(pop));
        Assert.Null(TM.GetComponentInChildren<Text_Ani>());
        Assert.Null(TM.GetComponentInChildren<EffectRestore>());
    }

    [Fact] // combo 3 shows nothing, 4..8 animations 0..4, 9 and more animation 5
    public void ComboThresholds()
    {
        Load();
        Tap("StageItem(Clone)#1");
        // want is indexed by combo - 3. Combo 3 maps to -1, meaning nothing shown. Combos 4..8 map
        // to animations 0..4, and 9 and 10 both map to 5.
        int[] want = { -1, 0, 1, 2, 3, 4, 5, 5 };
        for (int c = 3; c <= 10; c++)
        {
            TM.ComboText(c);
            Text_Ani shown = TM.GetComponentInChildren<Text_Ani>();
            Assert.Equal(want[c - 3], shown == null ? -1 : Array.FindIndex(shown.m_Anis, a => a.gameObject.activeSelf));
            // The 1.1-second wait lets each text go before the next combo, so
            // GetComponentInChildren finds only the new one.
            PlayerLoop.Run(1.1f);
        }
        // Seven sounds, one for each combo from 4 to 10. Combo 3 plays none.
        Assert.Equal(7, SoundManager.Instance.m_Played.Count(s => s.StartsWith("compose_")));
    }

    [Fact] // a piece flies on its curve to its goal, then its action runs; a bonus star flies to a cell
    public void Flights()
    {
        Load();
        Tap("StageItem(Clone)#1");
        Board cell = MM.m_Boards[4, 5];
        bool done = false;
        TM.StartCoroutine(TM.GetMissionItemAnim(cell.gameObject, 0, MissionKind.Orange, 0, false, () => done = true));
        UISprite piece = TM.LoadedMissionItemTemps.Single();
        Assert.Equal("item_06", piece.spriteName);
        // At 0.3 seconds the piece is in flight and its callback has not run. By 1.8 seconds it
        // has landed, run the callback and left the pool, and the piece is hidden.
        PlayerLoop.Run(0.3f);
        Assert.True(piece.transform.position.x > 0.1f);
        Assert.False(done);
        PlayerLoop.Run(1.5f);
        Assert.True(done);
        Assert.Empty(TM.LoadedMissionItemTemps);
        Assert.False(On(piece));
        TM.StartCoroutine(TM.Co_BonusTimeEffect(cell, true));
        PlayerLoop.Run(0.6f);
        // The cell's match-camera position is mapped through screen space into the UI camera. z is
        // zeroed before comparing with the star.
        Vector3 to = GM.UICamera.ScreenToWorldPoint(GM.MatchCamera.WorldToScreenPoint(cell.transform.position));
        Near(new Vector3(to.x, to.y, 0f), TM.transform.Find("PF_BonusStar(Clone)").position);
    }

    [Fact] // free coins for an ad: gold saved, popup 0, the cooldown's timer; no ad, the notice 199
    public void FreeCoins()
    {
        Load("MyGold", 50);
        Tap("StageItem(Clone)#1");
        Tap("FreeCoin");
        // One ad grants 100 gold, taking 50 to 150, and starts the cooldown.
        Assert.Equal((150, true), (Pref("MyGold"), Clock.freecoinchk));
        Assert.Equal(new[] { 0 }, Popups);
        Assert.Equal((true, false), (On(TM.freecointime), On(TM.freecoineffect)));
        // Moving the cooldown's end 5 seconds earlier makes the timer read 00:09:55 after one
        // frame, so the cooldown is 10 minutes. A tap during it grants nothing.
        Clock.m_freecointime -= TimeSpan.TicksPerSecond * 5;
        PlayerLoop.Frame();
        Assert.Equal("00:09:55", TM.freecointime.text);
        Tap("FreeCoin");
        Assert.Equal(150, Pref("MyGold"));
        AdManager.Instance.IsAdReady = false;
        // With no ad ready, notice popup 33 opens over popup 0 with localized text 199.
        Tap("FreeCoin");
        Assert.Equal(new[] { 0, 33 }, Popups);
        Assert.Equal(Singleton<TableDataManager>.Instance.GetLocalizeText(199), Pop.popup_list[33].GetComponent<NoticePop>().m_Label.text);
    }

    [Fact] // when the cooldown ends the free-coin button is live again on both screens
    public void FreeCoinCooldownEnds()
    {
        Load();
        Tap("StageItem(Clone)#1");
        Tap("FreeCoin");
        // Setting the end one tick before now lets a single frame clear the cooldown. Both the
        // match screen and the world map then hide the timer, show the effect and idle the button.
        Clock.m_freecointime = DateTime.Now.Ticks - 1;
        PlayerLoop.Frame();
        Assert.False(Clock.freecoinchk);
        Assert.Equal((false, true, true), (On(TM.freecointime), On(TM.freecoineffect), TM.freecoin.GetComponent<Animator>().GetBool("IDLE_ANI")));
        Assert.Equal((false, true), (On(WorldMapUI.instance.freecointime), On(WorldMapUI.instance.freecoineffect)));
        Tap("FreeCoin");
        // Two claims of 100 each reach 200.
        Assert.Equal(200, Pref("MyGold"));
    }

    [Fact] // truck bonuses: moves fly in, the score bonus is added, bonus pieces are made, texts pooled
    public void TruckBonuses()
    {
        Load("FreeUsecnt", 1, "FreeUseTruckGrade", 5);
        Tap("StageItem(Clone)#1");
        TM.StartCoroutine(TM.FoodTruck_CutScene(TruckAbilityType.MovePlus));
        TM.StartCoroutine(TM.FoodTruck_CutScene(TruckAbilityType.BonusPlus));
        TM.StartCoroutine(TM.FoodTruck_ScorePlus());
        // Touches are blocked from the moment the cutscenes start.
        Assert.Equal(TouchState.NotTouch, MM.m_TouchState);
        PlayerLoop.Run(1.3f);
        Assert.Equal("move plus", TM.GetComponentInChildren<Anim_Text>().GetComponent<UISprite>().spriteName);
        PlayerLoop.Run(12f);
        // 22 is the stage's 19 moves plus 3. The score bonus adds 500 and two bonus pieces are
        // placed. Once the 13.3 seconds are up, one "plus" sound has played per bonus, the texts
        // are gone and touches are back.
        Assert.Equal((22, "22"), (MM.m_CSD.limit_Move, TM.MoveLabel.text));
        Assert.Equal((500, "500"), (MM.m_Score, TM.ScoreLabel.text));
        Assert.Equal(2, MM.m_Boards.Cast<Board>().Count(b => b.m_Item.m_Bonus));
        Assert.Equal(3, SoundManager.Instance.m_Played.Count(s => s == "plus"));
        Assert.Null(TM.GetComponentInChildren<Anim_Text>());
        Assert.Equal(TouchState.Switching, MM.m_TouchState);
    }

    [Fact] // JellyMon_Select shows and hides the blocker with its hint
    public void JellyMonHint()
    {
        Load();
        Tap("StageItem(Clone)#1");
        TM.JellyMon_Select(true);
        Assert.True(TM.UI_Block.activeSelf && TM.UI_JellyMonText.activeSelf);
        TM.JellyMon_Select(false);
        Assert.False(TM.UI_Block.activeSelf || TM.UI_JellyMonText.activeSelf);
    }
}
