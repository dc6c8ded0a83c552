/*
 * Base of every view under the UI root: ViewManager activates a view and then calls OnOpened, and
 * Close deactivates it.
 */
using UnityEngine;

public class BaseView : MonoBehaviour
{
    public virtual void OnOpened()
    {
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }
}
