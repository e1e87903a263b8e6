// Stand-in for NGUI's UILabel: a widget showing text.
using UnityEngine;

public class UILabel : UIWidget
{
    public string text = "";
    public Color effectColor = Color.black;
}
