/*
 * Marks a view that pops up over the others.
 */
public interface IPopUps
{
}
