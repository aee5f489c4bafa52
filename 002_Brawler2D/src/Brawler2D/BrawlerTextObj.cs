/*
 * Draws a text label that can follow a game object, count down as a timer, and shift its position
 * and size by offsets chosen per font and per language. The font-change methods call
 * SetFontOffsets, which sets a size and pixel offset for the font in use. The FontSize setter
 * combines that size offset with the current language's entry. UpdateDraw must run each frame: it
 * follows the target, ticks the timer, adds the offsets to the position only while drawing, then
 * restores it. DrawSprites then places and draws each glyph sprite, lifting text for non-default
 * languages and for logographic fonts.
 */
using System.Collections.Generic;
using JalmeVik;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
	public class BrawlerTextObj : SpriteTextObj
	{
		private GameObj m_target;

		private Vector2 m_targetOffset;

		private bool m_isResourcePooled;

		private bool m_isTimer;

		protected string m_defaultFontName;

		/// <summary>
		/// Set per font by SetFontOffsets and added to the font size only inside the FontSize
		/// setter.
		/// </summary>
		private float m_sizeOffset;

		/// <summary>
		/// Pixel nudge for the current font, applied in UpdateDraw only for the duration of Draw.
		/// </summary>
		private Vector2 m_posOffset;

		private float m_defaultFontSize;

		public bool checkDisplacement;

		private bool m_isLogographic;

		/// <summary>
		/// False means m_isLogographic is stale; every font-change method clears it so the next
		/// read compares the new font name.
		/// </summary>
		private bool m_cacheIsLogographic;

		/// <summary>
		/// Per language, X and Y are pixel offsets added when drawing, and Z is a font-size offset
		/// used by the FontSize setter.
		/// </summary>
		private Dictionary<LanguageType, Vector3> m_localeOffsetDict;

		/// <summary>
		/// True only if the current language had an entry at the last LocaleOffsetDictBuilder call;
		/// locale_builder_x and locale_builder_y cache that entry's X and Y.
		/// </summary>
		private bool use_locale_builder;

		private float locale_builder_x;

		private float locale_builder_y;

		/// <summary>
		/// The getter returns the requested size, not the applied one. Example: set to 20 with font
		/// "Banger35" (size offset 1) and a current-language Z of -2 gives base.FontSize 19.
		/// Offsets are read only when the setter runs.
		/// </summary>
		public override float FontSize
		{
			get
			{
				return this.m_defaultFontSize;
			}
			set
			{
				this.m_defaultFontSize = value;
				if (this.m_localeOffsetDict != null && this.m_localeOffsetDict.ContainsKey(LocaleBuilder.languageType))
				{
					base.FontSize = this.m_defaultFontSize + this.m_sizeOffset + this.m_localeOffsetDict[LocaleBuilder.languageType].Z;
					return;
				}
				base.FontSize = this.m_defaultFontSize + this.m_sizeOffset;
			}
		}

		/// <summary>
		/// Reads and writes the stored position, which never includes the font or locale offsets
		/// because UpdateDraw removes them after drawing.
		/// </summary>
		public Vector2 PositionNoOffset
		{
			get
			{
				return base.Position;
			}
			set
			{
				base.Position = value;
			}
		}

		public string defaultFontName
		{
			get
			{
				return this.m_defaultFontName;
			}
		}

		public string locStringID { get; set; }

		public bool isPaused { get; set; }

		public bool isTimer
		{
			get
			{
				return this.m_isTimer;
			}
			set
			{
				this.m_isTimer = value;
			}
		}

		public bool isResourcePooled
		{
			get
			{
				return this.m_isResourcePooled;
			}
			set
			{
				this.m_isResourcePooled = value;
			}
		}

		public GameObj target
		{
			get
			{
				return this.m_target;
			}
			set
			{
				this.m_target = value;
			}
		}

		public Vector2 targetOffset
		{
			get
			{
				return this.m_targetOffset;
			}
			set
			{
				this.m_targetOffset = value;
			}
		}

		public float targetOffsetX
		{
			get
			{
				return this.m_targetOffset.X;
			}
			set
			{
				this.m_targetOffset.X = value;
			}
		}

		public float targetOffsetY
		{
			get
			{
				return this.m_targetOffset.Y;
			}
			set
			{
				this.m_targetOffset.Y = value;
			}
		}

		public override bool IsLogographicText
		{
			get
			{
				if (!this.m_cacheIsLogographic)
				{
					this.m_cacheIsLogographic = true;
					this.m_isLogographic = (base.FontName == "NotoSans35CJK");
				}
				return this.m_isLogographic;
			}
		}

		public BrawlerTextObj(string fontName) : base(fontName)
		{
			this.m_defaultFontName = fontName;
			this.SetFontOffsets(fontName);
			this.m_localeOffsetDict = new Dictionary<LanguageType, Vector3>();
			this.use_locale_builder = false;
		}

		/// <summary>
		/// Adds or replaces the language's entry, then rebuilds the cached x/y so the current
		/// language's position shift applies from the next UpdateDraw.
		/// </summary>
		public void AddLocaleOffset(Vector2 posOffset, float sizeOffset, LanguageType language)
		{
			if (!this.m_localeOffsetDict.ContainsKey(language))
			{
				this.m_localeOffsetDict.Add(language, new Vector3(posOffset.X, posOffset.Y, sizeOffset));
			}
			else
			{
				this.m_localeOffsetDict[language] = new Vector3(posOffset.X, posOffset.Y, sizeOffset);
			}
			this.LocaleOffsetDictBuilder();
		}

		public void ClearLocaleOffsets()
		{
			this.m_localeOffsetDict.Clear();
			this.use_locale_builder = false;
		}

		/// <summary>
		/// Leaves m_defaultFontName untouched and uses the given font without mapping it through
		/// LocaleBuilder.
		/// </summary>
		public void ChangeFontIgnoreLanguage(string fontName)
		{
			this.m_cacheIsLogographic = false;
			this.SetFontOffsets(fontName);
			base.ChangeFont(fontName);
		}

		/// <summary>
		/// Records the unmapped name as the default, which CreateClone uses, then loads the
		/// language-specific font returned by LocaleBuilder.GetLanguageFont.
		/// </summary>
		public new void ChangeFont(string fontName)
		{
			this.m_cacheIsLogographic = false;
			this.m_defaultFontName = fontName;
			string languageFont = LocaleBuilder.GetLanguageFont(fontName);
			this.SetFontOffsets(languageFont);
			base.ChangeFont(languageFont);
		}

		/// <summary>
		/// Same as ChangeFont but keeps the existing default font name.
		/// </summary>
		public void ChangeFontNoDefault(string fontName)
		{
			this.m_cacheIsLogographic = false;
			string languageFont = LocaleBuilder.GetLanguageFont(fontName);
			this.SetFontOffsets(languageFont);
			base.ChangeFont(languageFont);
		}

		/// <summary>
		/// Both offsets are reset first, so a font not matched below gets none. The RobotoSlab X
		/// shift depends on TextAlign at the time of this call.
		/// </summary>
		private void SetFontOffsets(string fontName)
		{
			this.m_sizeOffset = 0f;
			this.m_posOffset = Vector2.Zero;
			string text = fontName;
			if (text != null)
			{
				if (text == "Banger35" || text == "Banger10")
				{
					this.m_sizeOffset = 1f;
					return;
				}
				if (text == "NotoSans35")
				{
					this.m_sizeOffset = -1f;
					this.m_posOffset.Y = 1f;
					return;
				}
				if (text == "RobotoSlab35" || text == "RobotoSlab15")
				{
					this.m_posOffset.Y = -1f;
					if (base.TextAlign != TextAlign.Center)
					{
						this.m_posOffset.X = -2f;
					}
				}
			}
		}

		public void UpdateDraw(Camera2D camera, float elapsedSeconds)
		{
			if (this.target != null)
			{
				// A PlayerClassObj target that has gone inactive is replaced with its player's
				// current class, so the label keeps following that player; other inactive targets
				// are still followed.
				if (!this.target.Active)
				{
					PlayerClassObj playerClassObj = this.target as PlayerClassObj;
					if (playerClassObj != null)
					{
						this.target = playerClassObj.player.currentPlayerClass;
					}
				}
				this.X = this.target.X + this.targetOffsetX;
				// Places the label at the target's top edge by subtracting the anchor scaled by
				// the target's vertical scale.
				this.Y = this.target.Y - this.target.AnchorY * this.target.ScaleY + this.targetOffsetY;
				if (this.checkDisplacement)
				{
					EnemyObj enemyObj = this.target as EnemyObj;
					if (enemyObj != null)
					{
						this.Position += enemyObj.inAirOffset;
					}
				}
			}
			// The timer keeps its remaining seconds in m_acceleration.X. Example: 1.5 left with
			// 0.016 elapsed gives 1.484, shown as "1.48". On reaching zero it clamps, stops the
			// timer and deactivates the object.
			if (this.m_isTimer && !this.isPaused)
			{
				this.m_acceleration.X = this.m_acceleration.X - elapsedSeconds;
				if (this.m_acceleration.X <= 0f)
				{
					this.m_acceleration.X = 0f;
					this.m_isTimer = false;
					base.Active = false;
				}
				base.Text = BrawlerHelper.BlitSingleFormatHelper(this.m_acceleration.X, "0.##");
			}
			// Saving and restoring the position keeps the offsets from piling up frame after
			// frame.
			float x = this.m_position.X;
			float y = this.m_position.Y;
			this.m_position.X = this.m_position.X + this.m_posOffset.X;
			this.m_position.Y = this.m_position.Y + this.m_posOffset.Y;
			if (this.use_locale_builder)
			{
				this.m_position.X = this.m_position.X + this.locale_builder_x;
				this.m_position.Y = this.m_position.Y + this.locale_builder_y;
			}
			this.Draw(camera, elapsedSeconds);
			this.m_position.Y = y;
			this.m_position.X = x;
		}

		private void LocaleOffsetDictBuilder()
		{
			if (this.m_localeOffsetDict != null && this.m_localeOffsetDict.ContainsKey(LocaleBuilder.languageType))
			{
				Vector3 vector = this.m_localeOffsetDict[LocaleBuilder.languageType];
				this.locale_builder_x = vector.X;
				this.locale_builder_y = vector.Y;
				this.use_locale_builder = true;
				return;
			}
			this.use_locale_builder = false;
		}

		/// <summary>
		/// Forces whole-pixel movement for logographic text during this draw, then restores the
		/// previous setting at the end.
		/// </summary>
		protected override void DrawSprites(Camera2D camera, float elapsedSeconds)
		{
			bool forceWholeMovements = base.forceWholeMovements;
			if (this.IsLogographicText)
			{
				base.forceWholeMovements = true;
			}
			Vector2 zero = Vector2.Zero;
			// Any language other than enum value 0 lifts every glyph by 2 pixels.
			if (LocaleBuilder.languageType != 0)
			{
				zero.Y -= 2f;
			}
			for (int i = 0; i < this.m_spriteList.Count; i++)
			{
				SpriteObj spriteObj = this.m_spriteList[i];
				if (spriteObj.Active)
				{
					if (!base.isTypewriting)
					{
						spriteObj.Visible = this.Visible;
					}
					spriteObj.Opacity = base.AbsOpacity;
					spriteObj.Rotation = this.Rotation;
					if (this.Rotation == 0f)
					{
						// The anchor is scaled by the internal font scale and absolute scale so it
						// matches the glyph offsets. With rotation, the same offset is rotated
						// about AbsPosition.
						spriteObj.Position = base.AbsPosition + this.m_spritePosOffset[i] + zero - this.Anchor * base.internalFontScale * base.AbsScale;
					}
					else
					{
						spriteObj.Position = base.AbsPosition + CDGMath.RotatedPoint(this.m_spritePosOffset[i] + zero - this.Anchor * base.internalFontScale * base.AbsScale, this.Rotation);
					}
					if (this.IsLogographicText)
					{
						spriteObj.Y += 1f;
					}
					// While typewriting, a glyph is shown only when the typed string's length
					// exceeds the sprite's Orientation value.
					if (base.isTypewriting)
					{
						int length = this.m_typewriterString.Length;
						if (length > spriteObj.Orientation)
						{
							spriteObj.Visible = true;
						}
						else
						{
							spriteObj.Visible = false;
						}
					}
					// The sprite's own scale is restored after drawing so spriteScale does not
					// compound on later frames.
					Vector2 scale = spriteObj.Scale;
					spriteObj.Scale *= base.spriteScale;
					spriteObj.Draw(camera, elapsedSeconds);
					spriteObj.Scale = scale;
				}
			}
			base.forceWholeMovements = forceWholeMovements;
		}

		/// <summary>
		/// Guarded by IsDisposed, so repeat calls do nothing; it also removes the label from
		/// LocaleBuilder's refresh list.
		/// </summary>
		public override void Dispose()
		{
			if (!base.IsDisposed)
			{
				this.m_target = null;
				LocaleBuilder.RemoveFromTextRefreshList(this);
				this.m_localeOffsetDict.Clear();
				this.m_localeOffsetDict = null;
				this.use_locale_builder = false;
				base.Dispose();
			}
		}

		/// <summary>
		/// The clone starts from the default font name. For a non-zero language, the mapped font is
		/// then loaded without changing that default.
		/// </summary>
		public override GameObj CreateClone()
		{
			BrawlerTextObj brawlerTextObj = new BrawlerTextObj(this.m_defaultFontName);
			if (LocaleBuilder.languageType != 0)
			{
				brawlerTextObj.ChangeFontNoDefault(this.m_defaultFontName);
			}
			this.PopulateClone(brawlerTextObj);
			return brawlerTextObj;
		}

		public override void PopulateClone(object obj)
		{
			base.PopulateClone(obj);
			BrawlerTextObj brawlerTextObj = obj as BrawlerTextObj;
			brawlerTextObj.target = this.target;
			brawlerTextObj.targetOffset = this.targetOffset;
			brawlerTextObj.isResourcePooled = this.isResourcePooled;
			brawlerTextObj.isTimer = this.isTimer;
			brawlerTextObj.locStringID = this.locStringID;
			brawlerTextObj.isPaused = this.isPaused;
			// The clone joins the refresh list only if the source is on it. Copying offsets
			// through AddLocaleOffset rebuilds the clone's cached x/y for the current language.
			if (LocaleBuilder.TextRefreshListContains(this))
			{
				LocaleBuilder.AddToTextRefreshList(brawlerTextObj);
			}
			foreach (KeyValuePair<LanguageType, Vector3> current in this.m_localeOffsetDict)
			{
				brawlerTextObj.AddLocaleOffset(new Vector2(current.Value.X, current.Value.Y), current.Value.Z, current.Key);
			}
		}
	}
}
