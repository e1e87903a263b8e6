// Unity's part: loads in code the scene that the scripts expect, as Unity would load the scene file,
// with serialized fields set as Unity's loader would. Missing art is a sprite name only.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Holds the scene Load builds: Root is its top object and s_Prefabs an inactive holder for
/// templates. Load calls PlayerLoop.Reset before creating any object.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// The number of map parts. It sizes both StageItemManager arrays and both loops that fill
    /// them, so a change here changes how many parts, backgrounds and paths are built.
    /// </summary>
    public const int PartCount = 3;
    /// <summary>
    /// The vertical step between parts in map units: part i sits at y = 2000 * i, so part 2 is at
    /// 4000. It is also the background height and the span the stage points climb in each part.
    /// </summary>
    public const float PartHeight = 2000f;
    public static GameObject Root;
    private static Transform s_Prefabs;

    /// <summary>Builds the whole scene inactive, then switches it on (Awake and OnEnable run).</summary>
    public static void Load()
    {
        PlayerLoop.Reset();
        Root = new GameObject("Scene");
        Root.SetActive(false);
        s_Prefabs = Obj("Prefabs", Root.transform);
        // The holder is switched off on its own, so templates stay inactive even after Root is
        // switched on.
        s_Prefabs.gameObject.SetActive(false);

        GameManager gm = Add<GameManager>("GameManager", Root.transform);
        gm.m_rewardtrucklevel = 10;
        Add<AdManager>("AdManager", Root.transform);
        Add<AdMob_Manager>("AdMob_Manager", Root.transform);
        Add<GoogleAnalytics_Manager>("GoogleAnalytics_Manager", Root.transform);
        Add<Cheat>("Cheat", Root.transform);
        Add<ObjectPool>("ObjectPool", Root.transform);
        Add<MissionManager>("MissionManager", Root.transform);
        Add<AbilityManager>("AbilityManager", Root.transform);

        gm.MatchCamera = Add<Camera>("MatchCamera", Root.transform, 0f, 0f);
        gm.MatchCamera.transform.localPosition = new Vector3(0f, 0f, -10f);
        gm.MatchCamera.orthographicSize = 6.4f;
        MatchManager match = Add<MatchManager>("MatchManager", Root.transform);
        // GameField starts hidden; MatchManager.StageInit fills it with Board cells and then
        // switches it on. The cells use offsets from this point, 3.24 units up.
        match.GameField = Obj("GameField", match.transform, 0f, 3.24f).gameObject;
        match.GameField.SetActive(false);
        // UIBlock lives under GameField, so it is active only while the field is.
        UIBlock block = Add<UIBlock>("UIBlock", match.GameField.transform);

        Transform ui = Obj("UI Root", Root.transform);
        // Orthographic size is half the view height, so UICamera's size of 1 shows 2 world units.
        // At a scale of 2/1280, a 1280-unit-high UI layout fills exactly that height.
        ui.localScale = Vector3.one * (2f / 1280f);
        gm.UICamera = Add<Camera>("UICamera", ui);
        gm.UICamera.orthographicSize = 1f;

        UI_WorldMap worldMap = BuildWorldMap(ui, gm);
        UI_ThreeMatch threeMatch = BuildThreeMatch(ui, block);
        // The order must follow GAMESTATE (WorldMap = 0, ThreeMatch = 1), because
        // GameManager.SetGameState indexes this array with (int)state.
        gm.m_UIList = new UI_Base[] { worldMap, threeMatch };
        BuildPopups(ui);
        BuildDecorations(ui);

        Root.SetActive(true);
    }

    private static UI_WorldMap BuildWorldMap(Transform ui, GameManager gm)
    {
        UI_WorldMap worldMap = Add<UI_WorldMap>("UI_WorldMap", ui);
        Transform map = Obj("WorldMap", worldMap.transform);
        // WorldCamera is a child of the map, and Program.Drag moves its localPosition to scroll
        // the map.
        gm.WorldCamera = Add<Camera>("WorldCamera", map);
        gm.WorldCamera.orthographicSize = 1f;

        StageItemManager sim = Add<StageItemManager>("StageItemManager", map);
        sim.speed = 1f;
        sim.panel = sim.gameObject.AddComponent<UIPanel>();
        sim.part = new GameObject[PartCount];
        sim.motionPath = new MotionPath[PartCount];
        for (int i = 0; i < PartCount; i++)
        {
            // Part i is placed PartHeight * i above the map origin, so the parts stack without
            // gaps: 0, 2000, 4000.
            Transform part = Obj("Part" + i, map, 0f, PartHeight * i);
            sim.part[i] = part.gameObject;
            Transform bg = Obj("BG", part);
            Sprite("BG1", bg, "map_bg_" + i, 0f, 500f, 720, (int)PartHeight);
            MotionPath path = Add<MotionPath>("MotionPath", part);
            List<Vector3> points = new List<Vector3>();
            // Twelve stage points (z = 0) zigzag up the part, with a shaping point (z != 0) between
            // each two; the last stage point ends the path where the next part's first button sits.
            for (int j = 0; j < 12; j++)
            {
                // x is -200 for even j and for j = 11, and +200 for odd j up to 9. y is -500 + j *
                // 2000 / 11, so j = 0 gives -500 and j = 11 gives 1500. Counted from the next
                // part, which sits 2000 higher, 1500 is -500 at x -200: that part's own first
                // point.
                Vector3 p = new Vector3(j % 2 == 0 || j == 11 ? -200f : 200f, -500f + j * PartHeight / 11f, 0f);
                // Each shaping point sits 90 units below the stage point after it, at x 0. Each
                // path therefore holds 23 points, alternating stage and shaping, and starts and
                // ends on a stage point.
                if (j > 0)
                    points.Add(new Vector3(0f, p.y - 90f, 1f));
                points.Add(p);
            }
            path.controlPoints = points.ToArray();
        }
        // Passing true makes GetComponentInChildren also find the path on an inactive object.
        for (int i = 0; i < PartCount; i++)
            sim.motionPath[i] = sim.part[i].GetComponentInChildren<MotionPath>(true);

        // The StageItem template goes under the inactive holder and is switched off as well. Its
        // three stars sit at x -30, 0 and 30 and start hidden.
        StageItem item = Add<StageItem>("StageItem", s_Prefabs);
        item.gameObject.SetActive(false);
        item.m_BG = Sprite("BG", item.transform, "g0");
        item.m_Label = Label("Label", item.transform, "");
        item.m_Stars = new UISprite[3];
        for (int i = 0; i < 3; i++)
        {
            item.m_Stars[i] = Sprite("Star" + i, item.transform, "star", -30f + 30f * i, -40f);
            item.m_Stars[i].gameObject.SetActive(false);
        }
        // GoldBox.GoldPay waits until this Animation stops playing, so the clip length of 1 second
        // is how long the box opens before its gold is paid.
        item.cgoldbox = Add<GoldBox>("GoldBox", item.transform, 0f, 50f);
        Anim(item.cgoldbox.gameObject, 1f);
        item.cgoldbox.gameObject.SetActive(false);
        sim.StageItem = item;

        // CarPortTruck.MoveTruck and IdleTruck fetch this Animator with GetComponent. SetInfo
        // replaces the icon name "0" with the truck's grade.
        CarPortTruck truck = Add<CarPortTruck>("Truck", map);
        truck.gameObject.AddComponent<Animator>();
        truck.m_sprIcon = Sprite("Icon", truck.transform, "0");
        sim.Character = truck.gameObject;
        sim.arrivedeffect = Add<ParticleSystem>("ArriveEffect", map);

        WorldMapUI hud = Add<WorldMapUI>("WorldMapUI", worldMap.transform);
        hud.Share_icon = Sprite("Share_icon", hud.transform, "share");
        hud.MyGold = Label("MyGold", hud.transform, "");
        hud.MyStar = Label("MyStar", hud.transform, "");
        hud.supersaleicon = Sprite("supersaleicon", hud.transform, "supersale");
        hud.supersaleAnimation = hud.supersaleicon.gameObject.AddComponent<SpecialAnimation>();
        Anim(hud.supersaleicon.gameObject, 1f);
        hud.missionicon = Sprite("missionicon", hud.transform, "mission");
        hud.package1 = Sprite("package1", hud.transform, "package1");
        hud.package2 = Sprite("package2", hud.transform, "package2");
        hud.mytruckpostion = Sprite("mytruckpostion", hud.transform, "truck_marker");
        // Tapping the truck marker calls returnmypostion on the StageItemManager built above.
        hud.mytruckpostion.gameObject.AddComponent<UIButton>().onClick.Add(() => sim.returnmypostion());
        hud.freecoin = Sprite("FreeCoin", hud.transform, "freecoin");
        hud.freecoin.gameObject.AddComponent<Animator>();
        hud.freecointime = Label("FreeCoinTime", hud.freecoin.transform, "");
        hud.freecoineffect = Sprite("FreeCoinEffect", hud.freecoin.transform, "freecoin_effect");
        worldMap.ui_carport = Add<UI_CarPort>("UI_CarPort", worldMap.transform);
        // The carport icon is a child of the HUD, but its reference is kept on UI_WorldMap. Its
        // notice badge is a hidden child of the icon.
        worldMap.carporticon = Sprite("carporticon", hud.transform, "carport");
        worldMap.carporticon.gameObject.AddComponent<Animator>();
        worldMap.notice = Sprite("notice", worldMap.carporticon.transform, "notice");
        worldMap.notice.gameObject.SetActive(false);
        return worldMap;
    }

    private static UI_ThreeMatch BuildThreeMatch(Transform ui, UIBlock block)
    {
        UI_ThreeMatch tm = Add<UI_ThreeMatch>("UI_ThreeMatch", ui);
        // Both the screen and its ThreeMatch child start off. GameManager.SetGameState later
        // activates only the screen object, so ThreeMatch_Obj keeps its own inactive state.
        tm.gameObject.SetActive(false);
        Transform hud = Obj("ThreeMatch", tm.transform);
        hud.gameObject.SetActive(false);
        tm.ThreeMatch_Obj = hud.gameObject;
        tm.BOTTOM_UI = Obj("BOTTOM_UI", hud, 0f, -560f);
        tm.AnimTextPoint = Obj("AnimTextPoint", hud);
        tm.Top_Point = Obj("Top_Point", hud, 0f, 560f);
        tm.Bottom_Point = Obj("Bottom_Point", hud, 0f, -560f);
        tm.m_TopBG = Sprite("TopBG", hud, "top_bg", 0f, 560f);
        tm.TruckPoint = Obj("TruckPoint", hud, 250f, 520f);
        tm.m_TruckSprite = Sprite("Truck", tm.TruckPoint, "0");
        Anim(tm.m_TruckSprite.gameObject, 1f);
        tm.FreeTruckLabel = Label("FreeTruckLabel", tm.TruckPoint, "", 0f, -40f);
        tm.Stage = Label("Stage", hud, "", -300f, 600f);
        tm.MoveLabel = Label("MoveLabel", hud, "", -250f, 520f);
        tm.ScoreLabel = Label("ScoreLabel", hud, "0", 0f, 480f);
        tm.ScoreGauge = Sprite("ScoreGauge", hud, "gauge", 0f, 450f, 136, 12);
        tm.Score1_trm = Obj("Score1", tm.ScoreGauge.transform);
        tm.Score2_trm = Obj("Score2", tm.ScoreGauge.transform);
        // Only Score3 is offset, 63 units to the right of the 136-wide gauge's centre; Score1 and
        // Score2 start at the centre.
        tm.Score3_trm = Obj("Score3", tm.ScoreGauge.transform, 63f);
        tm.Star1 = Sprite("Star1", tm.Score1_trm, "star_on").gameObject;
        tm.Star2 = Sprite("Star2", tm.Score2_trm, "star_on").gameObject;
        tm.Star3 = Sprite("Star3", tm.Score3_trm, "star_on").gameObject;

        tm.m_ListGoalItem = new List<GoalItem>();
        Transform goals = Obj("Goals", hud, 0f, 560f);
        // The four goal slots form a 2×2 grid. Each goal is placed at its slot, and m_LocalPos
        // keeps the same value.
        Vector3[] slots = { new Vector3(-60f, 30f), new Vector3(60f, 30f), new Vector3(-60f, -20f), new Vector3(60f, -20f) };
        for (int i = 0; i < slots.Length; i++)
        {
            GoalItem goal = Add<GoalItem>("GoalItem" + i, goals, slots[i].x, slots[i].y);
            goal.m_LocalPos = slots[i];
            goal.m_Sprite = Sprite("Sprite", goal.transform, "");
            goal.m_Label = Label("Label", goal.transform, "", 0f, -20f);
            goal.m_Check = Sprite("Check", goal.transform, "check", 0f, -20f);
            tm.m_ListGoalItem.Add(goal);
        }

        // Both button and name are fresh per iteration, so each click handler passes its own
        // button's object to ButtonClick. The child sprite's name is the lower-cased button name,
        // for example "button_start".
        foreach (string name in new[] { "Pause", "Button_Start", "Button_End" })
        {
            UIButton button = Button(name, hud, 0f, -600f);
            button.onClick.Add(() => tm.ButtonClick(button.gameObject));
            Sprite("Sprite", button.transform, name.ToLower());
        }
        // These lookups rely on the names the loop above created. An absent name would make Find
        // return null, and GetComponent would then throw.
        tm.m_StartButton = Find<UIButton>(hud, "Button_Start");
        tm.m_EndButton = Find<UIButton>(hud, "Button_End");
        tm.List_CashItemIcon = new List<UISprite>();
        tm.List_CashItemLabel = new List<UILabel>();
        tm.List_CashItemPlus = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            // The three cash-item buttons, C_Item1 to C_Item3, sit at x -150, 0 and 150 inside
            // BOTTOM_UI. Each carries an icon, a count, a plus sign, a cover and an effect, added
            // to five parallel lists in the same order.
            UIButton button = Button("C_Item" + (i + 1), tm.BOTTOM_UI, -150f + 150f * i, 0f);
            button.onClick.Add(() => tm.ButtonClick(button.gameObject));
            tm.List_CashItemIcon.Add(Sprite("Icon", button.transform, "cashitem_" + i));
            tm.List_CashItemLabel.Add(Label("Count", button.transform, "", 30f, -30f));
            tm.List_CashItemPlus.Add(Sprite("Plus", button.transform, "plus", 30f, -30f).gameObject);
            tm.CashItemCovers.Add(Sprite("Cover", button.transform, "cover").gameObject);
            tm.CashItemEffect.Add(Sprite("Effect", button.transform, "effect").gameObject);
        }
        tm.UI_Block = Sprite("UI_Block", hud, "block", 0f, 0f, 720, 1280).gameObject;
        tm.UI_JellyMonText = Label("UI_JellyMonText", hud, "JellyMon", 0f, 300f).gameObject;
        tm.freecoin = Sprite("FreeCoin", hud, "freecoin", 300f, -450f);
        tm.freecoin.gameObject.AddComponent<Animator>();
        tm.freecoin.gameObject.AddComponent<UIButton>().onClick.Add(() => tm.freecoinclick());
        tm.freecointime = Label("FreeCoinTime", tm.freecoin.transform, "");
        tm.freecoineffect = Sprite("FreeCoinEffect", tm.freecoin.transform, "freecoin_effect");
        // UIBlock's two frame sprites are placed on the HUD, not under the UIBlock object.
        block.Top_spr = Sprite("Top_spr", hud, "frame_top", 0f, 0f, 680, 40);
        block.Bottom_spr = Sprite("Bottom_spr", hud, "frame_bottom", 0f, 0f, 680, 40);

        tm.PF_GetMissionItem = Sprite("PF_GetMissionItem", s_Prefabs, "").gameObject;
        tm.PF_ScoreText = Label("PF_ScoreText", s_Prefabs, "").gameObject;
        tm.PF_TruckText = Label("PF_TruckText", s_Prefabs, "").gameObject;
        tm.PF_BonusStar = Sprite("PF_BonusStar", s_Prefabs, "bonus_star").gameObject;
        tm.PF_MoveWarning = Sprite("PF_MoveWarning", s_Prefabs, "move_warning").gameObject;
        Text_Ani combo = Add<Text_Ani>("PF_ComboText", s_Prefabs);
        combo.m_Anis = new Animation[7];
        // The combo template holds seven text sprites, each with its own 1-second clip in m_Anis.
        for (int i = 0; i < 7; i++)
            combo.m_Anis[i] = Anim(Sprite("Text" + i, combo.transform, "combo_" + i).gameObject, 1f);
        tm.PF_ComboText = combo.gameObject;
        tm.PF_BonusTime = Add<EffectRestore>("PF_BonusTime", s_Prefabs).gameObject;
        Sprite("Sprite", tm.PF_BonusTime.transform, "bonus_time");
        ParticleManager circle = Add<ParticleManager>("PF_BonusCircle", s_Prefabs);
        circle.m_Particle = circle.gameObject.AddComponent<ParticleSystem>();
        tm.PF_BonusCircle = circle.gameObject;
        // The hammer effect's clip lasts 1 second; the bomb and thunder clips last 0.8 seconds.
        tm.PF_Cash_Hammer = Anim(Obj("PF_Cash_Hammer", s_Prefabs).gameObject, 1f).gameObject;
        tm.PF_Cash_Bomb = Anim(Obj("PF_Cash_Bomb", s_Prefabs).gameObject, 0.8f).gameObject;
        tm.PF_Cash_Thunder = Anim(Obj("PF_Cash_Thunder", s_Prefabs).gameObject, 0.8f).gameObject;
        Anim_Text animText = Add<Anim_Text>("PF_Anim_Text", s_Prefabs);
        animText.gameObject.AddComponent<UISprite>();
        Anim(animText.gameObject, 1f);
        tm.PF_Anim_Text = animText.gameObject;
        // The true argument returns the whole subtree, including the holder itself and nested
        // children. The parent check keeps only direct children, so each template's root is
        // switched off while its inner children keep their own state.
        foreach (Transform prefab in s_Prefabs.GetComponentsInChildren<Transform>(true))
        {
            if (prefab.parent == s_Prefabs)
                prefab.gameObject.SetActive(false);
        }
        return tm;
    }

    private static void BuildPopups(Transform ui)
    {
        Popup_Manager popups = Add<Popup_Manager>("Popup_Manager", ui);
        popups.popup_list = new List<GameObject>();
        // Thirty-four popups, indexed 0 to 33, each start hidden with a Close button that calls
        // Popup_Pop. Index 2 gets ShopPop, 15 gets ItemBuyPop and 33 gets NoticePop.
        for (int i = 0; i < 34; i++)
        {
            GameObject popup = Obj("Popup" + i, popups.transform).gameObject;
            popup.SetActive(false);
            popups.popup_list.Add(popup);
            Button("Close", popup.transform, 0f, -200f).onClick.Add(() => popups.Popup_Pop());
        }
        popups.popup_list[2].AddComponent<ShopPop>().freecointime = Label("FreeCoinTime", popups.popup_list[2].transform, "");
        popups.popup_list[15].AddComponent<ItemBuyPop>();
        popups.popup_list[33].AddComponent<NoticePop>().m_Label = Label("Text", popups.popup_list[33].transform, "");
    }

    private static void BuildDecorations(Transform ui)
    {
        Transform deco = Obj("Decorations", ui);
        UI_Fishing fishing = Add<UI_Fishing>("Fishing", deco, -250f, -300f);
        // The names must match declared fields exactly, since GetField returns null for an unknown
        // name and SetValue would then throw. Each value's type must also fit its field.
        Set(fishing, "minDelay", 1f, "maxDelay", 2f, "minRunTime", 0.5f, "maxRunTime", 1f, "RodStartZAixs", 0f, "minRotateZAixs", 10f, "maxRotateZAixs", 25f);
        Transform rod = Obj("Rod", fishing.transform);
        Transform rope = Obj("RopePivot", rod, 40f, 60f);
        Set(fishing, "RodPivot", rod.gameObject, "RopePivotTransform", rope, "RopeLookTransform", Obj("Water", fishing.transform, 60f, -80f));

        UI_Flicker flicker = Add<UI_Flicker>("Flicker", deco, 200f, -200f);
        Sprite("Light", flicker.transform, "flicker_light");
        // FlickCount is passed as a boxed int. A float here would not convert during
        // FieldInfo.SetValue and would throw an ArgumentException if the field is an int.
        Set(flicker, "startDelay", 0.5f, "minDeley", 1f, "maxDelay", 2f, "FlickCount", 2, "FlickDeley", 0.1f);

        UI_HomeSmoke smoke = Add<UI_HomeSmoke>("HomeSmoke", deco, -100f, -100f);
        GameObject[] puffs = new GameObject[3];
        for (int i = 0; i < puffs.Length; i++)
        {
            puffs[i] = Sprite("Smoke" + i, smoke.transform, "smoke").gameObject;
            puffs[i].SetActive(false);
        }
        // The three smoke puffs start hidden and are handed to UI_HomeSmoke as an array.
        Set(smoke, "movePosition", new Vector3(0f, 80f), "startScale", Vector3.one, "DefaultTime", 1f, "SmokeImages", puffs);

        UI_IglooLight igloo = Add<UI_IglooLight>("IglooLight", deco, 100f, -400f);
        igloo.gameObject.AddComponent<UISprite>().spriteName = "igloo_light";
        Set(igloo, "startAlpha", 0.3f, "minEndAlpha", 0.6f, "maxEndAlpha", 1f, "minTime", 0.5f, "maxTime", 1f, "delay", 0.5f);

        UI_Lava lava = Add<UI_Lava>("Lava", deco, 0f, -500f);
        GameObject[] ups = new GameObject[3], bubbles = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Lava rises and bubbles come in pairs at x -60, 0 and 60. Unlike the smoke puffs,
            // they start active.
            ups[i] = Sprite("LavaUp" + i, lava.transform, "lava_up", -60f + 60f * i).gameObject;
            bubbles[i] = Sprite("LavaBubble" + i, lava.transform, "lava_bubble", -60f + 60f * i).gameObject;
        }
        Set(lava, "minSize", 0.5f, "maxSize", 1f, "bubbleScale", 1.5f, "minTime", 0.6f, "maxTime", 1.2f, "LavaUps", ups, "LavaBubbles", bubbles);
    }

    private static Transform Obj(string name, Transform parent, float x = 0f, float y = 0f)
    {
        Transform t = new GameObject(name).transform;
        // Passing false keeps local values, so the position set next is relative to the parent.
        // Every object built here has z = 0.
        t.SetParent(parent, false);
        t.localPosition = new Vector3(x, y, 0f);
        return t;
    }

    private static T Add<T>(string name, Transform parent, float x = 0f, float y = 0f) where T : Component
    {
        // Each call creates a new named child object carrying exactly one new component of type T.
        return Obj(name, parent, x, y).gameObject.AddComponent<T>();
    }

    private static UISprite Sprite(string name, Transform parent, string sprite, float x = 0f, float y = 0f, int width = 100, int height = 100)
    {
        // Sprites default to 100×100 unless a size is given.
        UISprite s = Add<UISprite>(name, parent, x, y);
        s.spriteName = sprite;
        s.width = width;
        s.height = height;
        return s;
    }

    private static UILabel Label(string name, Transform parent, string text, float x = 0f, float y = 0f)
    {
        UILabel l = Add<UILabel>(name, parent, x, y);
        l.text = text;
        return l;
    }

    private static UIButton Button(string name, Transform parent, float x, float y)
    {
        UIButton b = Add<UIButton>(name, parent, x, y);
        // onClick is given a new empty list, so the handlers added after this call are the
        // button's only ones.
        b.onClick = new List<Action>();
        return b;
    }

    private static Animation Anim(GameObject go, float length)
    {
        Animation a = go.AddComponent<Animation>();
        // The clip only names the object and sets a length. Nothing else is animated.
        a.clip = new AnimationClip { name = go.name, length = length };
        return a;
    }

    private static T Find<T>(Transform parent, string name)
    {
        return parent.Find(name).GetComponent<T>();
    }

    // Sets serialized fields by name, private ones included, as Unity's loader does: name, value, name, value...
    private static void Set(object target, params object[] pairs)
    {
        // Pairs are read two at a time, so an odd count makes pairs[i + 1] throw an
        // IndexOutOfRangeException. Private fields are reached through BindingFlags.NonPublic.
        for (int i = 0; i < pairs.Length; i += 2)
            target.GetType().GetField((string)pairs[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, pairs[i + 1]);
    }
}
