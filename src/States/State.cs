using ForestFlyer.Core.Backgrounds;
using ForestFlyer.Core.Common;
using ForestFlyer.Core.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;

namespace ForestFlyer.Core.States
{
	/// <summary>
	/// Abstract base class, inherit from this class to create a State for the game state machine...
	/// </summary>
	public abstract class State : GraphicsObjectBase
	{
		/// <summary>
		/// Store the date where current state was created...
		/// </summary>
		protected DateTime dateTimeOfCreation;

		/// <summary>
		/// Auxiliar flag to help the backButton (Escape or OnScreen Back) to trigger just once...
		/// </summary>
		protected bool wasBackButtonKeyDown = false;

		protected ForestFlyerGame game;

		protected Background background;

		protected List<Control> controls;
		
		public State(ForestFlyerGame game, ContentManager contentManager, GraphicsDevice graphicsDevice) : base(contentManager, graphicsDevice)
		{
			this.dateTimeOfCreation = DateTime.Now;
			this.game = game;
			this.controls = new List<Control>();
		}

		protected abstract void backAction();
		
		public override void Update(GameTime gameTime)
		{
			// Back input is ignored for the first 500 ms, so a press that opened this state does
			// not at once leave it.
			if (this.dateTimeOfCreation.AddMilliseconds(500) < DateTime.Now)
			{
				//When Escape (or OnScreen Back) are pressed the return command will be executed once...
				if ((Keyboard.GetState().IsKeyDown(Keys.Escape) == true && this.wasBackButtonKeyDown == false) || GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed && this.wasBackButtonKeyDown == false)
				{
					// Escape only arms the action; it fires on key release, so a held key acts
					// once.
					this.wasBackButtonKeyDown = true;
				}

				// The gamepad Back button fires while held once armed, so it can trigger on
				// consecutive frames.
				if ((Keyboard.GetState().IsKeyUp(Keys.Escape) == true && this.wasBackButtonKeyDown == true) || GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed && this.wasBackButtonKeyDown == true)
				{
					this.backAction();
				}
			}

			// Background may be null here; subclasses set it after this base constructor.
			this.background?.Update(gameTime);

			foreach(var control in controls)
			{
				control.Update(gameTime);
			}
		}
	}
}
