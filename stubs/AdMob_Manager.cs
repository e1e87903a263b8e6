// Stand-in for the AdMob banner service: keeps whether the banner is shown.
using UnityEngine;

public class AdMob_Manager : MonoBehaviour
{
    public static AdMob_Manager Instance;
    public bool m_BannerVisible;

    private void Awake()
    {
        Instance = this;
    }

    public void AdMob_Banner_Show()
    {
        m_BannerVisible = true;
    }

    public void AdMob_Banner_Hide()
    {
        m_BannerVisible = false;
    }
}
