using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SpriteSystem2;
using CDGCore;

namespace JalmeVik
{
    /// <summary>
    /// A DisplayObj made of children, drawn in order and moved, turned, scaled, flipped and faded with it (see GameObj).
    /// Built from a container of the SpriteLibrary, it holds one SpriteObj for each sprite of it (first), then the
    /// children added to it. Animation calls go to every child; the container's frames are those of its first child.
    /// Its bounds and hitboxes are those of its children together.
    /// </summary>
    public class ContainerObj : DisplayObj
    {
        private static int s_nextBoundsID;

        protected List<GameObj> m_children = new List<GameObj>();
        private int m_spriteChildrenCount;
        private Hitbox[] m_hitboxArray = new Hitbox[0];
        private int m_hitboxArray_count;

        public ContainerObj(string containerName)
        {
            InvalidateChildBounds();
            ChangeSprite(containerName);
        }

        public ContainerObj(int containerIndex)
            : this(SpriteLibrary.GetSpriteNameFromIndex(containerIndex))
        {
        }

        #region Children

        public int NumChildren { get { return m_children.Count; } }

        public GameObj GetChildAt(int index)
        {
            return m_children[index];
        }

        public void AddChild(GameObj child)
        {
            AddChildAt(m_children.Count, child);
        }

        public void AddChildAt(int index, GameObj child)
        {
            child.Parent = this;
            m_children.Insert(index, child);
            InvalidateChildBounds();
            HitboxesCalculated = false;
        }

        public void RemoveChild(GameObj child)
        {
            int index = m_children.IndexOf(child);
            if (index < 0) { return; }

            if (index < m_spriteChildrenCount) { m_spriteChildrenCount--; }
            m_children.RemoveAt(index);
            child.Parent = null;
            HitboxesCalculated = false;
        }

        // Gives the children new cache ids, so that they work out their bounds again.
        private void InvalidateChildBounds()
        {
            cachedBoundsID = cachedSpriteBoundsID = ++s_nextBoundsID;
            foreach (GameObj child in m_children)
            {
                ContainerObj container = child as ContainerObj;
                if (container != null) { container.InvalidateChildBounds(); }
            }
        }

        private DisplayObj FirstChild { get { return m_children.Count > 0 ? m_children[0] as DisplayObj : null; } }

        #endregion

        #region What the children follow

        public override Vector2 Position
        {
            get { return base.Position; }
            set { base.Position = value; InvalidateChildBounds(); }
        }

        public override float X
        {
            get { return base.X; }
            set { base.X = value; InvalidateChildBounds(); }
        }

        public override float Y
        {
            get { return base.Y; }
            set { base.Y = value; InvalidateChildBounds(); }
        }

        public override Vector2 Anchor
        {
            get { return base.Anchor; }
            set { base.Anchor = value; InvalidateChildBounds(); }
        }

        public override float Rotation
        {
            get { return base.Rotation; }
            set { base.Rotation = value; InvalidateChildBounds(); }
        }

        public override Vector2 Scale
        {
            get { return base.Scale; }
            set { base.Scale = value; InvalidateChildBounds(); }
        }

        public override float ScaleX
        {
            get { return base.ScaleX; }
            set { base.ScaleX = value; InvalidateChildBounds(); }
        }

        public override float ScaleY
        {
            get { return base.ScaleY; }
            set { base.ScaleY = value; InvalidateChildBounds(); }
        }

        /// <summary>Flips the children too: a child's Flip is the one it shows.</summary>
        public override SpriteEffects Flip
        {
            get { return base.Flip; }
            set
            {
                base.Flip = value;
                foreach (GameObj child in m_children)
                {
                    child.Flip = value;
                }
                InvalidateChildBounds();
            }
        }

        /// <summary>Colours the children too, except those that override their parent's colour.</summary>
        public override Color TextureColor
        {
            get { return base.TextureColor; }
            set
            {
                base.TextureColor = value;
                foreach (GameObj child in m_children)
                {
                    DisplayObj display = child as DisplayObj;
                    if (display == null || !display.overrideParentTextureColour) { child.TextureColor = value; }
                }
            }
        }

        public override float AnimationSpeed
        {
            get { return base.AnimationSpeed; }
            set
            {
                base.AnimationSpeed = value;
                ForEachDisplayChild(child => child.AnimationSpeed = value);
            }
        }

        public void setInAirOffset(Vector2 offset)
        {
            inAirOffset = offset;
            foreach (GameObj child in m_children)
            {
                ContainerObj container = child as ContainerObj;
                if (container != null) { container.setInAirOffset(offset); }
                else { child.inAirOffset = offset; }
            }
        }

        public void setNetworkOffset(Vector2 offset)
        {
            networkOffset = offset;
            foreach (GameObj child in m_children)
            {
                ContainerObj container = child as ContainerObj;
                if (container != null) { container.setNetworkOffset(offset); }
                else { child.networkOffset = offset; }
            }
        }

        #endregion

        #region Sprite and animation

        /// <summary>Builds the sprites of the named container in place of those of the previous one, and rewinds them.</summary>
        public override void ChangeSprite(string spriteName)
        {
            if (spriteName == null || spriteName == "") { return; }

            if (spriteName != m_spriteName && SpriteLibrary.HasContainer(spriteName))
            {
                for (int i = m_spriteChildrenCount - 1; i >= 0; i--)
                {
                    GameObj child = m_children[i];
                    RemoveChild(child);
                    child.Dispose();
                }

                ContainerChildData[] data = SpriteLibrary.GetContainerChildren(spriteName);
                for (int i = 0; i < data.Length; i++)
                {
                    SpriteObj sprite = new SpriteObj(data[i].SpriteName);
                    sprite.Position = new Vector2(data[i].X, data[i].Y);
                    sprite.Flip = Flip;
                    sprite.TextureColor = TextureColor;
                    AddChildAt(i, sprite);
                }
                m_spriteChildrenCount = data.Length;
                m_spriteName = spriteName;
            }
            else if (spriteName != m_spriteName)
            {
                CDConsole.Log("Failed to change container to " + spriteName + ". Reason: Container does not exist.");
                return;
            }

            GoToFrame(1);
            StopAnimation();
        }

        public override void ChangeSprite(int spriteIndex)
        {
            ChangeSprite(SpriteLibrary.GetSpriteNameFromIndex(spriteIndex));
        }

        public override int CurrentFrame { get { return FirstChild != null ? FirstChild.CurrentFrame : 1; } }
        public override int TotalFrames { get { return FirstChild != null ? FirstChild.TotalFrames : 1; } }
        public override bool IsAnimating { get { return FirstChild != null && FirstChild.IsAnimating; } }
        public override bool IsAnimationPaused { get { return FirstChild != null && FirstChild.IsAnimationPaused; } }
        public override bool IsLooping { get { return FirstChild != null && FirstChild.IsLooping; } }
        public override bool IsReverseLooped { get { return FirstChild != null && FirstChild.IsReverseLooped; } }
        public override bool IsTweenPaused { get { return FirstChild != null && FirstChild.IsTweenPaused; } }

        public override int GetFrameFromLabel(string label)
        {
            return FirstChild != null ? FirstChild.GetFrameFromLabel(label) : -1;
        }

        public override void GoToFrame(int index)
        {
            ForEachDisplayChild(child => child.GoToFrame(index));
            HitboxesCalculated = false;
        }

        public override void GoToNextFrame()
        {
            ForEachDisplayChild(child => child.GoToNextFrame());
            HitboxesCalculated = false;
        }

        public override void GoToFrameAndAdvance(int index, float dt)
        {
            ForEachDisplayChild(child => child.GoToFrameAndAdvance(index, dt));
            HitboxesCalculated = false;
        }

        public override void PlayAnimation(bool loopAnimation = false, bool reverseLoop = false)
        {
            PlayAnimation(1, TotalFrames, loopAnimation, reverseLoop);
        }

        public override void PlayReverseAnimation(bool loopAnimation = false, bool reverseLoop = false)
        {
            PlayAnimation(TotalFrames, 1, loopAnimation, reverseLoop);
        }

        public override void PlayAnimation(string startLabel, string endLabel, bool loopAnimation = false, bool reverseLoop = false)
        {
            int startIndex = GetFrameFromLabel(startLabel);
            int endIndex = GetFrameFromLabel(endLabel);
            if (startIndex == -1) { throw new Exception("Could not find label: " + startLabel); }
            if (endIndex == -1) { throw new Exception("Could not find label: " + endLabel); }
            PlayAnimation(startIndex, endIndex, loopAnimation, reverseLoop);
        }

        public override void PlayAnimation(int startIndex, int endIndex, bool loopAnimation = false, bool reverseLoop = false)
        {
            m_startingIndex = MathHelper.Clamp(startIndex, 1, TotalFrames);
            m_endingIndex = MathHelper.Clamp(endIndex, 1, TotalFrames);
            ForEachDisplayChild(child => child.PlayAnimation(startIndex, endIndex, loopAnimation, reverseLoop));
            HitboxesCalculated = false;
        }

        public override void StopAnimation() { ForEachDisplayChild(child => child.StopAnimation()); }
        public override void PauseAnimation() { ForEachDisplayChild(child => child.PauseAnimation()); }
        public override void ResumeAnimation() { ForEachDisplayChild(child => child.ResumeAnimation()); }

        public override void PlayTween(bool loop = false, bool reverse = false, bool reverseLoop = false)
        {
            ForEachDisplayChild(child => child.PlayTween(loop, reverse, reverseLoop));
        }

        public override void PauseTween() { ForEachDisplayChild(child => child.PauseTween()); }
        public override void ResumeTween() { ForEachDisplayChild(child => child.ResumeTween()); }
        public override void StopTween() { ForEachDisplayChild(child => child.StopTween()); }

        private void ForEachDisplayChild(Action<DisplayObj> action)
        {
            foreach (GameObj child in m_children)
            {
                DisplayObj display = child as DisplayObj;
                if (display != null) { action(display); }
            }
        }

        #endregion

        #region Bounds and hitboxes

        public override CDGRect AbsBounds { get { return Union(child => child.AbsBounds); } }
        public override CDGRect Bounds { get { return Relative(AbsBounds); } }

        public override CDGRect AbsSpriteBounds
        {
            get { return Union(child => child is DisplayObj ? ((DisplayObj)child).AbsSpriteBounds : child.AbsBounds); }
        }

        public override CDGRect SpriteBounds { get { return Relative(AbsSpriteBounds); } }

        // The smallest rectangle around the children's rectangles (an empty one at the position if none).
        private CDGRect Union(Func<GameObj, CDGRect> rectOf)
        {
            if (m_children.Count == 0) { return new CDGRect(AbsX, AbsY, 0, 0); }

            float left = float.MaxValue, top = float.MaxValue, right = float.MinValue, bottom = float.MinValue;
            foreach (GameObj child in m_children)
            {
                CDGRect rect = rectOf(child);
                left = Math.Min(left, rect.Left);
                top = Math.Min(top, rect.Top);
                right = Math.Max(right, rect.Right);
                bottom = Math.Max(bottom, rect.Bottom);
            }
            return new CDGRect(left, top, right - left, bottom - top);
        }

        private CDGRect Relative(CDGRect absRect)
        {
            return new CDGRect(absRect.X - AbsX, absRect.Y - AbsY, absRect.Width, absRect.Height);
        }

        public override Hitbox[] HitboxesArray { get { return m_hitboxArray; } }
        public override int HitboxesCount { get { return m_hitboxArray_count; } }

        /// <summary>Gathers the absolute hitboxes of the children.</summary>
        public override void UpdateHitboxes()
        {
            m_hitboxArray_count = 0;
            if (Active)
            {
                foreach (GameObj child in m_children)
                {
                    child.UpdateHitboxes();
                    int count = child.HitboxesCount;
                    if (m_hitboxArray_count + count > m_hitboxArray.Length)
                    {
                        Array.Resize(ref m_hitboxArray, Math.Max(m_hitboxArray.Length * 2, m_hitboxArray_count + count));
                    }
                    if (count > 0)
                    {
                        Array.Copy(child.HitboxesArray, 0, m_hitboxArray, m_hitboxArray_count, count);
                    }
                    m_hitboxArray_count += count;
                }
            }
            HitboxesCalculated = true;
        }

        /// <summary>A Weighted container stops falling on terrain and is pushed out of it.</summary>
        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox)
        {
            if (Weighted && thisBox.Type == HitboxType.Terrain)
            {
                if (mtd.Y < 0) { AccelerationY = 0; }
                Position += mtd;
            }
        }

        #endregion

        #region Draw, clone, dispose

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            if (Visible)
            {
                foreach (GameObj child in m_children)
                {
                    child.Draw(camera, elapsedSeconds);
                }
            }
        }

        public override GameObj CreateClone()
        {
            ContainerObj clone = new ContainerObj(m_spriteName);
            PopulateClone(clone);
            return clone;
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                foreach (GameObj child in m_children)
                {
                    child.Dispose();
                }
                m_children.Clear();
                m_hitboxArray = null;
                base.Dispose();
            }
        }

        #endregion
    }
}
