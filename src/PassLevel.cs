/*
 * Pass sends "passLevel", then opens "passLevelView", then invokes OnPassLevel, always in that
 * order.
 */
using UnityEngine;
using UnityEngine.Events;

public class PassLevel : MonoBehaviour
{
    public UnityEvent OnPassLevel;

    public void Pass()
    {
        Mediator.SendMassage("passLevel");
        //通关界面
        Mediator.SendMassage("openView", "passLevelView");
        OnPassLevel.Invoke();
    }
}
