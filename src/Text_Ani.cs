using UnityEngine;

public class Text_Ani : MonoBehaviour
{
    public Animation[] m_Anis;

    // Shows child animation index only and returns to the pool when its clip ends.
    public void SetTextAni(int index)
    {
        for (int i = 0; i < m_Anis.Length; i++)
        {
            m_Anis[i].gameObject.SetActive(i == index);
        }
        m_Anis[index].Play();
        Invoke("Restore", m_Anis[index].clip.length);
    }

    public void Restore()
    {
        ObjectPool.Instance.Restore(gameObject);
    }
}
