/*
 * A polled load of one asset out of a bundle; the callback receives the loaded asset.
 */
public delegate void LoadFinishCallBack(UnityEngine.Object asset);

public abstract class LoadAssetOperationBase : LoadOperationBase
{
}
