/*
 * Shared test helpers, imported with "using static H" so tests can call them unqualified. The
 * helpers give short names for the game's singletons. Load rebuilds a scene from given saved
 * values with a fixed random seed. Other helpers tap UI objects by name and read saved values,
 * open popups and played sounds. Parallel tests are turned off for the assembly, because the
 * scene, PlayerPrefs and the player loop are static and shared by every test.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class H
{
    public static GameManager GM => GameManager.Instance;
    public static StageItemManager Map => StageItemManager.Instance;
    public static UI_ThreeMatch TM => UI_ThreeMatch.Instance;
    public static MatchManager MM => MatchManager.Instance;
    public static Popup_Manager Pop => Popup_Manager.INSTANCE;
    public static TimeManager Clock => Singleton<TimeManager>.Instance;

    public static void Load(params object[] save) => LoadWith(null, save);

    /// <summary>
    /// save holds key and value pairs, so Load("MyItem0", 1, "MyItem2", 1) sets two keys. Every
    /// value must be a boxed int, or the cast throws. Prefs are wiped first so one test's saves
    /// cannot leak into the next. The seed 7 makes each load lay out the same random content.
    /// before runs after the scene is built but ahead of the single frame in which Start methods
    /// run.
    /// </summary>
    public static void LoadWith(Action before, params object[] save)
    {
        PlayerPrefs.DeleteAll();
        for (int i = 0; i < save.Length; i += 2)
            PlayerPrefs.SetInt((string)save[i], (int)save[i + 1]);
        UnityEngine.Random.InitState(7);
        SceneBuilder.Load();
        before?.Invoke();
        PlayerLoop.Frame();
    }

    public static void Tap(string name) => Assert.True(Program.Tap(name), name);

    /// <summary>
    /// Buttons are sorted by stage number, so Buttons[n - 1] is stage n. The suffix is that
    /// button's 1-based position among the active stage buttons. If it is inactive, IndexOf gives
    /// -1 and the name ends in "#0".
    /// </summary>
    public static void TapStage(int n) => Tap("StageItem(Clone)#" + (Buttons.Where(b => b.gameObject.activeInHierarchy).ToList().IndexOf(Buttons[n - 1]) + 1));

    public static void Clear(int score)
    {
        MM.m_Score = score;
        MM.SetMatchState(MatchState.GameClear);
    }

    /// <summary>
    /// Returns -1 for a missing key, so an unset value is distinguishable from a saved 0.
    /// </summary>
    public static int Pref(string key) => PlayerPrefs.GetInt(key, -1);

    public static StageItem[] Buttons => SceneBuilder.Root.GetComponentsInChildren<StageItem>(true).Where(s => s.name == "StageItem(Clone)").OrderBy(s => s.StageNumber).ToArray();

    /// <summary>
    /// The indices of the open popups in popup_list, in ascending order.
    /// </summary>
    public static int[] Popups => Enumerable.Range(0, Pop.popup_list.Count).Where(i => Pop.popup_list[i].activeSelf).ToArray();

    public static bool On(Component c) => c.gameObject.activeSelf;

    public static bool[] On(params Component[] c) => c.Select(On).ToArray();

    public static bool Played(string name) => SoundManager.Instance.m_Played.Contains(name);

    public static void Near(Vector3 want, Vector3 got, float d = 0.01f) => Assert.True(Vector3.Distance(want, got) < d, want + " " + got);
}
