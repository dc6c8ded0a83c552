/*
 * Trigger sends "triggerPlot" with the id and onFinish packed together in one Args.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlotTrigger : MonoBehaviour {
    public int id;
    public UnityEvent onFinish;
    public void Trigger()
    {
        Mediator.SendMassage("triggerPlot", new Args(new object[] {id, onFinish }));
    }
}
