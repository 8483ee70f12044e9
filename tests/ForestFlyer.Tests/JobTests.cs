/*
 * Drives the shared game through its screens one job at a time: the start-up menu, play, leaving
 * with a score, the score screen, the menu's layout and taps, and the about screen's lines and
 * links. Every step that touches the game runs inside fixture.Run, so it happens on the thread
 * that made the game, and private state is read through Field. Frame builds the GameTime each
 * Update is given. Scores pass between steps through the scores file, so tests that check it
 * delete it first and then poll it with WaitForSaved, because saving finishes in the background.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using ForestFlyer.Core.Backgrounds;
using ForestFlyer.Core.Controls;
using ForestFlyer.Core.Entities;
using ForestFlyer.Core.Enums;
using ForestFlyer.Core.Helpers;
using ForestFlyer.Core.Managers;
using ForestFlyer.Core.Models;
using ForestFlyer.Core.States;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using static ForestFlyer.Tests.GameFixture;

namespace ForestFlyer.Tests
{
    /// <summary>
    /// One test a job, through the states as the game joins them.
    /// </summary>
    [Collection("Game")]
    public class JobTests
    {
        private readonly GameFixture fixture;

        /// <summary>
        /// xUnit hands in the one GameFixture of the "Game" collection, so these tests share one
        /// game and never run at the same time as each other.
        /// </summary>
        public JobTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Total time stays zero and only the elapsed part carries the milliseconds; for example,
        /// Frame(999) and then Frame(2) add up to 1001 ms for whatever counts elapsed time.
        /// </summary>
        public static GameTime Frame(double milliseconds)
        {
            return new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(milliseconds));
        }

        /// <summary>
        /// Deleting this file before a test leaves only that test's runs in it.
        /// </summary>
        public static string ScoresPath => Path.Combine(SystemProperties.DataFolderPath(), "Scores.xml");

        /// <summary>
        /// SaveScore writes on a background task, so this reads the file until it shows what is
        /// wanted.
        /// </summary>
        public static List<int> WaitForSaved(Func<List<int>, bool> wanted)
        {
            var watch = Stopwatch.StartNew();
            var values = new List<int>();
            // Polls every 10 ms for up to five seconds, using a new ScoreManager each pass so each
            // pass sees what the file holds at that moment. On timeout it returns the last values
            // read, and the caller's assertion then fails and shows them.
            while (watch.ElapsedMilliseconds < 5000)
            {
                values = new ScoreManager().Scores.Select(x => x.Value).ToList();
                if (wanted(values))
                {
                    break;
                }
                Thread.Sleep(10);
            }
            return values;
        }

        [Fact]
        public void Start_ShowsTheMenuWithTheWholeViewportAndContentLoaded()
        {
            fixture.Run(() =>
            {
                var game = fixture.Game;

                // 800 by 480 is the whole viewport on this host, and the game starts on the menu.
                Assert.Equal(new Rectangle(0, 0, 800, 480), game.GraphicsDevice.Viewport.Bounds);
                Assert.IsType<MenuState>(Field<State>(game, "actualState"));
                // The atlas keeps each texture's pixel colours beside it, so each Colors array
                // must hold width times height entries.
                var textures = Field<List<TextureEntity>>(TextureAtlas.GetInstance(game.Content), "textureEntities");
                Assert.Equal(16, textures.Count);
                Assert.All(textures, x => Assert.Equal(x.Texture.Width * x.Texture.Height, x.Colors.Length));
            });
        }

        [Fact]
        public void Play_BirdsComeLeaveToScoreAndAHitStartsTheCountAgain()
        {
            File.Delete(ScoresPath);
            fixture.Run(() =>
            {
                var game = fixture.Game;
                var state = new GameState(game, game.Content, game.GraphicsDevice);
                var enemies = Field<List<NpcEntity>>(state, "enemies");
                var player = Field<PlayerEntity>(state, "playerEntity");

                // At score 0 the spawn interval is 1000 ms, so 999 ms sends nothing; 2 ms more
                // passes it, and one bird appears at the right edge with X between 790 and 800.
                state.Update(Frame(999));
                Assert.Empty(enemies);
                state.Update(Frame(2));
                Assert.InRange(Assert.Single(enemies).Rectangle.X, 790, 800);

                enemies.Clear();
                // A bird placed at X 10 leaves the screen on its left within 100 frames. The loop
                // stops once the list is empty, and the bird that got away is worth one point.
                enemies.Add(new NpcEntity(game.Content, game.GraphicsDevice, new Vector2(10, 0), 2, NpcDifficulty.Easy, 0, player));
                for (var i = 0; i < 100 && enemies.Count > 0; i++)
                {
                    state.Update(Frame(0));
                }
                Assert.Empty(enemies);
                Assert.Equal(1, Field<Score>(state, "actualScore").Value);
                // With the file deleted there was no earlier best, so the first point also raises
                // the shown maximum to 1.
                Assert.Equal("MAX: 1", Field<Text>(state, "guiMaxScore").TextString);

                // A bird placed on the player's own corner hits on the next update: the player is
                // marked as hit and the count drops back to 0.
                enemies.Add(new NpcEntity(game.Content, game.GraphicsDevice, new Vector2(player.Rectangle.X, player.Rectangle.Y), 2, NpcDifficulty.Easy, 0, player));
                state.Update(Frame(0));
                Assert.True(player.IsAfterCollision());
                Assert.Equal(0, Field<Score>(state, "actualScore").Value);
                // The hit shows as red only after one more frame.
                state.Update(Frame(0));
                Assert.Equal(Color.Red, Field<Color>(player, "color"));
                // The maximum still reads 1, because it keeps the best run and not the current
                // one.
                Assert.Equal("MAX: 1", Field<Text>(state, "guiMaxScore").TextString);
            });

            // The run of 1 that the hit ended is saved in the background, so this waits until the
            // file holds it.
            Assert.Equal(new[] { 1 }, WaitForSaved(x => x.Count > 0));
        }

        [Fact]
        public void LeaveAndScores_TheRunIsSavedAndListedOnTheScoreScreen()
        {
            File.Delete(ScoresPath);
            fixture.Run(() =>
            {
                var game = fixture.Game;
                var state = new GameState(game, game.Content, game.GraphicsDevice);
                // The score is set straight to 7 instead of being earned in play.
                Field<Score>(state, "actualScore").SetValue(7);

                // backAction is private to State, so reflection calls it. It saves the run and
                // leaves a menu in the game's nextState.
                typeof(State).GetMethod("backAction", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(state, null);

                Assert.IsType<MenuState>(Field<State>(game, "nextState"));
            });
            // The wait runs on the test thread, outside Run, so the game thread is free while the
            // save finishes.
            Assert.Equal(new[] { 7 }, WaitForSaved(x => x.Count > 0));

            fixture.Run(() =>
            {
                var game = fixture.Game;
                var scoreState = new ScoreState(game, game.Content, game.GraphicsDevice, null);
                var table = Field<ScoreTable>(scoreState, "scoreTable");
                var rows = Field<List<List<string>>>(table, "content");

                // A header row, then one row per saved score with today's short date and its
                // value; there are two rows because the file holds one score.
                Assert.Equal(new[] { "Date", "Score" }, rows[0]);
                Assert.Equal(new[] { DateTime.Now.Date.ToShortDateString(), "7" }, rows[1]);
                Assert.Equal(2, rows.Count);

                // The header's second cell and the date are the widest of their columns; the two
                // columns as drawn, one spacing apart, sit in the middle of the screen.
                scoreState.Update(Frame(16));
                var font = Field<SpriteFont>(table, "font");
                var scale = SystemProperties.Scale(game.GraphicsDevice);
                var left = Field<Vector2>(table, "startPosition").X;
                var right = left + (font.MeasureString(rows[1][0]).X + 10) * scale + 10 + font.MeasureString("Score").X * scale;
                // A table centred on the 800-wide screen has left and right edges that add up to
                // 800, for example 300 and 500, within a pixel for rounding.
                Assert.InRange(left + right, 799, 801);
            });
        }

        [Fact]
        public void Menu_LaysItsButtonsLogoAndVersionOnTheScreen()
        {
            fixture.Run(() =>
            {
                var game = fixture.Game;
                var screen = game.GraphicsDevice.Viewport.Bounds;
                var menu = new MenuState(game, game.Content, game.GraphicsDevice);

                menu.Update(Frame(16));

                // All four controls must be Buttons, or the cast throws.
                var buttons = Field<List<Control>>(menu, "controls").Cast<Button>().ToList();
                Assert.Equal(new[] { "Start", "Score", "About", "Exit" }, buttons.Select(x => x.Text));
                Assert.All(buttons, x => Assert.True(screen.Contains(x.Rectangle)));
                // Each centre may sit one pixel off 400 to allow for integer rounding.
                Assert.All(buttons, x => Assert.InRange(x.Rectangle.Center.X, screen.Center.X - 1, screen.Center.X + 1));
                for (var i = 1; i < buttons.Count; i++)
                {
                    // Each button starts below the bottom of the one above, so none overlap.
                    Assert.True(buttons[i].Rectangle.Top > buttons[i - 1].Rectangle.Bottom);
                }

                var logo = Field<Image>(menu, "logo").Rectangle;
                Assert.True(screen.Contains(logo));
                // The logo ends in the top quarter, at 120 or above on a 480-high screen.
                Assert.True(logo.Bottom <= screen.Height / 4);
                Assert.True(logo.Bottom < buttons[0].Rectangle.Top);

                var version = Field<Text>(menu, "versionInfo");
                Assert.Equal("v0.9.1.0", version.TextString);

                // A finger held on a button for several frames is one tap, so one Click.
                var clicks = 0;
                buttons[1].Click += (sender, e) => clicks++;
                HoldTouch(buttons[1].Rectangle.Center.ToVector2(), () => menu.Update(Frame(16)));
                Assert.Equal(1, clicks);
                // The Score button's Click sets the score screen as the next state.
                Assert.IsType<ScoreState>(Field<State>(game, "nextState"));
            });
        }

        [Fact]
        public void About_CentresItsLinesAndLinks()
        {
            fixture.Run(() =>
            {
                var game = fixture.Game;
                var screen = game.GraphicsDevice.Viewport.Bounds;
                var about = new AboutState(game, game.Content, game.GraphicsDevice, new DarkForestBackground(game.Content, game.GraphicsDevice));

                about.Update(Frame(16));

                var lines = Field<List<Control>>(about, "controls").Cast<SimpleText>().ToList();
                // Twelve lines, each a SimpleText, some of them HyperText links.
                Assert.Equal(12, lines.Count);
                // A line is centred when its left X plus half its width lands on 400, within one
                // pixel.
                Assert.All(lines, x => Assert.InRange(x.Position.X + x.TextSize.X / 2, screen.Center.X - 1, screen.Center.X + 1));
                for (var i = 1; i < lines.Count; i++)
                {
                    // Each line starts at or below the bottom of the line above, so they stack
                    // without overlap and fit between the top and bottom edges.
                    Assert.True(lines[i].Position.Y >= lines[i - 1].Position.Y + lines[i - 1].TextSize.Y);
                }
                Assert.True(lines[0].Position.Y >= 0);
                Assert.True(lines[^1].Position.Y + lines[^1].TextSize.Y <= screen.Height);
                Assert.Equal(2, lines.OfType<HyperText>().Count(x => x.Color == Color.Blue));

                // A finger held on a link for several frames opens it once; links take input a
                // second after the screen is made.
                var link = lines.OfType<HyperText>().First();
                var output = new StringWriter();
                var console = Console.Out;
                Thread.Sleep(1000);
                // The Context class on this host writes each started intent to standard output, so
                // capturing the output shows what the tap sent.
                Console.SetOut(output);
                HoldTouch(link.Position + link.TextSize / 2, () => about.Update(Frame(16)));
                // The console is restored before the assertion, so a failure does not leave it
                // redirected.
                Console.SetOut(console);
                // Exactly one line appears: a single view intent carrying the link's address and
                // the new-task flag.
                Assert.Equal("StartActivity: action=android.intent.action.VIEW data=https://forest-painter.example flags=NewTask", output.ToString().Trim());
            });
        }
    }
}
