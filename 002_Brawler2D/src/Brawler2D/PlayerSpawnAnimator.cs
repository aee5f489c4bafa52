/*
 * Plays spawn, class-swap and knocked-down animations for a player. Each one locks the player's
 * input and hides the real class sprite, then animates temporary containers and shadow sprites
 * taken from the sprite manager. The steps are chained through Tween timers and animation-end
 * callbacks that call the next method by its name, so names and parameter order must match the
 * argument lists passed. Every chain ends in EndSwapAnimation, which gives control back, and
 * DestroyAnimation deactivates the temporary objects. The current animation type is held in one
 * static field that later steps read, so it is shared by every player.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

using SpriteSystem2;
using JalmeVik;
using Tweener;
using cs.Blit;

namespace Brawler2D
{
    /// <summary>
    /// Handles all of the PlayerSpawn events (includes player swapping).
    /// </summary>
    public static class PlayerSpawnAnimator
    {
        /// <summary>
        /// SpawnPlayer writes this, and JumpInAnimation and DownedAnimation read it, partly from
        /// delayed steps. A second SpawnPlayer call before a chain ends changes how the pending
        /// steps of the first one behave.
        /// </summary>
        private static PlayerSpawnAnimType m_currentSpawnAnimType;

        /// <summary>
        /// This function is to be called whenever a player, NPC, etc. needs
        /// to be spawned in.
        /// </summary>
        /// <param name="spawnAnimType"></param>
        /// <param name="player"></param>
        public static void SpawnPlayer(PlayerSpawnAnimType spawnAnimType, PlayerObj player, ClassType previousClassType = ClassType.None)
        {
            PlayerClassObj sprite = player.currentPlayerClass;
            // Input is locked and the sprite hidden until EndSwapAnimation; every case below
            // reaches it, either directly or through a delayed chain.
            player.inputMap.SetAllLocks(true);
            sprite.LockFlip = true;
            sprite.Visible = false; //make sure the player can't cheat by using specials.

            m_currentSpawnAnimType = spawnAnimType;

            //Play the animation.
            switch (spawnAnimType)
            {
                // Used for class swaps; previousClassType names the class leaving the field.
                case PlayerSpawnAnimType.JumpInJumpOut:
                    JumpInOutAnimation(player, previousClassType);
                    break;  
                
                case PlayerSpawnAnimType.JumpInPose:
                case PlayerSpawnAnimType.JumpInOnly:
                    JumpInAnimation(player);
                    break;
                
                case PlayerSpawnAnimType.Instant:
                    InstantAnimation(player);
                    break;
                
                // The two downed types differ only in the wait that DownedAnimation picks before
                // the get-up.
                case PlayerSpawnAnimType.Downed_RandomDuration: case PlayerSpawnAnimType.Downed:
                    DownedAnimation(player);
                    break;
                
                // Any other type skips the animation and gives control back at once.
                default:
                    EndSwapAnimation(player);
                    break;
            }
        }

        /// <summary>
        /// Play [jump out] followed by [jump in].
        /// </summary>
        /// <param name="player"></param>
        public static void JumpInOutAnimation(PlayerObj player, ClassType previousClassType)
        {
            // Both start in the same frame, so the outgoing jump and the incoming jump overlap on
            // screen.
            JumpOutAnimation(player, previousClassType);

            JumpInAnimation(player);
        }

        /// <summary>
        /// Makes the player jump out
        /// </summary>
        /// <param name="player"></param>
        public static void JumpOutAnimation(PlayerObj player, ClassType previousClassType)
        {
            // A temporary container copies the outgoing class's sprite; the real sprite stays
            // hidden throughout.
            PlayerClassObj spriteToSwap = player.GetClass(previousClassType);

            if (spriteToSwap.classType == ClassType.Engineer)
            {
                (spriteToSwap as PlayerClassObj_Engineer).ResetEngineerAimingCone(true);
            }

            BrawlerContainerObj jumpOutSprite = player.game.SpriteManager.GetLayeredContainer(spriteToSwap.spriteName);
            jumpOutSprite.Scale = spriteToSwap.Scale;
            jumpOutSprite.hasShadow = true;
            jumpOutSprite.shadowWidth = spriteToSwap.shadowWidth;
            jumpOutSprite.shadowYOffset = spriteToSwap.shadowYOffset;
            jumpOutSprite.Layer = spriteToSwap.Layer;
            jumpOutSprite.lockLayer = true;
            jumpOutSprite.Position = spriteToSwap.Position;
            jumpOutSprite.disableAutoKill = true;
            jumpOutSprite.Visible = true;
            // A fixed 1/60 speed, whereas JumpInAnimation copies the class's own speed.
            jumpOutSprite.AnimationSpeed = (1f / 60f);

            // After ReadyStart to JumpTellEnd, JumpOutAnimation2 is called by name with this
            // array, so its parameter order must stay player, class type, container.
            jumpOutSprite.PlayAnimationThenFunction("ReadyStart", "JumpTellEnd", typeof(PlayerSpawnAnimator), "JumpOutAnimation2", new object[] { player, previousClassType, jumpOutSprite });
        }

        /// <summary>
        /// Makes the player jump out
        /// </summary>
        /// <param name="player"></param>
        public static void JumpOutAnimation2(PlayerObj player, ClassType previousClassType, BrawlerContainerObj jumpOutSprite)
        {          
            //play the jump out sfx.
            switch (previousClassType)
            {
                // Classes not listed get no voice line, but the generic jump and switch-out sounds
                // still play.
                case ClassType.Engineer:
                    GameController.soundManager.PlayEvent("event:/Vocalizations/Characters/Engineer/Efforts/vox_char_eng_effort", jumpOutSprite);
                    break;
                case ClassType.Fighter:
                    GameController.soundManager.PlayEvent("event:/Vocalizations/Characters/Fighter/Efforts/vox_char_ftr_effort", jumpOutSprite);
                    break;
                case ClassType.Sniper:
                    GameController.soundManager.PlayEvent("event:/Vocalizations/Characters/Sniper/Efforts/vox_char_sni_effort", jumpOutSprite);
                    break;
                case ClassType.Tank:
                    GameController.soundManager.PlayEvent("event:/Vocalizations/Characters/Tank/Efforts/vox_char_tank_effort", jumpOutSprite);
                    break;
            }
            GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/Movement/sfx_char_gen_jump", jumpOutSprite);
            GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/Movement/sfx_char_gen_switch_out", jumpOutSprite);

            //Play the animation
            jumpOutSprite.PlayAnimation("JumpRisingStart", "JumpRisingEnd", true);
            // Switches to the falling loop after 0.5 s, halfway through the 1 s arc.
            Tween.RunFunction(.5f, jumpOutSprite, "PlayAnimation", "JumpFallingStart", "JumpFallingEnd", true, false);

            // The container's own shadow is turned off; the separate shadow sprite below stays on
            // the ground line while the container arcs upward.
            jumpOutSprite.hasShadow = false;

            //Position on onscreen
            Vector2 farPosition = new Vector2(jumpOutSprite.X + 500, jumpOutSprite.Y - 400);

            Vector2 endPosition = new Vector2(jumpOutSprite.X + 1000, jumpOutSprite.Y);
            
            //Tween the sprite to the environment
            Tween.BezierTo(jumpOutSprite, 1, false, farPosition, endPosition);
            // Deactivates the container when the arc tween ends.
            Tween.AddEndHandlerToLastTween_Type(typeof(PlayerSpawnAnimator), "DestroyAnimation", jumpOutSprite);

            //Spawn and position the shadow
            BrawlerSpriteObj shadow = player.game.SpriteManager.GetLayeredSprite("Circle_Sprite");
            // Reads the container's shadowSprite values even though hasShadow was just cleared.
            shadow.Scale = jumpOutSprite.shadowSprite.Scale;
            shadow.Position = jumpOutSprite.Position + jumpOutSprite.shadowOffset;
            shadow.Opacity = jumpOutSprite.shadowSprite.Opacity;
            shadow.Visible = true;
            shadow.TextureColor = Color.Black;
            shadow.disableAutoKill = true;

            //shrink the shadow and move it off along with the jumping sprite
            Tween.To(shadow, .5f, Tween.EaseNone, "ScaleX", shadow.ScaleX * 0.25f, "ScaleY", shadow.ScaleY * 0.25f);
            Tween.To(shadow, 1, Tween.EaseNone, "X", jumpOutSprite.X + 1000);
            // The handler attaches to the last tween created, the 1 s X tween, so the shadow stays
            // until its slide finishes.
            Tween.AddEndHandlerToLastTween_Type(typeof(PlayerSpawnAnimator), "DestroyAnimation", shadow);
        }

        /// <summary>
        /// Spawn the player in from off-screen
        /// </summary>
        public static void JumpInAnimation(PlayerObj player)
        {
            PlayerClassObj jumpInSprite = (PlayerClassObj)player.currentPlayerClass;

            jumpInSprite.SetInvincible(1, false);
            // The sprite is unflipped, and the container arrives from the left.
            jumpInSprite.Flip = SpriteEffects.None;
            jumpInSprite.ResetJoystickDirection();

            BrawlerContainerObj jumpInContainer = player.game.SpriteManager.GetLayeredContainer(jumpInSprite.spriteName);
            jumpInContainer.PlayAnimation("JumpRisingStart", "JumpRisingEnd", true);
            jumpInContainer.Scale = jumpInSprite.Scale;
            jumpInContainer.Layer = jumpInSprite.Layer;

            //if the animation happens during an arena, set player's layer by ground layer for arena
            ArenaScreen arena = player.game.ScreenManager.arenaScreen;
            if (arena != null)
            {
                // In an arena, the layer comes from the shadow's Y, so the container sorts by its
                // ground position.
                jumpInContainer.Layer = arena.getLayerValue(jumpInSprite.shadowPosition.Y);
            }
            jumpInContainer.AnimationSpeed = jumpInSprite.AnimationSpeed;

            // Jump in from off screen.
            jumpInContainer.lockLayer = true;
            // For a sprite at (800, 500), the container starts at (200, 200), passes through (500,
            // 200) and lands on (800, 500) after 0.5 s.
            jumpInContainer.Position = new Vector2(jumpInSprite.X - 600, jumpInSprite.Y - 300);
            jumpInContainer.disableAutoKill = true;
            jumpInContainer.Visible = true;

            Vector2 farPosition = new Vector2(jumpInSprite.X - 300, jumpInSprite.Y - 300);
            Vector2 endPosition = jumpInSprite.Position;
            // Switches to the falling loop 0.25 s in, halfway through the 0.5 s arc.
            Tween.RunFunction(0.25f, jumpInContainer, "PlayAnimation", "JumpFallingStart", "JumpFallingEnd", true, false);
            Tween.BezierTo(jumpInContainer, .5f, false, farPosition, endPosition);
            // For JumpInPose no end handler is added, because JumpInPose2 deactivates the
            // container and shadow after the pose.
            if (m_currentSpawnAnimType != PlayerSpawnAnimType.JumpInPose)
            {
                Tween.AddEndHandlerToLastTween_Type(typeof(PlayerSpawnAnimator), "DestroyAnimation", jumpInContainer);
            }

            BrawlerSpriteObj shadow = player.game.SpriteManager.GetLayeredSprite("Circle_Sprite");
            shadow.Scale = jumpInSprite.shadowSprite.Scale;
            shadow.Position = jumpInSprite.shadowPosition;
            shadow.Opacity = jumpInSprite.shadowSprite.Opacity;
            shadow.Visible = true;
            shadow.TextureColor = Color.Black;
            shadow.disableAutoKill = true;

            // The shadow starts 1000 px to the left at a quarter scale, grows back to full size in
            // 0.25 s and reaches the sprite's X in 0.5 s.
            shadow.X -= 1000;
            shadow.Scale *= 0.25f;
            Tween.To(shadow, .25f, Tween.EaseNone, "ScaleX", jumpInSprite.shadowSprite.ScaleX, "ScaleY", jumpInSprite.shadowSprite.ScaleY);
            Tween.To(shadow, .5f, Tween.EaseNone, "X", jumpInSprite.X);
            if (m_currentSpawnAnimType != PlayerSpawnAnimType.JumpInPose)
            {
                Tween.AddEndHandlerToLastTween_Type(typeof(PlayerSpawnAnimator), "DestroyAnimation", shadow);
            }

            //play the landing sfx, play different ones when landing into water or land
            Tween.RunFunction(0.1f, GameController.soundManager, "PlayEvent", "event:/SFX/Characters/Generic/Movement/sfx_char_gen_switch_in", jumpInSprite, false, false);
            // The wet landing plays only in an arena whose current zone has water ground; anywhere
            // else the dry landing plays.
            if (arena != null && arena.currentGlobalZone != null && arena.currentGlobalZone.groundIsWater)
            {
                Tween.RunFunction(0.35f, GameController.soundManager, "PlayEvent", "event:/SFX/Characters/Generic/Movement/sfx_char_gen_land_wet", jumpInSprite, false, false);
            }
            else
            {
                Tween.RunFunction(0.35f, GameController.soundManager, "PlayEvent", "event:/SFX/Characters/Generic/Movement/sfx_char_gen_land", jumpInSprite, false, false);
            }

            // Both branches reset the Engineer cone with false; they differ in when the cone is
            // shown and which method ends the swap.
            if (m_currentSpawnAnimType == PlayerSpawnAnimType.JumpInPose)
            {
                if (player.currentPlayerClass.classType == ClassType.Engineer)
                {
                    (player.currentPlayerClass as PlayerClassObj_Engineer).ResetEngineerAimingCone(false);
                }
                // Control returns only after the pose: 0.5 s here plus 1.25 s in JumpInPose, so
                // 1.75 s after the jump starts.
                Tween.RunFunction_Type(.5f, typeof(PlayerSpawnAnimator), "JumpInPose", player, jumpInContainer, shadow);
            }
            else
            {
                if (player.currentPlayerClass.classType == ClassType.Engineer)
                {
                    (player.currentPlayerClass as PlayerClassObj_Engineer).ResetEngineerAimingCone(false);
                    Tween.RunFunction(.5f, player.currentPlayerClass, "DisplayEngineerAimingCone", true);
                }
                // The 0.5 s delay equals the arc's duration, so control returns as the container
                // lands.
                Tween.RunFunction_Type(.5f, typeof(PlayerSpawnAnimator), "EndSwapAnimation", player);
            }
        }

        public static void JumpInPose(PlayerObj player, BrawlerContainerObj jumpInSprite, BrawlerSpriteObj shadow)
        {
            // After ReadyStart to ReadyEnd, the container loops ReadyLoopStart to ReadyLoopEnd
            // until JumpInPose2 deactivates it.
            jumpInSprite.PlayAnimationThenFunction("ReadyStart", "ReadyEnd", jumpInSprite, "PlayAnimation", "ReadyLoopStart", "ReadyLoopEnd", true, false);
            Tween.RunFunction_Type(1.25f, typeof(PlayerSpawnAnimator), "JumpInPose2", player, jumpInSprite, shadow);
        }

        public static void JumpInPose2(PlayerObj player, BrawlerContainerObj jumpInSprite, BrawlerSpriteObj shadow)
        {
            if (player.currentPlayerClass.classType == ClassType.Engineer)
            {
                (player.currentPlayerClass as PlayerClassObj_Engineer).DisplayEngineerAimingCone(true);
            }
            // Needed here because the end handlers were skipped for JumpInPose.
            DestroyAnimation(jumpInSprite);
            DestroyAnimation(shadow);
            EndSwapAnimation(player);
        }

        /// <summary>
        /// Plays a sound and instantly spawns the player instead of playing a teleport in
        /// animation.
        /// </summary>
        /// <param name="player"></param>
        public static void InstantAnimation(PlayerObj player)
        {
            //Display the teleport sprite.
            PlayerClassObj playerSprite = player.currentPlayerClass;

            // The burst is only an effect; EndSwapAnimation runs right after, with no delay.
            BrawlerSpriteObj sprite = player.game.SpriteManager.GetLayeredSprite("Projectile_CircleExplosion_Sprite");
            sprite.isPixelSprite = true;
            sprite.Scale = new Vector2(1.5f);
            sprite.Opacity = 0.5f;
            // Offset 0.001 from the player's layer and locked, so it keeps that order next to the
            // player.
            sprite.Layer = playerSprite.Layer + 0.001f;
            sprite.lockLayer = true;
            sprite.TextureColor = PlayerEV.GetColour(player.currentClassType);
            sprite.AnimationSpeed = (1f / 45f);
            sprite.Position = playerSprite.Position;
            sprite.PlayAnimation(false);
            sprite.target = playerSprite;

            // The sprite becomes visible here, before the Engineer cone is turned off.
            EndSwapAnimation(player);

            //turn off the engineer visual aiming cone
            if (playerSprite.classType == ClassType.Engineer)
            {
                (playerSprite as PlayerClassObj_Engineer).DisplayEngineerAimingCone(false);
            }

            GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/sfx_char_gen_swap", player.currentPlayerClass);
        }

        /// <summary>
        /// Perform the effect when the player is knocked down and gets back up.
        /// </summary>
        /// <param name="player"></param>
        public static void DownedAnimation(PlayerObj player)
        {
            PlayerClassObj spriteToSwap = player.currentPlayerClass;

            // Unlike the jump-in container, this one copies the sprite's Flip, so the downed pose
            // faces the same way.
            BrawlerContainerObj downedSprite = player.game.SpriteManager.GetLayeredContainer(spriteToSwap.spriteName);
            downedSprite.PlayAnimation("KODownStart", "KODownEnd", true);
            downedSprite.Scale = spriteToSwap.Scale;
            downedSprite.Layer = spriteToSwap.Layer;
            downedSprite.Flip = spriteToSwap.Flip;
            downedSprite.lockLayer = true;
            downedSprite.Position = spriteToSwap.Position;
            downedSprite.Visible = true;
            downedSprite.disableAutoKill = true;

            BrawlerSpriteObj shadow = player.game.SpriteManager.GetLayeredSprite("Circle_Sprite");
            shadow.Scale = spriteToSwap.shadowSprite.Scale;
            shadow.Position = spriteToSwap.shadowPosition;
            shadow.Opacity = spriteToSwap.shadowSprite.Opacity;
            shadow.Visible = true;
            // The shadow is locked to layer 0.
            shadow.Layer = 0;
            shadow.lockLayer = true;
            shadow.TextureColor = Color.Black;
            shadow.disableAutoKill = true;

            // Downed waits 1.5 s, Downed_RandomDuration draws a value between 1 and 2, and any
            // other type keeps the 1 s default.
            float waitTime = 1f;
            switch (m_currentSpawnAnimType)
            {
                case PlayerSpawnAnimType.Downed:
                    waitTime = 1.5f;
                    break;

                case PlayerSpawnAnimType.Downed_RandomDuration:
                    waitTime = cs.Blit.RNG.get(578).RandomFloat(1, 2);
                    break;
            }
            Tween.RunFunction_Type(waitTime, typeof(PlayerSpawnAnimator), "DownedAnimation2", player, downedSprite, shadow);
        }

        public static void DownedAnimation2(PlayerObj player, BrawlerContainerObj downedSprite, BrawlerSpriteObj shadow)
        {
            // DownedAnimation3 runs by name once the get-up animation ends.
            downedSprite.PlayAnimationThenFunction("KOGetUpStart", "KOGetUpEnd", typeof(PlayerSpawnAnimator), "DownedAnimation3", player, downedSprite, shadow);
        }

        public static void DownedAnimation3(PlayerObj player, BrawlerContainerObj downedSprite, BrawlerSpriteObj shadow)
        {
            // Control returns and both temporary objects are deactivated in the same call.
            EndSwapAnimation(player);
            DestroyAnimation(downedSprite);
            DestroyAnimation(shadow);
        }

        /// <summary>
        /// This method is called at the end of every animation
        /// to give the player back their control.
        /// </summary>
        /// <param name="player"></param>
        public static void EndSwapAnimation(PlayerObj player)
        {
            // Reverses the locks set in SpawnPlayer.
            player.inputMap.SetAllLocks(false);

            PlayerClassObj sprite = player.currentPlayerClass;

            sprite.LockFlip = false;
            sprite.Visible = true;
            // Collision is switched on here even though SpawnPlayer never switches it off.
            sprite.Collidable = true;
            sprite.ellipseCollidable = true;

            // A queued special fires the other class's ability only in single player; in
            // multiplayer the flag is cleared and the special is dropped.
            if (sprite.activateSpecialAfterSwap)
            {
                if(player.game.PlayerManager.isSinglePlayer)
                {
                    sprite.activateSpecialAfterSwap = false;
                    player.GetOtherClass().ActivateSpecialAbility();
                }
                else
                {
                    sprite.activateSpecialAfterSwap = false;
                }
            }
        }

        /// <summary>
        /// Disables an object
        /// </summary>
        /// <param name="sprite"></param>
        public static void DestroyAnimation(DisplayObj sprite)
        {
            // Only clears Active; nothing is removed or disposed here.
            sprite.Active = false;
        }
    }

}
