/*
 * Holds back a container's appearance until a condition read from its Tag is met, then tweens it
 * in by sliding, scaling or fading. ParseTag must run first with the game: it sets the transition,
 * trigger, delay, speed and buffer. After that, each Draw checks the positions of the active
 * players' current classes, or EnteredArena fires the trigger from outside. Until triggered the
 * container is not drawn. Afterwards the tweened posOverride and fadeOverride are applied to
 * position and opacity only while drawing.
 */
using System;
using JalmeVik;
using Microsoft.Xna.Framework;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
	internal class Trigger_ContainerObj : BrawlerContainerObj, ITriggerAnimObj
	{
		private enum TransType
		{
			None = 0x0,
			Left = 0x1,
			Right = 0x2,
			Up = 0x3,
			Down = 0x4,
			Fade = 0x5,
			Scale = 0x6
		}

		private enum TrigType
		{
			None = 0x0,
			EnterArena = 0x1,
			CameraPastRight = 0x2,
			CameraPastLeft = 0x3,
			CameraPastUp = 0x4,
			CameraPastDown = 0x5
		}

		private TrigType m_trigType;

		private TransType m_transType;

		private float m_delay;

		private float m_speed;

		/// <summary>
		/// Distance added to or subtracted from a player's coordinate before comparing it with the
		/// container's position in Draw.
		/// </summary>
		private float m_buffer;

		/// <summary>
		/// Starts true so containers without a transition draw at once; ParseTag clears it only
		/// when a transition code is present.
		/// </summary>
		private bool m_triggered;

		private Vector2 m_posOverride;

		/// <summary>
		/// Set when Tag is null or empty, making Draw skip all trigger and override handling.
		/// </summary>
		private bool m_tagEmpty;

		private GameController m_game;

		/// <summary>
		/// Multiplier on Opacity during Draw; 1 leaves opacity unchanged.
		/// </summary>
		private float m_fadeOverride = 1f;

		public float fadeOverride
		{
			get
			{
				return this.m_fadeOverride;
			}
			set
			{
				this.m_fadeOverride = value;
			}
		}

		public Vector2 posOverride
		{
			get
			{
				return this.m_posOverride;
			}
			set
			{
				this.m_posOverride = value;
			}
		}

		public float posOverrideX
		{
			get
			{
				return this.m_posOverride.X;
			}
			set
			{
				this.m_posOverride.X = value;
			}
		}

		public float posOverrideY
		{
			get
			{
				return this.m_posOverride.Y;
			}
			set
			{
				this.m_posOverride.Y = value;
			}
		}

		public Trigger_ContainerObj(string spriteName) : base(spriteName)
		{
			this.m_triggered = true;
			this.m_trigType = (TrigType.None);
			this.m_transType = (TransType.None);
			this.m_delay = 0f;
			this.m_speed = 1f;
			this.m_buffer = 200f;
		}

		/// <summary>
		/// Example: Tag "al; tr; d:0.5" becomes "AL;TR;D:0.5;". That sets a Left slide, a
		/// CameraPastRight trigger and a 0.5 delay. A code without ":" gets value 0, and unknown
		/// codes are only printed. Values are parsed with the game's culture.
		/// </summary>
		public void ParseTag(GameController game)
		{
			if (this.Tag != null && this.Tag != "")
			{
				string text = this.Tag;
				text = text.ToUpper();
				text = System.Text.RegularExpressions.Regex.Replace(text, "\\s+", "");
				if (text.Length > 0 && !text.EndsWith(";"))
					text += ";";
				// Each pass handles the segment before the first ';' and then cuts the text after
				// it, ending when no ';' remains.
				for (int num = text.IndexOf(';'); num != -1; text = text.Substring(num + 1), num = text.IndexOf(';'))
				{
					string text2 = text.Substring(0, num);
					string text3 = text2;
					float num2 = 0f;
					int num3 = text2.IndexOf(':');
					if (num3 != -1)
					{
						text3 = text2.Substring(0, num3);
						num2 = float.Parse(text2.Substring(num3 + 1).Trim(), System.Globalization.NumberStyles.Any, game.cultureInfo);
					}
					switch (text3)
					{
					case "AL":
						this.m_transType = (TransType.Left);
						continue;
					case "AR":
						this.m_transType = (TransType.Right);
						continue;
					case "AU":
						this.m_transType = (TransType.Up);
						continue;
					case "AD":
						this.m_transType = (TransType.Down);
						continue;
					case "AS":
						this.m_transType = (TransType.Scale);
						continue;
					case "AF":
						this.m_transType = (TransType.Fade);
						continue;
					case "TL":
						this.m_trigType = (TrigType.CameraPastLeft);
						continue;
					case "TR":
						this.m_trigType = (TrigType.CameraPastRight);
						continue;
					case "TU":
						this.m_trigType = (TrigType.CameraPastUp);
						continue;
					case "TD":
						this.m_trigType = (TrigType.CameraPastDown);
						continue;
					case "TA":
						this.m_trigType = (TrigType.EnterArena);
						continue;
					case "DR":
						// DR picks a random delay between 0 and the given value.
						this.m_delay = cs.Blit.RNG.get(128).RandomFloat(0f, num2);
						continue;
					case "D":
						this.m_delay = num2;
						continue;
					case "S":
						this.m_speed = num2;
						continue;
					case "B":
						this.m_buffer = num2;
						continue;
					}
					Console.WriteLine("Cannot find script code: " + text3);
				}
				// The game reference is kept only when a transition exists, since Draw uses it
				// only while untriggered.
				if (this.m_transType != TransType.None)
				{
					this.m_triggered = false;
					this.m_game = game;
				}
			}
			else
			{
				this.m_tagEmpty = true;
			}
		}

		public void EnteredArena()
		{
			if (this.m_triggered)
			{
				return;
			}
			if (this.m_trigType == TrigType.EnterArena)
			{
				this.Trigger();
			}
		}

		/// <summary>
		/// One-shot because of the m_triggered guard. Each slide first jumps away by 1000
		/// (vertical) or 2000 (horizontal) and tweens back by the same amount. Example: Left adds
		/// 2000 to posOverrideX, then tweens it by -2000 to its earlier value.
		/// </summary>
		private void Trigger()
		{
			if (this.m_triggered)
			{
				return;
			}
			this.m_triggered = true;
			switch (this.m_transType)
			{
			case TransType.Up:
				this.posOverrideY += 1000f;
				Tween.By(this, this.m_speed, Back.EaseOutSmall, new object[]
				{
					"delay",
					this.m_delay,
					"posOverrideY",
					-1000
				});
				return;
			case TransType.Down:
				this.posOverrideY -= 1000f;
				Tween.By(this, this.m_speed, Back.EaseOutSmall, new object[]
				{
					"delay",
					this.m_delay,
					"posOverrideY",
					1000
				});
				return;
			case TransType.Left:
				this.posOverrideX += 2000f;
				Tween.By(this, this.m_speed, Back.EaseOutSmall, new object[]
				{
					"delay",
					this.m_delay,
					"posOverrideX",
					-2000
				});
				return;
			case TransType.Right:
				this.posOverrideX -= 2000f;
				Tween.By(this, this.m_speed, Back.EaseOutSmall, new object[]
				{
					"delay",
					this.m_delay,
					"posOverrideX",
					2000
				});
				return;
			case TransType.Scale:
			{
				// Remembers the current scale, collapses to zero, and tweens back to the
				// remembered size.
				Vector2 scale = base.Scale;
				base.Scale = Vector2.Zero;
				Tween.To(this, this.m_speed, Back.EaseOut, new object[]
				{
					"delay",
					this.m_delay,
					"ScaleX",
					scale.X,
					"ScaleY",
					scale.Y
				});
				return;
			}
			case TransType.Fade:
				// fadeOverride restarts at 0 and is tweened up to the container's current Opacity.
				this.fadeOverride = 0f;
				Tween.To(this, this.m_speed, Quad.EaseOut, new object[]
				{
					"delay",
					this.m_delay,
					"fadeOverride",
					base.Opacity
				});
				break;
			default:
				return;
			}
		}

		public override void Draw(Camera2D camera, float elapsedSeconds)
		{
			if (this.m_tagEmpty)
			{
				base.Draw(camera, elapsedSeconds);
				return;
			}
			// For the directional triggers, the first active player whose buffered coordinate
			// passes the container fires Trigger. Example: CameraPastRight with buffer 200,
			// container X 1000 and player X 850 gives 1050 > 1000, so it fires.
			if (!this.m_triggered)
			{
				switch (this.m_trigType)
				{
				case TrigType.CameraPastUp:
					for (int i = 0; i < this.m_game.PlayerManager.activePlayerArray_count; i++)
					{
						PlayerObj playerObj = this.m_game.PlayerManager.activePlayerArray[i];
						if (playerObj.currentPlayerClass.Y - this.m_buffer < base.Y)
						{
							this.Trigger();
							break;
						}
					}
					break;
				case TrigType.CameraPastDown:
					for (int j = 0; j < this.m_game.PlayerManager.activePlayerArray_count; j++)
					{
						PlayerObj playerObj2 = this.m_game.PlayerManager.activePlayerArray[j];
						if (playerObj2.currentPlayerClass.Y + this.m_buffer > base.Y)
						{
							this.Trigger();
							break;
						}
					}
					break;
				case TrigType.CameraPastLeft:
					for (int k = 0; k < this.m_game.PlayerManager.activePlayerArray_count; k++)
					{
						PlayerObj playerObj3 = this.m_game.PlayerManager.activePlayerArray[k];
						if (playerObj3.currentPlayerClass.X - this.m_buffer < base.X)
						{
							this.Trigger();
							break;
						}
					}
					break;
				case TrigType.CameraPastRight:
					for (int l = 0; l < this.m_game.PlayerManager.activePlayerArray_count; l++)
					{
						PlayerObj playerObj4 = this.m_game.PlayerManager.activePlayerArray[l];
						if (playerObj4.currentPlayerClass.X + this.m_buffer > base.X)
						{
							this.Trigger();
							break;
						}
					}
					break;
				}
			}
			// Untriggered containers are not drawn. The override values are added only for this
			// Draw and then reverted, so tweens never alter the stored position or opacity.
			if (this.m_triggered)
			{
				Vector2 position = this.m_position;
				this.m_position += this.posOverride;
				float opacity = base.Opacity;
				base.Opacity *= this.fadeOverride;
				base.Draw(camera, elapsedSeconds);
				this.m_position = position;
				base.Opacity = opacity;
			}
		}

		/// <summary>
		/// Drops the game reference; the IsDisposed guard makes repeat calls do nothing.
		/// </summary>
		public override void Dispose()
		{
			if (!base.IsDisposed)
			{
				this.m_game = null;
				base.Dispose();
			}
		}
	}
}
