/*
 * One in a level, the m_Part of its locks. "openPart" with an id opens partView and shows that
 * part; Close, or "closePart" from PartView, hides the parts and closes the part view.
 * "openOverall" with an id shows that overall and hides the others.
 */
using UnityEngine;

public class PartManager : MonoBehaviour, IListener
{
    public GameObject[] m_Parts;
    public GameObject[] m_Overalls;
    public BaseView m_PartView;

    void Awake()
    {
        Mediator.AddListener(this, "openPart", "closePart", "openOverall");
    }

    void OnDestroy()
    {
        Mediator.RemoveListener(this);
    }

    public void OnNotify(string notify, object args)
    {
        switch (notify)
        {
            case "openPart":
                Mediator.SendMassage("openView", "partView");
                m_Parts[(int)args].SetActive(true);
                break;
            case "closePart":
                Close();
                break;
            case "openOverall":
                for (int i = 0; i < m_Overalls.Length; i++)
                {
                    m_Overalls[i].SetActive(i == (int)args);
                }
                break;
        }
    }

    public void Close()
    {
        for (int i = 0; i < m_Parts.Length; i++)
        {
            m_Parts[i].SetActive(false);
        }
        m_PartView.Close();
    }
}
