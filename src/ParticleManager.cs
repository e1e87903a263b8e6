/*
 * Plays a pooled particle effect at a position and gives its object back to ObjectPool m_Duration
 * seconds later.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour
{
    public ParticleSystem m_Particle;
    public float m_Duration = 1f;

    public void Play(Vector3 pos)
    {
        transform.position = pos;
        m_Particle.Play();
        Invoke("Restore", m_Duration);
    }

    public void Restore()
    {
        ObjectPool.Instance.Restore(gameObject);
    }
}
