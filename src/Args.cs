/*
 * Several values packed into one Mediator payload; the listener reads them from args by position.
 */
public class Args
{
    public object[] args;

    public Args(params object[] args)
    {
        this.args = args;
    }
}
