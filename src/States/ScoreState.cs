/*
 * Lists saved scores as a table over the menu's background. The first row is a header, followed by
 * one row per saved score in the manager's order. Back returns to the menu with the same
 * background.
 */
using ForestFlyer.Core.Backgrounds;
using ForestFlyer.Core.Controls;
using ForestFlyer.Core.Managers;
using ForestFlyer.Core.Models;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace ForestFlyer.Core.States
{
	public class ScoreState : State
	{
		private ScoreTable scoreTable;

		public ScoreState(ForestFlyerGame game, ContentManager contentManager, GraphicsDevice graphicsDevice, Background background) : base(game, contentManager, graphicsDevice)
		{
			this.background = background;

			var scoreManager = new ScoreManager();

			List<List<string>> strings = new List<List<string>>();
			strings.Add(new List<string>() { "Date", "Score" });
			foreach(var scoreItem in scoreManager.Scores)
			{
				// Only the date part is shown, in the current culture's short date format.
				strings.Add(new List<string>() { scoreItem.DateTime.Date.ToShortDateString(), scoreItem.Value.ToString() });
			}
			scoreTable = new ScoreTable("Fonts/MenuFont", strings, 10, contentManager, graphicsDevice);
		}

		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);
			
			scoreTable.Update(gameTime);
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			background.Draw(spriteBatch);
			scoreTable.Draw(spriteBatch);
		}

		protected override void backAction()
		{
			game.ChangeState(new MenuState(game, contentManager, graphicsDevice, background));
		}
	}
}
