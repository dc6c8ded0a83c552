/*
 * Sits on the UI root, whose children are the views by name. "openView" with a name activates that
 * child and calls its OnOpened; a name it lacks is logged. "closeMakeUp" closes makeUpView, which
 * leaves its closing to this.
 */
using UnityEngine;

public class ViewManager : MonoBehaviour, IListener
{
    void Awake()
    {
        Mediator.AddListener(this, "openView", "closeMakeUp");
    }

    void OnDestroy()
    {
        Mediator.RemoveListener(this);
    }

    public void OnNotify(string notify, object args)
    {
        switch (notify)
        {
            case "openView":
                Transform view = this.transform.Find(args.ToString());
                if (view == null)
                {
                    Debug.LogError("There is no view with name \"" + args + "\"");
                    return;
                }
                view.gameObject.SetActive(true);
                BaseView baseView = view.GetComponent<BaseView>();
                if (baseView != null)
                {
                    baseView.OnOpened();
                }
                break;
            case "closeMakeUp":
                this.transform.Find("makeUpView").GetComponent<BaseView>().Close();
                break;
        }
    }
}
