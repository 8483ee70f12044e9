/*
 * Shows the main menu over a background that is either reused or created. It has four buttons, a
 * version label and a logo, and each Update lays them out again for the current viewport and scale
 * factor. Button clicks queue the start, score or about state, or end the process. Back also ends
 * the process.
 */
using ForestFlyer.Core.Backgrounds;
using ForestFlyer.Core.Controls;
using ForestFlyer.Core.Enums;
using ForestFlyer.Core.Helpers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;

namespace ForestFlyer.Core.States
{
	public class MenuState : State
	{
		Text versionInfo;
		Image logo;

		public MenuState(ForestFlyerGame game, ContentManager contentManager, GraphicsDevice graphicsDevice, Background background = null) : base(game, contentManager, graphicsDevice)
		{
			// Null means the menu is entered fresh; otherwise the about or score screen's
			// background is reused so it continues unchanged.
			if (background == null)
			{
				this.background = new DarkForestBackground(contentManager, graphicsDevice, null);
			}
			else
			{
				this.background = background;
			}

			var fontPath = "Fonts/MenuFont";
			var buttonPath = "Controls/Buttons/DarkButton";
			var versionString = $"v{this.game.Version}";

			controls.Add(new Button(buttonPath, fontPath, "Start", contentManager, graphicsDevice));
			controls.Add(new Button(buttonPath, fontPath, "Score", contentManager, graphicsDevice));
			controls.Add(new Button(buttonPath, fontPath, "About", contentManager, graphicsDevice));
			controls.Add(new Button(buttonPath, fontPath, "Exit", contentManager, graphicsDevice));
			// The version label is drawn at 0.7 size in the bottom-right corner.
			versionInfo = new Text(versionString, fontPath, 0.7f, 5, 10, VerticalAligment.Bottom, HorizontalAligment.Right, TextAnimation.None, contentManager, graphicsDevice);
			logo = new Image("Images/ForestFlyerLogo", new Vector2(0, 0), 0.3f, "Logo", contentManager, graphicsDevice);

			//Assign the Click event handler for buttons
			(controls.FirstOrDefault(x => x.Name == "Start") as Button).Click += startButton_Click;
			(controls.FirstOrDefault(x => x.Name == "Score") as Button).Click += scoreButton_Click;
			(controls.FirstOrDefault(x => x.Name == "About") as Button).Click += aboutButton_Click;
			(controls.FirstOrDefault(x => x.Name == "Exit") as Button).Click += exitButton_Click;
		}

		//Event is connected with startButton
		private void startButton_Click(object sender, EventArgs e)
		{
			//Changing state to Game
			game.ChangeState(new GameState(game, contentManager, graphicsDevice));
		}

		//Event is connected with scoreButton
		private void scoreButton_Click(object sender, EventArgs e)
		{
			//Changing state to ScoreState
			game.ChangeState(new ScoreState(game, contentManager, graphicsDevice, background));
		}

		//Event is connected with aboutButton
		private void aboutButton_Click(object sender, EventArgs e)
		{
			//Changing state to AboutState
			game.ChangeState(new AboutState(game, contentManager, graphicsDevice, background));
		}

		//Event is connected with exitButton
		private void exitButton_Click(object sender, EventArgs e)
		{
			// This calls the game's Exit, which kills the process.
			game.Exit();
		}

		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);

			// Buttons are 250x75 with a 30 px gap, all scaled: at scale 2 they are 500x150 with a
			// 60 px gap.
			var buttonRect = new Rectangle(0, 0, (int)(250 * SystemProperties.Scale(graphicsDevice, 0)), (int)(75 * SystemProperties.Scale(graphicsDevice, 0)));
			var buttonMargin = (int)(30 * SystemProperties.Scale(graphicsDevice, 0));
			// There is no gap after the last button: four 150 px buttons with 60 px gaps give
			// 4*(150+60)-60=780.
			var menuHeight = (controls.Count * (buttonRect.Height + buttonMargin)) - buttonMargin;
			var windowsWidth = graphicsDevice.Viewport.Bounds.Width;
			var windowsHeight = graphicsDevice.Viewport.Bounds.Height;
			
			buttonRect.X = (windowsWidth / 2) - (buttonRect.Width / 2);
			// The block is centred on 1/1.7 of the height rather than the middle: on a 1080 px
			// screen, 635-390=245.
			buttonRect.Y = (int)(windowsHeight / 1.7f) - (menuHeight / 2);
			
			// The Button cast holds because this class adds only buttons to controls.
			foreach (Button control in controls)
			{
				control.Rectangle = buttonRect;
				buttonRect.Y += buttonRect.Height + buttonMargin;
				control.Update(gameTime);
			}

			//logo
			logo.Scale = (float)(graphicsDevice.Viewport.Bounds.Width - 40) / logo.TextureSize.Width;
			
			// The logo is first fitted to the width minus 40 px. If it is then taller than a fifth
			// of the window (integer division), it is shrunk proportionally to that height.
			if (logo.Rectangle.Height > windowsHeight / 5)
			{
				logo.Scale = logo.Scale * ((float)(windowsHeight / 5) / logo.Rectangle.Height);
			}

			logo.Position.X = (windowsWidth / 2) - (logo.Rectangle.Width / 2);
			// The logo is centred inside the top quarter: a 200 px logo on a 1080 px screen gets
			// y=(270-200)/2=35.
			logo.Position.Y = ((windowsHeight / 4) - logo.Rectangle.Height) / 2;

			versionInfo.Update(gameTime);
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			background.Draw(spriteBatch);
			versionInfo.Draw(spriteBatch);

			foreach (var control in controls)
			{
				control.Draw(spriteBatch);
			}

			logo.Draw(spriteBatch);
		}

		protected override void backAction()
		{
			// Back on the menu ends the process rather than changing state.
			game.Exit();
		}
	}
}
