/*
 * Plays a short "versus" splash before a boss fight: hero portraits and name tag slide in from the
 * left, the boss portrait and tag from the right, and lightning, glows and the V/S lettering flash
 * in the middle. OnEnter saves the current song, freezes active players and starts the entry
 * tweens. It also schedules TransitionOut 2.5 seconds later, which tweens everything away and
 * removes the screen when done. ResetPositions holds the resting layout that the entry tweens
 * animate back towards. Update adds a slow drift until TransitionOut sets m_transitioningOut.
 */
using System;
using System.Collections.Generic;
using JalmeVik;
using Tweener;
using Tweener.Ease;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    public class VersusScreen : BrawlerScreen
    {
        /// <summary>
        /// Song that was playing in the arena when the screen opened; TransitionOutComplete uses it
        /// to decide whether to resume that music.
        /// </summary>
        SongType storedSongType;
        JalmeVik.ContainerObj m_versusLetteringContainer;
        JalmeVik.SpriteObj m_versusV;
        JalmeVik.SpriteObj m_versusS;
        JalmeVik.SpriteObj m_leftTextBG;
        JalmeVik.SpriteObj m_leftTextBGShadow;
        BrawlerTextObj m_leftText;
        JalmeVik.SpriteObj m_rightTextBG;
        JalmeVik.SpriteObj m_rightTextBGShadow;
        BrawlerTextObj m_rightText;
        JalmeVik.SpriteObj m_screenGlow;
        JalmeVik.SpriteObj m_glow;
        JalmeVik.SpriteObj m_bigGlow;
        JalmeVik.SpriteObj m_ember1;
        JalmeVik.SpriteObj m_ember2;
        JalmeVik.SpriteObj m_lightning;
        JalmeVik.SpriteObj m_leftPortrait1;
        JalmeVik.SpriteObj m_leftPortrait2;
        JalmeVik.SpriteObj m_leftPortrait3;
        JalmeVik.SpriteObj m_leftPortrait4;
        JalmeVik.SpriteObj m_rightPortrait;
        /// <summary>
        /// Offset added to the boss portrait's resting position in ResetPositions; OnExit zeroes
        /// it, so a value set by other code lasts for one showing only.
        /// </summary>
        public Vector2 rightPortraitPosMod { get; set; }
        /// <summary>
        /// Set by TransitionOut and cleared in TransitionOutComplete; while true, Update skips its
        /// drift so the drift does not fight the exit tweens.
        /// </summary>
        bool m_transitioningOut = false;
        /// <summary>
        /// Exposed with rightNameText so other code can swap or restyle the boss portrait and name
        /// before the screen shows; OnExit puts the portrait's scale back to one.
        /// </summary>
        public SpriteObj rightPortrait { get { return m_rightPortrait; } }
        public BrawlerTextObj rightNameText { get { return m_rightText; } }

        public VersusScreen( GameController game ): base( game )
        {
            m_screenType = ScreenType.Versus;
            // The splash runs on fixed timers, so pausing is turned off rather than handled.
            pauseType = PauseType.CannotPause;
        }

        /// <summary>
        /// An iterator: none of this body runs until the caller enumerates the result, and it then
        /// yields once for each step of the base loader, after the objects are built.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            m_versusLetteringContainer = new ContainerObj("Versus_Lettering_Container");
            m_versusLetteringContainer.forceDraw = true;
            m_versusLetteringContainer.Position = new Vector2( 420, 440 );
            // V and S are taken out of the container by child index, so the container asset must
            // keep that child order; Draw draws these two sprites one by one.
            m_versusV = m_versusLetteringContainer.GetChildAt(0) as JalmeVik.SpriteObj;
            m_versusS = m_versusLetteringContainer.GetChildAt(1) as JalmeVik.SpriteObj;

            m_leftTextBG = new JalmeVik.SpriteObj("Versus_NameTag");
            m_leftTextBG.forceDraw = true;
            m_leftTextBG.Position = new Vector2(100, m_versusLetteringContainer.Y);
            // The shadow is a clone of the tag, so it shares the tag's sprite; only its tilt and
            // grey tint differ, and ResetPositions shifts it 5 px to the side.
            m_leftTextBGShadow = m_leftTextBG.CreateClone() as SpriteObj;
            m_leftTextBGShadow.Rotation = 3;
            m_leftTextBGShadow.TextureColor = new Color(150, 150, 150);

            m_leftText = new BrawlerTextObj("LoveYa35");
            m_leftText.forceDraw = true;
            m_leftText.TextAlign = TextAlign.Left;
            m_leftText.WidthAnchorAlign = WidthAlign.Left;
            m_leftText.HeightAnchorAlign = HeightAlign.Center;
            m_leftText.Text = LocaleBuilder.getString("LOC_ID_BOSS_FIGHTS_HERO_NAMES", m_leftText);
            m_leftText.TextureColor = Color.Black;
            m_leftText.FontSize = 20;
            m_leftText.Position = m_leftTextBG.Position;
            // Text is left-anchored 45 px inside the tag, e.g. tag X 100 gives text X 145.
            m_leftText.X += 45;

            m_rightTextBG = new JalmeVik.SpriteObj("Versus_NameTag");
            m_rightTextBG.forceDraw = true;
            m_rightTextBG.Position = new Vector2(860, m_versusLetteringContainer.Y);
            m_rightTextBGShadow = m_rightTextBG.CreateClone() as SpriteObj;
            m_rightTextBGShadow.Rotation = -4;
            m_rightTextBGShadow.TextureColor = new Color(150, 150, 150);

            m_rightText = new BrawlerTextObj("LoveYa35");
            m_rightText.forceDraw = true;
            m_rightText.TextAlign = TextAlign.Left;
            m_rightText.WidthAnchorAlign = WidthAlign.Left;
            m_rightText.HeightAnchorAlign = HeightAlign.Center;
            m_rightText.Text = LocaleBuilder.getString("LOC_ID_BOSS_FIGHTS_MINOTAUR_NAME", m_rightText);
            m_rightText.TextureColor = Color.Black;
            m_rightText.FontSize = 20;
            m_rightText.Position = m_rightTextBG.Position;
            // The boss text sits 45 px left of its tag, e.g. 860 - 45 = 815.
            m_rightText.X -= 45;

            m_lightning = new SpriteObj("Versus_Lightning");
            m_lightning.forceDraw = true;
            m_lightning.Position = new Vector2(480, -200);
            // Advances one animation frame every 1/30 of a second, so the bolt loops at 30 frames
            // a second.
            m_lightning.AnimationSpeed = 1.0f / 30.0f;
            m_lightning.PlayAnimation(true, false);

            m_screenGlow = new SpriteObj( "Versus_ScreenGlow" );
            m_screenGlow.Scale = new Vector2(2);
            m_screenGlow.Opacity = 0.5f;
            m_screenGlow.forceDraw = true;

            m_glow = new JalmeVik.SpriteObj("Versus_Glow");
            m_glow.forceDraw = true;
            m_glow.Position = new Vector2(480, m_versusLetteringContainer.Y);

            m_bigGlow = new JalmeVik.SpriteObj("Versus_Glow");
            m_bigGlow.forceDraw = true;
            m_bigGlow.Position = new Vector2(480, 270);
            m_bigGlow.Scale = new Vector2(5, 5);

            m_ember1 = new JalmeVik.SpriteObj("Versus_Particles1");
            m_ember1.forceDraw = true;
            m_ember1.Position = new Vector2(480, 0);

            m_ember2 = new JalmeVik.SpriteObj("Versus_Particles2");
            m_ember2.forceDraw = true;
            m_ember2.Position = new Vector2(480, 0);

            m_leftPortrait1 = new JalmeVik.SpriteObj("Portrait_TankSip_Sprite");
            m_leftPortrait1.forceDraw = true;
            // The four hero portraits form a staircase: each clone is 70 px right and 20 px lower
            // than the one before and smaller (1, 0.9, 0.8, 0.7), giving (40,450), (110,470),
            // (180,490), (250,510).
            m_leftPortrait1.Position = new Vector2(40, 450);

            m_leftPortrait2 = m_leftPortrait1.CreateClone() as SpriteObj;
            m_leftPortrait2.Scale = new Vector2(0.9f);
            m_leftPortrait2.ChangeSprite("Portrait_SniperTalk_Sprite");            
            m_leftPortrait2.X = m_leftPortrait1.X + 70;
            m_leftPortrait2.Y = m_leftPortrait1.Y + 20;

            m_leftPortrait3 = m_leftPortrait1.CreateClone() as SpriteObj;
            m_leftPortrait3.Scale = new Vector2(0.8f);
            m_leftPortrait3.ChangeSprite("Portrait_FighterShrug_Sprite");
            m_leftPortrait3.X = m_leftPortrait2.X + 70;
            m_leftPortrait3.Y = m_leftPortrait2.Y + 20;

            m_leftPortrait4 = m_leftPortrait1.CreateClone() as SpriteObj;
            m_leftPortrait4.Scale = new Vector2(0.7f);
            m_leftPortrait4.ChangeSprite("Portrait_EngineerTalk_Sprite");
            m_leftPortrait4.X = m_leftPortrait3.X + 70;
            m_leftPortrait4.Y = m_leftPortrait3.Y + 20;

            m_rightPortrait = new JalmeVik.SpriteObj("Portrait_MinotaurBack_Sprite");
            m_rightPortrait.forceDraw = true;
            // Aligned to the first hero portrait's Y so both sides share a baseline.
            m_rightPortrait.Position = new Vector2(860, m_leftPortrait1.Y);
            
            foreach (object obj in base.LoadContent())
            {
                yield return null;
            }
        }

        public override void OnEnter()
        {
            base.OnEnter();

            // Taken before PlayMusic below replaces the track, so the arena song can be resumed
            // after the sting.
            storedSongType = Net.sm.arenaScreen.currentSongType;

            PlayMusic("event:/Music/sting_vs_transition");

            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                // Zeroing speed stops any player who was moving when the splash opened.
                Game.PlayerManager.activePlayerArray[i].currentPlayerClass.CurrentSpeed = 0;
            }

            OnEnterTransition();

            // The whole splash lasts about 2.5 s, then TransitionOut takes over.
            Tween.RunFunction(2.5f, this, "TransitionOut");
        }

        /// <summary>
        /// Holds the resting layout shared by the entry and exit animations. Calling it first makes
        /// a repeat showing start from the same state, whatever the last exit tweens left behind.
        /// </summary>
        public void ResetPositions()
        {
            m_screenGlow.Opacity = 0.5f;
            m_glow.Opacity = 1;
            m_bigGlow.Opacity = 0;

            m_versusLetteringContainer.Scale = Vector2.One;
            m_versusLetteringContainer.Position = new Vector2( 480, 440 );
            m_versusV.Scale = Vector2.One;
            m_versusS.Scale = Vector2.One;

            m_lightning.Opacity = 1;
            m_lightning.Scale = Vector2.One;
            m_lightning.Position = new Vector2(430, -150);

            m_leftPortrait1.Position = new Vector2(40, 450);
            m_leftPortrait2.X = m_leftPortrait1.X + 70;
            m_leftPortrait2.Y = m_leftPortrait1.Y + 20;
            m_leftPortrait3.X = m_leftPortrait2.X + 70;
            m_leftPortrait3.Y = m_leftPortrait2.Y + 20;
            m_leftPortrait4.X = m_leftPortrait3.X + 70;
            m_leftPortrait4.Y = m_leftPortrait3.Y + 20;
            // The boss portrait's resting spot is (860,450) plus rightPortraitPosMod.
            m_rightPortrait.Position = new Vector2(860, m_leftPortrait1.Y) + rightPortraitPosMod;

            m_leftTextBG.Position = new Vector2(100, m_versusLetteringContainer.Y);
            // Shadows sit 5 px outward from their tag (left tag shifted right, right tag shifted
            // left).
            m_leftTextBGShadow.Position = m_leftTextBG.Position + new Vector2(5, 0);
            m_leftText.Position = m_leftTextBG.Position;
            m_leftText.X += 45;
            m_rightTextBG.Position = new Vector2(860, m_versusLetteringContainer.Y);
            m_rightTextBGShadow.Position = m_rightTextBG.Position + new Vector2(-5, 0);
            m_rightText.Position = m_rightTextBG.Position;
            m_rightText.X -= 45;

            m_ember1.Position = new Vector2(445, 0);
            m_ember2.Position = m_ember1.Position;

            m_ember1.Visible = true;
            m_ember2.Visible = true;
        }

        /// <summary>
        /// Order matters: ResetPositions sets resting values first, then this method hides or
        /// shoves elements away so the tweens bring them back to exactly those values.
        /// </summary>
        public void OnEnterTransition()
        {
            ResetPositions();

            m_glow.Opacity = 0;
            m_screenGlow.Opacity = 0;
            // The screen glow fades from 0 back to its resting 0.5 over 0.2 s.
            Tween.To(m_screenGlow, 0.2f, Tween.EaseNone, "Opacity", 0.5f);

            m_lightning.Opacity = 0;
            // Zero horizontal scale collapses the bolt to a line; LightningTransitionIn tweens it
            // back to 1.
            m_lightning.ScaleX = 0;

            m_versusV.Scale = Vector2.Zero;
            m_versusS.Scale = Vector2.Zero; 
            
            // Both name tags start 500 px off their sides; NameTagTransitionIn tweens them back by
            // exactly 500, so the offsets must stay equal.
            m_leftTextBG.X -= 500;
            m_leftTextBGShadow.X -= 500;
            m_leftText.X -= 500;

            m_rightTextBG.X += 500;
            m_rightTextBGShadow.X += 500;
            m_rightText.X += 500;

            m_ember1.Visible = false;
            m_ember2.Visible = false;

            // Portraits move at once, while the lightning and the name tags wait 0.25 s so they
            // land after the portraits have started.
            PortraitTransitionIn();
            Tween.RunFunction(0.25f, this, "LightningTransitionIn");
            Tween.RunFunction(0.25f, this, "NameTagTransitionIn");
        }

        public override void OnExit()
        {
            // Puts the boss portrait back to default, since other code can change it through the
            // rightPortrait accessor.
            m_rightPortrait.Scale = Vector2.One;
            rightPortraitPosMod = Vector2.Zero;

            base.OnExit();
        }

        public void NameTagTransitionIn()
        {
            // Shadows start sliding first; each tag and its text follow 0.1 s later, so the shadow
            // seems to lead.
            Tween.By(m_leftTextBGShadow, 0.25f, Cubic.EaseOut, "X", 500);

            Tween.By(m_leftTextBG, 0.25f, Cubic.EaseOut, "delay", 0.1f, "X", 500);
            Tween.By(m_leftText, 0.25f, Cubic.EaseOut, "delay", 0.1f, "X", 500);

            Tween.By(m_rightTextBGShadow, 0.25f, Cubic.EaseOut, "X", -500);

            Tween.By(m_rightTextBG, 0.25f, Cubic.EaseOut, "delay", 0.1f, "X", -500);
            Tween.By(m_rightText, 0.25f, Cubic.EaseOut, "delay", 0.1f, "X", -500);
        }

        /// <summary>
        /// Each portrait is pushed 400 px outward and 300 px down, then tweened back by the same
        /// amounts over 0.5 s. Delays of 0, 0.05, 0.1 and 0.15 s bring them in back to front, so
        /// the small rear portrait (4) arrives first and the front one (1) last.
        /// </summary>
        public void PortraitTransitionIn()
        {
            float x = 400;
            float y = 300;
            float jump = 0.05f;

            m_leftPortrait1.X -= x;
            m_leftPortrait1.Y += y;
            // The swipe sound is delayed by the same 0.15 s as portrait 1's tween, so it plays as
            // that portrait starts moving.
            Tween.RunFunction(jump * 3, GameController.soundManager, "PlayEvent", "event:/SFX/Front End/BossFight/sfx_fe_boss_vs_character_portrait_swipe", m_leftPortrait1, false, false);
            Tween.By(m_leftPortrait1, 0.5f, Cubic.EaseOut, "delay", jump * 3, "X", x, "Y", -y);

            m_leftPortrait2.X -= x;
            m_leftPortrait2.Y += y;
            Tween.By(m_leftPortrait2, 0.5f, Cubic.EaseOut, "delay", jump * 2, "X", x, "Y", -y);

            m_leftPortrait3.X -= x;
            m_leftPortrait3.Y += y;
            Tween.By(m_leftPortrait3, 0.5f, Cubic.EaseOut, "delay", jump * 1, "X", x, "Y", -y);

            m_leftPortrait4.X -= x;
            m_leftPortrait4.Y += y;
            Tween.By(m_leftPortrait4, 0.5f, Cubic.EaseOut, "delay", jump * 0, "X", x, "Y", -y);

            // The boss comes in from the right and below with no delay, together with its own
            // swipe sound.
            m_rightPortrait.X += x;
            m_rightPortrait.Y += y;
            GameController.soundManager.PlayEvent( "event:/SFX/Front End/BossFight/sfx_fe_boss_vs_boss_portrait_swipe", m_rightPortrait, false, false  );
            Tween.By(m_rightPortrait, 0.5f, Cubic.EaseOut, "X", -x, "Y", -y);
        }

        public void LightningTransitionIn()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Front End/BossFight/sfx_fe_boss_vs_swipe", m_rightPortrait, false, false );

            m_ember1.Visible = true;
            m_ember2.Visible = true;

            // bigGlow flashes to full and fades out over 0.1 s while the small glow fades in,
            // giving one bright burst as the lightning lands.
            m_bigGlow.Opacity = 1;
            Tween.To(m_bigGlow, 0.1f, Tween.EaseNone, "Opacity", 0);
            Tween.To(m_glow, 0.1f, Tween.EaseNone, "Opacity", 1);

            // The bolt is raised 100 px and dropped back over 0.1 s while it widens from zero in
            // 0.05 s, so it strikes downward.
            m_lightning.Y -= 100;
            Tween.To(m_lightning, 0.05f, Tween.EaseNone, "Opacity", 1, "ScaleX", 1 );
            Tween.By(m_lightning, 0.1f, Tween.EaseNone, "Y", 100);

            Tween.To(m_versusV, 0.3f, Back.EaseOut, "ScaleX", 1, "ScaleY", 1);
            // S pops in 0.1 s after V; Back easing overshoots a little before settling at scale 1.
            Tween.To(m_versusS, 0.3f, Back.EaseOut, "delay", 0.1f, "ScaleX", 1, "ScaleY", 1);
        }

        /// <summary>
        /// Every element leaves in 0.1 s. Name tags and portraits slide 500 px outward (portraits
        /// also 100 px down) and the lettering, glows and lightning shrink or fade out.
        /// </summary>
        public void TransitionOut()
        {
            m_transitioningOut = true;
            float jump = 0.05f;
            float shiftX = 500;
            float shiftY = 100;
            float time = 0.1f;

            Tween.By(m_leftTextBG, time, Quad.EaseIn, "X", -shiftX);
            Tween.By(m_leftTextBGShadow, time, Quad.EaseIn, "X", -shiftX);
            Tween.By(m_leftText, time, Quad.EaseIn, "X", -shiftX);

            Tween.By(m_rightTextBG, time, Quad.EaseIn, "X", shiftX);
            Tween.By(m_rightTextBGShadow, time, Quad.EaseIn, "X", shiftX);
            Tween.By(m_rightText, time, Quad.EaseIn, "X", shiftX);

            Tween.By(m_leftPortrait1, time, Quad.EaseIn, "X", -shiftX, "Y", shiftY);
            // Exit delays run front to back (0, 0.05, 0.1, 0.15 s), the reverse of the entry
            // order.
            Tween.By(m_leftPortrait2, time, Quad.EaseIn, "delay", jump * 1, "X", -shiftX, "Y", shiftY);
            Tween.By(m_leftPortrait3, time, Quad.EaseIn, "delay", jump * 2, "X", -shiftX, "Y", shiftY);
            Tween.By(m_leftPortrait4, time, Quad.EaseIn, "delay", jump * 3, "X", -shiftX, "Y", shiftY);
            // Attaches to the tween made just before, portrait 4's, which ends last (0.15 s delay
            // + 0.1 s = 0.25 s); so the screen is removed after every animation has finished.
            // Adding a tween between these two calls would move the handler.
            Tween.AddEndHandlerToLastTween(this, "TransitionOutComplete");

            Tween.By(m_rightPortrait, time, Quad.EaseIn, "X", shiftX, "Y", shiftY);

            Tween.To(m_versusLetteringContainer, time, Tween.EaseNone, "ScaleX", 0, "ScaleY", 0);

            Tween.To(m_glow, time, Tween.EaseNone, "Opacity", 0);
            Tween.To(m_screenGlow, time, Tween.EaseNone, "Opacity", 0);
            
            Tween.To(m_lightning, time, Tween.EaseNone, "Opacity", 0, "ScaleX", 0);

            m_ember1.Visible = false;
            m_ember2.Visible = false;
        }

        public void TransitionOutComplete()
        {
            // Resumes the saved arena song only when its enum name ends in "Boss"; any other song
            // is not restarted here.
            if (storedSongType.ToString().EndsWith("Boss") == true)
            {
                PlayMusic(storedSongType);
            }
            m_transitioningOut = false;
            // Clearing the flag first means the next showing drifts again from the start.
            Game.ScreenManager.RemoveScreen(this, false);
        }

        public override void Update(float elapsedSeconds)
        {
            // Slow drift that keeps the scene moving between the entry and exit tweens.
            if (!m_transitioningOut)
            {
                float shift = 10;
                float shiftDown = 4;
                // Heroes drift right at 10 px/s and up at 4 px/s; the boss mirrors this leftward.
                // Over the 2.5 s hold that is about 25 px across and 10 px up.
                m_leftPortrait1.X += shift * elapsedSeconds;
                m_leftPortrait1.Y -= shiftDown * elapsedSeconds;

                m_leftPortrait2.X += shift * elapsedSeconds;
                m_leftPortrait2.Y -= shiftDown * elapsedSeconds;
                m_leftPortrait3.X += shift * elapsedSeconds;
                m_leftPortrait3.Y -= shiftDown * elapsedSeconds;
                m_leftPortrait4.X += shift * elapsedSeconds;
                m_leftPortrait4.Y -= shiftDown * elapsedSeconds;

                m_rightPortrait.X -= shift * elapsedSeconds;
                m_rightPortrait.Y -= shiftDown * elapsedSeconds;

                // The lettering grows 0.05 per second, e.g. from 1 to about 1.125 over 2.5 s.
                m_versusLetteringContainer.ScaleX += 0.05f * elapsedSeconds;
                m_versusLetteringContainer.ScaleY += 0.05f * elapsedSeconds;

                // The two ember layers rise at different speeds (30 and 20 px/s) for a parallax
                // effect.
                m_ember1.Y -= 30 * elapsedSeconds;
                m_ember2.Y -= 20 * elapsedSeconds;
            }
                        
            base.Update(elapsedSeconds);
        }

        public override void Draw(float elapsedSeconds)
        {
            // Drawn back to front: screen glow, portraits from rear to front, embers, lightning,
            // name tags with shadows under them, the lettering, and bigGlow last so its flash
            // covers everything.
            Camera.Begin( SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null );
            {
                m_screenGlow.Draw(Camera, elapsedSeconds);
                m_leftPortrait4.Draw(Camera, elapsedSeconds);
                m_leftPortrait3.Draw(Camera, elapsedSeconds);
                m_leftPortrait2.Draw(Camera, elapsedSeconds);
                m_leftPortrait1.Draw( Camera, elapsedSeconds );
                m_rightPortrait.Draw( Camera, elapsedSeconds );
                m_ember1.Draw( Camera, elapsedSeconds );
                m_ember2.Draw( Camera, elapsedSeconds );
                m_lightning.Draw(Camera, elapsedSeconds);
                m_glow.Draw(Camera, elapsedSeconds);
                m_leftTextBGShadow.Draw( Camera, elapsedSeconds );
                m_leftTextBG.Draw( Camera, elapsedSeconds );
                m_leftText.Draw(Camera, elapsedSeconds);
                m_rightTextBGShadow.Draw( Camera, elapsedSeconds );
                m_rightTextBG.Draw( Camera, elapsedSeconds );
                m_rightText.Draw(Camera, elapsedSeconds);
                m_versusV.Draw(Camera, elapsedSeconds);
                m_versusS.Draw(Camera, elapsedSeconds);
                m_bigGlow.Draw(Camera, elapsedSeconds);
            }
            Camera.End();
            
            base.Draw(elapsedSeconds);
        }
    }
}
