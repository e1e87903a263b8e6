/*
 * Three board-clearing effects run as coroutines over MatchManager's grid. Each removes pieces at
 * once, waits one frame and then calls the done callback supplied by its caller. Hammer empties
 * one cell, CrossBomb empties the cell's whole row and column, and ColorThunder removes every
 * piece of the cell's colour.
 */
using System;
using System.Collections;
using UnityEngine;

public class AbilityManager : MonoBehaviour
{
    public static AbilityManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    public IEnumerator Hammer(Board board, Action done)
    {
        RemoveItem(board);
        yield return null;
        done();
    }

    public IEnumerator CrossBomb(Board board, Action done)
    {
        foreach (Board cell in MatchManager.Instance.m_Boards)
        {
            if (cell != null && (cell.m_X == board.m_X || cell.m_Y == board.m_Y))
            {
                RemoveItem(cell);
            }
        }
        yield return null;
        done();
    }

    public IEnumerator ColorThunder(Board board, Action done)
    {
        // When the target cell is empty the colour is NONE, and then only pieces whose colour is
        // NONE would be removed.
        Color_Type color = board.IsItemExist ? board.m_Item.m_Color : Color_Type.NONE;
        foreach (Board cell in MatchManager.Instance.m_Boards)
        {
            if (cell != null && cell.IsItemExist && cell.m_Item.m_Color == color)
            {
                RemoveItem(cell);
            }
        }
        yield return null;
        done();
    }

    private void RemoveItem(Board board)
    {
        board.m_Item = null;
        board.RefreshSprite();
    }
}
