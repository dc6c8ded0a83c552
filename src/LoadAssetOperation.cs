/*
 * Wraps a Unity asynchronous asset load so a caller can poll its progress and completion. Once the
 * request is done, every IsDown call passes the loaded asset to the optional callback and then
 * returns true.
 */
using UnityEngine;

public class LoadAssetOperation : LoadAssetOperationBase
{
    protected AssetBundleRequest m_Request;
    protected LoadFinishCallBack m_CallBack;

    public LoadAssetOperation(AssetBundleRequest Request)
    {
        m_Request = Request;
    }

    public LoadAssetOperation(AssetBundleRequest Request, LoadFinishCallBack CallBack)
    {
        m_Request = Request;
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
                m_CallBack( m_Request.asset );
            }
            return true;
        }
        return false;
    }
}
