/*
 * Base for click-driven locks. The first OnEnable runs CloseInit, which wires each trigger's
 * Button to Btn_TriggerClick with that trigger's index. Subclasses override Btn_TriggerClick to
 * check input and call LockOpen when solved. LockOpen turns off trigger raycasts, sets raycasts on
 * the two image lists, shows and hides the listed objects, invokes each useRsult event and closes
 * m_Part if set.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LockBase : MonoBehaviour
{
    public Image[] m_Triggers;

    public Image[] m_RayCastTrueImages;

    public Image[] m_RayCastFalseImages;

    public GameObject[] m_ObjectAppear;

    public GameObject[] m_ObjectDisappear;

    public UnityEngine.Events.UnityEvent[] useRsult;

    public PartManager m_Part;

    private bool m_Inited;

    private void OnEnable()
    {
        // The m_Inited guard keeps re-enabling from adding a second set of click listeners.
        if (m_Inited)
            return;
        m_Inited = true;
        CloseInit();
    }

    protected virtual void OpenInit()
    {
        
    }

    protected virtual void CloseInit()
    {
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            // Copies the loop index so each listener captures its own value instead of the loop's
            // final one.
            int clickindex = i;
            m_Triggers[i].GetComponent<Button>().onClick.AddListener(() => 
            {
                Btn_TriggerClick(clickindex);
            });
        }
    }

    public virtual void LockOpen()
    {
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            m_Triggers[i].raycastTarget = false;
        }

        for (int i = 0; i < m_RayCastTrueImages.Length; i++)
        {
            m_RayCastTrueImages[i].raycastTarget = true;
        }


        for (int i = 0; i < m_RayCastFalseImages.Length; i++)
        {
            m_RayCastFalseImages[i].raycastTarget = false;
        }

        for (int i = 0; i < m_ObjectAppear.Length; i++)
        {
            m_ObjectAppear[i].SetActive(true);
        }

        for (int i = 0; i < m_ObjectDisappear.Length; i++)
        {
            m_ObjectDisappear[i].SetActive(false);
        }

        for (int i = 0; i < useRsult.Length; i++)
        {
            useRsult[i].Invoke();
        }

        if (m_Part != null)
        {
            m_Part.Close();
        }
    }

    public virtual void Btn_TriggerClick(int index)
    {
        
    }
}
