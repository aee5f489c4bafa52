/*
 * Draws a map marker: an outlined linker sprite with a separate icon floating above it, plus a
 * star and a halo overlay for completed stages. Draw positions and draws all child sprites each
 * frame and makes the icon bob with a sine of accumulated time. The first time Draw sees
 * stageComplete, it switches the linker and icon to their "_Gold" variants.
 * RunStageUnlockedAnimation and RunStageCompleteAnimation only set up tweens. Dispose releases the
 * three child sprites.
 */
using System;
using JalmeVik;
using Microsoft.Xna.Framework;
using cs.Blit;
using InputSystem2;
using SpriteSystem2;
using Tweener;
using Ease = Tweener.Ease;

namespace Brawler2D
{
    public class BrawlerMapIconSpriteObj : BrawlerSpriteObj
    {
        private float m_totalElapsedTime = 0;
        private bool m_unlockAnimating;
        private bool m_stageCompleteSpritesUpdated;
        private SpriteObj m_iconSprite;
        private SpriteObj m_stageCompleteSprite;
        private SpriteObj m_stageCompleteSpriteHalo;

        public bool stageComplete
        {
            get;
            set;
        }

        public SpriteObj iconSprite
        {
            get { return m_iconSprite; }
        }

        public BrawlerMapIconSpriteObj()
            : base("MapIcon_Linker_Outlined_Red")
        {
            // A random 0–10 second starting phase, so the markers do not bob in step with each
            // other.
            m_totalElapsedTime = RNG.get(43).RandomFloat(0, 10);

            m_iconSprite = new SpriteObj("");
            m_iconSprite.forceWholeMovements = true;
            m_iconSprite.forceDraw = true;

            m_stageCompleteSprite = new SpriteObj("MapIcon_StageComplete_Outlined_Sprite");
            m_stageCompleteSprite.forceDraw = true;
            m_stageCompleteSprite.forceWholeMovements = true;
            m_stageCompleteSprite.Scale = new Vector2(1f);
            m_stageCompleteSpriteHalo = new SpriteObj("MapIcon_StageComplete_Outlined_Sprite");
            m_stageCompleteSpriteHalo.forceDraw = true;
            m_stageCompleteSpriteHalo.forceWholeMovements = true;
            m_stageCompleteSpriteHalo.Scale = new Vector2(1f);
            // Stays hidden until RunStageCompleteAnimation shows it.
            m_stageCompleteSpriteHalo.Visible = false;
        }


        public void AnimateStar(bool animate)
        {
            if (animate)
            {
                m_stageCompleteSprite.PlayAnimation(true, false);
            }
            else
            {
                m_stageCompleteSprite.StopAnimation();
            }
        }

        /// <summary>
        /// The star pops from zero to scale 1 over 0.5 s. The halo, using the gold variant of the
        /// current icon sprite, grows to 3 over 0.65 s while fading to fully transparent. Both wait
        /// for the given delay.
        /// </summary>
        public void RunStageCompleteAnimation(float delay)
        {
            m_stageCompleteSprite.Scale = Vector2.Zero;
            Tween.To(m_stageCompleteSprite, .5f, Ease.Back.EaseOut, "delay", delay, "ScaleX", 1, "ScaleY", 1);

            m_stageCompleteSpriteHalo.Visible = true;
            m_stageCompleteSpriteHalo.ChangeSprite(m_iconSprite.spriteName + "_Gold");
            m_stageCompleteSpriteHalo.Scale = Vector2.Zero;
            m_stageCompleteSpriteHalo.Opacity = 1f;
            Tween.To(m_stageCompleteSpriteHalo, .65f, Ease.Quad.EaseOut, "delay", delay, "ScaleX", 3, "ScaleY", 3, "Opacity", 0);
        }

        /// <summary>
        /// Places the icon 30 units below its resting height (at ScaleX 1, Y − 35 + 30 = Y − 5),
        /// fades it in and raises it by 30, while the marker itself grows from zero by 1 to scale
        /// 1.
        /// </summary>
        public void RunStageUnlockedAnimation(float delay)
        {
            m_unlockAnimating = true;
                m_iconSprite.Position = this.Position;
                m_iconSprite.Y = Y - 35 * m_iconSprite.ScaleX + 30;

                m_iconSprite.Opacity = 0;
                this.Scale = Vector2.Zero;
                Tween.To(m_iconSprite, .25f, Tween.EaseNone,  "delay", delay, "Opacity", 1);
                Tween.By(m_iconSprite, .5f, Ease.Back.EaseOut, "delay", delay, "Y", -30);

                Tween.By(this, .5f, Ease.Back.EaseOut, "delay", delay, "ScaleX", 1, "ScaleY", 1);
                // The end handler is found by the name "UnlockedAnimationComplete", so renaming
                // that method stops m_unlockAnimating from ever clearing.
                Tween.AddEndHandlerToLastTween(this, "UnlockedAnimationComplete");
        }

        public void UnlockedAnimationComplete()
        {
            m_unlockAnimating = false;
        }

        public void ChangeIconSprite(string spriteName)
        {
            m_iconSprite.ChangeSprite(spriteName);
        }
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            if (this.Active == false)
            {
                return;
            }

            // Runs once per marker. The "_Gold" suffix requires a gold variant of both sprites to
            // exist in the library.
            if (m_stageCompleteSpritesUpdated == false && stageComplete == true)
            {
                m_stageCompleteSpritesUpdated = true;
                this.ChangeSprite("MapIcon_Linker_Outlined_Gold");
                m_iconSprite.ChangeSprite(m_iconSprite.spriteName + "_Gold");
            }
            base.Draw(camera, elapsedSeconds);

            // Bob time freezes during the unlock animation and while animation is paused, so the
            // bob resumes from the same phase.
            if (!m_unlockAnimating && !this.IsAnimationPaused)
            {
                m_totalElapsedTime += elapsedSeconds;
            }

            m_iconSprite.Position = this.Position;
            // Rests 35 × ScaleX above the marker and bobs ±2 units at 2 radians per second, a
            // period of about 3.14 s. At ScaleX 1, Y ranges from Y − 37 to Y − 33.
            m_iconSprite.Y = this.Y - 35 * m_iconSprite.ScaleX + (float)(Math.Sin(m_totalElapsedTime * 2) * 2);

            if (this.Visible == true)
            {
                if (stageComplete == true)
                {

                    m_iconSprite.Draw(camera, elapsedSeconds);
                    m_stageCompleteSprite.Position = m_iconSprite.Position;
                    m_stageCompleteSprite.Draw(camera, elapsedSeconds);
                    m_stageCompleteSpriteHalo.Position = m_iconSprite.Position;
                    // The halo is centred 10 units above the icon.
                    m_stageCompleteSpriteHalo.Y -= 10;
                    m_stageCompleteSpriteHalo.Draw(camera, elapsedSeconds);
                }
                else
                {
                    m_iconSprite.Draw(camera, elapsedSeconds);
                }
            }
        }


        public override void Dispose()
        {
            // The IsDisposed guard makes repeated calls skip the child disposal, and base.Dispose
            // runs last.
            if (IsDisposed == false)
            {
                m_iconSprite.Dispose();
                m_iconSprite = null;

                m_stageCompleteSprite.Dispose();
                m_stageCompleteSprite = null;

                m_stageCompleteSpriteHalo.Dispose();
                m_stageCompleteSpriteHalo = null;
                base.Dispose();
            }
        }
    }

}
