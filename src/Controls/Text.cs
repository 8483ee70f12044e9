/*
 * Places a string against a viewport edge or the center, recomputing the position on every Update
 * so it follows viewport changes. The drawn scale is the animated scale times a fixed size factor.
 * With BiggerToSmall, assigning TextString jumps the scale to five times the system scale, and
 * each Update then shrinks it back. Draw uses the position from the last Update, so Update must
 * run first.
 */
using ForestFlyer.Core.Enums;
using ForestFlyer.Core.Helpers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace ForestFlyer.Core.Controls
{
    public class Text : Control
    {
        private string textString;

        private int verticalPadding;
        private int horizontalPadding;

        private Vector2 textPosition;
        private SpriteFont font;

        private float scale;
        /// <summary>
        /// A fixed multiplier applied on top of scale in both TextSize and Draw.
        /// </summary>
        private float size;

        private VerticalAligment verticalAligment;
        private HorizontalAligment horizontalAligment;

        private TextAnimation textAnimation;

        public string TextString
        {
            get
            {
                return textString;
            }
            set
            {
                textString = value;

                // Only BiggerToSmall reacts here. The constructor sets the field directly, so the
                // initial text does not animate.
                switch (textAnimation)
                {
                    case TextAnimation.BiggerToSmall:
                        scale = SystemProperties.Scale(graphicsDevice, 0) * 5;
                        break;
                }
            }
        }

        public Vector2 TextSize
        {
            get
            {
                Vector2 size = font.MeasureString(textString);
                size.X = size.X * scale * this.size;
                size.Y = size.Y * scale * this.size;
                return size;
            }
        }

        public Text(string text, string fontPath, float size, int verticalPadding, int horizontalPadding, VerticalAligment verticalAligment, HorizontalAligment horizontalAligment, TextAnimation textAnimation, ContentManager contentManager, GraphicsDevice graphicsDevice) : base(text, contentManager, graphicsDevice)
        {
            textString = text;
            this.verticalPadding = verticalPadding;
            this.horizontalPadding = horizontalPadding;
            font = contentManager.Load<SpriteFont>(fontPath);
            this.verticalAligment = verticalAligment;
            this.horizontalAligment = horizontalAligment;
            this.textAnimation = textAnimation;
            scale = SystemProperties.Scale(this.graphicsDevice, 0);
            this.size = size;
        }

        public override void Update(GameTime gameTime)
        {
            switch (textAnimation)
            {
                case TextAnimation.None:
                    // Without animation, the scale snaps to the current system scale on every
                    // Update.
                    if (scale != SystemProperties.Scale(graphicsDevice, 0))
                        scale = SystemProperties.Scale(graphicsDevice, 0);
                    break;

                case TextAnimation.BiggerToSmall:
                    // The scale shrinks by a tenth of the system scale per Update until it is no
                    // longer above it. Example: at system scale 1 it starts at 5 and takes about
                    // 40 Updates to return.
                    if (scale > SystemProperties.Scale(graphicsDevice, 0))
                        scale -= 0.1f * SystemProperties.Scale(graphicsDevice, 0);
                    break;
            }

            updateTextPosition();
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.DrawString(font, textString, textPosition, Color.White, 0, Vector2.Zero, scale * size, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Padding applies only to edge alignment, and centering ignores it. Positions are cast to
        /// whole pixels. Example: width 800, text width 200 and padding 20 give X 580 when
        /// right-aligned and 300 when centered.
        /// </summary>
        private void updateTextPosition()
        {
            switch (horizontalAligment)
            {
                case HorizontalAligment.Left:
                    textPosition.X = horizontalPadding;
                    break;

                case HorizontalAligment.Center:
                    textPosition.X = (int)(graphicsDevice.Viewport.Bounds.Width / 2 - TextSize.X / 2);
                    break;

                case HorizontalAligment.Right:
                    textPosition.X = (int)(graphicsDevice.Viewport.Bounds.Width - TextSize.X - horizontalPadding);
                    break;
            }

            switch (verticalAligment)
            {
                // VerticalAligment starts at 1, so its default value 0 matches no case and Y keeps
                // its previous value.
                case VerticalAligment.Top:
                    textPosition.Y = verticalPadding;
                    break;

                case VerticalAligment.Center:
                    textPosition.Y = (int)(graphicsDevice.Viewport.Bounds.Height / 2 - TextSize.Y / 2);
                    break;

                case VerticalAligment.Bottom:
                    textPosition.Y = (int)(graphicsDevice.Viewport.Bounds.Height - TextSize.Y - verticalPadding);
                    break;
            }
        }
    }
}
