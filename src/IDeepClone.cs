/*
 * A row that can copy itself, so a caller can change the copy without touching the original.
 */
public interface IDeepClone<T>
{
    T Clone();
}
