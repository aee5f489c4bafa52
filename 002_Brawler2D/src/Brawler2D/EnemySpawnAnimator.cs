/*
 * Plays a spawn-in animation for an enemy and then makes it live. SpawnEnemy picks one of five
 * effect chains from the enemy's spawnAnimType, or skips straight to completion when animation is
 * off. Each chain is a series of static steps that schedule the next step by method name through
 * Tweener timers, end handlers or PlayAnimationThenFunction, and pass the enemy plus their
 * temporary sprites along as an object array. Temporary sprites are held with disableAutoKill
 * while in use and released by clearing it (and often Active) in the final step. Every chain ends
 * in AnimationComplete, which turns the enemy on, registers it with physics and calls OnSpawn.
 */
using System;
using System.Linq;
using cs.Blit;

namespace Brawler2D
{
    public static class EnemySpawnAnimator
    {
        /// <summary>
        /// Incremented once per SpawnEnemy call; numActuallySpawned is incremented once per
        /// AnimationComplete call. For enemies started through SpawnEnemy, the difference between
        /// the two is how many are still mid-animation. Both are shared by every caller.
        /// </summary>
        private static int numToSpawn;
        private static int numActuallySpawned;

        /// <summary>
        /// Counts the request before branching, so a non-animated spawn still adds one to both
        /// counters.
        /// </summary>
        public static void SpawnEnemy(EnemyObj enemy, Boolean animate)
        {
            numToSpawn++;
            if (animate == false) { AnimationComplete(enemy); return; }

            switch (enemy.spawnAnimType)
            {
                case EnemySpawnAnimType.None: AnimationComplete(enemy); break;
                case EnemySpawnAnimType.Teleport: TeleportAnimation1(enemy); break;
                case EnemySpawnAnimType.TeleportWithPillar: TeleportPillarAnimation(enemy); break;
                case EnemySpawnAnimType.Jump: JumpAnimation1(enemy); break;
                case EnemySpawnAnimType.Summon: SummonAnimation1(enemy); break;
                case EnemySpawnAnimType.Grow: GrowAnimation1(enemy); break;
            }
        }

        /// <summary>
        /// Jump-in: a copy of the enemy's sprite container arcs in from 1000 px off to one side and
        /// lands on the enemy's spot. The Bezier runs 1 s and passes a control point 500 px to that
        /// side and 400 px above, while the sprite plays rising, then falling after 0.5 s.
        /// </summary>
        public static void JumpAnimation1(EnemyObj enemy)
        {
            BrawlerContainerObj jumpInSprite = enemy.Game.SpriteManager.GetLayeredContainer(enemy.spriteName);

            jumpInSprite.PlayAnimation("KORisingStart", "KORisingEnd", true, false);
            jumpInSprite.Scale = enemy.Scale;
            ArenaScreen arenaScreen = (enemy.Game.ScreenManager.GetScreenFromType(ScreenType.Arena, false) as ArenaScreen);
            // The layer is taken from the shadow's ground Y, not the flying sprite's position, and
            // locked so the mid-air arc does not re-sort it.
            jumpInSprite.Layer = arenaScreen.getLayerValue(enemy.shadowPosition.Y);
            jumpInSprite.lockLayer = true;
            jumpInSprite.forceDraw = true;

            Microsoft.Xna.Framework.Vector2 loc1 = new Microsoft.Xna.Framework.Vector2(enemy.X - 500, enemy.Y - 400);
            Microsoft.Xna.Framework.Vector2 loc2 = enemy.Position;

            // When the camera is to the right of the enemy, the sprite enters from the left,
            // unflipped, and the control point stays at X - 500; otherwise everything is mirrored
            // to the right. Example: enemy at X 800 with camera at 1200 starts at 800 - 1000 =
            // -200, curves via -300 and lands at 800.
            if (enemy.Game.Camera.X > enemy.X)
            {
                enemy.Flip = Microsoft.Xna.Framework.Graphics.SpriteEffects.None;
                jumpInSprite.Position = new Microsoft.Xna.Framework.Vector2(enemy.X - 1000, enemy.Y);
            }
            else
            {
                enemy.Flip = Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally;
                jumpInSprite.Position = new Microsoft.Xna.Framework.Vector2(enemy.X + 1000, enemy.Y);
                loc1.X = enemy.X + 500;
            }
            jumpInSprite.Flip = enemy.Flip;
            jumpInSprite.disableAutoKill = true;
            jumpInSprite.Visible = true;
            jumpInSprite.TextureColor = enemy.TextureColor;

            Tweener.Tween.RunFunction(0.5f, jumpInSprite, "PlayAnimation", new Object[] { "KOFallingStart", "KOFallingEnd", true, false }); 
            Tweener.Tween.BezierTo(jumpInSprite, 1f, false, new Object[] { loc1, loc2 });

            // A ground shadow at quarter size follows the sprite's horizontal travel and grows
            // back to the enemy's shadow size during the second half of the fall.
            BrawlerSpriteObj shadow = enemy.Game.SpriteManager.GetLayeredSprite("Circle_Sprite");
            shadow.Scale = enemy.shadowSprite.Scale;
            shadow.Position = enemy.shadowPosition;
            shadow.Opacity = enemy.shadowSprite.Opacity;
            shadow.Visible = true;
            shadow.TextureColor = Microsoft.Xna.Framework.Color.Black;
            shadow.disableAutoKill = true;
            shadow.Scale *= 0.25f;
            shadow.forceDraw = true;
            // Only X is copied so the shadow stays on the ground line at the enemy's shadow Y
            // while the sprite arcs above it.
            shadow.X = jumpInSprite.X;
            shadow.Layer = 0;
            shadow.lockLayer = true;
            Tweener.Tween.To(shadow, 0.5f, Tweener.Tween.EaseNone, new Object[] { "delay", 0.5f, "ScaleX", enemy.shadowSprite.ScaleX, "ScaleY", enemy.shadowSprite.ScaleY });
            Tweener.Tween.To(shadow, 1f, Tweener.Tween.EaseNone, new Object[] { "X", enemy.X });

            // The end handler attaches to the most recent tween, the 1 s shadow slide, so
            // JumpAnimation2 fires when the arc lands.
            Tweener.Tween.AddEndHandlerToLastTween_Type(typeof(EnemySpawnAnimator), "JumpAnimation2", new Object[] { enemy, jumpInSprite, shadow });

            Tweener.Tween.RunFunction(0.5f, GameController.soundManager, "PlayEvent", new Object[] { "event:/SFX/Enemies/Mobs/Generic/sfx_enemy_generic_enemy_spawn", jumpInSprite, false, false });
        }

        /// <summary>
        /// Landing step: plays the landing hit sound sized by the enemy's landSize, then the
        /// knocked-down pose, and 0.25 s later the get-up pose, which calls JumpAnimation3 when it
        /// finishes.
        /// </summary>
        public static void JumpAnimation2(EnemyObj enemy, BrawlerContainerObj jumpInSprite, BrawlerSpriteObj shadow)
        {
            FMOD.Studio.EventInstance voiceInstance = null;
            voiceInstance = GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/Hits/sfx_char_gen_hit_knockup_land", enemy, false, false);
            voiceInstance.setParameterValue("Size", enemy.landSize);

            // Rolls 0 to 100 and plays the hit vocal only for rolls of 70 and above, so most
            // landings are silent.
            int voiceChance = RNG.get(321).RandomInt(0, 100);
            if (voiceChance >= 70) { enemy.PlayVocals(enemy.hitEventName); }
            jumpInSprite.PlayAnimation("KODownStart", "KODownEnd", true, false);
            Object[] parameters = new Object[] { enemy, jumpInSprite, shadow };
            Tweener.Tween.RunFunction(0.25f, jumpInSprite, "PlayAnimationThenFunction", new Object[] { "KOGetUpStart", "KOGetUpEnd", typeof(EnemySpawnAnimator), "JumpAnimation3", parameters }); 
        }

        public static void JumpAnimation3(EnemyObj enemy, BrawlerContainerObj jumpInSprite, BrawlerSpriteObj shadow)
        {
            jumpInSprite.disableAutoKill = false;
            jumpInSprite.Active = false;
            shadow.disableAutoKill = false;
            shadow.Active = false;
            AnimationComplete(enemy);
        }

        /// <summary>
        /// Teleport-in: a spawn sphere sized to the enemy pops open at the enemy's shadow, then
        /// vanishes to reveal it. TeleportAnimation2 is scheduled 0.5 s later.
        /// </summary>
        public static void TeleportAnimation1(EnemyObj enemy)
        {
            JalmeVik.CDGRect bounds = enemy.AbsSpriteBounds;
            BrawlerSpriteObj spawnSphere = enemy.Game.SpriteManager.GetLayeredSprite("General_SpawnSphere_Sprite");
            Enemy_Sniper_Basic sniper = enemy as Enemy_Sniper_Basic;
            // Snipers appear with their own reduced opacity, so the enemy, sphere and shadow all
            // take sniperOpacity instead of full strength.
            if (sniper != null) { sniper.Opacity = sniper.sniperOpacity; spawnSphere.Opacity = sniper.sniperOpacity; sniper.shadowSprite.Opacity = sniper.sniperOpacity; }
            JalmeVik.CDGRect sphereBounds = spawnSphere.AbsBounds;
            // The sphere is scaled to cover the enemy's larger dimension, plus 0.5. Example: an
            // enemy 120 tall by 80 wide against a 60-tall sphere gives 120 / 60 = 2, plus 0.5 =
            // 2.5; a 150 wide by 100 tall enemy against a 50-wide sphere uses width, 3.5.
            float scale = bounds.Height / (float)sphereBounds.Height;
            if (bounds.Width > bounds.Height) { scale = bounds.Width / (float)sphereBounds.Width; }

            scale += 0.5f;

            spawnSphere.AnimationSpeed = 0.05f;
            spawnSphere.lockLayer = true;
            spawnSphere.Scale = new Microsoft.Xna.Framework.Vector2(scale, scale);
            spawnSphere.Position = enemy.shadowPosition;
            spawnSphere.TextureColor = Microsoft.Xna.Framework.Color.GhostWhite;
            spawnSphere.forceDraw = true;
            ArenaScreen arenaScreen = enemy.Game.ScreenManager.arenaScreen;
            // The layer is read from the sphere's bottom edge while it is still at full scale;
            // zeroing the scale first would give the wrong bottom and sort it against the wrong
            // objects.
            spawnSphere.Layer = arenaScreen.getLayerValue(spawnSphere.AbsSpriteBounds.Bottom);
            spawnSphere.Scale = Microsoft.Xna.Framework.Vector2.Zero;
            // Grows from zero to the computed scale over 0.25 s.
            Tweener.Tween.To(spawnSphere, .25f, Tweener.Ease.Quad.EaseInOut, new Object[] { "ScaleX", scale, "ScaleY", scale });
            spawnSphere.PlayAnimation("LoopStart", "LoopEnd", true, false);

            Tweener.Tween.RunFunction_Type(.5f, typeof(EnemySpawnAnimator), "TeleportAnimation2", new Object[] { enemy, spawnSphere });
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Generic/sfx_enemy_generic_enemy_spawn_ball_transform", spawnSphere, false, false);
        }

        /// <summary>
        /// Runs at 0.5 s: puts a ground shadow under the enemy, shows the enemy inside the sphere,
        /// and plays the sphere's vanish, which calls TeleportComplete when done.
        /// </summary>
        public static void TeleportAnimation2(EnemyObj enemy, BrawlerSpriteObj sphere)
        {
            BrawlerSpriteObj shadow = enemy.Game.SpriteManager.GetLayeredSprite("Circle_Sprite");
            shadow.Scale = enemy.shadowSprite.Scale;
            shadow.Position = enemy.shadowPosition;
            shadow.Opacity = enemy.shadowSprite.Opacity;
            shadow.Visible = true;
            shadow.TextureColor = Microsoft.Xna.Framework.Color.Black;
            shadow.disableAutoKill = true;
            shadow.forceDraw = true;
            shadow.Layer = 0;
            shadow.lockLayer = true;
            enemy.Visible = true;

            sphere.PlayAnimationThenFunction("VanishStart", "VanishEnd", typeof(EnemySpawnAnimator), "TeleportComplete", new Object[] { enemy, shadow });
        }

        /// <summary>
        /// Hands the temporary shadow back for cleanup before making the enemy live.
        /// </summary>
        public static void TeleportComplete(EnemyObj enemy, BrawlerSpriteObj shadow)
        {
            shadow.disableAutoKill = false;
            shadow.Active = false;

            AnimationComplete(enemy);
        }

        /// <summary>
        /// Pillar teleport: two pillars slam down from above the screen, a sphere drops down them,
        /// and the pillars fly off while the sphere vanishes. The timeline is a light shake at 0 s,
        /// a heavy shake and pillar loop at 1.5 s, the sphere falling from 3 s to 4.5 s, and
        /// completion at 5.5 s.
        /// </summary>
        public static void TeleportPillarAnimation(EnemyObj enemy)
        {
            JalmeVik.CDGRect bounds = enemy.AbsSpriteBounds;
            ArenaScreen arenaScreen = enemy.Game.ScreenManager.arenaScreen;
            // Distance from the top of the camera view down to the enemy's feet, plus 200, so
            // every piece starts fully off-screen. Example: feet at Y 900 with the view top at 300
            // gives 800.
            float distance = (bounds.Bottom - enemy.Game.Camera.RelTopLeftCorner.Y) + 200;

            BrawlerSpriteObj pillarSmall = enemy.Game.SpriteManager.GetLayeredSprite("General_SpawnPillarSmall_Sprite");
            pillarSmall.PlayAnimation("AppearStart", "AppearStart", true, false);
            // The small pillar is stretched 2000 times vertically into a long beam. It is placed
            // 10 px above the feet and layered there before being lifted by distance, so the 0.2 s
            // drop by the same amount lands it exactly back on that spot.
            pillarSmall.Scale = new Microsoft.Xna.Framework.Vector2(2, 2000);
            pillarSmall.Position = new Microsoft.Xna.Framework.Vector2(enemy.X, bounds.Bottom - 10);
            pillarSmall.Layer = arenaScreen.getLayerValue(pillarSmall.AbsSpriteBounds.Bottom);
            pillarSmall.Y -= distance;
            pillarSmall.disableAutoKill = true;
            pillarSmall.AnimationSpeed = .05f;
            pillarSmall.lockLayer = true;
            pillarSmall.isPixelSprite = true;
            Tweener.Tween.By(pillarSmall, .2f, Tweener.Ease.Quad.EaseOut, new Object[] { "Y", distance });

            BrawlerSpriteObj pillarLarge = enemy.Game.SpriteManager.GetLayeredSprite("General_SpawnPillar_Sprite");
            pillarLarge.PlayAnimation("AppearStart", "AppearStart", true, false);
            pillarLarge.Scale = new Microsoft.Xna.Framework.Vector2(2, 2);
            pillarLarge.Position = pillarSmall.Position;
            // The large pillar and then the sphere sit 0.001 above the previous layer so they draw
            // in a fixed order on top of each other.
            pillarLarge.Layer = pillarSmall.Layer + .001f;
            pillarLarge.AnimationSpeed = .05f;
            pillarLarge.Y += 20;
            pillarLarge.disableAutoKill = true;
            pillarLarge.isPixelSprite  = true;
            pillarLarge.lockLayer = true;
            Tweener.Tween.By(pillarLarge, .2f, Tweener.Ease.Quad.EaseOut, new Object[] { "Y", distance });

            BrawlerSpriteObj sphere = enemy.Game.SpriteManager.GetLayeredSprite("General_SpawnSphere_Sprite");
            JalmeVik.CDGRect sphereRect = sphere.AbsBounds;
            float sphereScale = bounds.Height / (float)sphereRect.Height;
            if (bounds.Width > bounds.Height) { sphereScale = bounds.Width / (float)sphereRect.Width; }
            sphereScale += 0.5f;
            sphere.AnimationSpeed = .05f;
            sphere.lockLayer = true;
            sphere.Scale = new Microsoft.Xna.Framework.Vector2(sphereScale, sphereScale);
            // Places the sphere so its bottom edge meets the enemy's feet: the offset from the
            // sphere's Y to its own bottom is subtracted from the enemy's bottom, then it is
            // nudged 5 px lower.
            sphere.Position = new Microsoft.Xna.Framework.Vector2(enemy.X, bounds.Bottom - (sphere.AbsSpriteBounds.Bottom - sphere.Y));
            sphere.Y += 5;
            sphere.isPixelSprite = true;
            sphere.Layer = pillarLarge.Layer + .001f;
            // The sphere is lifted the same distance as the pillars but is not tweened until the
            // delayed drop below, so it waits off-screen.
            sphere.Y -= distance;
            sphere.PlayAnimation("LoopStart", "LoopEnd", true, false);

            GameController.soundManager.PlayEvent("event:/SFX/Props/Other/sfx_prop_chest_appear", sphere, true, false);
            GameController.soundManager.PlayEvent("event:/SFX/Props/Other/sfx_prop_chest_appear_rumble", null, false, false);

            Tweener.Tween.RunFunction(0, arenaScreen, "ShakeScreen", new Object[]{1.5f, new Microsoft.Xna.Framework.Vector2(1, 1)});
            Tweener.Tween.RunFunction(1.5f, arenaScreen, "ShakeScreen", new Object[] { 4f, new Microsoft.Xna.Framework.Vector2(2, 2) });
            Tweener.Tween.RunFunction_Type(1.5f, typeof(EnemySpawnAnimator), "PillarAnimation", new Object[] { pillarSmall, pillarLarge });
            Tweener.Tween.By(sphere, 1.5f, Tweener.Ease.Quad.EaseOut, new Object[] { "delay", 3f, "Y", distance });
            // 1.5 + 4 = 5.5 s, one second after the sphere's drop ends at 3 + 1.5 = 4.5 s.
            Tweener.Tween.RunFunction_Type(1.5f+4, typeof(EnemySpawnAnimator), "TeleportPillarAnimationComplete", new Object[] { enemy, sphere, pillarSmall, pillarLarge });
        }

        /// <summary>
        /// Runs at 1.5 s: each pillar finishes its appear frames, then switches to its looping
        /// frames.
        /// </summary>
        public static void PillarAnimation(BrawlerSpriteObj pillarSmall, BrawlerSpriteObj pillarLarge)
        {
            pillarSmall.PlayAnimationThenFunction("AppearStart", "AppearEnd", pillarSmall, "PlayAnimation", new Object[] { "LoopStart", "LoopEnd", true, false });
            pillarLarge.PlayAnimationThenFunction("AppearStart", "AppearEnd", pillarLarge, "PlayAnimation", new Object[] { "LoopStart", "LoopEnd", true, false });
        }

        /// <summary>
        /// Runs at 5.5 s: reveals the enemy, sends both pillars 1000 px up over 0.25 s while
        /// playing their appear frames backwards, vanishes the sphere and spawns a burst of
        /// particles.
        /// </summary>
        public static void TeleportPillarAnimationComplete(EnemyObj enemy, BrawlerSpriteObj sphere, BrawlerSpriteObj pillarSmall, BrawlerSpriteObj pillarLarge)
        {
            JalmeVik.CDGRect bounds = pillarLarge.AbsSpriteBounds;
            JalmeVik.CDGRect particleBounds;
            // A column as wide as the large pillar, from the top of the camera view down to the
            // enemy's Y, where the particles are scattered.
            particleBounds = new JalmeVik.CDGRect(bounds.Left, enemy.Game.Camera.RelBounds.Top, bounds.Width, enemy.Y - enemy.Game.Camera.RelBounds.Top);
            
            enemy.Visible = true;
            // Clearing disableAutoKill on the pillars and sphere here lets them be reclaimed once
            // their exit plays out.
            pillarSmall.disableAutoKill = false;
            pillarSmall.PlayAnimation("AppearEnd", "AppearStart", false, false);
            Tweener.Tween.By(pillarSmall, .25f, Tweener.Tween.EaseNone, new Object[] { "Y", -1000 });
            pillarLarge.disableAutoKill = false;
            pillarLarge.PlayAnimation("AppearEnd", "AppearStart", false, false);
            Tweener.Tween.By(pillarLarge, .25f, Tweener.Tween.EaseNone, new Object[] { "Y", -1000 });

            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Generic/sfx_enemy_generic_enemy_spawn_ball_transform", sphere, false, false);
            sphere.disableAutoKill = false;
            sphere.PlayAnimation("VanishStart", "VanishEnd", false, false);

            // 50 particles get random opacity 0.5 to 1, scale 0.2 to 0.5 and rotation, drift up 10
            // to 20 px over 1 to 1.5 s, and fade to zero over 0.5 s after a 0.5 to 1 s delay.
            for (int i = 0; i < 50; i++)
            {
                BrawlerSpriteObj particle = enemy.Game.SpriteManager.GetLayeredSprite("Effect_Snowflake02");
                particle.Layer = enemy.Layer;
                particle.lockLayer = true;
                particle.disableAutoKill = true;
                particle.Opacity = RNG.get(322).RandomFloat(.5f, 1);
                particle.Scale = new Microsoft.Xna.Framework.Vector2(RNG.get(323).RandomFloat(.2f, .5f));
                particle.Rotation = RNG.get(324).RandomFloat(0, 180);
                particle.Position = new Microsoft.Xna.Framework.Vector2(RNG.get(325).RandomFloat(particleBounds.Left, particleBounds.Right), RNG.get(326).RandomFloat(particleBounds.Top, particleBounds.Bottom));

                Tweener.Tween.By(particle, RNG.get(327).RandomFloat(1, 1.5f), Tweener.Tween.EaseNone, new Object[] { "Y", RNG.get(328).RandomFloat(-20, -10) });
                Tweener.Tween.To(particle, .5f, Tweener.Tween.EaseNone, new Object[] { "delay", RNG.get(329).RandomFloat(.5f, 1), "Opacity", 0 });
                // The destroy handler attaches to the fade tween, the last one added, so each
                // particle is removed as soon as it is invisible.
                Tweener.Tween.AddEndHandlerToLastTween(enemy.Game.SpriteManager, "DestroyObj", new Object[] { SpriteEnum.SpriteLayered, particle });
            }
            // The enemy goes live 0.2 s after the pillars start leaving, without waiting for the
            // particles.
            Tweener.Tween.RunFunction_Type(.2f, typeof(EnemySpawnAnimator), "AnimationComplete", new Object[] { enemy });
        }

        /// <summary>
        /// Summon: a foreground orb flies from the enemy's target to the enemy's spot along a 2 s
        /// Bezier arc, then SummonAnimation2 opens a spawn sphere there.
        /// </summary>
        public static void SummonAnimation1(EnemyObj enemy)
        {
            BrawlerSpriteObj summonSprite = enemy.Game.SpriteManager.GetFGSprite("Effect_SummoningOrb_Sprite");
            summonSprite.isPixelSprite = true; summonSprite.Scale = new Microsoft.Xna.Framework.Vector2(1);
            summonSprite.PlayAnimation(true, false);
            summonSprite.forceDraw = true;
            summonSprite.AnimationSpeed = .05f;
            summonSprite.TextureColor = Microsoft.Xna.Framework.Color.GhostWhite;
            summonSprite.PlayAnimation("RunStart", "RunEnd", true, false);

            Microsoft.Xna.Framework.Vector2 loc1 = enemy.target.Position;

            // The control point is the midpoint between enemy and target, raised 350 to 600 px, so
            // the orb loops up and over. Example: enemy at (800, 600), target at (400, 600) gives
            // (600, 600 minus 350 to 600).
            Microsoft.Xna.Framework.Vector2 loc2 = new Microsoft.Xna.Framework.Vector2(((enemy.X - enemy.target.X) / 2) + enemy.target.X, ((enemy.Y - enemy.target.Y) / 2) + enemy.target.Y - RNG.get(330).RandomInt(350, 600));
            Microsoft.Xna.Framework.Vector2 loc3 = enemy.Position;

            summonSprite.Position = loc1;

            // Faces the enemy toward the camera side, as in the jump-in.
            if (enemy.Game.Camera.X > enemy.X) { enemy.Flip = Microsoft.Xna.Framework.Graphics.SpriteEffects.None; }
            else { enemy.Flip = Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally; }

            summonSprite.disableAutoKill = true;
            summonSprite.Visible = true;
            Tweener.Tween.BezierTo(summonSprite, 2, false, new Object[] { loc2, loc3 });
            Tweener.Tween.AddEndHandlerToLastTween_Type(typeof(EnemySpawnAnimator), "SummonAnimation2", new Object[] { enemy, summonSprite });
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Generic/sfx_enemy_generic_enemy_spawn_ball_appear", summonSprite, false, false);
        }

        /// <summary>
        /// Orb arrival: the orb plays its break frames and is released, and a spawn sphere is built
        /// at the enemy's shadow exactly as in TeleportAnimation1, with the same scale and layer
        /// rules, then SummonAnimationComplete runs 0.5 s later.
        /// </summary>
        public static void SummonAnimation2(EnemyObj enemy, BrawlerSpriteObj summonSprite)
        {
            summonSprite.disableAutoKill = false;
            summonSprite.PlayAnimation("BreakStart", "BreakEnd", false, false);
            JalmeVik.CDGRect bounds = enemy.AbsSpriteBounds;
            BrawlerSpriteObj spawnSphere = enemy.Game.SpriteManager.GetLayeredSprite("General_SpawnSphere_Sprite");
            JalmeVik.CDGRect sphereBounds = spawnSphere.AbsBounds;
            float scale = bounds.Height / (float)sphereBounds.Height;
            if (bounds.Width > bounds.Height) { scale = bounds.Width / (float)sphereBounds.Width; }

            scale += 0.5f;

            spawnSphere.AnimationSpeed = 0.05f;
            spawnSphere.lockLayer = true;
            spawnSphere.Scale = new Microsoft.Xna.Framework.Vector2(scale, scale);
            spawnSphere.Position = enemy.shadowPosition;
            spawnSphere.TextureColor = Microsoft.Xna.Framework.Color.GhostWhite;
            spawnSphere.forceDraw = true;
            ArenaScreen arenaScreen = enemy.Game.ScreenManager.arenaScreen;
            spawnSphere.Layer = arenaScreen.getLayerValue(spawnSphere.AbsSpriteBounds.Bottom);
            spawnSphere.Scale = Microsoft.Xna.Framework.Vector2.Zero;
            Tweener.Tween.To(spawnSphere, .25f, Tweener.Ease.Quad.EaseInOut, new Object[] { "ScaleX", scale, "ScaleY", scale });
            spawnSphere.PlayAnimation("LoopStart", "LoopEnd", true, false);

            Tweener.Tween.RunFunction_Type(.5f, typeof(EnemySpawnAnimator), "SummonAnimationComplete", new Object[] { enemy, spawnSphere });
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Generic/sfx_enemy_generic_enemy_spawn_ball_transform", spawnSphere, false, false);
        }

        /// <summary>
        /// Shows the enemy and vanishes the sphere; the vanish animation's end calls
        /// AnimationComplete directly, so no temporary shadow is made on this path.
        /// </summary>
        public static void SummonAnimationComplete(EnemyObj enemy, BrawlerSpriteObj sphere)
        {
            enemy.Visible = true;
            sphere.PlayAnimationThenFunction("VanishStart", "VanishEnd", typeof(EnemySpawnAnimator), "AnimationComplete", new Object[] { enemy });
        }

        /// <summary>
        /// Grow: a copy of the enemy's sprite container appears at its shadow and springs from zero
        /// up to the enemy's scale over 0.25 s with a back-out ease that overshoots slightly, then
        /// GrowAnimationComplete runs.
        /// </summary>
        public static void GrowAnimation1(EnemyObj enemy)
        {
            ArenaScreen arenaScreen = enemy.Game.ScreenManager.arenaScreen;
            BrawlerContainerObj spawnContainer = enemy.Game.SpriteManager.GetLayeredContainer(enemy.spriteName);
            spawnContainer.Position = enemy.shadowPosition;
            spawnContainer.disableAutoKill = true;
            spawnContainer.Scale = enemy.Scale;
            spawnContainer.lockLayer = true;
            spawnContainer.Flip = enemy.Flip;
            // As with the spheres, the layer is read at full scale, before the scale is set to
            // zero for the tween.
            spawnContainer.Layer = arenaScreen.getLayerValue(spawnContainer.AbsSpriteBounds.Bottom);
            spawnContainer.Scale = Microsoft.Xna.Framework.Vector2.Zero;
            Tweener.Tween.To(spawnContainer, .25f, Tweener.Ease.Back.EaseOut, new Object[] { "ScaleX", enemy.ScaleX, "ScaleY", enemy.ScaleY });
            Tweener.Tween.AddEndHandlerToLastTween_Type(typeof(EnemySpawnAnimator), "GrowAnimationComplete", new Object[] { enemy, spawnContainer });
        }

        public static void GrowAnimationComplete(EnemyObj enemy, BrawlerContainerObj container)
        {
            container.disableAutoKill = false;
            container.Active = false;

            AnimationComplete(enemy);
        }

        /// <summary>
        /// Final step of every path: counts the spawn and turns the enemy into a normal live,
        /// collidable, active object.
        /// </summary>
        public static void AnimationComplete(EnemyObj enemy)
        {
            numActuallySpawned++;
            enemy.Visible = true;
            enemy.Collidable = true;
            enemy.Active = true;
            enemy.isCameraShy = false;
            enemy.isSpawning = false;
            enemy.IsKilled = false;

            // Registers with physics only when not already present, so an enemy that is still in
            // the physics manager is not added a second time.
            if (enemy.Game.PhysicsManager.Contains(enemy) == false)
            {
                enemy.Game.PhysicsManager.AddObj(enemy);
            }

            // Called last, so OnSpawn sees the enemy fully active, visible and in physics.
            enemy.OnSpawn();
        }
   }
}
