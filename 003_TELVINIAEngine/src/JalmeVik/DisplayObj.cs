using SpriteSystem2;

namespace JalmeVik
{
    /// <summary>
    /// A GameObj that is seen: a sprite, a text or a container of them. It names the sprite it shows and plays its
    /// frames (counted from 1) at AnimationSpeed seconds a frame, from startingIndex to endingIndex.
    /// </summary>
    public abstract class DisplayObj : GameObj, IDrawableObj
    {
        protected string m_spriteName = "";
        protected float m_ssWidth;
        protected float m_ssHeight;
        protected int m_startingIndex;
        protected int m_endingIndex;
        protected float m_animationSpeed;

        /// <summary>The name of the sprite shown; setting it changes the sprite.</summary>
        public string spriteName
        {
            get { return m_spriteName; }
            set { ChangeSprite(value); }
        }

        /// <summary>The size of the current frame, scaled as drawn.</summary>
        public float SSWidth { get { return m_ssWidth * AbsScaleX; } }
        public float SSHeight { get { return m_ssHeight * AbsScaleY; } }

        public int startingIndex { get { return m_startingIndex; } }
        public int endingIndex { get { return m_endingIndex; } }

        /// <summary>Seconds that a frame shows.</summary>
        public virtual float AnimationSpeed
        {
            get { return m_animationSpeed; }
            set { m_animationSpeed = value; }
        }

        /// <summary>Keeps this object's TextureColor when the container holding it changes its own.</summary>
        public bool overrideParentTextureColour { get; set; }

        #region Frames and animation

        public abstract int CurrentFrame { get; }
        public abstract int TotalFrames { get; }
        public abstract bool IsAnimating { get; }
        public abstract bool IsAnimationPaused { get; }
        public abstract bool IsLooping { get; }
        public abstract bool IsReverseLooped { get; }
        public abstract bool IsTweenPaused { get; }

        /// <summary>The frame that bears the label, or -1.</summary>
        public abstract int GetFrameFromLabel(string label);

        public abstract void ChangeSprite(string spriteName);
        public abstract void ChangeSprite(int spriteIndex);

        public abstract void GoToFrame(int index);
        public abstract void GoToNextFrame();
        /// <summary>Goes to the frame, then plays on as if dt seconds had passed.</summary>
        public abstract void GoToFrameAndAdvance(int index, float dt);

        public abstract void PlayAnimation(bool loopAnimation = false, bool reverseLoop = false);
        public abstract void PlayAnimation(int startIndex, int endIndex, bool loopAnimation = false, bool reverseLoop = false);
        public abstract void PlayAnimation(string startLabel, string endLabel, bool loopAnimation = false, bool reverseLoop = false);
        public abstract void PlayReverseAnimation(bool loopAnimation = false, bool reverseLoop = false);
        public abstract void StopAnimation();
        public abstract void PauseAnimation();
        public abstract void ResumeAnimation();

        public abstract void PlayTween(bool loop = false, bool reverse = false, bool reverseLoop = false);
        public abstract void PauseTween();
        public abstract void ResumeTween();
        public abstract void StopTween();

        #endregion

        /// <summary>The rectangle of the drawn frame, relative to the position.</summary>
        public abstract CDGRect SpriteBounds { get; }
        public abstract CDGRect AbsSpriteBounds { get; }

        public override void ToGameObjState(ref GameObjState state)
        {
            base.ToGameObjState(ref state);
            state.sprite = SpriteLibrary.GetIndexFromSpriteName(m_spriteName);
            state.frame = CurrentFrame;
        }

        public override void PopulateClone(object obj)
        {
            base.PopulateClone(obj);
            DisplayObj clone = (DisplayObj)obj;
            clone.AnimationSpeed = AnimationSpeed;
            clone.overrideParentTextureColour = overrideParentTextureColour;
        }
    }
}
