/*
 * Holds pixel counts trimmed from the top and bottom; TotalPixels returns their sum.
 */
namespace ForestFlyer.Core.Helpers
{
    public class VerticalCutter
    {
        public int PixelsFromTop;
        public int PixelsFromBottom;

        public int TotalPixels()
        {
            return this.PixelsFromBottom + this.PixelsFromTop;
        }
    }
}
