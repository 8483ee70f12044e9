/*
 * Builds a dark forest backdrop from eleven layers that share one optional vertical cutter. They
 * are added from Layer11 down to Layer1, and since Draw follows list order, Layer11 is painted
 * first and Layer1 last. The step interval falls from 300 ms to 20 ms along the list, so each
 * later-drawn layer scrolls at least as fast as the one before it. Passing no cutter leaves every
 * layer at the top of the screen with plain system scaling.
 */
using ForestFlyer.Core.Helpers;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace ForestFlyer.Core.Backgrounds
{
    public class DarkForestBackground : Background
    {
        public DarkForestBackground(ContentManager contentManager, GraphicsDevice graphicsDevice, VerticalCutter verticalCutter = null) : base(contentManager, graphicsDevice)
        {
            // At 300 ms per step this layer moves about 3.3 unscaled pixels a second.
            backgroundLayers.Add(new BackgroundLayer("Backgrounds/DarkForest/DarkForest_Layer11", 300, contentManager, graphicsDevice, verticalCutter));
            backgroundLayers.Add(new BackgroundLayer("Backgrounds/DarkForest/DarkForest_Layer10", 260, contentManager, graphicsDevice, verticalCutter));
            backgroundLayers.Add(new BackgroundLayer("Backgrounds/DarkForest/DarkForest_Layer9", 220, contentManager, graphicsDevice, verticalCutter));
            backgroundLayers.Add(new BackgroundLayer("Backgrounds/DarkForest/DarkForest_Layer8", 180, contentManager, graphicsDevice, verticalCutter));
            backgroundLayers.Add(new BackgroundLayer("Backgrounds/DarkForest/DarkForest_Layer7", 140, contentManager, graphicsDevice, verticalCutter));
            backgroundLayers.Add(new BackgroundLayer("Backgrounds/DarkForest/DarkForest_Layer6", 100, contentManager, graphicsDevice, verticalCutter));
            backgroundLayers.Add(new BackgroundLayer("Backgrounds/DarkForest/DarkForest_Layer5", 80, contentManager, graphicsDevice, verticalCutter));
            backgroundLayers.Add(new BackgroundLayer("Backgrounds/DarkForest/DarkForest_Layer4", 60, contentManager, graphicsDevice, verticalCutter));
            backgroundLayers.Add(new BackgroundLayer("Backgrounds/DarkForest/DarkForest_Layer3", 40, contentManager, graphicsDevice, verticalCutter));
            backgroundLayers.Add(new BackgroundLayer("Backgrounds/DarkForest/DarkForest_Layer2", 30, contentManager, graphicsDevice, verticalCutter));
            // At 20 ms per step this layer moves 50 unscaled pixels a second, fifteen times faster
            // than the first layer.
            backgroundLayers.Add(new BackgroundLayer("Backgrounds/DarkForest/DarkForest_Layer1", 20, contentManager, graphicsDevice, verticalCutter));
        }
    }
}
