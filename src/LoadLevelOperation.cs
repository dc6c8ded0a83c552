/*
 * Starts an asynchronous scene load as soon as it is constructed, then exposes it for polling.
 * GetPrograss reports the request's progress, and IsDown returns true once the load finishes,
 * invoking the optional callback on each such call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevelOperation : LoadOperationBase
{
    protected AsyncOperation m_Request;
    protected System.Action m_CallBack;

    public LoadLevelOperation(string LevelName , LoadSceneMode LoadMode, System.Action CallBack)
    {
        m_Request = SceneManager.LoadSceneAsync(LevelName, LoadMode);
        m_CallBack = CallBack;
    }

    public override float GetPrograss()
    {
        return m_Request.progress;
    }

    public override bool IsDown()
    {
        if (m_Request.isDone)
        {
            if ( m_CallBack != null )
            {
                m_CallBack();
            }
            return true;
        }
        return false;
    }
}
