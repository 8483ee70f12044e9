/*
 * Abstract base for UI controls that adds a settable Name to GraphicsObjectBase and passes the
 * content manager and graphics device on to it.
 */
using ForestFlyer.Core.Common;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace ForestFlyer.Core.Controls
{
    public abstract class Control : GraphicsObjectBase
    {
        private string name;
        public string Name
        {
            get 
            {
                return name; 
            }
            set 
            {
                this.name = value;
            }
        }

        public Control(string name, ContentManager contentManager, GraphicsDevice graphicsDevice) : base(contentManager, graphicsDevice)
        {
            this.Name = name;
        }
    }
}
