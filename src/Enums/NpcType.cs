/*
 * Four bird variants, numbered 0 to 3 in declaration order.
 */
namespace ForestFlyer.Core.Enums
{
    public enum NpcType
    {
        BrownBird,
        BlackBird,
        RedBird,
        CardinalBird
    }
}
