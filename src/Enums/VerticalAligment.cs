/*
 * Vertical anchors, numbered from 1, so the default 0 matches none.
 */
namespace ForestFlyer.Core.Enums
{
    public enum VerticalAligment
    {
        Top = 1,
        Center,
        Bottom
    }
}
