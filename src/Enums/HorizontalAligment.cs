/*
 * Horizontal anchors that Text uses: left edge, center or right edge.
 */
namespace ForestFlyer.Core.Enums
{
    public enum HorizontalAligment
    {
        Left,
        Center,
        Right
    }
}
