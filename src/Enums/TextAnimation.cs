/*
 * Text scaling modes: fixed, or shrinking from five times after each change.
 */
namespace ForestFlyer.Core.Enums
{
    public enum TextAnimation
    {
        None,
        BiggerToSmall
    }
}
