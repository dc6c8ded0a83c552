/*
 * When this object collides with one tagged ColiderExit, it closes m_Part, hides m_ObjectDisappear
 * at once, and shows m_ObjectAppear 0.3 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class LockMozeCirleItem : MonoBehaviour
{
    public PartManager m_Part;
    public GameObject[] m_ObjectAppear;
    public GameObject[] m_ObjectDisappear;
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "ColiderExit")
        {
            m_Part.Close();
            // The delay coroutine is started on m_Part, not on this component.
            m_Part.StartCoroutine(open());
            for (int i = 0; i < m_ObjectDisappear.Length; i++)
            {
                m_ObjectDisappear[i].SetActive(false);
            }

        }
    }

    IEnumerator open()
    {
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < m_ObjectAppear.Length; i++)
        {
            m_ObjectAppear[i].SetActive(true);
        }
    }
}
