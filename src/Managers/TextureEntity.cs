/*
 * Loads one texture by content path and copies its pixels, row by row, into Colors. Per-pixel
 * collision reads that array by row times Width plus column.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace ForestFlyer.Core.Managers
{
    public class TextureEntity
    {
        public readonly string Path;
        public Texture2D Texture;
        public Color[] Colors;

        public TextureEntity(string path, ContentManager contentManager) 
        {
            this.Path = path;
            this.Texture = contentManager.Load<Texture2D>(this.Path);
            this.Colors = new Color[this.Texture.Width * this.Texture.Height];
            this.Texture.GetData(this.Colors);
        }
    }
}
