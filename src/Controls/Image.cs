/*
 * Draws one loaded texture at a public position and an adjustable scale, and does nothing on
 * Update. Rectangle reports the on-screen bounds at the current scale, while TextureSize reports
 * the unscaled pixel size.
 */
using ForestFlyer.Core.Helpers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace ForestFlyer.Core.Controls
{
    public class Image : Control
    {
        private Texture2D image;

        private float scale;
        public Vector2 Position;

        public Rectangle Rectangle
        {
            get
            {
                // The values are truncated to int. Example: Position.X 10.7 becomes 10, and a
                // width of 100 at scale 1.5 becomes 150.
                return new Rectangle((int)Position.X, (int)Position.Y, (int)(image.Width * scale), (int)(image.Height * scale));
            }
        }

        public Rectangle TextureSize
        {
            get
            {
                return new Rectangle(0, 0, image.Width, image.Height);
            }
        }

        public float Scale
        {
            get
            {
                return scale;
            }
            set
            {
                scale = value;
            }
        }

        public Image(string imagePath, Vector2 position, float scale, string name, ContentManager contentManager, GraphicsDevice graphicsDevice) : base(name, contentManager, graphicsDevice)
        {
            image = contentManager.Load<Texture2D>(imagePath);
            Position = position;
            this.scale = scale;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(image, Position, null, Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
        }

        public override void Update(GameTime gameTime)
        {
        }
    }
}
