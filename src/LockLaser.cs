/*
 * Runs a click puzzle over the integer array m_Key. Each trigger click advances one entry through
 * a fixed number of states, ControlImage redraws every image from the whole array, and the lock
 * opens once m_Key equals m_TrueKey entry by entry. The images follow two chains of conditions
 * that meet at m_Key[1]: m_Key[5], then [3], then [0] on one side, and m_Key[7], then [4], then
 * [2] on the other. A segment's lines appear only when every earlier key of its chain has the
 * required value, so changing one key can hide lines further along its chain.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LockLaser : LockBase
{
    /// <summary>
    /// Each image array holds one image per state of its key, and each matching Line array holds
    /// the line images ControlImage turns on or off. The keys are 00 for m_Key[0], 10 for [1], 20
    /// for [2], 01 for [3], 21 for [4], 02 for [5] and 22 for [7].
    /// </summary>
    public Image[] m_Trigger00;
    public Image[] m_Trigger00Line;
    public Image[] m_Trigger01;
    public Image[] m_Trigger01Line;
    /// <summary>
    /// Two objects for m_Key[5], switched with SetActive rather than Image.enabled, so their
    /// children turn on and off with them.
    /// </summary>
    public GameObject[] m_Trigger02;
    public Image[] m_Trigger10;
    public Image[] m_Trigger10Line;
    public Image[] m_Trigger20;
    public Image[] m_Trigger20Line;
    public Image[] m_Trigger21;
    public Image[] m_Trigger21Line;
    public GameObject[] m_Trigger22;
    /// <summary>
    /// Needs four entries. Entries 0 and 2 form one pair and entries 1 and 3 another, and
    /// ControlImage enables exactly one image of each pair.
    /// </summary>
    public Image[] Light;

    /// <summary>
    /// Needs at least eight entries, because ControlImage reads indices up to 7. ControlImage draws
    /// nothing from entry 6.
    /// </summary>
    public int[] m_Key;
    /// <summary>
    /// Compared over its own length, so it must not be longer than m_Key; entries of m_Key past its
    /// end play no part in opening.
    /// </summary>
    public int[] m_TrueKey;

    protected override void CloseInit()
    {
        base.CloseInit();
        // Draw once after the base setup so the images match the starting m_Key before any click.
        ControlImage();
    }
    public override void Btn_TriggerClick(int index)
    {
        // Entries 0, 2, 5 and 7 toggle between 0 and 1, entry 1 cycles 0, 1, 2, and every other
        // index cycles 0 to 3. For example, m_Key[1] at 2 becomes (2 + 1) % 3 = 0. The index must
        // be a valid m_Key index.
        if ((index == 0) || (index == 2) || (index == 5) || (index == 7))
            m_Key[index] = (m_Key[index] + 1) % 2;
        else if (index == 1)
            m_Key[index] = (m_Key[index] + 1) % 3;
        else
            m_Key[index] = (m_Key[index] + 1) % 4;

        // Redraw before the check so the final arrangement is shown even on the click that opens
        // the lock.
        ControlImage();

        // The first mismatch returns at once, leaving the lock closed until a later click
        // completes the match.
        for (int i = 0; i < m_TrueKey.Length; i++)
        {
            if (m_Key[i] != m_TrueKey[i])
                return;
        }

        LockOpen();
    }

    /// <summary>
    /// Derives every image state from m_Key alone, so calling it twice in a row changes nothing. A
    /// key whose value lies outside its range matches no branch in its section and leaves that
    /// section's images as they were.
    /// </summary>
    private void ControlImage()
    {
        #region 灯控制

        // Light[2] replaces Light[0] only when the whole first chain is set: m_Key[5], [3], [0]
        // and [1] all equal 1.
        if (m_Key[5] == 1 && m_Key[3] == 1 && m_Key[0] == 1 && m_Key[1] == 1)
        {
            Light[0].enabled = false;
            Light[2].enabled = true;
        }
        else
        {
            Light[0].enabled = true;
            Light[2].enabled = false;
        }

        // Light[3] replaces Light[1] only for the second chain: m_Key[7] = 1, m_Key[4] = 3,
        // m_Key[2] = 0 and again m_Key[1] = 1. So m_Key[1] = 1 is the only middle state in which
        // both lights can switch.
        if (m_Key[7] == 1 && m_Key[4] == 3 && m_Key[2] == 0 && m_Key[1] == 1)
        {
            Light[1].enabled = false;
            Light[3].enabled = true;
        }
        else
        {
            Light[1].enabled = true;
            Light[3].enabled = false;
        }
        #endregion

        #region 上左仪

        // The image index follows m_Key[0]; its lines are drawn only when the earlier keys of the
        // chain, m_Key[5] and m_Key[3], are both 1.
        if (m_Key[0] == 0)
        {
            m_Trigger00[0].enabled = true; 
            m_Trigger00[1].enabled = false;



            if (m_Key[5] == 1)
            {
	            if (m_Key[3] == 1){
		            m_Trigger00Line[0].InVisiable();
		            m_Trigger00Line[1].InVisiable();
		            m_Trigger00Line[2].Visiable();
		            m_Trigger00Line[3].Visiable();
	            }
	            else{
		            for (int i = 0; i < m_Trigger00Line.Length; i++)
		            {
			            m_Trigger00Line[i].InVisiable();
		            }
	            }
            }
            else if (m_Key[5] == 0)
            {
	            for (int i = 0; i < m_Trigger00Line.Length; i++)
	            {
		            m_Trigger00Line[i].InVisiable();
	            }
            }
        }
        else if (m_Key[0] == 1)
        {
            m_Trigger00[1].enabled = true;
            m_Trigger00[0].enabled = false;


            if (m_Key[5] == 1)
            {
	            if (m_Key[3] == 1){
		            m_Trigger00Line[0].Visiable();
		            m_Trigger00Line[1].Visiable();
		            m_Trigger00Line[2].InVisiable();
		            m_Trigger00Line[3].InVisiable();
	            }
	            else{
		            for (int i = 0; i < m_Trigger00Line.Length; i++)
		            {
			            m_Trigger00Line[i].InVisiable();
		            }
	            }
            }
            else if (m_Key[5] == 0)
            {
	            for (int i = 0; i < m_Trigger00Line.Length; i++)
	            {
		            m_Trigger00Line[i].InVisiable();
	            }
            }
        }
        #endregion

        #region 上中

        // Three images for the three states of m_Key[1]. Every line is cleared first, so each
        // branch only turns on what it needs.
        if (m_Key[1] == 0)
        {
            m_Trigger10[0].enabled = true;
            m_Trigger10[1].enabled = false;
            m_Trigger10[2].enabled = false;

            for (int i = 0; i < m_Trigger10Line.Length; i++)
            {
                m_Trigger10Line[i].InVisiable();
            }

            if (m_Key[5] == 1 && m_Key[3] == 1 && m_Key[0] == 1)
            {
                m_Trigger10Line[0].Visiable();
                m_Trigger10Line[1].Visiable();
            }
        }
        else if (m_Key[1] == 1)
        {
            m_Trigger10[0].enabled = false;
            m_Trigger10[1].enabled = true;
            m_Trigger10[2].enabled = false;

            for (int i = 0; i < m_Trigger10Line.Length; i++)
            {
                m_Trigger10Line[i].InVisiable();
            }

            if (m_Key[5] == 1 && m_Key[3] == 1 && m_Key[0] == 1)
            {
                m_Trigger10Line[2].Visiable();
                m_Trigger10Line[3].Visiable();
            }

            if (m_Key[7] == 1 && m_Key[4] == 3 && m_Key[2] == 0)
            {
                m_Trigger10Line[4].Visiable();
                m_Trigger10Line[5].Visiable();
            }
        }
        else if (m_Key[1] == 2)
        {
            m_Trigger10[0].enabled = false;
            m_Trigger10[1].enabled = false;
            m_Trigger10[2].enabled = true;

            for (int i = 0; i < m_Trigger10Line.Length; i++)
            {
                m_Trigger10Line[i].InVisiable();
            }

            if (m_Key[7] == 1 && m_Key[4] == 3 && m_Key[2] == 0)
            {
                m_Trigger10Line[6].Visiable();
                m_Trigger10Line[7].Visiable();
            }
        }

        #endregion

        #region 上右

        if (m_Key[2] == 0)
        {
            m_Trigger20[0].enabled = true;
            m_Trigger20[1].enabled = false;

            if (m_Key[7] == 1)
            {
                if (m_Key[4] == 3)
                {
                    m_Trigger20Line[0].Visiable();
                    m_Trigger20Line[1].Visiable();
                    m_Trigger20Line[2].InVisiable();
                    m_Trigger20Line[3].InVisiable();
                }
                else
                {
                    for (int i = 0; i < m_Trigger20Line.Length; i++)
                    {
                        m_Trigger20Line[i].InVisiable();
                    }
                }
            }
            else if (m_Key[7] == 0)
            {
                for (int i = 0; i < m_Trigger20Line.Length; i++)
                {
                    m_Trigger20Line[i].InVisiable();
                }
            }
        }
        else if (m_Key[2] == 1)
        {
            m_Trigger20[1].enabled = true;
            m_Trigger20[0].enabled = false;

            if (m_Key[7] == 1)
            {
                if (m_Key[4] == 3)
                {
                    m_Trigger20Line[0].InVisiable();
                    m_Trigger20Line[1].InVisiable();
                    m_Trigger20Line[2].Visiable();
                    m_Trigger20Line[3].Visiable();
                }
                else
                {
                    for (int i = 0; i < m_Trigger20Line.Length; i++)
                    {
                        m_Trigger20Line[i].InVisiable();
                    }
                }
            }
            else if (m_Key[7] == 0)
            {
                for (int i = 0; i < m_Trigger20Line.Length; i++)
                {
                    m_Trigger20Line[i].InVisiable();
                }
            }
        }

        #endregion

        #region 中左

        if (m_Key[3] == 0 && m_Key[5] == 1)
        {
            m_Trigger01[0].enabled = true;
            m_Trigger01[1].enabled = false;
            m_Trigger01[2].enabled = false;
            m_Trigger01[3].enabled = false;

            m_Trigger01Line[0].Visiable();
            m_Trigger01Line[1].Visiable();
            m_Trigger01Line[2].InVisiable();
            m_Trigger01Line[3].InVisiable();
            m_Trigger01Line[4].InVisiable();
        }
        else if (m_Key[3] == 0 && m_Key[5] == 0)
        {
            m_Trigger01[0].enabled = true;
            m_Trigger01[1].enabled = false;
            m_Trigger01[2].enabled = false;
            m_Trigger01[3].enabled = false;

            for (int i = 0; i < m_Trigger01Line.Length; i++)
            {
                m_Trigger01Line[i].InVisiable();
            }
        }
        else if (m_Key[3] == 1 && m_Key[5] == 1)
        {
            m_Trigger01[0].enabled = false;
            m_Trigger01[1].enabled = true;
            m_Trigger01[2].enabled = false;
            m_Trigger01[3].enabled = false;

            m_Trigger01Line[0].InVisiable();
            m_Trigger01Line[1].InVisiable();
            m_Trigger01Line[2].Visiable();
            m_Trigger01Line[3].InVisiable();
            m_Trigger01Line[4].InVisiable();
        }
        else if (m_Key[3] == 1 && m_Key[5] == 0)
        {
            m_Trigger01[0].enabled = false;
            m_Trigger01[1].enabled = true;
            m_Trigger01[2].enabled = false;
            m_Trigger01[3].enabled = false;

            for (int i = 0; i < m_Trigger01Line.Length; i++)
            {
                m_Trigger01Line[i].InVisiable();
            }
        }
        else if (m_Key[3] == 2)
        {
            m_Trigger01[0].enabled = false;
            m_Trigger01[1].enabled = false;
            m_Trigger01[2].enabled = true;
            m_Trigger01[3].enabled = false;

            for (int i = 0; i < m_Trigger01Line.Length; i++)
            {
                m_Trigger01Line[i].InVisiable();
            }
        }
        else if (m_Key[3] == 3 && m_Key[5] == 1)
        {
            m_Trigger01[0].enabled = false;
            m_Trigger01[1].enabled = false;
            m_Trigger01[2].enabled = false;
            m_Trigger01[3].enabled = true;

            m_Trigger01Line[0].InVisiable();
            m_Trigger01Line[1].InVisiable();
            m_Trigger01Line[2].InVisiable();
            m_Trigger01Line[3].Visiable();
            m_Trigger01Line[4].Visiable();
        }
        else if (m_Key[3] == 3 && m_Key[5] == 0)
        {
            m_Trigger01[0].enabled = false;
            m_Trigger01[1].enabled = false;
            m_Trigger01[2].enabled = false;
            m_Trigger01[3].enabled = true;

            for (int i = 0; i < m_Trigger01Line.Length; i++)
            {
                m_Trigger01Line[i].InVisiable();
            }
        }
        #endregion

        #region 中右

        if (m_Key[4] == 0 && m_Key[7] == 1)
        {
            m_Trigger21[0].enabled = true;
            m_Trigger21[1].enabled = false;
            m_Trigger21[2].enabled = false;
            m_Trigger21[3].enabled = false;

            m_Trigger21Line[0].Visiable();
            m_Trigger21Line[1].Visiable();
            m_Trigger21Line[2].InVisiable();
            m_Trigger21Line[3].InVisiable();
            m_Trigger21Line[4].InVisiable();
        }
        else if (m_Key[4] == 0 && m_Key[7] == 0)
        {
            m_Trigger21[0].enabled = true;
            m_Trigger21[1].enabled = false;
            m_Trigger21[2].enabled = false;
            m_Trigger21[3].enabled = false;

            for (int i = 0; i < m_Trigger21Line.Length; i++)
            {
                m_Trigger21Line[i].InVisiable();
            }
        }
        else if (m_Key[4] == 1 && m_Key[7] == 1)
        {
            m_Trigger21[0].enabled = false;
            m_Trigger21[1].enabled = true;
            m_Trigger21[2].enabled = false;
            m_Trigger21[3].enabled = false;

            m_Trigger21Line[0].InVisiable();
            m_Trigger21Line[1].InVisiable();
            m_Trigger21Line[2].Visiable();
            m_Trigger21Line[3].Visiable();
            m_Trigger21Line[4].InVisiable();
        }
        else if (m_Key[4] == 1 && m_Key[7] == 0)
        {
            m_Trigger21[0].enabled = false;
            m_Trigger21[1].enabled = true;
            m_Trigger21[2].enabled = false;
            m_Trigger21[3].enabled = false;

            for (int i = 0; i < m_Trigger21Line.Length; i++)
            {
                m_Trigger21Line[i].InVisiable();
            }
        }
        else if (m_Key[4] == 2)
        {
            m_Trigger21[0].enabled = false;
            m_Trigger21[1].enabled = false;
            m_Trigger21[2].enabled = true;
            m_Trigger21[3].enabled = false;

            for (int i = 0; i < m_Trigger21Line.Length; i++)
            {
                m_Trigger21Line[i].InVisiable();
            }
        }
        else if (m_Key[4] == 3 && m_Key[7] == 1)
        {
            m_Trigger21[0].enabled = false;
            m_Trigger21[1].enabled = false;
            m_Trigger21[2].enabled = false;
            m_Trigger21[3].enabled = true;

            m_Trigger21Line[0].InVisiable();
            m_Trigger21Line[1].InVisiable();
            m_Trigger21Line[2].InVisiable();
            m_Trigger21Line[3].InVisiable();
            m_Trigger21Line[4].Visiable();
        }
        else if (m_Key[4] == 3 && m_Key[7] == 0)
        {
            m_Trigger21[0].enabled = false;
            m_Trigger21[1].enabled = false;
            m_Trigger21[2].enabled = false;
            m_Trigger21[3].enabled = true;

            for (int i = 0; i < m_Trigger21Line.Length; i++)
            {
                m_Trigger21Line[i].InVisiable();
            }
        }
        #endregion

        #region 下中

        // m_Key[5] starts the first chain, so its objects depend on no other key.
        if (m_Key[5] == 0)
        {
            m_Trigger02[0].SetActive(true);
            m_Trigger02[1].SetActive(false);
        }
        else if (m_Key[5] == 1)
        {
            m_Trigger02[1].SetActive(true);
            m_Trigger02[0].SetActive(false);
        }
        #endregion

        #region 下右

        // The mapping is reversed here: m_Key[7] = 1 activates object 0 and m_Key[7] = 0 activates
        // object 1.
        if (m_Key[7] == 1)
        {
            m_Trigger22[0].SetActive(true);
            m_Trigger22[1].SetActive(false);
        }
        else if (m_Key[7] == 0)
        {
            m_Trigger22[1].SetActive(true);
            m_Trigger22[0].SetActive(false);
        }
        #endregion
    }
}
