/*
 * Implements a clickable button that draws a skin texture stretched over Rectangle, with a centred
 * text label on top. Update must run each frame before Draw, because it polls touch and mouse,
 * raises Click, and sets the tint and text position that Draw then uses. Mouse state and touch
 * count from the last frame are kept in fields, so a click is found by comparing this frame with
 * the previous one.
 */
using ForestFlyer.Core.Helpers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using System;
using System.Linq;

namespace ForestFlyer.Core.Controls
{
    public class Button : Control
    {
        private Texture2D skin;
        private SpriteFont font;
        private string text;
        /// <summary>
        /// Starts as an empty rectangle, so no pointer can hit the button until the owner sets
        /// Rectangle.
        /// </summary>
        private Rectangle rectangle;
        private bool isMouseHovering;
        /// <summary>
        /// Mouse state from this Update and the last one. Both start at their defaults, whose left
        /// button reads Released, so no click fires on the first frame.
        /// </summary>
        private MouseState actualMouseState;
        private MouseState previousMouseState;
        private int previousTouchCount;
        private Color color;
        private Vector2 textPosition;
        public event EventHandler Click;

        public Rectangle Rectangle 
        {
            get 
            {
                return this.rectangle;
            }
            set 
            {
                this.rectangle = value;
            }
        }
        public string Text 
        {
            get 
            {
                return this.text;
            }
            set 
            {
                this.text = value;
            }
        }

        /// <summary>
        /// The text doubles as the control's Name through the base constructor.
        /// </summary>
        public Button(string skinPath, string fontPath, string text, ContentManager contentManager, GraphicsDevice graphicsDevice) : base(text, contentManager, graphicsDevice)
        {
            this.skin = contentManager.Load<Texture2D>(skinPath);
            this.font = contentManager.Load<SpriteFont>(fontPath);
            this.text = text;
            this.rectangle = new Rectangle();
        }

        public override void Update(GameTime gameTime)
        {
            TouchCollection touchState = TouchPanel.GetState();
            previousMouseState = this.actualMouseState;
            actualMouseState = Mouse.GetState();
            Rectangle mouseRectangle = new Rectangle(this.actualMouseState.X, this.actualMouseState.Y, 1, 1);
            // This is reset every frame. Either pointer over the button sets it again below, and
            // it selects the gray tint.
            this.isMouseHovering = false;

            // Touch raises Click once per tap, on the first frame the finger is down on the button.
            if (touchState.Count > 0)
            {
                Rectangle touch = new Rectangle((int)(touchState.FirstOrDefault().Position.X), (int)(touchState.FirstOrDefault().Position.Y), 1, 1);
                if(touch.Intersects(rectangle))
                {
                    this.isMouseHovering = true;
                    if (this.previousTouchCount == 0)
                    {
                        Click?.Invoke(this, new EventArgs());
                    }
                }
            }
            this.previousTouchCount = touchState.Count;

            if (mouseRectangle.Intersects(this.rectangle))
            {
                this.isMouseHovering = true;
                // A mouse click is a release over the button after a pressed frame, even if the
                // press began outside the rectangle.
                if (this.previousMouseState.LeftButton == ButtonState.Pressed && this.actualMouseState.LeftButton == ButtonState.Released)
                {
                    Click?.Invoke(this, new EventArgs());
                }
            }

            if (this.isMouseHovering)
            {
                color = Color.Gray;
            }
            else
            {
                color = Color.White;
            }

            if (!string.IsNullOrEmpty(text))
            {
                // The measured size is scaled by the same factor Draw passes to DrawString, so the
                // label is centred as it is drawn. Example: rectangle (100, 50, 200, 60) and a 40
                // by 20 label at scale 1 give X = 100 + 100 - 20 = 180 and Y = 50 + 30 - 10 = 70.
                Vector2 size = font.MeasureString(text);
                size.Y *= SystemProperties.Scale(graphicsDevice);
                size.X *= SystemProperties.Scale(graphicsDevice);
                textPosition = new Vector2();
                textPosition.X = rectangle.X + rectangle.Width / 2 - size.X / 2;
                textPosition.Y = rectangle.Y + rectangle.Height / 2 - size.Y / 2;
            }
        }   

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(skin, rectangle, color);
            spriteBatch.DrawString(font, text, textPosition, Color.White, 0, new Vector2(0, 0), SystemProperties.Scale(graphicsDevice), SpriteEffects.None, 0);
        }
    }
}
