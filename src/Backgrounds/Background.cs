/*
 * Keeps an ordered list of layers that subclasses fill in their constructors. Update advances
 * every layer concurrently, while Draw renders the layers one at a time in list order, so layers
 * added earlier are drawn first.
 */
using ForestFlyer.Core.Common;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ForestFlyer.Core.Backgrounds
{
    public abstract class Background : GraphicsObjectBase
    {
        protected List<BackgroundLayer> backgroundLayers;

        public Background(ContentManager contentManager, GraphicsDevice graphicsDevice) : base(contentManager, graphicsDevice)
        {
            backgroundLayers = new List<BackgroundLayer>();
        }


        public override void Update(GameTime gameTime)
        {
            // Running the layers in parallel works because each layer's Update writes only that
            // layer's own fields. It also means the layers finish in no fixed order.
            Parallel.ForEach(backgroundLayers, backgroundLayer =>
            {
                backgroundLayer.Update(gameTime);
            });
        }


        public override void Draw(SpriteBatch spriteBatch)
        {
            foreach (var backgroundLayer in backgroundLayers)
            {
                backgroundLayer.Draw(spriteBatch);
            }
        }
    }
}
