/*
 * Top-level world map UI, reached through instance once Awake has run. It sets the free-coin
 * button from ad readiness and the TimeManager cooldown, shows the countdown text TimeManager
 * sends each frame, and on WorldmapStart claims the gold box when a new stage has just been
 * cleared.
 */
using UnityEngine;

public class WorldMapUI : MonoBehaviour
{
    public static WorldMapUI instance;

    public UISprite Share_icon;
    public UILabel MyGold;
    public UILabel MyStar;
    public UISprite supersaleicon;
    public SpecialAnimation supersaleAnimation;
    public UISprite missionicon;
    public UISprite package1;
    public UISprite package2;
    public UISprite mytruckpostion;
    public UISprite freecoin;
    public UILabel freecointime;
    public UISprite freecoineffect;

    void Awake()
    {
        instance = this;
    }

    // As UI_ThreeMatch.FreeCoinSetting: idle animation and effect while a reward is ready,
    // the timer during the cooldown, a still button when no ad is ready.
    public void FreeCoinSetting()
    {
        bool adReady = AdManager.Instance.IsAdReady;
        // Reading Singleton<TimeManager>.Instance creates a TimeManager object if none exists.
        // Idle means an ad is ready and no cooldown runs.
        bool idle = adReady && !Singleton<TimeManager>.Instance.freecoinchk;
        Animator animator = freecoin.GetComponent<Animator>();
        // The two animator flags are always set as opposites.
        animator.SetBool("IDLE_STOP", !idle);
        animator.SetBool("IDLE_ANI", idle);
        freecoineffect.gameObject.SetActive(idle);
        // Ready and idle hides the timer, and ready during a cooldown shows it. With no ad ready,
        // the timer keeps whatever visibility it had.
        if (adReady)
        {
            freecointime.gameObject.SetActive(!idle);
        }
    }

    public void freecointimedisplay(string time)
    {
        freecointime.text = time;
    }

    public void WorldmapStart()
    {
        if (GameManager.Instance.newstageclear)
        {
            StageItemManager.Instance.GoldBoxAchive();
        }
    }
}
