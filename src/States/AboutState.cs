/*
 * Shows a credits screen over a background handed in by the menu. The constructor adds a column of
 * text and link controls. Each Update measures their total height and centres the column
 * vertically and each line horizontally. Pressing back returns to the menu with the same
 * background.
 */
using ForestFlyer.Core.Backgrounds;
using ForestFlyer.Core.Controls;
using ForestFlyer.Core.Helpers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Threading.Tasks;

namespace ForestFlyer.Core.States
{
	public class AboutState : State
	{
		/// <summary>
		/// The background is not created here; the menu's instance is reused so it continues
		/// unchanged across screens.
		/// </summary>
		public AboutState(ForestFlyerGame game, ContentManager contentManager, GraphicsDevice graphicsDevice, Background background) : base(game, contentManager, graphicsDevice)
		{
			this.background = background;

			// Every line starts at (50,50); Update overwrites each position every frame.
			controls.Add(new SimpleText("Made by:", new Vector2(50, 50), "Fonts/MenuFont", SystemProperties.Scale(this.graphicsDevice, 0), contentManager, graphicsDevice));
			controls.Add(new SimpleText("Ralronor", new Vector2(50, 50), "Fonts/MenuFont", SystemProperties.Scale(this.graphicsDevice, 0), contentManager, graphicsDevice));
			// A single-space text acts as a blank spacer line, still measured and given its height
			// plus the 10 px gap.
			controls.Add(new SimpleText(" ", new Vector2(50, 50), "Fonts/MenuFont", SystemProperties.Scale(this.graphicsDevice, 0), contentManager, graphicsDevice));
			controls.Add(new SimpleText("Big thanks to:", new Vector2(50, 50), "Fonts/MenuFont", SystemProperties.Scale(this.graphicsDevice, 0), contentManager, graphicsDevice));
			controls.Add(new SimpleText(" ", new Vector2(50, 50), "Fonts/MenuFont", SystemProperties.Scale(this.graphicsDevice, 0), contentManager, graphicsDevice));
			controls.Add(new SimpleText("'forest-painter'", new Vector2(50, 50), "Fonts/MenuFont", SystemProperties.Scale(this.graphicsDevice, 0), contentManager, graphicsDevice));
			controls.Add(new SimpleText("for background", new Vector2(50, 50), "Fonts/MenuFont", SystemProperties.Scale(this.graphicsDevice, 0), contentManager, graphicsDevice));
			// This is cast to SimpleText in Update, so it must stay compatible with that type for
			// the layout to include it.
			controls.Add(new HyperText("forest-painter.example", "https://forest-painter.example", this.game.PlatformSpecific, new Vector2(50, 50), "Fonts/MenuFont", SystemProperties.Scale(this.graphicsDevice, 0), contentManager, graphicsDevice));
			controls.Add(new SimpleText(" ", new Vector2(50, 50), "Fonts/MenuFont", SystemProperties.Scale(this.graphicsDevice, 0), contentManager, graphicsDevice));
			controls.Add(new SimpleText("'bird-painter'", new Vector2(50, 50), "Fonts/MenuFont", SystemProperties.Scale(this.graphicsDevice, 0), contentManager, graphicsDevice));
			controls.Add(new SimpleText("for sprites of birds", new Vector2(50, 50), "Fonts/MenuFont", SystemProperties.Scale(this.graphicsDevice, 0), contentManager, graphicsDevice));
			controls.Add(new HyperText("opengameart.org", "https://opengameart.org/content/lpc-birds", this.game.PlatformSpecific, new Vector2(50, 50), "Fonts/MenuFont", SystemProperties.Scale(this.graphicsDevice, 0), contentManager, graphicsDevice));
		}

		public override void Update(GameTime gameTime)
		{
			// The heights are summed in parallel, and the lock is needed because += on a shared
			// int is not atomic.
			object aboutTextHeightLock = new object();
			var aboutTextHeight = 0;

			Parallel.ForEach(controls, (controlNow) =>
			{
				// Exact type checks mean only these two control types are measured and positioned;
				// any other control keeps its own position.
				if (controlNow.GetType() == typeof(SimpleText) || controlNow.GetType() == typeof(HyperText))
				{
					lock (aboutTextHeightLock)
					{
						aboutTextHeight += (int)(((SimpleText)controlNow).TextSize.Y + 10);
					}
				}
			});

			// The column is centred: with a viewport 1080 high and 600 px of text, the first line
			// starts at y=540-300=240.
			var startLocation = (graphicsDevice.Viewport.Bounds.Height / 2) - (aboutTextHeight / 2);
			foreach (var control in controls)
			{
				if (control.GetType() == typeof(SimpleText) || control.GetType() == typeof(HyperText))
				{
					((SimpleText)control).Position = new Vector2((int)((graphicsDevice.Viewport.Bounds.Width / 2) - (((SimpleText)control).TextSize.X / 2)), startLocation);
					startLocation += (int)(((SimpleText)control).TextSize.Y + 10);
				}

				control.Update(gameTime);
			}

			// The base Update handles the back key and updates the background.
			base.Update(gameTime);
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			background.Draw(spriteBatch);
			foreach (var control in controls)
			{
				control.Draw(spriteBatch);
			}
		}

		protected override void backAction()
		{
			// Passing the background back lets the menu reuse it instead of creating a new one.
			game.ChangeState(new MenuState(game, contentManager, graphicsDevice, background));
		}
	}
}
