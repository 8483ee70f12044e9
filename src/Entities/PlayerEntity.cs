/*
 * Player bird driven by the space key, the left mouse button or any touch. Input builds up
 * jumpPower, which lifts the bird and decays each frame; with no input the bird falls at a
 * constant rate. The position is then clamped to the viewport. Collisions are tested first by
 * bounding box, then pixel by pixel against the other entity's current frame. A hit starts a
 * one-second window during which the bird is tinted red.
 */
using ForestFlyer.Core.Common;
using ForestFlyer.Core.Helpers;
using ForestFlyer.Core.Utils;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using System;
using System.Collections.Generic;

namespace ForestFlyer.Core.Entities
{
    public class PlayerEntity : Entity
    {
        private DateTime lastCollisionTime;
        private double jumpPower;
        /// <summary>
        /// Starts false, so input on the very first Update of a new player adds only the small
        /// step. It becomes true after any frame without input.
        /// </summary>
        private bool isFirstPress;

        public PlayerEntity(ContentManager contentManager, GraphicsDevice graphicsDevice, Vector2 position, float scale) : 
            base(contentManager, graphicsDevice, position, scale, new List<string>() { "Entities/Birds/WhiteBird_1", "Entities/Birds/WhiteBird_2", "Entities/Birds/WhiteBird_3" })
        {
            this.lastCollisionTime = DateTime.MinValue;
        }

        public override void Update(GameTime gameTime)
        {
            KeyboardState keyboardState = Keyboard.GetState();
            TouchCollection touchState = TouchPanel.GetState();
            MouseState mouseState = Mouse.GetState();

            if(keyboardState.IsKeyDown(Keys.Space) || mouseState.LeftButton == ButtonState.Pressed || touchState.Count > 0)
            {
                // The first frame of a press adds 12 times the screen factor, and each further
                // held frame adds 2 more.
                if (isFirstPress)
                {
                    jumpPower += 12 * SystemProperties.Scale(graphicsDevice);
                    isFirstPress = false;
                }
                else
                {
                    jumpPower += 2 * SystemProperties.Scale(graphicsDevice);
                }
            }
            else
            {
                // Releasing re-arms the strong first-press boost, and the bird sinks 2 scaled
                // pixels per frame.
                this.isFirstPress = true;
                this.position.Y += 2 * SystemProperties.Scale(graphicsDevice);
            }

            if(jumpPower > 0)
            {
                // The lift is truncated to whole pixels and decays by 10% per frame. At scale 1 a
                // one-frame tap lifts by 12, 10, 9, 8 and so on. Powers under 1 move nothing, and
                // below 0.1 the power is cleared.
                if(jumpPower >= 0.1f)
                {
                    this.position.Y -= (int)jumpPower;
                    this.jumpPower *= 0.9;
                }
                else
                {
                    this.jumpPower = 0;
                }
            }

            // Keeps the whole box inside the viewport height.
            if (this.position.Y < 0)
            {
                this.position.Y = 0;
            }
            else if(this.position.Y + this.Rectangle.Height > graphicsDevice.Viewport.Bounds.Height)
            {
                this.position.Y = graphicsDevice.Viewport.Bounds.Height - this.Rectangle.Height;
            }

            if(this.IsAfterCollision())
            {
                this.color = Color.Red;
            }
            else
            {
                this.color = Color.White;
            }

            base.Update(gameTime);
        }

        private void CollisionEvent()
        {
            this.lastCollisionTime = DateTime.Now;
        }

        public bool CollideWith(Entity entity)
        {
            // The cheap box test runs first, so the pixel scan only runs on overlapping boxes. A
            // hit also restarts the red-tint window.
            if(this.Rectangle.Intersects(entity.Rectangle) && PerPixelCollision(entity))
            {
                GameDebug.Log("Player entity in collision!", nameof(CollideWith));
                this.CollisionEvent();
                return true;
            }
            return false;
        }

        public bool IsAfterCollision()
        {
            return this.lastCollisionTime.AddMilliseconds(1000) > DateTime.Now;
        }

        public bool PerPixelCollision(Entity entity)
        {
            try
            {
                Color[] colorsOfFirstItem = this.GetActualColors();
                Color[] colorsOfSecondItem = entity.GetActualColors();

                // Overlap of the two boxes. If they do not overlap, the width or height is zero or
                // negative and the loops below do not run.
                int left = Math.Max(this.Rectangle.Left, entity.Rectangle.Left);
                int top = Math.Max(this.Rectangle.Top, entity.Rectangle.Top);

                int width = Math.Min(this.Rectangle.Right, entity.Rectangle.Right) - left;
                int height = Math.Min(this.Rectangle.Bottom, entity.Rectangle.Bottom) - top;
                Rectangle intersectionOfTwoItems = new Rectangle(left, top, width, height);

                for (int x = intersectionOfTwoItems.Left; x < intersectionOfTwoItems.Right; x++)
                {
                    for (int y = intersectionOfTwoItems.Top; y < intersectionOfTwoItems.Bottom; y++)
                    {
                        // A screen pixel maps to a texel by dividing its offset from the box
                        // corner by the entity's scale, then indexing row-major with the texture
                        // width. Example: scale 2 and offset (7, 4) read texel column 3, row 2.
                        Color colorFirstItem = colorsOfFirstItem[
                            (int)((x - this.Rectangle.Left) / this.Scale)
                            + (int)((y - this.Rectangle.Top) / this.Scale) * this.Texture.Width
                            ];

                        Color colorSecondItem = colorsOfSecondItem[
                            (int)((x - entity.Rectangle.Left) / entity.Scale)
                            + (int)((y - entity.Rectangle.Top) / entity.Scale) * entity.Texture.Width
                            ];

                        if (colorFirstItem.A > 0 && colorSecondItem.A > 0)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                // Any exception is logged and reported as no collision.
                GameDebug.Log($"Exception during PerPixel collision detection: {ex.Message}", nameof(PerPixelCollision));
                return false;
            }
           
        }
    }
}
