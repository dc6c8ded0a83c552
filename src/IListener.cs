/*
 * Receives the Mediator notifications that it was added for, with their payload.
 */
public interface IListener
{
    void OnNotify(string notify, object args);
}
