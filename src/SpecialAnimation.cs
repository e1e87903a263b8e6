/*
 * Keeps the object's legacy Animation playing while special_ani is set and stopped while it is
 * not, checking every frame.
 */
using UnityEngine;

public class SpecialAnimation : MonoBehaviour
{
    public bool special_ani;

    void Update()
    {
        Animation anim = GetComponent<Animation>();
        if (special_ani && !anim.isPlaying)
        {
            anim.Play();
        }
        else if (!special_ani && anim.isPlaying)
        {
            anim.Stop();
        }
    }
}
