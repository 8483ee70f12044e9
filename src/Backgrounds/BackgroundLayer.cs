/*
 * Scrolls one texture leftward and tiles it across the viewport. Update turns elapsed milliseconds
 * into one-pixel steps, wraps the position once a whole tile has left the screen, and recomputes
 * the scale and the vertical offset. It then rebuilds the list of extra tile origins needed to
 * reach the right edge. Draw paints the first tile at position and another copy at each stored
 * origin, so it relies on the last Update.
 */
using ForestFlyer.Core.Common;
using ForestFlyer.Core.Helpers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace ForestFlyer.Core.Backgrounds
{
    public class BackgroundLayer : GraphicsObjectBase
    {
        private Texture2D texture;
        private Vector2 position;

        private VerticalCutter verticalCutter;

        /// <summary>
        /// Milliseconds not yet turned into movement, carried over between frames.
        /// </summary>
        private double timeSpan;
        /// <summary>
        /// Milliseconds per one-pixel step, so a larger value scrolls slower.
        /// </summary>
        private double movingSpeed;

        private float scale;

        List<Vector2> nextPositions;

        public BackgroundLayer(string texturePath, double movingSpeed, ContentManager contentManager, GraphicsDevice graphicsDevice, VerticalCutter verticalCutter = null) : base(contentManager, graphicsDevice)
        {
            texture = contentManager.Load<Texture2D>(texturePath);
            this.verticalCutter = verticalCutter;
            // With a cutter, the texture is shifted up by PixelsFromTop so the cut rows sit above
            // the screen. Update rescales this offset on every call.
            if (this.verticalCutter == null) position = new Vector2(0, 0);
            else position = new Vector2(0, -this.verticalCutter.PixelsFromTop);
            this.movingSpeed = movingSpeed;
            nextPositions = new List<Vector2>();
        }

        public override void Update(GameTime gameTime)
        {
            timeSpan += gameTime.ElapsedGameTime.TotalMilliseconds;

            // Example: movingSpeed 20 and 50 ms elapsed gives two steps with 10 ms kept. Because
            // the test is strict, exactly 20 ms left waits for the next frame.
            while (timeSpan > movingSpeed)
            {
                position.X -= 1 * SystemProperties.Scale(graphicsDevice, 0);
                timeSpan -= movingSpeed;
            }

            if (verticalCutter == null)
            {
                scale = SystemProperties.Scale(graphicsDevice, 0);
            }
            else
            {
                scale = SystemProperties.Scale(graphicsDevice, verticalCutter.TotalPixels());
                position.Y = -(verticalCutter.PixelsFromTop * scale);
            }

            // Adding one scaled tile width keeps the pattern seamless, since the tiles are
            // identical.
            if (position.X + texture.Width * scale < 0)
            {
                position.X += texture.Width * scale;
            }

            nextPositions.Clear();
            Vector2 nextPosition = new Vector2(position.X + texture.Width * scale, position.Y);
            // Example: viewport width 800, tile width 300 at scale 1 and position.X -100 give
            // extra tiles at 200 and 500. The loop stops at 800, so three tiles cover the screen.
            while (nextPosition.X < graphicsDevice.Viewport.Bounds.Width)
            {
                nextPositions.Add(nextPosition);
                nextPosition.X += texture.Width * scale;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, position, null, Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, 0);

            foreach (Vector2 vector in nextPositions)
            {
                spriteBatch.Draw(texture, vector, null, Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
            }
        }
    }
}
