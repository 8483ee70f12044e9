/*
 * Shows blue SimpleText that opens its link through the platform service when tapped or clicked.
 * Input is ignored for the first second after construction. The hit area is the box at Position
 * with size TextSize. Like Button, it keeps last frame's mouse state and touch count so that held
 * input turns into a single action.
 */
using ForestFlyer.Core.Interfaces;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using System;
using System.Linq;

namespace ForestFlyer.Core.Controls
{
    public class HyperText : SimpleText
    {
        private MouseState actualMouseState;
        private MouseState previousMouseState;
        private int previousTouchCount;
        private String link;
        private IPlatformSpecific platformSpecific;
        /// <summary>
        /// Marks the start of the one-second window in which input does not open the link.
        /// </summary>
        private DateTime timeOfCreation;

        public HyperText(string text, string link, IPlatformSpecific platformSpecific, Vector2 position, string font, float scale, ContentManager contentManager, GraphicsDevice graphicsDevice) 
            : base(text, position, font, scale, contentManager, graphicsDevice)
        {
            this.timeOfCreation = DateTime.Now;
            this.link = link;
            this.platformSpecific = platformSpecific;
            this.Color = Color.Blue;
        }

        public override void Update(GameTime gameTime)
        {
            TouchCollection touchState = TouchPanel.GetState();
            this.previousMouseState = this.actualMouseState;
            this.actualMouseState = Mouse.GetState();
            Rectangle mouseRectangle = new Rectangle(
                    this.actualMouseState.X,
                    this.actualMouseState.Y,
                    1,
                    1);
            // The previous-state fields are still updated during the first second. A finger or
            // button already held when the text appears therefore does not count as a new tap once
            // the delay ends.
            if (this.timeOfCreation.AddMilliseconds(1000) < DateTime.Now)
            {
                if (touchState.Count > 0)
                {
                    Rectangle touch = new Rectangle((int)(touchState.FirstOrDefault().Position.X), (int)(touchState.FirstOrDefault().Position.Y), 1, 1);
                    // Touch opens the link once per tap, on the first frame the finger is down on
                    // the text.
                    if (touch.Intersects(new Rectangle((int)Position.X, (int)Position.Y, (int)TextSize.X, (int)TextSize.Y))
                        && this.previousTouchCount == 0)
                    {
                        this.openLink();
                    }
                }

                // A click is a left-button release over the text after a pressed frame.
                if (mouseRectangle.Intersects(new Rectangle((int)Position.X, (int)Position.Y, (int)TextSize.X, (int)TextSize.Y))
                    && this.previousMouseState.LeftButton == ButtonState.Pressed && this.actualMouseState.LeftButton == ButtonState.Released)
                {
                    this.openLink();
                }
            }
            this.previousTouchCount = touchState.Count;

            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }

        private void openLink()
        {
            // With no platform service, the null-conditional call does nothing.
            this.platformSpecific?.OpenWebLink(this.link);
        }
    }
}
