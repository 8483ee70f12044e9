/*
 * Supplies the screen-height scale factor used throughout and the folder where scores are saved.
 */
using Microsoft.Xna.Framework.Graphics;
using System;

namespace ForestFlyer.Core.Helpers
{
    public static class SystemProperties
    {
        public static float Scale(GraphicsDevice graphicsDevice, int cuttedPixels = 0)
        {
            // Example: a 1586-pixel-high viewport with nothing cut gives 2.0.
            return graphicsDevice.Viewport.Bounds.Height / (float)(793 - cuttedPixels);
        }

        public static string DataFolderPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }
    }
}
