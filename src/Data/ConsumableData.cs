/*
 * Declares a consumable's data type; it has no members, so its instances carry nothing.
 */
namespace BeastBreaker.Data
{
    public class ConsumableData
    {
    }
}
