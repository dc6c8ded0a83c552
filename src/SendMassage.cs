/*
 * Lets inspector events send Mediator messages using a single string argument, split at the comma
 * into a message name and a payload.
 */
using UnityEngine;

public class SendMassage : MonoBehaviour
{

    private InventoryManager manager;

    public void SendString(string massage)
    {
        string notify = massage.Split(',')[0];
        string args = massage.Split(',')[1];
        Mediator.SendMassage(notify, args);
    }
    /// <summary>
    /// For "openPart,3" this sends "openPart" with the int 3; with no comma, index 1 is out of
    /// range, and int.Parse throws on non-numeric text.
    /// </summary>
    public void SendInt(string massage)
    {
        string notify = massage.Split(',')[0];
        int args = int.Parse(massage.Split(',')[1]);
        Mediator.SendMassage(notify, args);
    }

    public void SendMassag(string massage)
    {
        Mediator.SendMassage(massage);
    }

    public void delete(string deleteProps)
    {
        Mediator.SendMassage("deleteProps", deleteProps);
    }
}
