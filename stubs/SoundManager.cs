// Stand-in for the sound output: keeps and logs what it is asked to play.
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
    public List<string> m_Played = new List<string>();
    public string m_BGM;

    public void PlayEffect(string name, bool loop = false, float volume = 1f)
    {
        m_Played.Add(name);
        Debug.Log("PlayEffect " + name);
    }

    public void PlayBGM(string name, bool loop, bool fade, float volume)
    {
        m_BGM = name;
        Debug.Log("PlayBGM " + name);
    }
}
