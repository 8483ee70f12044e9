using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using ForestFlyer.AndroidPlatform.Specifics;
using ForestFlyer.Core;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

namespace ForestFlyer.Tests
{
    /// <summary>
    /// One game for all tests, created as Activity1 creates it and run for one frame. MonoGame's
    /// graphics work only on the thread that made the game, so every call on it goes through Run.
    /// HOME is a fresh folder, so Scores.xml is never a real one.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        private readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        private readonly Thread thread;
        private readonly string home;

        public ForestFlyerGame Game { get; private set; }

        public GameFixture()
        {
            home = Directory.CreateTempSubdirectory("forestflyer-tests").FullName;
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            Environment.SetEnvironmentVariable("HOME", home);

            thread = new Thread(() =>
            {
                foreach (var action in work.GetConsumingEnumerable())
                {
                    action();
                }
            });
            thread.Start();

            Run(() =>
            {
                Game = new ForestFlyerGame(new AndroidSpecific());
                Game.RunOneFrame();
            });
        }

        public void Run(Action action)
        {
            ExceptionDispatchInfo error = null;
            using var done = new ManualResetEventSlim();
            work.Add(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    error = ExceptionDispatchInfo.Capture(ex);
                }
                done.Set();
            });
            done.Wait();
            error?.Throw();
        }

        /// <summary>
        /// Reads a private field, so a test sees the state as the game's own code left it.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            for (var type = owner.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>
        /// Holds a finger at one point for five frames and lifts it, handing each touch to
        /// MonoGame's own touch panel as the platform does; update runs the screen a frame.
        /// </summary>
        public static void HoldTouch(Vector2 position, Action update)
        {
            var window = typeof(TouchPanel).GetField("PrimaryWindow", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            var panel = Field<object>(window, "TouchPanelState");
            var addEvent = panel.GetType().GetMethod("AddEvent", BindingFlags.Instance | BindingFlags.NonPublic, new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) });

            addEvent.Invoke(panel, new object[] { 1, TouchLocationState.Pressed, position });
            for (var i = 0; i < 5; i++)
            {
                update();
            }
            addEvent.Invoke(panel, new object[] { 1, TouchLocationState.Released, position });
            update();
            update();
        }

        public void Dispose()
        {
            Run(() => Game.Dispose());
            work.CompleteAdding();
            thread.Join();
            Directory.Delete(home, true);
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
