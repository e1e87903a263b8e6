using UnityEngine;

public class GoldBox : MonoBehaviour
{
    public void openAniSetting()
    {
        gameObject.SetActive(true);
        GetComponent<Animation>().Play();
    }
}
