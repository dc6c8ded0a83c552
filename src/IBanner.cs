/*
 * Marks a view that shows banners.
 */
public interface IBanner
{
}
