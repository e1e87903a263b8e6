using System.Collections.Generic;
using UnityEngine;

public class Popup_Manager : MonoBehaviour
{
    public static Popup_Manager INSTANCE;
    public List<GameObject> popup_list = new List<GameObject>();                //popups by index
    public int popup_index;
    public Stack<GameObject> popup_stack = new Stack<GameObject>();
    public bool add_displaychk;
    public bool addfree_popupchk;

    void Awake()
    {
        INSTANCE = this;
    }

    public void Popup_Push()
    {
        // popup_index must be set first; an index outside popup_list throws.
        GameObject popup = popup_list[popup_index];
        popup.SetActive(true);
        popup_stack.Push(popup);
    }

    // The close of a popup's close button: the top popup goes off. Closing the rating, ad-free or
    // special notice popup on the world map releases the drive that waited on it.
    public void Popup_Pop()
    {
        // Throws InvalidOperationException when no popup is open.
        GameObject popup = popup_stack.Pop();
        popup.SetActive(false);

        bool worldmap = GameManager.Instance.m_GameState == GAMESTATE.WorldMap;
        // Only these three list positions go on past the checks below; the special notice counts
        // only on the world map.
        int index = popup_list.IndexOf(popup);
        if (index == 8)
        {
            GameManager.Instance.m_ratepopchk = false;
        }
        else if (index == 7)
        {
            addfree_popupchk = false;
        }
        else if (index == 33 && worldmap)
        {
            GameManager.Instance.m_specialPopchk = true;
        }
        else
        {
            // Other popups leave the world map drive untouched.
            return;
        }

        // The drive restarts only once the last open popup is closed.
        if (worldmap && popup_stack.Count == 0)
        {
            WorldMapUI.instance.WorldmapStart();
        }
    }

    public void Init()
    {
        foreach (GameObject popup in popup_list)
        {
            popup.SetActive(false);
        }
        // Clears the stack too, so a later Pop cannot hide an already hidden popup.
        popup_stack.Clear();
    }

    public void AddFreePopSetting()
    {
        if (!GameManager.Instance.m_GameData.AdsFreeChk)
        {
            addfree_popupchk = true;
        }
    }
}
