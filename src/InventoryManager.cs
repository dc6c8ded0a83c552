/*
 * The inventory that SendMassage keeps a reference to; no member of it is called in this code.
 */
public class InventoryManager
{
}
