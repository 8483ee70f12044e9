/*
 * Checks one at a time the rules that the job tests lean on. ScoreManager keeps the five highest
 * scores, skips zeros and a Score it already has, and starts empty when the file is broken.
 * EnemiesGenerator's interval shrinks as the score rises, down to a floor, and at score 470 it
 * sends only hard birds at the player's height. The player falls without input, stops at the
 * bottom of the screen and is not hit by a distant bird. Tests that need the graphics device go
 * through fixture.Run, while ScoreManager tests run on the test thread and wait on the file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ForestFlyer.Core.Entities;
using ForestFlyer.Core.Enums;
using ForestFlyer.Core.Generators;
using ForestFlyer.Core.Managers;
using ForestFlyer.Core.Models;
using Microsoft.Xna.Framework;
using Xunit;
using static ForestFlyer.Tests.GameFixture;
using static ForestFlyer.Tests.JobTests;

namespace ForestFlyer.Tests
{
    /// <summary>
    /// The rules that the jobs rest on: scores kept, birds sent, the player's fall and hits.
    /// </summary>
    [Collection("Game")]
    public class RuleTests
    {
        private readonly GameFixture fixture;

        public RuleTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// A new Score is zero, so SetValue is how a test gets any other value.
        /// </summary>
        private static Score ScoreOf(int value)
        {
            var score = new Score();
            score.SetValue(value);
            return score;
        }

        [Fact]
        public void ScoreManager_KeepsTheFiveBestHighestFirst()
        {
            File.Delete(ScoresPath);
            var manager = new ScoreManager();

            foreach (var value in new[] { 30, 10, 60, 20, 50, 40 })
            {
                manager.SaveScore(ScoreOf(value));
                // Each save is awaited before the next, so the background writes land one after
                // another.
                WaitForSaved(x => x.Contains(value));
            }

            // After 30, 10, 60, 20 and 50 the list is full; 40 then pushes out 10, leaving 60, 50,
            // 40, 30, 20.
            Assert.Equal(new[] { 60, 50, 40, 30, 20 }, WaitForSaved(x => x.Count == 5));
            // The manager's own list matches what the file holds.
            Assert.Equal(new[] { 60, 50, 40, 30, 20 }, manager.Scores.Select(x => x.Value));
            Assert.Equal(60, manager.GetMaxScore().Value);
        }

        [Fact]
        public void ScoreManager_IgnoresZeroAndAScoreAlreadyHeld()
        {
            File.Delete(ScoresPath);
            var manager = new ScoreManager();
            var held = ScoreOf(5);
            manager.SaveScore(held);
            WaitForSaved(x => x.Contains(5));

            // A zero score and the same Score object saved again are both left out, so 3 is the
            // only value added.
            manager.SaveScore(new Score());
            manager.SaveScore(held);
            manager.SaveScore(ScoreOf(3));

            // Highest first: 5, then 3.
            Assert.Equal(new[] { 5, 3 }, WaitForSaved(x => x.Contains(3)));
        }

        [Fact]
        public void ScoreManager_StartsEmptyOnAnUnreadableFile()
        {
            // Cut-off XML: the constructor gets past it with no scores, and the maximum is a zero
            // score.
            File.WriteAllText(ScoresPath, "<ScoreFile><Scores><Score>");

            var manager = new ScoreManager();

            Assert.Empty(manager.Scores);
            Assert.Equal(0, manager.GetMaxScore().Value);
        }

        [Fact]
        public void Generator_IntervalFallsWithTheScoreToItsFloor()
        {
            fixture.Run(() =>
            {
                var game = fixture.Game;
                var player = new PlayerEntity(game.Content, game.GraphicsDevice, new Vector2(20, 240), 2f);

                // Pairs of score and interval: 1000 ms at 0, 700 at 60, and 500 from 100 up. A
                // frame of exactly the interval sends no bird, and one millisecond more sends one.
                foreach (var (score, interval) in new[] { (0, 1000), (60, 700), (100, 500), (300, 500) })
                {
                    var birds = new List<NpcEntity>();
                    // A new generator for each pair, so no elapsed time carries over from the
                    // last.
                    var generator = new EnemiesGenerator(game.GraphicsDevice, birds, player);

                    generator.Update(Frame(interval), game.Content, game.GraphicsDevice, score);
                    Assert.Empty(birds);
                    generator.Update(Frame(1), game.Content, game.GraphicsDevice, score);
                    Assert.Single(birds);
                }
            });
        }

        [Fact]
        public void Generator_FromScore470EveryBirdIsHardAndLevelWithThePlayer()
        {
            fixture.Run(() =>
            {
                var game = fixture.Game;
                var player = new PlayerEntity(game.Content, game.GraphicsDevice, new Vector2(20, 123), 2f);
                var birds = new List<NpcEntity>();
                var generator = new EnemiesGenerator(game.GraphicsDevice, birds, player);

                for (var i = 0; i < 30; i++)
                {
                    // Each 1001 ms frame passes any interval, so each update sends exactly one
                    // bird: 30 updates give 30 birds.
                    generator.Update(Frame(1001), game.Content, game.GraphicsDevice, 470);
                }

                Assert.Equal(30, birds.Count);
                Assert.All(birds, x => Assert.Equal(NpcDifficulty.Hard, Field<NpcDifficulty>(x, "npcDifficulty")));
                // Every bird starts at the right edge, X 800, at the player's Y of 123.
                Assert.All(birds, x => Assert.Equal(new Point(800, 123), x.Rectangle.Location));
            });
        }

        [Fact]
        public void Player_FallsWithoutInputAndStaysInsideTheScreen()
        {
            fixture.Run(() =>
            {
                var game = fixture.Game;
                var player = new PlayerEntity(game.Content, game.GraphicsDevice, new Vector2(20, 100), 2f);

                // One frame with no touch is enough to move the player down from Y 100.
                player.Update(Frame(16));
                Assert.True(player.Rectangle.Y > 100);

                for (var i = 0; i < 500; i++)
                {
                    player.Update(Frame(16));
                }
                // After 500 more frames the player rests with its bottom on the screen's bottom
                // edge, 480, and goes no further.
                Assert.Equal(game.GraphicsDevice.Viewport.Bounds.Height, player.Rectangle.Bottom);
            });
        }

        [Fact]
        public void Player_BirdsApartAreNoHit()
        {
            fixture.Run(() =>
            {
                var game = fixture.Game;
                var player = new PlayerEntity(game.Content, game.GraphicsDevice, new Vector2(20, 100), 2f);
                // A bird at (400, 300) does not overlap a player at (20, 100), and a check that
                // misses leaves the player unmarked.
                var apart = new NpcEntity(game.Content, game.GraphicsDevice, new Vector2(400, 300), 2, NpcDifficulty.Easy, 0, player);

                Assert.False(player.CollideWith(apart));
                Assert.False(player.IsAfterCollision());
            });
        }
    }
}
