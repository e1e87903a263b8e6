// Stand-in for NGUI's UIWidget: depth, colour, size and pivot of a UI element.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public int depth;
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public Pivot rawPivot = Pivot.Center;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    public Vector2 localSize
    {
        get { return new Vector2(width, height); }
    }

    public void MakePixelPerfect()
    {
        // Only rounds the position; NGUI's UIWidget.MakePixelPerfect also resets the scale to plus
        // or minus one.
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
    }
}
