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
        GameObject popup = popup_list[popup_index];
        popup.SetActive(true);
        popup_stack.Push(popup);
    }

    public void Init()
    {
        foreach (GameObject popup in popup_list)
        {
            popup.SetActive(false);
        }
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
