using UnityEngine;

public class CarPortTruck : MonoBehaviour
{
    public UISprite m_sprIcon;

    // Truck sprites are named by grade, as UI_ThreeMatch.UI_Init names them.
    public void SetInfo(FoodTruckinfo info)
    {
        m_sprIcon.spriteName = info.grade.ToString();
        m_sprIcon.MakePixelPerfect();
    }

    public void MoveTruck()
    {
        GetComponent<Animator>().SetBool("MOVE", true);
    }

    public void IdleTruck()
    {
        GetComponent<Animator>().SetBool("MOVE", false);
    }
}
