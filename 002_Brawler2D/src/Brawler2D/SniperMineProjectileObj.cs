/*
 * A sniper's mine projectile that waits on the field, shows an elliptical attack radius once the
 * owning sniper's trigger delay has run out, and on trigger either fires a burst of explosion
 * projectiles or a single crater shockwave, depending on equipped equipment. Initialize loads the
 * attack data and builds the ellipse through InitializeAttackRadius, ResetMine readies a pooled
 * mine for another use, and TriggerMine picks the explosion branch. Each Update moves the ellipse
 * and its radius sprite to the shadow position and queues the sprite for drawing.
 * ReviveAllDownedPlayers reuses the same ellipse to add revive progress to downed players it
 * overlaps.
 */
using System;
using System.Linq;
using JalmeVik;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using InputSystem2;
using SpriteSystem2;

using cs.Blit;
using Tweener;
using Tweener.Ease;
using Ease = Tweener.Ease;

namespace Brawler2D {
    public class SniperMineProjectileObj : ProjectileObj {
        /// <summary>
        /// Set by TriggerMine and cleared by ResetMine; outside code can only read it through the
        /// triggered property.
        /// </summary>
        private bool m_triggered;
        /// <summary>
        /// The same object as SourceObj, kept with the sniper type so equipment, damage, skill and
        /// trigger-delay queries can be made without casting.
        /// </summary>
        private PlayerClassObj_Sniper m_sniperObj;
        /// <summary>
        /// Filled by Initialize; CreateExplosion and CastCraterExplosion read damage type, damage,
        /// aggro, stun and knockdown values from it, so Initialize must run before the mine can
        /// explode.
        /// </summary>
        private BaseAttackData m_attackData;

        /// <summary>
        /// Ticked from Update only while the mine is visible, so the ready beep stops once
        /// RunDestroyAnimation hides the mine.
        /// </summary>
        private FrameSound m_beepFrameSound;

        /// <summary>
        /// Rebuilt by InitializeAttackRadius, moved to the shadow position every Update, and used
        /// for the BigBomb ring shape and the revive overlap tests.
        /// </summary>
        private CDGEllipse m_attackEllipse;
        private BrawlerSpriteObj m_attackRadiusSprite;
        /// <summary>
        /// Base width before the equipment multiplier; Initialize sets it to 170, overwriting any
        /// value assigned earlier through the property.
        /// </summary>
        private float m_attackEllipseWidth;
        /// <summary>
        /// Makes the grow-in tween and ready sound run once per placement; ResetMine clears it so
        /// the next placement shows them again.
        /// </summary>
        private bool m_radiusDisplayed;

        public BrawlerSpriteObj attackRadiusSprite {
            get { return m_attackRadiusSprite; }
        }

        public float attackEllipseWidth {
            get { return m_attackEllipseWidth; }
            set { m_attackEllipseWidth = value; }
        }

        public bool triggered {
            get { return m_triggered; }
        }
        /// <summary>
        /// The mine starts with the mine sprite, counts as collidable, and uses the sniper as its
        /// source so hits are credited to that player.
        /// </summary>
        public SniperMineProjectileObj(PlayerClassObj_Sniper source)
            : base("PlayerSniper_Mine")
        {
            this.SourceObj = source;
            this.m_sniperObj = source;
            this.Collidable = true;

            this.m_beepFrameSound = new FrameSound(this, 2, "event:/SFX/Characters/Sniper/Mine/sfx_char_sni_y_mine_ready_beep", true);

            // The radius sprite is tinted with the sniper class colour and drawn on layer 0.
            this.m_attackRadiusSprite = new BrawlerSpriteObj("CircleRadius_Sprite");
            this.attackRadiusSprite.TextureColor = PlayerEV.GetColour(ClassType.Sniper);
            this.attackRadiusSprite.Layer = 0.0f;

            this.shadowWidth = 30;
        }

        /// <summary>
        /// Must be called after construction and before any explosion, because it sets both the
        /// attack data and the ellipse those methods use.
        /// </summary>
        public void Initialize(string attackDataName) {
            this.m_attackData = AttackEV.BaseAttackData[attackDataName];
            this.m_attackEllipseWidth = 170;
            this.InitializeAttackRadius();
        }

        public void InitializeAttackRadius() {
            // The equipment checks run in sequence and each later match overwrites sizeMod, so
            // ReviveBomb wins over RiskBomb and RiskBomb over BigBomb. Example with width 170 and
            // BigBomb only: the ellipse gets 170*1.9 = 323 and (170/2.65+20)*1.9 ≈ 159.9.
            float sizeMod = 1;
            if (this.m_sniperObj.HasEquippedEquipment(EquipmentType.SNP_BigBomb))
                sizeMod = 1.9f;
            if(this.m_sniperObj.HasEquippedEquipment(EquipmentType.SNP_RiskBomb))
                sizeMod = 2.0f;

            if (this.m_sniperObj.HasEquippedEquipment(EquipmentType.SNP_ReviveBomb))
                sizeMod = 1.65f;

            this.m_attackEllipse = new CDGEllipse(0, 0, this.attackEllipseWidth * sizeMod, (this.attackEllipseWidth / 2.65f + 20) * sizeMod);

            //Set attack radius sprite to fit ellipse
            this.attackRadiusSprite.Scale = Vector2.One;
            // Each axis is scaled so the sprite spans twice the ellipse radius, making the drawn
            // circle match the hit area.
            this.attackRadiusSprite.Scale = new Vector2((this.m_attackEllipse.radiusX * 2) / this.attackRadiusSprite.Bounds.Width,
                                                        (this.m_attackEllipse.radiusY * 2) / this.attackRadiusSprite.Bounds.Height);
            this.attackRadiusSprite.Opacity = 0.5f;
        }

        /// <summary>
        /// Prepares a reused mine: a very long lifespan so it does not expire while waiting, a
        /// bigger body with BigBomb, the untriggered state, the original sprite and animation, no
        /// status effect, and a hidden radius.
        /// </summary>
        public void ResetMine() {
            this.LifeSpan = 99999;
            if (this.m_sniperObj.HasEquippedEquipment(EquipmentType.SNP_BigBomb))
                this.Scale = new Vector2(3, 3);
            else
                this.Scale = new Vector2(2, 2);

            this.m_triggered = false;
            this.ChangeSprite("PlayerSniper_Mine");
            this.PlayAnimation(true, false);
            this.givenStatusEffect = StatusEffect.None;
            this.m_radiusDisplayed = false;
        }

        /// <summary>
        /// Both branches reset the projectile, mark it triggered and hide it through
        /// RunDestroyAnimation before spawning damage; only the last step differs, with ReviveBomb
        /// producing the crater shockwave instead of explosions.
        /// </summary>
        public void TriggerMine() {
            if (!this.m_sniperObj.HasEquippedEquipment(EquipmentType.SNP_ReviveBomb)) {
                this.Reset();
                this.m_triggered = true;
                this.RunDestroyAnimation();

                this.ExplosionHelper(this.Position);
            }
            else {
                this.Reset();
                this.m_triggered = true;
                this.RunDestroyAnimation();

                this.CastCraterExplosion();
            }
        }

        /// <summary>
        /// Spawns all explosion projectiles around pos. limit starts at 4 and gains 6 with BigBomb
        /// and 4 with RiskBomb, so it is 4, 8, 10 or 14.
        /// </summary>
        public void ExplosionHelper(Vector2 pos) {
            //Create primary explosion in center.
            float scaleMod = 3.5f;
            float mod = 0;
            float mod2 = 0;
            float delayMod = 0;

            int limit = 4;

            if (this.m_sniperObj.HasEquippedEquipment(EquipmentType.SNP_BigBomb))
                limit += 6;

            if (this.m_sniperObj.HasEquippedEquipment(EquipmentType.SNP_RiskBomb))
                limit += 4;


            // Without BigBomb, a large central blast at scale 3.5 fires at once with index 0, so
            // it plays the primary detonate sound; the later rings then use scale 2.25.
            if (!this.m_sniperObj.HasEquippedEquipment(EquipmentType.SNP_BigBomb)) {
                this.CreateExplosion(pos, scaleMod, 0, limit);

                delayMod = 0.05f;
                scaleMod = 2.25f;
            }
            else {
                delayMod = 0.05f;
                scaleMod = 3f;
            }


            //SPIRAL EXPLOSION;
            int start = 0;
            if (this.m_sniperObj.HasEquippedEquipment(EquipmentType.SNP_BigBomb))
                start += 8;

            if (!this.m_sniperObj.HasEquippedEquipment(EquipmentType.SNP_BigBomb)) {
                // Each pass i places eight blasts on a ring that widens by 25 horizontally and 15
                // vertically, each ring 0.05s after the last. Example with limit 4 and i = 2:
                // delay 0.15s, right blast at X+75, upper right at (X+50, Y-30). On the first pass
                // i is 0, so all eight land on the centre.
                for (int i = start; i < limit; i++) {
                    mod = i * 25;
                    mod2 = i * 15;
                    delayMod += 0.05f;
                    // Index i+1 against max limit+1 means only the last ring (i = limit-1) plays
                    // the final detonate sound and earlier rings play the secondary sound.
                    Tween.RunFunction(delayMod, this, "CreateExplosion", new Vector2(pos.X + (mod * 1.5f), pos.Y), scaleMod, i + 1, limit + 1); //Right
                    Tween.RunFunction(delayMod, this, "CreateExplosion", new Vector2(pos.X + mod, pos.Y - mod2), scaleMod, i + 1, limit + 1); //upper right
                    Tween.RunFunction(delayMod, this, "CreateExplosion", new Vector2(pos.X + mod, pos.Y + mod2), scaleMod, i + 1, limit + 1); //lower right
                    Tween.RunFunction(delayMod, this, "CreateExplosion", new Vector2(pos.X - (mod * 1.5f), pos.Y), scaleMod, i + 1, limit + 1); //Left
                    Tween.RunFunction(delayMod, this, "CreateExplosion", new Vector2(pos.X - mod, pos.Y - mod2), scaleMod, i + 1, limit + 1); //upper left
                    Tween.RunFunction(delayMod, this, "CreateExplosion", new Vector2(pos.X - mod, pos.Y + mod2), scaleMod, i + 1, limit + 1); //lower left
                    Tween.RunFunction(delayMod, this, "CreateExplosion", new Vector2(pos.X, pos.Y - mod2), scaleMod, i + 1, limit + 1); //upper center
                    Tween.RunFunction(delayMod, this, "CreateExplosion", new Vector2(pos.X, pos.Y + mod2), scaleMod, i + 1, limit + 1); //lower center
                }
            }
            else {
                //Create explosions around the center in an elliptical pattern, repeated three times.
                float circleRadius = 30 * limit;

                int max = 30;
                // The ring is flattened by the same ratio as the attack ellipse, so the blasts
                // trace the displayed radius shape.
                float ellipseRatio = this.m_attackEllipse.radiusX / this.m_attackEllipse.radiusY;
                for (int i = 0; i < max; i++) {
                    // 360 / max is integer division and gives 12, so the 30 angles run from -180
                    // to 168 degrees in 12-degree steps.
                    float angleDeg = -180 + (i * (360 / max));
                    // The radius cancels, leaving atan(tan(angle) * ellipseRatio), which turns the
                    // polar angle into the ellipse's parametric angle. Atan only returns values
                    // between -90 and 90 degrees, so the two branches below add or subtract pi to
                    // put angles past ±90 back in the correct half.
                    double radians = Math.Atan((circleRadius * Math.Tan(angleDeg * Math.PI / 180)) / (circleRadius * (1 / ellipseRatio)));
                    if (angleDeg > 90) {
                        radians = radians + Math.PI;
                    }
                    else if (angleDeg < -90) {
                        radians = radians - Math.PI;
                    }

                    // The offset lies on an ellipse with x-radius circleRadius and y-radius
                    // circleRadius / ellipseRatio. Example: with ratio 2 and radius 300, the point
                    // at 90 degrees is 150 above or below the centre.
                    Vector2 offset = new Vector2((float)(circleRadius * Math.Cos(radians)), (float)(circleRadius * (1 / ellipseRatio) * Math.Sin(radians)));
                    // Each point explodes at once and again at 0.275s, 0.55s and 0.825s. Index is
                    // never 0 here, and points with i+1 at or past limit play the final detonate
                    // sound.
                    this.CreateExplosion(pos + offset, scaleMod, i + 1, limit + 1);

                    Vector2 finalPos = pos + offset;
                    Tween.RunFunction(0.25f * 1.1f, this, "CreateExplosion", finalPos, scaleMod, i + 1, limit + 1);
                    Tween.RunFunction(0.25f * 1.1f * 2, this, "CreateExplosion", finalPos, scaleMod, i + 1, limit + 1);
                    Tween.RunFunction(0.25f * 1.1f *3, this, "CreateExplosion", finalPos, scaleMod, i + 1, limit + 1);
                }
            }
        }

        /// <summary>
        /// Moves the attack ellipse to pos for the overlap tests; the next Update moves it back to
        /// the shadow position.
        /// </summary>
        public void ReviveAllDownedPlayers(Vector2 pos) {
            this.m_attackEllipse.position = pos;

            BrawlerSpriteObj aura = this.m_sniperObj.Game.SpriteManager.GetLayeredSprite("Frost_Aura");

            aura.disableAutoKill = true;
            aura.Layer = 0.0f;
            aura.lockLayer = true;
            aura.Position = pos;
            aura.TextureColor = Color.Yellow;
            aura.Scale = Vector2.One;
            // The aura grows over 0.5s to the ellipse's width, with its height flattened by the
            // same 2.65 factor, and fades out over 0.25s after a 0.25s delay.
            float modX = this.m_attackEllipse.radiusX * 2 / aura.SpriteBounds.Width;
            Vector2 finalSize = new Vector2(modX, modX / 2.65f);

            aura.Scale = Vector2.Zero;
            Tween.To(aura, 0.5f, Ease.Quad.EaseOut, "ScaleX", finalSize.X, "ScaleY", finalSize.Y);
            Tween.To(aura, 0.25f, Tween.EaseNone, "delay", 0.25f, "Opacity", 0);

            ArenaScreen arenaLayer = this.m_sniperObj.Game.ScreenManager.arenaScreen;
            // Twenty health particles are placed at random points in the ellipse's bounding box
            // around the mine's own position. Points outside the ellipse are destroyed at once, so
            // fewer than twenty may show. Kept particles grow with a random delay, rise 50 and
            // fade, then are destroyed by the end handler.
            for(int i = 0; i < 20; i++) {
                float delay = RNG.get(581).RandomFloat(0.0f, 0.5f);
                BrawlerSpriteObj healthEffect = this.m_sniperObj.Game.SpriteManager.GetLayeredSprite("Effect_HealthYellow_Sprite");
                healthEffect.PlayAnimation(true, true);
                healthEffect.isPixelSprite = true;
                healthEffect.AnimationSpeed = 0.05f;
                healthEffect.disableAutoKill = true;
                healthEffect.Position = this.Position + new Vector2(RNG.get(583).RandomFloat(-this.m_attackEllipse.radiusX, this.m_attackEllipse.radiusX),
                                                                    RNG.get(584).RandomFloat(-this.m_attackEllipse.radiusY, this.m_attackEllipse.radiusY));

                healthEffect.Layer = arenaLayer.getLayerValue(healthEffect.Y);
                healthEffect.lockLayer = true;
                float endScale = RNG.get(585).RandomFloat(0.5f, 1.0f);
                if (m_attackEllipse.Contains(healthEffect.Position)) {
                    healthEffect.Scale = Vector2.Zero;
                    Tween.To(healthEffect, 1f, Back.EaseOutLarge, "delay", delay, "ScaleX", endScale, "ScaleY", endScale);
                    Tween.By(healthEffect, 1f, Ease.Quad.EaseOut, "delay", delay, "Y", -50);
                    Tween.To(healthEffect, 0.5f, Tween.EaseNone, "delay", 0.25f + delay, "Opacity", 0);
                    Tween.AddEndHandlerToLastTween(this.m_sniperObj.Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, healthEffect);
                }
                else {
                    this.m_sniperObj.Game.SpriteManager.DestroyObj(SpriteEnum.SpriteLayered, healthEffect);
                }
            }


            // In single player the check is against the player's other class, using the
            // doppelganger's collision ellipse; otherwise every active player's current class is
            // checked.
            if (this.m_sniperObj.Game.PlayerManager.isSinglePlayer) {
                PlayerClassObj revivePlayer = this.m_sniperObj.player.GetOtherClass();
                if (revivePlayer.IsKilled) {
                    if (m_attackEllipse.Intersects(this.m_sniperObj.player.doppleGanger.collisionEllipse)) {
                        // The Intelligence term is multiplied by zero, so the gain is 30% of
                        // maxRevive. The clamp to maxRevive - 1 means this never completes a
                        // revive on its own. Example: maxRevive 100 and current 80 gives 110,
                        // which is clamped to 99.
                        float revHP = revivePlayer.maxRevive * (0.3f + (this.m_sniperObj.Intelligence * 0f / 100));
                        revivePlayer.currentRevive += revHP;
                        if (revivePlayer.currentRevive >= revivePlayer.maxRevive) {
                            revivePlayer.currentRevive = revivePlayer.maxRevive - 1;
                        }
                    }
                }
            }
            else {
                PlayerManager playerManager = this.m_sniperObj.Game.PlayerManager;
                int playerCount = playerManager.activePlayerArray_count;
                for(int i = 0; i < playerCount; i++) {
                    PlayerObj player = playerManager.activePlayerArray[i];
                    PlayerClassObj player2 = player.currentPlayerClass;
                    if (player2.IsKilled) {
                        if (m_attackEllipse.Intersects(player2.collisionEllipse)) {
                            float revHP = player2.maxRevive * (0.3f + (this.m_sniperObj.Intelligence * 0f / 100));
                            player2.currentRevive += revHP;
                            if (player2.currentRevive >= player2.maxRevive) {
                                player2.currentRevive = player2.maxRevive - 1;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fires a single shockwave for ReviveBomb instead of explosions. The Y scale is divided by
        /// 2.65 to match the ellipse flattening, and damage is the sniper's damage for the attack
        /// type times damageMod and the gravity-bomb modifier.
        /// </summary>
        public void CastCraterExplosion() {
            ProjectileData projData = new ProjectileData();
            projData.Scale = new Vector2(PlayerEV.SNIPER_GRAVITYBOMB_RADIUS.X, PlayerEV.SNIPER_GRAVITYBOMB_RADIUS.Y / 2.65f);
            projData.SpriteName = "Projectile_GiantBrute_ShockwaveLarge";
            // The lifespan is effectively unbounded; destroyOnAnimationEnd is what removes the
            // shockwave once its animation finishes.
            projData.Lifespan = 9999.9f;
            projData.Damage = this.m_sniperObj.getDamageFromType(this.m_attackData.damageType) * this.m_attackData.damageMod * PlayerEV.SNIPER_GRAVITYBOMB_DMG_MOD;
            projData.aggroRaise = this.m_attackData.aggroRaise;
            projData.knockdownStr = PlayerEV.SNIPER_GRAVITYBOMB_KNOCKDOWN_STR;
            projData.stunStr = PlayerEV.SNIPER_GRAVITYBOMB_STUN_STR;
            projData.checkForSameTypes = true;
            projData.destroyOnAnimationEnd = true;
            projData.canStun = true;

            ProjectileObj proj = this.m_sniperObj.Game.ProjectileManager.FireProjectile(projData, this.m_sniperObj);
            proj.Tag = "CraterProj";
            proj.Layer = 0.0f;
            proj.lockLayer = true;
            proj.Flip = SpriteEffects.None;
            proj.Position = this.Position;
            // Plays between the attack loop labels, and the projectile is locked to layer 0 so it
            // draws under the characters as a ground effect.
            proj.PlayAnimation("AttackLoopEnd", "AttackLoopStart", false, false);
            proj.applyTransparency = true;
            proj.knockdownDistanceMod = PlayerEV.SNIPER_GRAVITYBOMB_KNOCKDOWN_DIST_MOD;
            proj.knockdownSpeedMod = PlayerEV.SNIPER_GRAVITYBOMB_KNOCKDOWN_SPEED_MOD;
            proj.CollisionID = 2;
            proj.AnimationSpeed = 0.05f;
            proj.canHitDowned = true;
            proj.canStun = true;
            proj.masteryEquipSlot = EquipmentSlotType.ButtonY;
            GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Mine/sfx_char_sni_y_mine_gravity_activate", proj);
        }

        /// <summary>
        /// Called directly and also by name through Tween.RunFunction with four arguments, so
        /// renaming it or changing its parameters breaks the delayed calls at run time rather than
        /// at compile time.
        /// </summary>
        public void CreateExplosion(Vector2 pos, float scale, int index, int max) {
            ProjectileData projData = new ProjectileData();
            projData.SpriteName = "PlayerSniper_MineExplosion";
            projData.canStun = true;
            projData.destroyOnAnimationEnd = true;
            projData.Scale = new Vector2(scale, scale);

            // sizeMod scales damage only, and is not a size; the later equipment checks override
            // earlier ones, so ReviveBomb gives 0.5 even when other bombs are equipped.
            float sizeMod = 1.0f;
            if (this.m_sniperObj.HasEquippedEquipment(EquipmentType.SNP_BigBomb))
                sizeMod = 1.5f;

            if (this.m_sniperObj.HasEquippedEquipment(EquipmentType.SNP_RiskBomb))
                sizeMod = 2f;

            if (this.m_sniperObj.HasEquippedEquipment(EquipmentType.SNP_ReviveBomb))
                sizeMod = 0.5f;

            projData.Damage = this.m_sniperObj.getDamageFromType(this.m_attackData.damageType) * this.m_attackData.damageMod * sizeMod;
            
            projData.aggroRaise = this.m_attackData.aggroRaise;
            projData.stunStr = this.m_attackData.stunStr;
            projData.knockdownStr = this.m_attackData.knockdownStr;
            projData.checkForSameTypes = true;
            projData.collidesWithCharacterTerrainBox = true;

            ProjectileObj proj = this.m_sniperObj.Game.ProjectileManager.FireProjectile(projData, this.m_sniperObj);
            // Plays the animation at 1/22 of a second per frame, and the projectile is removed
            // when it ends because destroyOnAnimationEnd is set.
            proj.AnimationSpeed = 1.0f / 22.0f;
            proj.Layer = this.Layer;
            proj.Position = pos;
            proj.PlayAnimation(false, false);

            if (this.m_sniperObj.HasEquippedEquipment(EquipmentType.SNP_RiskBomb))
                proj.TextureColor = Color.PaleVioletRed;

            // Default knockback is small and BigBomb lowers it further. RiskBomb, checked last,
            // raises it to 3.0 distance and 1.5 speed.
            proj.knockdownDistanceMod = 0.1f;
            proj.knockdownSpeedMod = 0.075f;
            if (this.m_sniperObj.HasEquippedEquipment(EquipmentType.SNP_BigBomb)) {
                proj.knockdownDistanceMod = 0.05f;
                proj.knockdownSpeedMod = 0.03f;
            }
            if (this.m_sniperObj.HasEquippedEquipment(EquipmentType.SNP_RiskBomb)) {
                proj.knockdownDistanceMod = 3.0f;
                proj.knockdownSpeedMod = 1.5f;
            }

            proj.canHitDowned = true;
            proj.CollisionID = 2;
            proj.masteryEquipSlot = EquipmentSlotType.ButtonY;
            // RiskBomb explosions use collision ID 0, can hit their own source and always knock
            // down, so they can hurt the sniper as well.
            if (this.m_sniperObj.HasEquippedEquipment(EquipmentType.SNP_RiskBomb)) {
                proj.CollisionID = 0;
                proj.canHitSource = true;
                proj.Tag = "RiskBomb";
                proj.forceKnockdown = true;
            }

            // Any non-zero slow skill gains a flat 1.5 seconds. Example: a skill amount of 2 gives
            // a 3.5s slow; zero gives no slow.
            float slowDur = this.m_sniperObj.player.GetSkillAmount(SkillType.Snp_Mine_Slow);
            if (slowDur > 0)
                slowDur += 1.5f;
            if (slowDur > 0) {
                proj.givenStatusEffect = StatusEffect.Slow;
                proj.givenStatusEffectDuration = slowDur;
            }

            // Index 0 marks the central blast. Indices at or past max - 1 mark the last group, and
            // everything else is a secondary blast.
            if (index == 0) {
                GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Mine/sfx_char_sni_y_mine_detonate_primary", proj);
            }
            else if (index >= max - 1) {
                GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Mine/sfx_char_sni_y_mine_detonate_final", proj);
            }
            else {
                GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Mine/sfx_char_sni_y_mine_detonate_secondary", proj);
            }
        }

        /// <summary>
        /// The mine is hidden before the base animation runs, which also stops Update from ticking
        /// the beep.
        /// </summary>
        public override void RunDestroyAnimation() {
            this.Visible = false;
            base.RunDestroyAnimation();
        }

        /// <summary>
        /// The ellipse is moved before the base update, so collision and drawing this frame use the
        /// current position.
        /// </summary>
        public override void Update(float elapsedSeconds) {
            if(this.Visible)
                this.m_beepFrameSound.Update(elapsedSeconds);

            this.UpdateAttackEllipse();
            base.Update(elapsedSeconds);
        }

        private void UpdateAttackEllipse() {
            // The ellipse follows the shadow rather than the sprite origin, so the hit area sits
            // on the ground under the mine.
            this.m_attackEllipse.x = this.X + this.shadowOffset.X;
            this.m_attackEllipse.y = this.Y + this.shadowOffset.Y;
            this.attackRadiusSprite.X = this.m_attackEllipse.x;
            this.attackRadiusSprite.Y = this.m_attackEllipse.y;

            ArenaScreen arenaLayer = this.m_sniperObj.Game.ScreenManager.arenaScreen;
            if (arenaLayer != null) {
                // The radius appears only once the sniper's mineTriggerDelay reaches zero. On the
                // first such frame it grows from zero to the fitted scale over 0.25s and plays the
                // ready sound. After that it is added to the draw list on every frame.
                if (this.m_sniperObj.mineTriggerDelay <= 0) {
                    if (this.m_radiusDisplayed == false) {
                        this.m_radiusDisplayed = true;
                        Vector2 tweenSize = this.attackRadiusSprite.Scale;
                        this.attackRadiusSprite.Scale = Vector2.Zero;
                        Tween.To(this.attackRadiusSprite, 0.25f, Back.EaseOut, "ScaleX", tweenSize.X, "ScaleY", tweenSize.Y);

                        GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Mine/sfx_char_sni_y_mine_gravity_ready", this);
                    }

                    arenaLayer.AddToDrawList(this.attackRadiusSprite);
                }

            }
        }

        /// <summary>
        /// Forwards unchanged to the base collision response; no triggering happens in this
        /// override.
        /// </summary>
        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox) {
            base.CollisionResponse(otherObj, mtd, thisBox, otherBox);
        }
    }
}
