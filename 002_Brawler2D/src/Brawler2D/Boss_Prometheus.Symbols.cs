/*
 * Runs the Prometheus boss's spell actions: casting one to four symbols, the lightning patterns
 * two of them trigger, the four-way explosion, the teleporter portal, dodging and the jump attack.
 * A symbol cast creates a fading symbol sprite, applies that symbol's effect, sets
 * m_symbolCastCounter, and on multi-symbol casts blends the symbols' colours into the background
 * through ChangeBGColour. Lightning is scheduled, not immediate: the Go and Toh casts queue
 * CreateLightningReticle calls with Tweener delays, and each reticle queues CreateLightningStrike
 * after its own duration. Because of that delay, every stage checks CurrentHealth again before
 * acting. The teleporter is a single shared sprite in m_teleporterSprite, so each CreateTeleporter
 * call must be matched by a DestroyTeleporter before the next one.
 */
using System;
using JalmeVik;
using Brawler2D;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Tweener;
using Tweener.Ease;
using InputSystem2;
using Microsoft.Xna.Framework.Media;
using static BlitNet; 

namespace Brawler2D
{
    public partial class Boss_Prometheus : Occlusion_EnemyObj, IGoldDropEnemyObj, IDodgableObj
    {
        #region Symbol Casting

        /// <summary>
        /// Shows one symbol and runs its effect. xOffset is the symbol's horizontal offset from
        /// m_dummyTarget before the zoom correction is applied. The method sets castingSymbol and
        /// m_currentSymbolType and leaves them set. It also sets m_symbolCastCounter to that
        /// symbol's shout duration. A symbol value that matches no case still gets a hologram
        /// sprite, but it gets no effect and no counter change.
        /// </summary>
        public void CastSymbol(SymbolType symbol, float xOffset)
        {
            castingSymbol = true;
            m_currentSymbolType = symbol;
            // The sprite starts from the hologram image and is switched to the symbol's own image
            // in the switch below. Its removal is left to the DestroyObj end handler rather than
            // to automatic cleanup.
            BrawlerSpriteObj sprite = Game.SpriteManager.GetFGSprite("PromSymbol_G_Hologram_01");
            sprite.disableAutoKill = true;

            // Dividing by the camera zoom keeps the on-screen size constant. For example, a scale
            // of 2 at zoom 2 becomes 1 in world units. The offset below is corrected the same way.
            sprite.Scale = new Vector2(m_castSymbolScale * (1 / Game.Camera.Zoom));
            xOffset *= (1 / Game.Camera.Zoom);
            // This only sets the starting point. From then on the sprite is placed relative to
            // m_dummyTarget using targetOffset.
            sprite.Position = Position - Anchor;

            sprite.Opacity = 1; sprite.TextureColor = Color.White;
            sprite.target = m_dummyTarget;
            sprite.targetOffset = new Vector2(xOffset, 0);

            // The sprite stays fully visible for m_castSymbolAppearanceDuration seconds and then
            // fades to 0 over 0.15 s. The end handler on this tween returns it to the sprite
            // manager's FG pool.
            Tweener.Tween.To(sprite, 0.15f, Tweener.Tween.EaseNone, "delay", m_castSymbolAppearanceDuration, "Opacity", 0);
            Tweener.Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteFG, sprite);

            switch (symbol)
            {
                case SymbolType.ANO:
                    sprite.ChangeSprite("UI_Prom_A_Sharp_Sprite");
                    // The ANO symbol buffs the boss itself, with Haste and PowerBoost for the same
                    // m_anoBuffDuration.
                    ApplyStatusEffect(this, StatusEffect.Haste, m_anoBuffDuration, true);
                    ApplyStatusEffect(this, StatusEffect.PowerBoost, m_anoBuffDuration, true);
                    m_symbolCastCounter = m_anoCastShoutDuration;
                    break;
                case SymbolType.CEYO:
                    sprite.ChangeSprite("UI_Prom_C_Sharp_Sprite");
                    m_symbolCastCounter = m_ceyoCastShoutDuration;
                    CastSpell(SpellType.Dragon);
                    break;
                case SymbolType.GO:
                    sprite.ChangeSprite("UI_Prom_G_Sharp_Sprite");
                    m_symbolCastCounter = m_goCastShoutDuration;
                    CastGoLightning();
                    break;
                case SymbolType.TOH:
                    sprite.ChangeSprite("UI_Prom_T_Sharp_Sprite");
                    m_symbolCastCounter = m_tohCastShoutDuration;
                    CastTohLightning();
                    break;
                default:
                    break;
            }

            // Any symbol other than the enum's default value also gets the expanding frost aura
            // and the shared cast sound.
            if (symbol != default(SymbolType))
            {
                // Frost Aura stuff
                BrawlerSpriteObj frostAura = Game.SpriteManager.GetFGSprite("Frost_Aura");
                frostAura.disableAutoKill = true;

                frostAura.Scale = new Vector2(1);
                // The aura is placed 140 units above Position - Anchor.
                frostAura.Position = Position - Anchor - new Vector2(0, 140);
                frostAura.Opacity = 1;

                // Both tweens end together at 0.3 s: the scale grows to 15 over 0.3 s, while the
                // fade waits 0.15 s and then runs for 0.15 s. The end handler is attached to the
                // fade, because it is the last tween added.
                Tweener.Tween.To(frostAura, 0.3f, Tweener.Tween.EaseNone, "ScaleX", 15, "ScaleY", 15);
                Tweener.Tween.To(frostAura, 0.15f, Tweener.Tween.EaseNone, "delay", 0.15f, "Opacity", 0);
                Tweener.Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteFG, frostAura);

                GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_ceyo", this);
            }
        }

        /// <summary>
        /// Picks one random symbol, casts it centred with no offset, and tints the background with
        /// that symbol's colour unchanged.
        /// </summary>
        public void CastOneSymbol()
        {
            Vector3 newColour = new Vector3(0, 0, 0);

            int symbolNum = cs.Blit.RNG.@get(207).RandomInt(0, 3);

            switch (symbolNum)
            {
                case 0:
                    CastSymbol(SymbolType.ANO, 0);
                    newColour += m_AnoColour;
                    break;
                case 1:
                    CastSymbol(SymbolType.CEYO, 0);
                    newColour += m_CeyoColour;
                    break;
                case 2:
                    CastSymbol(SymbolType.GO, 0);
                    newColour += m_GoColour;
                    break;
                case 3:
                    CastSymbol(SymbolType.TOH, 0);
                    newColour += m_TohColour;
                    break;
            }

            // With a single symbol there is nothing to average, so the colour components go
            // straight to bytes.
            ChangeBGColour((byte)newColour.X, (byte)newColour.Y, (byte)newColour.Z);
        }

        /// <summary>
        /// Casts two different random symbols, one offset to the left and one to the right by
        /// m_symbolOffset. The background colour is the mean of their two colours.
        /// </summary>
        public void CastTwoSymbols()
        {
            Vector3 newColour = new Vector3(0, 0, 0);

            int symbolNum1 = cs.Blit.RNG.@get(208).RandomInt(0, 3);
            int symbolNum2 = cs.Blit.RNG.@get(209).RandomInt(0, 3);

            // The second symbol is rerolled until it differs from the first, so the same symbol is
            // never cast twice in one volley.
            while (symbolNum2 == symbolNum1)
            {
                symbolNum2 = cs.Blit.RNG.@get(210).RandomInt(0, 3);
            }

            switch (symbolNum1)
            {
                case 0:
                    CastSymbol(SymbolType.ANO, m_symbolOffset * -1);
                    newColour += m_AnoColour;
                    break;
                case 1:
                    CastSymbol(SymbolType.CEYO, m_symbolOffset * -1);
                    newColour += m_CeyoColour;
                    break;
                case 2:
                    CastSymbol(SymbolType.GO, m_symbolOffset * -1);
                    newColour += m_GoColour;
                    break;
                case 3:
                    CastSymbol(SymbolType.TOH, m_symbolOffset * -1);
                    newColour += m_TohColour;
                    break;
            }

            switch (symbolNum2)
            {
                case 0:
                    CastSymbol(SymbolType.ANO, m_symbolOffset);
                    newColour += m_AnoColour;
                    break;
                case 1:
                    CastSymbol(SymbolType.CEYO, m_symbolOffset);
                    newColour += m_CeyoColour;
                    break;
                case 2:
                    CastSymbol(SymbolType.GO, m_symbolOffset);
                    newColour += m_GoColour;
                    break;
                case 3:
                    CastSymbol(SymbolType.TOH, m_symbolOffset);
                    newColour += m_TohColour;
                    break;
            }

            // Halving the summed colour gives the mean. For example, (200,0,0) + (0,100,0) =
            // (200,100,0), which becomes (100,50,0).
            ChangeBGColour((byte)(newColour.X / 2f), (byte)(newColour.Y / 2f), (byte)(newColour.Z / 2f));
        }

        /// <summary>
        /// Casts three different random symbols. The first goes in the centre and the other two at
        /// -1.5 and +1.5 times m_symbolOffset. The background is set to the mean of the three
        /// colours.
        /// </summary>
        public void CastThreeSymbols()
        {
            Vector3 newColour = new Vector3(0, 0, 0);

            int symbolNum1 = cs.Blit.RNG.@get(211).RandomInt(0, 3);
            int symbolNum2 = cs.Blit.RNG.@get(212).RandomInt(0, 3);
            int symbolNum3 = cs.Blit.RNG.@get(213).RandomInt(0, 3);

            while (symbolNum2 == symbolNum1)
            {
                symbolNum2 = cs.Blit.RNG.@get(214).RandomInt(0, 3);
            }

            // The third symbol is rerolled until it matches neither earlier pick, which leaves
            // exactly one symbol unused.
            while (symbolNum3 == symbolNum1 || symbolNum3 == symbolNum2)
            {
                symbolNum3 = cs.Blit.RNG.@get(215).RandomInt(0, 3);
            }

            switch (symbolNum1)
            {
                case 0:
                    CastSymbol(SymbolType.ANO, m_symbolOffset * 0);
                    newColour += m_AnoColour;
                    break;
                case 1:
                    CastSymbol(SymbolType.CEYO, m_symbolOffset * 0);
                    newColour += m_CeyoColour;
                    break;
                case 2:
                    CastSymbol(SymbolType.GO, m_symbolOffset * 0);
                    newColour += m_GoColour;
                    break;
                case 3:
                    CastSymbol(SymbolType.TOH, m_symbolOffset * 0);
                    newColour += m_TohColour;
                    break;
            }

            switch (symbolNum2)
            {
                case 0:
                    // CastSymbol then divides this offset by the zoom. With m_symbolOffset 100 at
                    // zoom 2, -150 becomes -75.
                    CastSymbol(SymbolType.ANO, m_symbolOffset * -1.5f);
                    newColour += m_AnoColour;
                    break;
                case 1:
                    CastSymbol(SymbolType.CEYO, m_symbolOffset * -1.5f);
                    newColour += m_CeyoColour;
                    break;
                case 2:
                    CastSymbol(SymbolType.GO, m_symbolOffset * -1.5f);
                    newColour += m_GoColour;
                    break;
                case 3:
                    CastSymbol(SymbolType.TOH, m_symbolOffset * -1.5f);
                    newColour += m_TohColour;
                    break;
            }

            switch (symbolNum3)
            {
                case 0:
                    CastSymbol(SymbolType.ANO, m_symbolOffset * 1.5f);
                    newColour += m_AnoColour;
                    break;
                case 1:
                    CastSymbol(SymbolType.CEYO, m_symbolOffset * 1.5f);
                    newColour += m_CeyoColour;
                    break;
                case 2:
                    CastSymbol(SymbolType.GO, m_symbolOffset * 1.5f);
                    newColour += m_GoColour;
                    break;
                case 3:
                    CastSymbol(SymbolType.TOH, m_symbolOffset * 1.5f);
                    newColour += m_TohColour;
                    break;
            }

            // Dividing by 3 averages the three summed colours before the byte casts.
            ChangeBGColour((byte)(newColour.X / 3f), (byte)(newColour.Y / 3f), (byte)(newColour.Z / 3f));
        }

        /// <summary>
        /// Shows all four symbol sprites in a square around the dummy target at half size. It
        /// records CEYO as the current symbol, applies the ANO buffs, and always casts the Dragon
        /// spell. Unlike CastSymbol, it does not start the Go or Toh lightning patterns, and it
        /// sets the background to white.
        /// </summary>
        public void CastFourSymbols()
        {
            Vector3 newColour = new Vector3(0, 0, 0);

            castingSymbol = true;
            m_currentSymbolType = SymbolType.CEYO;

            // Casting i from 1 to 4 to SymbolType picks each symbol whose underlying value equals
            // i. A value that matches no case keeps the hologram image and the default target
            // offset.
            for (int i = 1; i <= 4; i++)
            {
                BrawlerSpriteObj sprite = Game.SpriteManager.GetFGSprite("PromSymbol_G_Hologram_01");
                sprite.disableAutoKill = true;

                // Half the normal cast scale, corrected for zoom so four sprites fit around the
                // boss.
                sprite.Scale = new Vector2(m_castSymbolScale * (1 / Game.Camera.Zoom) / 2);
                sprite.Position = this.Position - Anchor;

                sprite.Opacity = 1; sprite.TextureColor = Color.White;
                sprite.target = m_dummyTarget;

                Tweener.Tween.To(sprite, 0.15f, Tweener.Tween.EaseNone, "delay", m_castSymbolAppearanceDuration, "Opacity", 0);
                Tweener.Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteFG, sprite);

                // The base distance is 100 units divided by the zoom. Each symbol sits 1.5 times
                // that distance away on both axes, one per diagonal corner. At zoom 1 the corners
                // are at (±150, ±150).
                float SinCosOffset = 100 * (1 / Game.Camera.Zoom);

                switch ((SymbolType)i)
                {
                    case SymbolType.ANO:
                        sprite.targetOffset = new Vector2(SinCosOffset * -1.5f, SinCosOffset * -1.5f);
                        sprite.ChangeSprite("UI_Prom_A_Sharp_Sprite");
                        ApplyStatusEffect(this, StatusEffect.Haste, m_anoBuffDuration, true);
                        ApplyStatusEffect(this, StatusEffect.PowerBoost, m_anoBuffDuration, true);
                        break;
                    case SymbolType.CEYO:
                        sprite.targetOffset = new Vector2(SinCosOffset * 1.5f, SinCosOffset * -1.5f);
                        sprite.ChangeSprite("UI_Prom_C_Sharp_Sprite");
                        break;
                    case SymbolType.GO:
                        sprite.targetOffset = new Vector2(SinCosOffset * -1.5f, SinCosOffset * 1.5f);
                        sprite.ChangeSprite("UI_Prom_G_Sharp_Sprite");
                        break;
                    case SymbolType.TOH:
                        sprite.targetOffset = new Vector2(SinCosOffset * 1.5f, SinCosOffset * 1.5f);
                        sprite.ChangeSprite("UI_Prom_T_Sharp_Sprite");
                        break;
                    default:
                        break;
                }
            }

            // The counter uses the CEYO shout duration, matching m_currentSymbolType above.
            m_symbolCastCounter = m_ceyoCastShoutDuration;

            BrawlerSpriteObj frostAura = Game.SpriteManager.GetFGSprite("Frost_Aura");
            frostAura.disableAutoKill = true;

            frostAura.Scale = new Vector2(1);
            frostAura.Position = Position - Anchor - new Vector2(0, 140);
            frostAura.Opacity = 1;

            Tweener.Tween.To(frostAura, 0.3f, Tweener.Tween.EaseNone, "ScaleX", 15, "ScaleY", 15);
            Tweener.Tween.To(frostAura, 0.15f, Tweener.Tween.EaseNone, "delay", 0.15f, "Opacity", 0);
            Tweener.Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteFG, frostAura);

            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_ceyo", this);
            CastSpell(SpellType.Dragon);
            // All four colours are combined here as plain white rather than as an average.
            ChangeBGColour(255, 255, 255);
        }
        #endregion

        #region Lightning Strikes

        /// <summary>
        /// Queues a random-walk trail of lightning reticles that starts at the boss's shadow. There
        /// are 13 waves of 15 steps, each step dropping 2 reticles, for 390 reticles in total.
        /// </summary>
        private void CastGoLightning()
        {
            // make sure Prom didn't die while the animation was occurring
            if (CurrentHealth <= 0) { return; }
            float timeBetweenWaves = 0.1f;
            float spawnLineOffset = 150;
            float lineSpacing = 50;
            float spawnOffsetX = 0;
            float spawnOffsetY = 0;
            float baseReticleTime = 1.5f;
            float numberOfWaves = 13;
            float timeBetweenIndividualBolts = 2f;
            float timeBetweenIndividualWaves = 2f;
            float numberOfSpawnPointsPerSpawnLocation = 15;
            int verticalHorizontal = cs.Blit.RNG.@get(216).RandomInt(0, 1);
            Vector2 spawnLocation = shadowPosition;
            // Each wave restarts the walk at shadowPosition and picks a new random starting axis.
            for (int i = 0; i < numberOfWaves; i++)
            {
                spawnLocation = shadowPosition;
                verticalHorizontal = cs.Blit.RNG.@get(217).RandomInt(0, 1);
                for (int l = 0; l < numberOfSpawnPointsPerSpawnLocation; l++)
                {
                    // The axis toggles on every step, so the path alternates between horizontal
                    // moves of spawnLineOffset (150) and vertical moves of lineSpacing (50), each
                    // scaled by RandomPlusMinus().
                    verticalHorizontal = (verticalHorizontal + 1) % 2;
                    switch (verticalHorizontal)
                    {
                        case 0:
                            spawnOffsetX = spawnLineOffset * cs.Blit.RNG.@get(218).RandomPlusMinus();
                            spawnOffsetY = 0;
                            break;
                        case 1:
                            spawnOffsetX = 0;
                            spawnOffsetY = lineSpacing * cs.Blit.RNG.@get(219).RandomPlusMinus();
                            break;
                        default:
                            break;
                    }
                    // timeBetweenIndividualBolts is used here as a count. The loop runs twice,
                    // applying the same step twice, so each segment places two reticles in a line.
                    for (int j = 0; j < timeBetweenIndividualBolts; j++)
                    {
                        spawnLocation.X += spawnOffsetX;
                        spawnLocation.Y += spawnOffsetY;
                        // The delay is wave × 2 s plus the slot (step × 2 + j) × 0.1 s. For
                        // example, wave 1, step 3, bolt 1 gives 2 + 7 × 0.1 = 2.7 s. Vector2 is a
                        // value type, so each call receives the position as it stands at this
                        // point.
                        Tweener.Tween.RunFunction((i * timeBetweenIndividualWaves) + (l * timeBetweenIndividualBolts + j) * timeBetweenWaves,
                            this, "CreateLightningReticle", baseReticleTime, spawnLocation, true).ID = "DoNotStop";

                    }
                }
            }
        }
        /// <summary>
        /// Queues four waves of reticle grids across the current zone rectangle. Each wave picks
        /// one of two layouts at random and sweeps it step by step, with one second between steps
        /// and waves starting 6 s apart.
        /// </summary>
        private void CastTohLightning()
        {
            // make sure Prom didn't die while the animation was occurring
            if (CurrentHealth <= 0) { return; }
            CDGRect zoneRect = Game.ScreenManager.arenaScreen.currentZone.zoneRect.ToCDGRect();

            float lineLengthX = 150;    // Length of the Vertical Line.
            float lineSpacingY = 100;   // Vertical Distance between Vertical Lines.
            // Integer casts drop the remainder. A zone 1520 wide gives 10 columns of 150, and a
            // zone 600 high gives 6 rows of 100.
            int verticalLineCountPerSide = (int)(zoneRect.Width / lineLengthX);                    // Number of Vertical Lines Per Side
            int verticalLineCountYAxis = (int)(zoneRect.Height / lineSpacingY);                   // Levels along the Y Axis containing VL.

            float lineLengthY = 150;     // Length of the Horizontal Line.
            float lineSpacingX = 50;     // Horizontal Distance between Horizontal Lines.
            int horizontalLineCountPerSide = (int)(zoneRect.Width / lineLengthY);                   // Number of Horizontal Lines Per Side
            int horizontalLineCountYAxis = (int)(zoneRect.Height / lineSpacingX);                 // Levels along the Y Axis containing HL.

            int numberOfWaves = 4;
            float reticleTime = 0.8f;

            float timeBetweenIndividualLines = 1f;

            float timeBetween3Waves = timeBetweenIndividualLines * 6;
            for (int l = 0; l < numberOfWaves; l++)
            {
                // A result of 1 uses rows 100 apart swept from top to bottom. Any other result
                // uses rows 50 apart swept column by column from left to right.
                int verticalHorizontal = cs.Blit.RNG.@get(220).RandomInt(0, 1);

                if (verticalHorizontal == 1)
                {
                    // Both loops run from -1 up to the count inclusive, adding one extra line
                    // beyond each edge of the zone. With the 10 × 6 example above that gives 12 ×
                    // 8 = 96 reticles.
                    for (int i = -1; i < verticalLineCountYAxis + 1; i++)
                    {
                        for (int j = -1; j < verticalLineCountPerSide + 1; j++)
                        {
                            Vector2 spawnLocation = new Vector2(zoneRect.X + (j * lineLengthX), zoneRect.Y + (i * lineSpacingY));
                            // Only the middle column (count / 2 with integer division) plays
                            // sound, so each row makes one mark and one strike sound instead of
                            // one per reticle.
                            if (j == verticalLineCountPerSide / 2)
                            {
                                // In this layout the delay grows with the row index i, so the rows
                                // appear one after another at one-second steps.
                                Tweener.Tween.RunFunction((l * timeBetween3Waves) + i * timeBetweenIndividualLines,
                                   this, "CreateLightningReticle", reticleTime, spawnLocation, true).ID = "DoNotStop";
                            }
                            else
                            {
                                Tweener.Tween.RunFunction((l * timeBetween3Waves) + i * timeBetweenIndividualLines,
                                   this, "CreateLightningReticle", reticleTime, spawnLocation, false).ID = "DoNotStop";
                            }
                        }
                    }
                }
                else
                {
                    for (int i = -1; i < horizontalLineCountYAxis + 1; i++)
                    {
                        for (int j = -1; j < horizontalLineCountPerSide + 1; j++)
                        {
                            Vector2 spawnLocation = new Vector2(zoneRect.X + (j * lineLengthY), zoneRect.Y + (i * lineSpacingX));
                            // In this layout the sound comes from the middle row, and the delay
                            // follows the column index j, so the grid fills in column by column.
                            if (i == horizontalLineCountYAxis / 2)
                            {
                                Tweener.Tween.RunFunction((l * timeBetween3Waves) + j * timeBetweenIndividualLines,
                                   this, "CreateLightningReticle", reticleTime, spawnLocation, true).ID = "DoNotStop";
                            }
                            else
                            {
                                Tweener.Tween.RunFunction((l * timeBetween3Waves) + j * timeBetweenIndividualLines,
                                   this, "CreateLightningReticle", reticleTime, spawnLocation, false).ID = "DoNotStop";
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows a yellow target marker at pos and schedules CreateLightningStrike at the same
        /// position after duration seconds. playSound decides whether the mark sound plays now and
        /// is also passed on to the strike.
        /// </summary>
        public void CreateLightningReticle(float duration, Vector2 pos, Boolean playSound)
        {
            // make sure Prom didn't die while the animation was occurring
            if (CurrentHealth <= 0) { return; }

            ArenaZone arenaZone = Game.ScreenManager.arenaScreen.currentZone;
            NavMeshObj navMesh = arenaZone.navMesh;

            // A reticle is placed when the zone does not tie projectiles to its nav mesh, when it
            // has no nav mesh, or when pos lies inside the nav mesh's buffered area. Otherwise the
            // point is skipped entirely, and no strike is scheduled for it.
            if (arenaZone.hookProjectilesToNavMesh == false || navMesh == null || (arenaZone.hookProjectilesToNavMesh == true && navMesh.BufferedContains(pos)))
            {
                BrawlerSpriteObj aoespr = Game.SpriteManager.GetLayeredSprite("Artillery_Target2White_Sprite");
                aoespr.TextureColor = Color.Yellow;
                aoespr.Layer = 0f;
                aoespr.isPixelSprite = false;
                aoespr.lockLayer = true;
                aoespr.PlayAnimation(true, false);
                aoespr.Opacity = 0;
                // The unequal scale squashes the target marker vertically.
                aoespr.Scale = new Vector2(0.75f, 0.283018868f);
                aoespr.Position = pos;

                Tweener.Tween.To(aoespr, 0.1f, Tweener.Tween.EaseNone, "Opacity", 1f);
                // The marker's animation stops at the moment the strike is scheduled to land.
                Tweener.Tween.RunFunction(duration, aoespr, "StopAnimation");

                // Spawn lightning strikes..
                Tweener.Tween.RunFunction(duration, this, "CreateLightningStrike", pos, playSound).ID = "DoNotStop";

                if (playSound == true)
                {
                    // Only the latest mark sound is kept in m_lightningMarkSFX; each call that
                    // plays one replaces the previous reference.
                    m_lightningMarkSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Hex/sfx_enemy_hex_lightning_mark", aoespr, false);
                }
            }
        }

        /// <summary>
        /// Lands one lightning strike at pos: a damaging projectile, a brief screen shake and a
        /// fading bolt sprite. The current screen must be a BrawlerScreen, because the "as" cast
        /// yields null for any other screen type.
        /// </summary>
        public void CreateLightningStrike(Vector2 pos, Boolean playSound)
        {
            // make sure Prom didn't die while the animation was occurring
            if (CurrentHealth <= 0) { return; }


            // The projectile takes the boss's damage value and can stun. It is destroyed when its
            // animation finishes.
            ProjectileData aoedata = new ProjectileData
            {
                SpriteName = "Projectile_LightningBolt_Explosion",
                canStun = true,
                Damage = damage,
                checkForSameTypes = true,
                destroyOnAnimationEnd = true,
                collidesWithCharacterTerrainBox = true
            };

            ProjectileObj aoeproj = Game.ProjectileManager.FireProjectile(aoedata, this, false, null);
            aoeproj.collidesWithCharacterTerrainBox = true;

            aoeproj.AnimationSpeed = 1f / 26f;
            // The projectile and the bolt sprite are both shifted down by m_lightningStrikeYOffset
            // from the reticle position.
            aoeproj.Position = new Vector2(pos.X, pos.Y + m_lightningStrikeYOffset);
            // The layer is taken from the projectile's own Y and then locked, so it draws in depth
            // order at the spot where it lands.
            aoeproj.Layer = Game.ScreenManager.arenaScreen.getLayerValue(aoeproj.Y);
            aoeproj.lockLayer = true;
            aoeproj.Scale = new Vector2(m_lightningStrikeExplosionScale);
            aoeproj.forceKnockdown = true;
            aoeproj.knockdownSpeedMod = 0.935f;
            aoeproj.knockdownDistanceMod = 1.1f;
            (Game.ScreenManager.CurrentScreen as BrawlerScreen).ShakeScreen(0.25f, new Vector2(3f, 3f));

            // The bolt sprite is purely visual. It fades out over 1 s with a quadratic ease-out
            // and is then returned to the layered pool.
            BrawlerSpriteObj aoeboltspr = Game.SpriteManager.GetLayeredSprite("Projectile_LigtningBolt_Sprite");
            aoeboltspr.Position = new Vector2(pos.X, pos.Y + m_lightningStrikeYOffset);
            aoeboltspr.Scale = new Vector2(3, 9);
            aoeboltspr.disableAutoKill = true;
            Tweener.Tween.To(aoeboltspr, 1, Tweener.Ease.Quad.EaseOut, "Opacity", 0);
            Tweener.Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, aoeboltspr);

            if (playSound == true)
            {
                m_lightningSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Hex/sfx_enemy_hex_lightning_hit_final", aoeboltspr, false);
            }
        }
        #endregion

        #region Symbol Casting

        /// <summary>
        /// Fires four explosion projectiles from the boss's position, rotated 90 degrees apart. The
        /// host always runs it. A client runs it only while handling the PrometheusExplode RPC and
        /// returns early otherwise.
        /// </summary>
        public void Explode()
        {
            if (!Lobby.IsMaster && Net.CurrentRPC != RPC.PrometheusExplode)
            {
                return;
            }
            // The call is forwarded through Net.Master.PrometheusExplode before the local
            // explosion is spawned.
            Net.Master.PrometheusExplode(this);

            ProjectileData data = new ProjectileData
            {
                SpriteName = "Projectile_Grenade_Explosion",
                canStun = true,
                Damage = damage,
                destroyOnAnimationEnd = true,
                collidesWithCharacterTerrainBox = true
            };

            int numberOfArentons = 4;
            for (int i = 0; i < numberOfArentons; i++)
            {
                ProjectileObj proj = Game.ProjectileManager.FireProjectile(data, this, false, null);
                proj.collidesWithCharacterTerrainBox = true;

                proj.AnimationSpeed = 1f / m_explosionAnimationSpeed;
                proj.Position = Position;
                // Adding 0.001 to the boss's own layer draws the blasts just in front of it.
                proj.Layer = (Layer) + (0.001f);
                proj.lockLayer = true;
                // The integer division 360 / 4 gives 90, so the rotations are 0, 90, 180 and 270.
                // A count that does not divide 360 evenly would be truncated.
                proj.Rotation = (360 / numberOfArentons) * i;
                proj.DisableHitboxRotation = false;
                proj.Scale = new Vector2(m_explosionScale);
                proj.forceKnockdown = true;
                proj.knockdownSpeedMod = m_explosionKnockdownSpeedMod;
                proj.knockdownDistanceMod = m_explosionKnockdownDistanceMod;
                (Game.ScreenManager.CurrentScreen as BrawlerScreen).ShakeScreen(0.6f, new Vector2(15f, 15f));
            }

            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_explosion_attack", this);
        }

        /// <summary>
        /// Applies ArmorShred to the current target for the given duration. It does nothing without
        /// a target or when applyWeakness is false.
        /// </summary>
        public void ApplyWeakness(float duration)
        {
            if (currentTarget != null && applyWeakness)
            {
                currentTarget.ApplyStatusEffect(this, StatusEffect.ArmorShred, duration, true);
            }
        }

        /// <summary>
        /// Shrinks the boss to zero scale over 0.25 s with a back ease-in and plays the
        /// teleport-out sound. GrowPrometheus reverses this.
        /// </summary>
        public void ShrinkPrometheus()
        {
            Tweener.Tween.To(this, 0.25f, Tweener.Ease.Back.EaseIn, "ScaleX", 0, "ScaleY", 0).ID = "DoNotStop";
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_teleport_out", this);
        }

        public void GrowPrometheus()
        {
            // A knocked-down boss is put into its stand animation first, so it reappears standing.
            if (State == CharacterState.KnockedDown)
            {
                PlayAnimation("StandStart", "StandEnd", true, false);
            }
            // The scale is restored to m_storedScale, not to a fixed value.
            Tweener.Tween.To(this, 0.25f, Tweener.Ease.Back.EaseOut, "ScaleX", m_storedScale, "ScaleY", m_storedScale).ID = "DoNotStop";
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_teleport_in", this);
        }

        /// <summary>
        /// Opens the portal just behind the boss's feet and plays its opening animation followed by
        /// its loop.
        /// </summary>
        public void CreateTeleporter()
        {
            // Only one portal may exist at a time. DestroyTeleporter must clear m_teleporterSprite
            // before another call, or this throws.
            if (m_teleporterSprite != null)
            {
                throw new System.Exception("Attempting to create two teleporters.  This isn't allowed.");
            }


            m_teleporterSprite = Game.SpriteManager.GetLayeredSprite("Projectile_Portal_Sprite");
            m_teleporterSprite.Scale = new Vector2(m_teleporterScale);
            m_teleporterSprite.Tag = "PrometheusPortal";
            m_teleporterSprite.Position = Position + new Vector2(0f, -15f);

            m_teleporterSprite.lockLayer = true;
            ArenaScreen arenaScreen = (ArenaScreen)Game.ScreenManager.arenaScreen;
            // The layer is taken from the shadow's Y and reduced by 0.001, so the portal draws
            // just behind the boss.
            m_teleporterSprite.Layer = (arenaScreen.getLayerValue(shadowPosition.Y) - (0.001f));

            m_teleporterSprite.AnimationSpeed = 1 / m_teleporterAnimationSpeed;
            m_teleporterSprite.disableAutoKill = true;

            // When the open animation ends, the sprite calls its own PlayAnimation with the loop
            // frames, so the portal keeps looping until it is closed.
            m_teleporterSprite.PlayAnimationThenFunction("PortalOpenStart", "PortalOpenEnd", m_teleporterSprite, "PlayAnimation", "PortalLoopStart", "PortalLoopEnd", true, false);
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_portal_in", m_teleporterSprite);
        }

        /// <summary>
        /// Opens a portal at a given position, sized for the dragon and larger when super CEYO is
        /// active. It follows the same one-portal rule as the overload above.
        /// </summary>
        public void CreateTeleporter(Vector2 pos)
        {
            if (m_teleporterSprite != null)
            {
                throw new System.Exception("Attempting to create two teleporters.  This isn't allowed.");
            }

            m_teleporterSprite = Game.SpriteManager.GetLayeredSprite("Projectile_Portal_Sprite");
            m_teleporterSprite.Scale = new Vector2(m_dragonTeleportScale);
            if (m_superCeyoActivated)
                m_teleporterSprite.Scale = new Vector2(m_superDragonTeleportScale);
            m_teleporterSprite.Tag = "PrometheusPortal";
            m_teleporterSprite.Position = pos;

            m_teleporterSprite.lockLayer = true;
            m_teleporterSprite.isPixelSprite = true;
            ArenaScreen arenaScreen = (ArenaScreen)Game.ScreenManager.arenaScreen;
            // Depth is taken from a point 20 × ScaleX below pos, so a larger portal is layered by
            // its lower edge. At ScaleX 2 that is pos.Y + 40.
            m_teleporterSprite.Layer = (arenaScreen.getLayerValue(pos.Y + 20 * m_teleporterSprite.ScaleX) - (0.001f));

            m_teleporterSprite.AnimationSpeed = 1 / 20f;
            m_teleporterSprite.disableAutoKill = true;

            m_teleporterSprite.PlayAnimationThenFunction("PortalOpenStart", "PortalOpenEnd", m_teleporterSprite, "PlayAnimation", "PortalLoopStart", "PortalLoopEnd", true, false);
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_portal_in", m_teleporterSprite);
        }

        /// <summary>
        /// Plays the closing animation and sound only when the stored sprite still carries the
        /// PrometheusPortal tag. Clearing disableAutoKill leaves its removal to normal cleanup
        /// after it closes.
        /// </summary>
        public void DestroyTeleporter()
        {
            if (m_teleporterSprite != null && (string)m_teleporterSprite.Tag == "PrometheusPortal")
            {
                m_teleporterSprite.disableAutoKill = false;
                m_teleporterSprite.PlayAnimation("PortalCloseStart", "PortalCloseEnd", false, false);
                GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_portal_out", m_teleporterSprite);
            }
            // The reference is cleared in every case, which allows CreateTeleporter to be called
            // again.
            m_teleporterSprite = null;
        }
        #endregion

        #region Dodging

        public void Dodge()
        {
            Dodge(null);
        }

        /// <summary>
        /// Starts a dodge at m_dodgeSpeed and resets the distance travelled. The horizontal part
        /// always follows the current facing. Only the vertical part comes from heading when one is
        /// given, or from a random value otherwise.
        /// </summary>
        public virtual void Dodge(Vector2? heading)
        {
            // The random X rolled here is always overwritten by the facing check below.
            Vector2 dir = new Vector2(cs.Blit.RNG.@get(221).RandomFloat(-1, 1), cs.Blit.RNG.@get(222).RandomFloat(-1, 1));
            Collidable = true;

            if (heading != null)
            {
                dir = heading.Value;
            }

            State = CharacterState.Dodging;

            // Because X becomes exactly 1 or -1, dir is never zero. Normalizing then shrinks X as
            // Y grows. For example, (1, 0.5) becomes about (0.894, 0.447).
            if (Flip == SpriteEffects.None)
            {
                dir.X = 1;
            }
            else
            {
                dir.X = -1;
            }
            if (dir != Vector2.Zero)
            {
                dir.Normalize();
            }
            HeadingX = dir.X;
            // Y is negated when stored, so a positive dir.Y moves the boss in the negative-Y
            // direction.
            HeadingY = -dir.Y;
            m_currentSpeed = m_dodgeSpeed;
            m_dodgeDistanceCounter = 0;

            isDodging = true;

            PlayAnimation("DodgeStart", "DodgeEnd", true, false);
            // HeadingX takes its sign from the old facing, so this keeps the boss facing the same
            // way.
            if (HeadingX < 0)
            {
                Flip = SpriteEffects.FlipHorizontally;
            }
            else
            {
                Flip = SpriteEffects.None;
            }

            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_dodge", this);
        }

        /// <summary>
        /// Nudges the boss toward its current target by pushAmount, using a fixed 0.1 for
        /// PushTowardsVector's third argument. It does nothing without a target.
        /// </summary>
        public void PushTowardsTarget(float pushAmount)
        {
            if (currentTarget != null)
            {
                Vector2 v = CDGMath.VectorBetweenPts(this.Position, currentTarget.Position);
                PushTowardsVector(v, pushAmount, 0.1f);
            }
        }
        #endregion

        #region Jump Attack

        /// <summary>
        /// Aims a jump at the current target and sets the speed so the jump lands after
        /// m_jumpAttackLandTime. It then sends the landing spot to other peers. Only the host runs
        /// it.
        /// </summary>
        public void JumpAttack()
        {
            if (!Lobby.IsMaster)
            {
                return;
            }
            CharacterObj target = getTarget(TargetType.CurrentTarget);
            // The target must be a PlayerClassObj, because the direct cast throws for any other
            // character type. Its networked position is used for aiming.
            Vector2 targetPos = ((PlayerClassObj)target).NetPos;
            Vector2 v;
            // Subtracting shadowYOffset aims from the boss's ground point rather than its sprite
            // origin.
            v = new Vector2(targetPos.X - X, targetPos.Y - Y - shadowYOffset);

            if (v != Vector2.Zero)
            {
                v.Normalize();
            }
            HeadingX = v.X;
            HeadingY = v.Y;

            // A heading of exactly zero on X leaves the current facing unchanged.
            if (HeadingX > 0)
            {
                Flip = SpriteEffects.None;
            }
            else if (HeadingX < 0)
            {
                Flip = SpriteEffects.FlipHorizontally;
            }

            // The distance uses currentTarget.Position, while the heading above uses NetPos.
            jumpDistance = CDGMath.DistanceBetweenPts(Position, currentTarget.Position);
            // Speed is distance divided by land time. For example, 600 units with a land time of
            // 1.5 gives a speed of 400.
            CurrentSpeed = jumpDistance / m_jumpAttackLandTime;
            CalculateFakeAccelerationY();
            SendSyncAttackLandingSpot();
        }

        /// <summary>
        /// Uses the same distance-over-land-time rule as JumpAttack, so a recalculated speed still
        /// lands after m_jumpAttackLandTime.
        /// </summary>
        public override float calculateJumpAttackCurrentSpeed(float OriginalJumpDistance)
        {
            return (OriginalJumpDistance / m_jumpAttackLandTime);
        }

        #endregion
    }
}
