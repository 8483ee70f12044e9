/*
 * Abstract base that stores the content manager and graphics device for subclasses. Each derived
 * object must supply its own Update and Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace ForestFlyer.Core.Common 
{
    public abstract class GraphicsObjectBase
    {
        protected ContentManager contentManager;
        protected GraphicsDevice graphicsDevice;

        public abstract void Update(GameTime gameTime);
        public abstract void Draw(SpriteBatch spriteBatch);

        public GraphicsObjectBase(ContentManager contentManager, GraphicsDevice graphicsDevice)
        {
            this.contentManager = contentManager;
            this.graphicsDevice = graphicsDevice;
        }
    }
}
