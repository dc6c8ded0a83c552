/*
 * A load that a caller polls: GetPrograss reports how far it is, IsDown whether it has finished.
 */
public abstract class LoadOperationBase
{
    public abstract float GetPrograss();

    public abstract bool IsDown();
}
