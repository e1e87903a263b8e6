/*
 * Each Board is one cell of the match grid and holds at most one Item, a colour plus a bonus flag.
 * A tap is forwarded to the cash-item handler only while MatchManager is in CashItemUse, and the
 * cell shows its piece through its own UISprite.
 */
using UnityEngine;

public class Board : MonoBehaviour
{
    private static readonly MissionKind[] m_Kinds = { MissionKind.Orange, MissionKind.Red, MissionKind.Yellow, MissionKind.Purple, MissionKind.Blue, MissionKind.Green };

    public int m_X;
    public int m_Y;
    public Item m_Item;

    public bool IsItemExist
    {
        get
        {
            return m_Item != null;
        }
    }

    public void OnClick()
    {
        if (MatchManager.Instance.m_TouchState == TouchState.CashItemUse)
        {
            UI_ThreeMatch.Instance.CashItemUse(this);
        }
    }

    // The cell's sprite shows its piece: the goal sprite of its colour, "" when empty.
    public void RefreshSprite()
    {
        string spr = string.Empty;
        if (IsItemExist && m_Item.m_Color != Color_Type.NONE)
        {
            // Color_Type starts with NONE, so colour c maps to m_Kinds[c - 1]. ORANGE (1) becomes
            // MissionKind.Orange and GREEN (6) becomes Green.
            spr = GoalItem.GetMissionSpriteName(m_Kinds[(int)m_Item.m_Color - 1]);
            if (m_Item.m_Bonus)
            {
                spr += "_bonus";
            }
        }
        GetComponent<UISprite>().spriteName = spr;
    }
}

public class Item
{
    public Color_Type m_Color;
    public bool m_Bonus;
}
