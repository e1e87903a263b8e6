using System;
using UnityEngine;

public class NoticePop : MonoBehaviour
{
    public UILabel m_Label;
    private Action m_Callback;

    public void notice_setting(string text, Action callback = null)
    {
        m_Label.text = text;
        m_Callback = callback;
    }
}
