/*
 * Spawns enemy birds at the right edge of the screen into a list owned by the caller, at intervals
 * that shorten as the score rises. Each spawn rolls a random number offset by the score to choose
 * Easy, Medium or Hard, so higher scores shift the mix toward harder birds.
 */
using ForestFlyer.Core.Entities;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using ForestFlyer.Core.Enums;
using ForestFlyer.Core.Helpers;
using ForestFlyer.Core.Utils;

namespace ForestFlyer.Core.Generators
{
    public class EnemiesGenerator
    {
        private List<NpcEntity> npcEntities;
        private double timeSpan;
        private Random random;
        private PlayerEntity playerEntity;

        public EnemiesGenerator(GraphicsDevice graphicsDevice, List<NpcEntity> npcEntities, PlayerEntity playerEntity)
        {
            if(npcEntities == null)
            {
                throw new Exception("Can not create npc generator without list of npcs.");
            }

            this.npcEntities = npcEntities;
            this.playerEntity = playerEntity;
            this.random = new Random();
        }

        public void Update(GameTime gameTime, ContentManager contentManager, GraphicsDevice graphicsDevice, int actualScore)
        {
            this.timeSpan += gameTime.ElapsedGameTime.TotalMilliseconds;
            // The interval is 1000 - 5 × score ms, floored at 500, so score 100 already reaches
            // the floor. The remainder is kept, and at most one bird spawns per Update.
            int cooldownSpeed = 1000 - (actualScore * 5);
            if (cooldownSpeed < 500)
            {
                cooldownSpeed = 500;
            }

            if (this.timeSpan > cooldownSpeed)
            {
                this.timeSpan -= cooldownSpeed;
                
                // The roll is 0 to 499 plus the score. At score 0 the mix is Easy 80%, Medium 14%,
                // Hard 6%; at score 100 it is 60%, 14%, 26%. From score 400 there are no Easy
                // birds, and from 470 only Hard.
                int actualRandom = this.random.Next(500) + actualScore;
                GameDebug.Log($"EnemiesGenerator - actualScore = {actualScore} actualRandom = {actualRandom}", nameof(Update));

                if (actualRandom < 400)
                {
                    Vector2 position = new Vector2
                    (graphicsDevice.Viewport.Bounds.Width,
                        random.Next(5,
                        graphicsDevice.Viewport.Bounds.Height - (int)(53f * SystemProperties.Scale(graphicsDevice))));

                    npcEntities.Add(new NpcEntity(contentManager, graphicsDevice, position, 2, NpcDifficulty.Easy, actualScore, this.playerEntity));
                }
                else if(actualRandom >= 400 && actualRandom < 470)
                {
                    // Medium birds start at least 55 pixels from the top and 103 scaled pixels
                    // from the bottom, 50 more each way than Easy. NpcEntity swings Medium birds
                    // 50 pixels above and below this start.
                    Vector2 position = new Vector2
                    (graphicsDevice.Viewport.Bounds.Width,
                        random.Next(55,
                        graphicsDevice.Viewport.Bounds.Height - (int)(103f * SystemProperties.Scale(graphicsDevice))));

                    npcEntities.Add(new NpcEntity(contentManager, graphicsDevice, position, 2, NpcDifficulty.Medium, actualScore, this.playerEntity));
                }
                else
                {
                    // Hard birds start level with the player's current top edge.
                    Vector2 position = new Vector2(graphicsDevice.Viewport.Bounds.Width, playerEntity.Rectangle.Y);

                    npcEntities.Add(new NpcEntity(contentManager, graphicsDevice, position, 2, NpcDifficulty.Hard, actualScore, this.playerEntity));
                }
            }
        }
    }
}
