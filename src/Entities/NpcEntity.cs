/*
 * Enemy bird whose difficulty picks both its sprite set and how it moves. Every Update shifts it
 * left at a speed that grows with the score it was created with, then runs the base animation.
 * Easy flies straight, Medium follows a sine wave around its start height, and Hard steers
 * vertically toward the player's current Y. The score is fixed at construction, so older birds
 * keep their speed.
 */
using ForestFlyer.Core.Common;
using ForestFlyer.Core.Enums;
using ForestFlyer.Core.Helpers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace ForestFlyer.Core.Entities
{
    public class NpcEntity : Entity
    {
        private NpcType npcType;
        private NpcDifficulty npcDifficulty;
        private int actualScore;
        /// <summary>
        /// Set only for Medium, where the sine path is measured from it.
        /// </summary>
        private Vector2 initialPosition;
        private PlayerEntity playerEntity;

        public NpcEntity(ContentManager contentManager, GraphicsDevice graphicsDevice, Vector2 position, float scale, NpcDifficulty npcDifficulty, int actualScore, PlayerEntity playerEntity) :
            base(contentManager, graphicsDevice, position, scale, null)
        {
            Random random = new Random();
            this.npcDifficulty = npcDifficulty;
            this.actualScore = actualScore;
            this.playerEntity = playerEntity;

            // The base constructor got no frames, so the frame list is loaded below once the type
            // is known.
            switch (this.npcDifficulty)
            {
                case NpcDifficulty.Easy:
                    // Next(2) returns 0 or 1, which is cast straight to NpcType.
                    this.npcType = (NpcType)random.Next(2);
                    break;
                case NpcDifficulty.Medium:
                    this.npcType = NpcType.RedBird;
                    this.initialPosition = position;
                    break;
                case NpcDifficulty.Hard:
                    this.npcType = NpcType.CardinalBird;
                    break;
                default:
                    throw new Exception("Unknown NPC difficulty!");
            }

            switch (this.npcType)
            {
                case NpcType.BrownBird:
                    this.LoadTextures(new List<string>() { "Entities/Birds/BrownBird_1", 
                        "Entities/Birds/BrownBird_2", "Entities/Birds/BrownBird_3" });
                    break;
                case NpcType.BlackBird:
                    this.LoadTextures(new List<string>() { "Entities/Birds/BlackBird_1", 
                        "Entities/Birds/BlackBird_2", "Entities/Birds/BlackBird_3" });
                    break;
                case NpcType.RedBird: 
                    this.LoadTextures(new List<string>() { "Entities/Birds/RedBird_1", 
                        "Entities/Birds/RedBird_2", "Entities/Birds/RedBird_3" }); 
                    break;
                case NpcType.CardinalBird:
                    this.LoadTextures(new List<string>() { "Entities/Birds/CardinalBird_1", 
                        "Entities/Birds/CardinalBird_2", "Entities/Birds/CardinalBird_3" }); 
                    break;
                default:
                    throw new Exception("Uknown NPC type!");
            }
        }

        public override void Update(GameTime gameTime)
        {
            switch(this.npcDifficulty)
            {
                case NpcDifficulty.Easy:
                    // Speed is per frame, not per unit of time: 2 times the screen factor times (1
                    // + score / 100). At scale 1 and score 50 that is 3 pixels per Update.
                    this.position.X -= 2 * SystemProperties.Scale(graphicsDevice) * (1 + (actualScore / 100f));
                    break;
                case NpcDifficulty.Medium: 
                    this.position.X -= 3 * SystemProperties.Scale(graphicsDevice) * (1 + (actualScore / 100f));
                    // Height is the start Y plus 50 times the sine of the distance travelled
                    // divided by (90 - score / 10), using integer division. At score 0 one full
                    // wave takes about 565 pixels of travel (2π × 90). At score 300 the divisor is
                    // 60 and the wave tightens to about 377 pixels.
                    this.position.Y = this.initialPosition.Y + (float)Math.Sin((this.initialPosition.X - this.position.X) / (90 - (actualScore / 10))) * 50;
                    break;
                case NpcDifficulty.Hard:                    
                    this.position.X -= 3 * SystemProperties.Scale(graphicsDevice) * (1 + (actualScore / 100f));
                    int yDir = 0;
                    // Moves toward the player's top edge by one scaled step, or not at all when
                    // the tops are level.
                    if(this.playerEntity.Rectangle.Y > this.position.Y)
                    {
                        yDir = 1;
                    }

                    if(this.playerEntity.Rectangle.Y < this.position.Y)
                    {
                        yDir = -1;
                    }
                    this.position.Y += yDir * SystemProperties.Scale(graphicsDevice) * (1 + (actualScore / 100f));
                    break;
                default:
                    throw new Exception("Unknown NPC difficulty!");
            }

            base.Update(gameTime);
        }
    }
}
