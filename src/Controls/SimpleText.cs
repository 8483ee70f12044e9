/*
 * Draws a string at a fixed position, scale and color, each of which can be changed through its
 * property. Update does nothing, so any change appears on the next Draw. The constructor loads the
 * font from a content path, while the Font property accepts an already loaded font.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace ForestFlyer.Core.Controls
{
    public class SimpleText : Control
    {
        private string text;
        private Vector2 position;
        private SpriteFont font;
        private float scale;
        /// <summary>
        /// Set to white by the constructor.
        /// </summary>
        private Color color;

        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        public Vector2 Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
            }
        }

        public SpriteFont Font
        {
            get
            {
                return font;
            }
            set
            {
                font = value;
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

        public Color Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
            }
        }

        public Vector2 TextSize
        {
            get
            {
                // Measures the current text in the current font. Example: a 120 by 30 measurement
                // at scale 2 gives 240 by 60.
                Vector2 size = font.MeasureString(text);
                size.X = size.X * scale;
                size.Y = size.Y * scale;
                return size;
            }
        }

        /// <summary>
        /// The control's name passed to the base is the initial text.
        /// </summary>
        public SimpleText(string text, Vector2 position, string font, float scale, ContentManager contentManager, GraphicsDevice graphicsDevice) : base(text, contentManager, graphicsDevice)
        {
            this.text = text;
            this.position = position;
            this.font = contentManager.Load<SpriteFont>(font);
            this.scale = scale;
            this.color = Color.White;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.DrawString(font, text, position, color, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
        }

        public override void Update(GameTime gameTime)
        {

        }

    }
}
