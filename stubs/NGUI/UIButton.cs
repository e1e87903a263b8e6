// Stand-in for NGUI's UIButton: a tap ("OnClick" sent to its object) runs its click list.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<Action> onClick = new List<Action>();

    public void OnClick()
    {
        if (!enabled)
            return;
        foreach (Action a in onClick.ToArray())
            a();
    }
}
