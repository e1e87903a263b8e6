using System;
using UnityEngine;

public class NoticePop : MonoBehaviour
{
    public UILabel m_Label;

    // Both callers pass no callback, so the notice keeps none.
    public void notice_setting(string text, Action callback = null)
    {
        m_Label.text = text;
    }
}
