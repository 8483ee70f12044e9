/*
 * Hosts the game loop and a small state machine. The constructor keeps the platform object and
 * creates the graphics manager. Initialize switches to full-screen landscape and starts in a
 * MenuState. LoadContent requests the bird frames and one picture from the texture atlas. Each
 * Update realigns the viewport, swaps in any state queued by ChangeState and runs the current
 * state. Draw clears to black and wraps that state's drawing in one sprite batch.
 */
using System.Xml.Serialization;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ForestFlyer.Core.States;
using ForestFlyer.Core.Helpers;
using ForestFlyer.Core.Utils;
using ForestFlyer.Core.Interfaces;
using System.Diagnostics;
using System;

namespace ForestFlyer.Core
{
	public class ForestFlyerGame : Game
	{
		
		GraphicsDeviceManager graphics;
		SpriteBatch spriteBatch;

		/// <summary>
		/// The state that is updated and drawn every frame; it is replaced only at the start of
		/// Update.
		/// </summary>
		State actualState;
		/// <summary>
		/// A pending state that waits here until the next Update, then becomes actualState and is
		/// cleared.
		/// </summary>
		State nextState;
		public IPlatformSpecific PlatformSpecific;

		public readonly string Version = "0.9.1.0";

		public ForestFlyerGame( IPlatformSpecific platformSpecific )
		{
			GameDebug.Log($"Game .ctor ...");
			PlatformSpecific = platformSpecific;
			graphics = new GraphicsDeviceManager( this );
			GameDebug.Log($"Game .ctor done.");
		}

		public void ChangeState(State state)
		{
			// Only records the request. A state can call this from inside its own Update (for
			// example from a button click) and still finish that frame. If it is called twice
			// before the next Update, the last call wins.
			nextState = state;
		}

		public void androidScreenFix()
		{
			// When the display's title-safe area differs from the viewport in width or height, the
			// viewport is resized to that area. It is pushed down by the height difference: for a
			// viewport title-safe height of 1080 and a display height of 1000, the new viewport
			// starts at y=80 and is 1000 high. This runs every Update, so the viewport is
			// reapplied whenever the two diverge again.
			if (GraphicsDevice.Adapter.CurrentDisplayMode.TitleSafeArea.Width != GraphicsDevice.Viewport.Width || GraphicsDevice.Adapter.CurrentDisplayMode.TitleSafeArea.Height != GraphicsDevice.Viewport.Height)
			{
				var rect = new Rectangle(GraphicsDevice.Adapter.CurrentDisplayMode.TitleSafeArea.X,
										GraphicsDevice.Viewport.TitleSafeArea.Height - GraphicsDevice.Adapter.CurrentDisplayMode.TitleSafeArea.Height,
										GraphicsDevice.Adapter.CurrentDisplayMode.TitleSafeArea.Width,
										GraphicsDevice.Adapter.CurrentDisplayMode.TitleSafeArea.Height);

				GraphicsDevice.Viewport = new Viewport(rect);
				GameDebug.Log($"Android screen fixed.");
			}
		}


		protected override void Initialize()
		{
			GameDebug.Log( $"Initializating game..." );

			Content.RootDirectory = "Content";
			Window.AllowUserResizing = true;

			graphics.IsFullScreen = true;
			graphics.SupportedOrientations = DisplayOrientation.LandscapeLeft | DisplayOrientation.LandscapeRight;
			// Without ApplyChanges the full-screen and orientation settings above would not take
			// effect.
			graphics.ApplyChanges();

			spriteBatch = new SpriteBatch( GraphicsDevice );

			// The menu is built before base.Initialize, which is where the framework calls
			// LoadContent, so its constructor runs before the texture requests below.
			actualState = new MenuState( this, Content, GraphicsDevice );

			base.Initialize();

			GameDebug.Log( $"Game initialized." );
		}


		protected override void LoadContent()
		{
			GameDebug.Log( $"Loading content..." );

			// The returned textures are discarded; these calls are made only for their effect on
			// the shared atlas instance.
			TextureAtlas.GetInstance(Content).GetTexture("Entities/Birds/BrownBird_1");
			TextureAtlas.GetInstance(Content).GetTexture("Entities/Birds/BrownBird_2");
			TextureAtlas.GetInstance(Content).GetTexture("Entities/Birds/BrownBird_3");

			TextureAtlas.GetInstance(Content).GetTexture("Entities/Birds/BlackBird_1");
			TextureAtlas.GetInstance(Content).GetTexture("Entities/Birds/BlackBird_2");
			TextureAtlas.GetInstance(Content).GetTexture("Entities/Birds/BlackBird_3");
			
			TextureAtlas.GetInstance(Content).GetTexture("Entities/Birds/WhiteBird_1");
			TextureAtlas.GetInstance(Content).GetTexture("Entities/Birds/WhiteBird_2");
			TextureAtlas.GetInstance(Content).GetTexture("Entities/Birds/WhiteBird_3");
			
			TextureAtlas.GetInstance(Content).GetTexture("Entities/Birds/RedBird_1");
			TextureAtlas.GetInstance(Content).GetTexture("Entities/Birds/RedBird_2");
			TextureAtlas.GetInstance(Content).GetTexture("Entities/Birds/RedBird_3");
			
			TextureAtlas.GetInstance(Content).GetTexture("Entities/Birds/CardinalBird_1");
			TextureAtlas.GetInstance(Content).GetTexture("Entities/Birds/CardinalBird_2");
			TextureAtlas.GetInstance(Content).GetTexture("Entities/Birds/CardinalBird_3");
			
			TextureAtlas.GetInstance(Content).GetTexture("Images/DummyPicture");

			GameDebug.Log($"Content loaded.");
		}

		protected override void Update(GameTime gameTime)
		{
			// Any exception from the viewport fix, the state switch or the state's Update ends the
			// rest of that frame's Update. It is logged by message only, and the game keeps
			// running.
			try
			{
				androidScreenFix();

				if (nextState != null)
				{
					actualState = nextState;

					nextState = null;
				}

				actualState.Update(gameTime);

				base.Update(gameTime);
			}
			catch(Exception ex)
			{
				GameDebug.Log($"Exception during 'Update', ex:{ex.Message}");
			}
		}

		protected override void Draw(GameTime gameTime)
		{
			GraphicsDevice.Clear(Color.Black);

			// Deferred mode draws sprites in call order, so later draws in a state appear on top.
			// PointWrap samples nearest texels and wraps texture coordinates.
			spriteBatch.Begin(SpriteSortMode.Deferred, null, SamplerState.PointWrap, null, null, null, null);
			actualState.Draw(spriteBatch);
			spriteBatch.End();

			base.Draw(gameTime);
		}

		public void Exit()
		{
			// Ends the process at once, so no further Update, Draw or framework shutdown code
			// runs.
			Process.GetCurrentProcess().Kill();
		}
	}
}
