/*
 * Gives a single sprite the same mouse hit-testing as the clickable container. Its cached hit box
 * is refreshed on any scale or sprite change, and HandleInputClickCheck sets the hover and click
 * flags from it. The controller it reads input and screen scale from can be swapped with
 * SetGameController. Clones share that controller and copy the click-bounds adjustment.
 */
using System;
using JalmeVik;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
	public class ClickableSpriteObj : BrawlerSpriteObj
	{
		private GameController m_game;

		protected bool m_highlighted;

		protected bool m_clicked;

		private CDGRect m_bounds;

		public CDGRect clickBoundsMod { get; set; }

		public byte clickID { get; set; }

		public bool clickEnabled { get; set; }

		public bool highlighted
		{
			get
			{
				if (!this.clickEnabled)
				{
					return false;
				}
				return this.m_highlighted;
			}
		}

		public bool clicked
		{
			get
			{
				if (!this.clickEnabled)
				{
					return false;
				}
				return this.m_clicked;
			}
		}

		public override Vector2 Scale
		{
			get
			{
				return base.Scale;
			}
			set
			{
				base.Scale = value;
				this.m_bounds = this.SpriteBounds;
			}
		}

		public override float ScaleX
		{
			get
			{
				return base.ScaleX;
			}
			set
			{
				base.ScaleX = value;
				this.m_bounds = this.SpriteBounds;
			}
		}

		public override float ScaleY
		{
			get
			{
				return base.ScaleY;
			}
			set
			{
				base.ScaleY = value;
				this.m_bounds = this.SpriteBounds;
			}
		}

		/// <summary>
		/// Replaces the controller that HandleInputClickCheck reads screen scale and input from. It
		/// must be non-null before that check runs, since the check dereferences it.
		/// </summary>
		public void SetGameController(GameController game)
		{
			this.m_game = game;
		}

		public ClickableSpriteObj(GameController game, string spriteName) : base(spriteName)
		{
			this.m_game = game;
			clickEnabled = true;
		}

		public override void ChangeSprite(string spriteName)
		{
			base.ChangeSprite(spriteName);
			this.m_bounds = this.SpriteBounds;
		}

		public void HandleInputClickCheck()
		{
			// Flags are reset on each call, so clicked is true only on the frame the left button
			// goes down over the box.
			this.m_clicked = false;
			this.m_highlighted = false;
			float physicalScaleX = this.m_game.ScreenManager.virtualScreen.physicalScaleX;
			float physicalScaleY = this.m_game.ScreenManager.virtualScreen.physicalScaleY;
			CDGRect cDGRect = new CDGRect(base.AbsX + this.m_bounds.X + this.clickBoundsMod.X, base.AbsY + this.m_bounds.Y + this.clickBoundsMod.Y, this.m_bounds.Width + this.clickBoundsMod.Width, this.m_bounds.Height + this.clickBoundsMod.Height);
			Vector2 mousePos = this.m_game.InputMap.GetMousePos();
			// The cursor is divided by the physical screen scale before the test; for example, 600
			// at scale 1.5 becomes 400.
			mousePos.X *= 1f / physicalScaleX;
			mousePos.Y *= 1f / physicalScaleY;
			if (cDGRect.Contains(mousePos))
			{
				this.m_highlighted = true;
				if (this.m_game.InputManager.MouseLeftJustPressed())
				{
					this.m_clicked = true;
				}
			}
		}

		public override void Dispose()
		{
			// The guard makes repeat calls do nothing, so the controller is released and the base
			// disposed only once.
			if (!base.IsDisposed)
			{
				this.m_game = null;
				base.Dispose();
			}
		}

		public override GameObj CreateClone()
		{
			ClickableSpriteObj clickableSpriteObj = new ClickableSpriteObj(this.m_game, this.spriteName);
			this.PopulateClone(clickableSpriteObj);
			return clickableSpriteObj;
		}

		/// <summary>
		/// Copies clickBoundsMod after the base copy, so the clone's hit box gets the same
		/// adjustment as this one.
		/// </summary>
		public override void PopulateClone(object obj)
		{
			base.PopulateClone(obj);
			ClickableSpriteObj clickableSpriteObj = obj as ClickableSpriteObj;
			clickableSpriteObj.clickBoundsMod = this.clickBoundsMod;
		}
	}
}
