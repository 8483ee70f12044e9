/*
 * Process-wide cache that loads each texture path once and keeps its texture and pixel colours
 * together for reuse.
 */
using ForestFlyer.Core.Managers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using System.Linq;

namespace ForestFlyer.Core.Helpers
{
    public class TextureAtlas
    {
        /// <summary>
        /// Created by the first GetInstance call; the ContentManager passed on later calls is
        /// ignored.
        /// </summary>
        private static TextureAtlas instance;
        private ContentManager contentManager;
        private List<TextureEntity> textureEntities;

        private TextureAtlas(ContentManager contentManager) {
            this.contentManager = contentManager;
            this.textureEntities = new List<TextureEntity>();
        }

        /// <summary>
        /// Searches linearly by path. On a miss the texture is loaded, stored and found again, so
        /// later texture or colour requests for the same path reuse it.
        /// </summary>
        public Texture2D GetTexture(string texturePath)
        {
            Texture2D result = textureEntities.FirstOrDefault(x => x.Path == texturePath)?.Texture;
            if(result == null)
            {
                textureEntities.Add(new TextureEntity(texturePath, this.contentManager));
                result = textureEntities.FirstOrDefault(x => x.Path == texturePath)?.Texture;
            }

            return result;
        }

        /// <summary>
        /// Shares the same entries as GetTexture, so asking for colours first also caches the
        /// texture.
        /// </summary>
        public Color[] GetTextureColors(string texturePath)
        {
            Color[] result = textureEntities.FirstOrDefault(x => x.Path == texturePath)?.Colors;
            if (result == null)
            {
                textureEntities.Add(new TextureEntity(texturePath, this.contentManager));
                result = textureEntities.FirstOrDefault(x => x.Path == texturePath).Colors;
            }
            return result;
        }

        public static TextureAtlas GetInstance(ContentManager contentManager)
        {
            if (instance == null)
            {
                instance = new TextureAtlas(contentManager);
            }

            return instance;
        }
    }
}
