/*
 * Runs one play session. Each Update moves the player and lets the generator add enemies to the
 * shared list, using the current score. Enemies are then updated in parallel; those off-screen are
 * collected and the rest are tested for collision with the player. A collision saves the score and
 * starts a new one. Each off-screen enemy is then removed and worth one point, raising the
 * on-screen maximum when it is beaten.
 */
using ForestFlyer.Core.Backgrounds;
using ForestFlyer.Core.Controls;
using ForestFlyer.Core.Entities;
using ForestFlyer.Core.Enums;
using ForestFlyer.Core.Generators;
using ForestFlyer.Core.Helpers;
using ForestFlyer.Core.Managers;
using ForestFlyer.Core.Models;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ForestFlyer.Core.States
{
	public class GameState : State
	{
		private PlayerEntity playerEntity;
		private EnemiesGenerator enemiesGenerator;
		private List<NpcEntity> enemies;

		private Text guiActualScore;
		private Score actualScore;

		private Text guiMaxScore;
		private int maxScore;

		private ScoreManager scoreManager;
		
		public GameState(ForestFlyerGame game, ContentManager contentManager, GraphicsDevice graphicsDevice) : base(game, contentManager, graphicsDevice)
		{
			this.background = new DarkForestBackground(contentManager, graphicsDevice, new VerticalCutter() { PixelsFromTop = 163, PixelsFromBottom = 0 });

			// The player starts 20 px from the left edge, centred vertically.
			playerEntity = new PlayerEntity(contentManager, graphicsDevice, new Vector2(20, graphicsDevice.Viewport.Bounds.Height / 2), 2.0f);
			enemies = new List<NpcEntity>();
			// The generator gets the same list instance, so enemies it adds are the ones updated,
			// scored and drawn here.
			enemiesGenerator = new EnemiesGenerator(graphicsDevice, enemies, playerEntity);
			
			actualScore = new Score();
			scoreManager = new ScoreManager();
			
			guiActualScore = new Text(actualScore.Value.ToString(), "Fonts/MenuFont", 1f, 5, 10, VerticalAligment.Top, HorizontalAligment.Center, TextAnimation.BiggerToSmall, contentManager, graphicsDevice);
			// The best saved score is read once; after that the maximum is tracked locally as the
			// score grows.
			maxScore = scoreManager.GetMaxScore().Value;
			guiMaxScore = new Text(string.Empty, "Fonts/MenuFont", 1f, 5, 10, VerticalAligment.Top, HorizontalAligment.Left, TextAnimation.None, contentManager, graphicsDevice);
			updateGuiMaxScore();
		}

		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);

			playerEntity.Update(gameTime);
			enemiesGenerator.Update(gameTime, contentManager, graphicsDevice, actualScore.Value);

			List<NpcEntity> enemiesOutOfScreen = new List<NpcEntity>();

			var collisionDetected = false;
			// Removal is deferred to after the loop because the list cannot change while it is
			// enumerated. The shared out-of-screen list is locked, and collisionDetected is only
			// ever set to true, so concurrent writes agree.
			Parallel.ForEach(enemies, (enemyNow) =>
			{
				enemyNow.Update(gameTime);

				if(enemyNow.IsOutOfScreen())
				{
					lock (enemiesOutOfScreen)
					{
						enemiesOutOfScreen.Add(enemyNow);
					}
				}
				else
				{
					// While the player reports being after a collision, no enemy is tested.
					if(playerEntity.IsAfterCollision() == false)
					{
						if(playerEntity.CollideWith(enemyNow))
						{
							collisionDetected = true;
						}
					}
				}
			});
			
			// Enemies are kept after a collision; only the score is saved and restarted at zero.
			if(collisionDetected)
			{
				scoreManager.SaveScore(actualScore);
				actualScore = new Score();
				guiActualScore.TextString = actualScore.Value.ToString();
			}

			// This runs after any reset, so enemies leaving in a collision frame count toward the
			// new score. With score 4, max 5 and two enemies leaving, the score goes 5 then 6, and
			// the max becomes 6.
			foreach (var enemyNow in enemiesOutOfScreen)
			{
				enemies.Remove(enemyNow);
				actualScore.IncrementBy(1);
				guiActualScore.TextString = actualScore.Value.ToString();
				if(actualScore.Value > maxScore)
				{
					maxScore = actualScore.Value;
					updateGuiMaxScore();
				}
			}

			guiActualScore.Update(gameTime);
			guiMaxScore.Update(gameTime);
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			background.Draw(spriteBatch);
			playerEntity.Draw(spriteBatch);
			foreach (var enemy in enemies)
			{
				enemy.Draw(spriteBatch);
			}
			guiActualScore.Draw(spriteBatch);
			guiMaxScore.Draw(spriteBatch);
		}

		protected override void backAction()
		{
			// The score is saved on exit too; the new menu creates its own background because none
			// is passed.
			scoreManager.SaveScore(actualScore);
			game.ChangeState(new MenuState(game, contentManager, graphicsDevice));
		}

		private void updateGuiMaxScore()
		{
			guiMaxScore.TextString = $"MAX: {maxScore}";
		}
	}
}
