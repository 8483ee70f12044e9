/*
 * Three difficulty levels, numbered 0 to 2 in declaration order.
 */
namespace ForestFlyer.Core.Enums
{
    public enum NpcDifficulty
    {
        Easy,
        Medium,
        Hard
    }
}
