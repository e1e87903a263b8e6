/*
 * Shows an already formatted free-coin countdown on the shop popup's label.
 */
using UnityEngine;

public class ShopPop : MonoBehaviour
{
    public UILabel freecointime;

    public void freecointimedisplay(string time)
    {
        freecointime.text = time;
    }
}
