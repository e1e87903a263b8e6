// Stand-in for NGUI's UIPanel: a group of widgets with a shared alpha.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
}
