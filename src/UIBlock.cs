/*
 * Places the top and bottom UI cover sprites at the board's edges, which shift by 0.72 world units
 * per empty row reported by MatchManager. Each edge is converted from the match camera to the UI
 * camera through screen space, then moved by half the sprite height so the sprite's edge, not its
 * centre, meets the board.
 */
using UnityEngine;

public class UIBlock : MonoBehaviour {

    public UISprite Top_spr;
    public UISprite Bottom_spr;
    
    void OnEnable()
    {
        float topheight = Top_spr.localSize.y;
        float bottomheight = Bottom_spr.localSize.y;

        // With the field at y 0 and TopEmptyCnt 1, TopHeight is 0 + 0.36 - 0.72 = -0.36; the
        // bottom edge starts 7.2 units lower and rises by 0.72 per empty bottom row.
        float TopHeight     = MatchManager.Instance.GameField.transform.position.y + 0.36f - (0.72f * MatchManager.Instance.TopEmptyCnt);
        float BottomHeight  = MatchManager.Instance.GameField.transform.position.y + 0.36f - 7.2f + (0.72f * MatchManager.Instance.BottomEmptyCnt);

        Vector3 pos = GameManager.Instance.MatchCamera.WorldToScreenPoint(new Vector3(0, TopHeight, 0));
        // Only y is carried over; x stays 0 so both bars remain centred.
        Vector3 topuipos = new Vector3(0, GameManager.Instance.UICamera.ScreenToWorldPoint(pos).y, 0);
        Top_spr.transform.position = topuipos;
        Top_spr.transform.localPosition += new Vector3(0, topheight/2, 0);

        pos = GameManager.Instance.MatchCamera.WorldToScreenPoint(new Vector3(0, BottomHeight, 0));
        Vector3 bottomuipos = new Vector3(0, GameManager.Instance.UICamera.ScreenToWorldPoint(pos).y, 0);

        Bottom_spr.transform.position = bottomuipos;
        Bottom_spr.transform.localPosition += new Vector3(0, -bottomheight / 2, 0);
    }
}
