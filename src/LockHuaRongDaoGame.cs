/*
 * Sliding-block lock. It keeps a 4 by 5 occupancy grid with internal access. ChargeCaoCaoEscape
 * opens the lock once m_CaoCaoHero reports position (0,3), and opening also hides the skip button.
 */
using UnityEngine;
using UnityEngine.UI;
public class LockHuaRongDaoGame : LockBase
{
    private bool[] m_CutString = new bool[5];
    internal bool[,] m_Checkerboard = new bool[4, 5] {
         {
          false,
          false,
          false,
          false,
          false
         },
         {
          false,
          false,
          false,
          true,
          false
         },
         {
          false,
          false,
          false,
          false,
          false
         },
         {
          true,
          false,
          false,
          false,
          false }};
    public Image[] m_HeroImages;
    public HeroChess m_CaoCaoHero;
    public GameObject skipButton;

    public void ChargeCaoCaoEscape()
    {
        // Both coordinates must match at once. Any other square leaves the lock closed, so callers
        // can run this check after every move.
        if(m_CaoCaoHero.m_NowPosX == 0 && m_CaoCaoHero.m_NowPosY == 3)
        {
            LockOpen();
        }
    }
    public override void LockOpen()
    {
        base.LockOpen();
        skipButton.SetActive(false);
    }
}
