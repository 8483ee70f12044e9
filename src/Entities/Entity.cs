/*
 * Base sprite for game objects. It holds a position, tint and size factor, draws the current
 * animation frame, and cycles frames back and forth every 100 ms. Frames are named by content
 * paths and fetched from the shared TextureAtlas, which also supplies each frame's pixel colours
 * for collision tests. The drawn size is the size factor times the screen-height factor from
 * SystemProperties, and Rectangle reports that scaled box at the position.
 */
using ForestFlyer.Core.Common;
using ForestFlyer.Core.Helpers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace ForestFlyer.Core.Entities
{
    public class Entity : GraphicsObjectBase
    {
        protected Vector2 position;
        protected Color color;
        protected float size;
        private Texture2D actualTexture;
        protected SpriteEffects spriteEffects;
        /// <summary>
        /// Index into animatedTextures of the frame now shown. When animationWay is true the index
        /// is rising.
        /// </summary>
        private int actualTextureIndex;
        private bool animationWay;

        //wszystkie obsługujące animacje
        private double timeSpan;
        /// <summary>
        /// The entity's own copy of the frame paths. It stays null when no paths were given, which
        /// makes Update do nothing and Draw skip the entity.
        /// </summary>
        private List<string> animatedTextures;

        public Texture2D Texture
        {
            get
            {
                return this.actualTexture;
            }
        }

        public float Scale
        {
            get
            {
                return this.size * SystemProperties.Scale(graphicsDevice);
            }
        }

        public Rectangle Rectangle
        {
            get 
            {
                return new Rectangle((int)this.position.X, (int)this.position.Y, (int)(Texture.Width * Scale), 
                    (int)(Texture.Height * Scale));
            }
        }

        public Entity(ContentManager contentManager, GraphicsDevice graphicsDevice, Vector2 position, float size, List<string> animatedTextures) : 
            base(contentManager, graphicsDevice)
        {
            this.LoadTextures(animatedTextures);
            this.color = Color.White;
            this.size = size;
            this.position = position;
            this.animationWay = true;
            this.spriteEffects = SpriteEffects.None;
        }

        /// <summary>
        /// Replaces the frame list with a copy and shows its first frame. A null or empty list
        /// changes nothing.
        /// </summary>
        public void LoadTextures(List<string> animatedTextures)
        {
            if(animatedTextures != null && animatedTextures.Count > 0)
            {
                this.animatedTextures = new List<string>();
                foreach(var item in animatedTextures)
                {
                    this.animatedTextures.Add(item);
                }

                this.actualTextureIndex = 0;
                this.actualTexture = TextureAtlas.GetInstance(contentManager).GetTexture(this.animatedTextures[this.actualTextureIndex]);
            }
        }

        /// <summary>
        /// Only the left edge counts: this is true once the right side of the box has passed x = 0.
        /// </summary>
        public bool IsOutOfScreen()
        {
            if(this.Rectangle.X + this.Rectangle.Width < 0)
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Colour array of the frame now shown, in the row-major order that PerPixelCollision
        /// indexes.
        /// </summary>
        public Color[] GetActualColors()
        {
            return TextureAtlas.GetInstance(contentManager).GetTextureColors(animatedTextures[actualTextureIndex]);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if(actualTexture != null)
            {
                spriteBatch.Draw(this.actualTexture, this.position, null, color, 0, new Vector2(), Scale, spriteEffects, 0);
            }
        }

        public override void Update(GameTime gameTime) 
        {
            if(animatedTextures != null)
            {
                this.timeSpan += gameTime.ElapsedGameTime.TotalMilliseconds;
                // Steps one frame per 100 ms of game time and keeps the remainder, so timing does
                // not drift. With three frames the index runs 0, 1, 2, 1, 0, 1, 2 and so on,
                // turning at each end.
                if(this.timeSpan > 100)
                {
                    this.timeSpan -= 100;
                    if(animationWay && actualTextureIndex == (animatedTextures.Count - 1))
                    {
                        this.animationWay = false;
                    }

                    if (animationWay == false && this.actualTextureIndex == 0)
                    {
                        this.animationWay = true;
                    }

                    if (this.animationWay)
                    {
                        this.actualTextureIndex++;
                    }
                    else
                    {
                        this.actualTextureIndex--;
                    }    
                    this.actualTexture = TextureAtlas.GetInstance(contentManager).GetTexture(animatedTextures[this.actualTextureIndex]);
                }
            }
        }
    }
}
