using System.Collections;
using UnityEngine;

public class GoldBox : MonoBehaviour
{
    public void openAniSetting()
    {
        gameObject.SetActive(true);
        GetComponent<Animation>().Play();
        StartCoroutine(GoldPay());
    }

    // Once the box has opened, its gold is paid and shown, and the truck drives on as at a stage
    // with no box.
    IEnumerator GoldPay()
    {
        Animation ani = GetComponent<Animation>();
        yield return new WaitUntil(() => !ani.isPlaying);

        GameData data = GameManager.Instance.m_GameData;
        data.MyGold += StageItemManager.Instance.Gold;
        SecurityPlayerPrefs.SetInt("MyGold", data.MyGold);
        WorldMapUI.instance.MyGold.text = "" + data.MyGold.ToString("N0");

        StageItemManager.Instance.goldboxchk = false;
        StageItemManager.Instance.GoldBoxAchive();
    }
}
