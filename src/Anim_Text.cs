/*
 * Swaps a sprite, plays an animation and returns the object to the shared ObjectPool once the clip
 * ends, so each pooled text effect cleans itself up.
 */
using UnityEngine;

public class Anim_Text : MonoBehaviour {

    UISprite m_UISpr;
    Animation m_Anim;
	

	public void Awake ()
    {
        m_UISpr = GetComponent<UISprite>();
        m_Anim = GetComponent<Animation>();

        // Falls back to a child when the component is not on this object itself.
        if (m_UISpr == null)
        {
            m_UISpr = GetComponentInChildren<UISprite>();
        }

        if (m_Anim == null)
        {
            m_Anim = GetComponentInChildren<Animation>();
        }
	}

    public void SetSprite( string spritename )
    {
        m_UISpr.spriteName = spritename;
        m_UISpr.MakePixelPerfect();
        m_Anim.Play();

        AnimationClip clip = m_Anim.clip;
        // Scheduling Restore by the clip length hands the object back to the pool exactly when one
        // playback of the default clip finishes.
        Invoke("Restore", clip.length);
    }

    public void Restore()
    {
        ObjectPool.Instance.Restore(gameObject);
    }
}
