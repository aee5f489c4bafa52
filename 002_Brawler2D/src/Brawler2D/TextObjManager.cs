/*
 * Pools two kinds of text objects, plain text and player action text, and draws the active ones
 * each frame. The constructor pre-fills both pools. The Draw*Text methods take a free object,
 * configure it and, for a nonzero duration, schedule DestroyObj through a tween to recycle it.
 * Text objects not created by the pool can be put into the active lists and are removed rather
 * than recycled when destroyed. Draw and the bulk pause/stop methods iterate flat arrays, which
 * updateArrays rebuilds from the pool's active linked lists whenever m_poolDirty is set.
 */
using System;
using System.Collections.Generic;
using JalmeVik;
using Microsoft.Xna.Framework;
using Tweener;

namespace Brawler2D
{
    public class TextObjManager : CDGPoolManager
    {
        /// <summary>
        /// Number of valid leading entries in textarray; updateArrays nulls any slot past it.
        /// </summary>
        private int textarray_count;
        private int textplayer_count;
        /// <summary>
        /// Snapshots of the active Text and PlayerActionText lists, rebuilt by updateArrays.
        /// </summary>
        private BrawlerTextObj[] textarray = new BrawlerTextObj[16384];
        private BrawlerTextObj[] textplayer = new BrawlerTextObj[16384];

        public TextObjManager(int poolSize)
        {
            CreateNewPoolType(TextEnum.Text);
            CreateNewPoolType(TextEnum.PlayerActionText);
            // Each iteration adds one object of each kind, so poolSize 8 gives 8 plain and 8
            // player action objects.
            for (int i = 0; i < poolSize; i++)
            {
                BrawlerTextObj brawlerTextObj = CreateNewObj(TextEnum.Text) as BrawlerTextObj;
                AddObjToPool(TextEnum.Text, brawlerTextObj);
                PlayerActionTextObj playerActionTextObj = CreateNewObj(TextEnum.PlayerActionText) as PlayerActionTextObj;
                AddObjToPool(TextEnum.PlayerActionText, playerActionTextObj);
            }
        }

        /// <summary>
        /// New objects start hidden, inactive and marked as pooled. An unknown enum value yields
        /// null.
        /// </summary>
        protected override GameObj CreateNewObj(Enum enumType)
        {
            // An Enum cannot be cast straight to TextEnum, so it is unboxed through object.
            TextEnum textEnum = (TextEnum)(object)enumType;
            switch (textEnum)
            {
                case TextEnum.Text:
                    return new BrawlerTextObj("Banger35")
                    {
                        Visible = false,
                        isResourcePooled = true,
                        Active = false,
                        TextureColor = Microsoft.Xna.Framework.Color.White
                    };
                case TextEnum.PlayerActionText:
                    return new PlayerActionTextObj("Banger35")
                    {
                        Visible = false,
                        isResourcePooled = true,
                        Active = false,
                        TextureColor = Microsoft.Xna.Framework.Color.White
                    };
                default:
                    return null;
            }
        }

        /// <summary>
        /// The text is shown verbatim and centred. A duration of 0 schedules nothing, so the object
        /// stays active until destroyed explicitly. Otherwise the tween invokes DestroyObj by name
        /// after that duration, returning the object to the pool.
        /// </summary>
        public BrawlerTextObj DrawNonLocText(Vector2 position, string text, float duration, float layer = 1f)
        {
            BrawlerTextObj brawlerTextObj = GetFreeObj(TextEnum.Text) as BrawlerTextObj;
            brawlerTextObj.Active = true;
            brawlerTextObj.Visible = true;
            brawlerTextObj.Position = position;
            brawlerTextObj.Text = text;
            brawlerTextObj.Layer = layer;
            brawlerTextObj.TextAlign = TextAlign.Center;
            brawlerTextObj.WidthAnchorAlign = WidthAlign.Center;
            brawlerTextObj.checkDisplacement = false;
            if (duration != 0f)
            {
                Tween.RunFunction(duration, this, "DestroyObj", TextEnum.Text, brawlerTextObj);
            }
            return brawlerTextObj;
        }

        /// <summary>
        /// Takes a configured object with empty text, then resolves locString through
        /// LocaleBuilder, passing the object along. ResetObj later removes it from LocaleBuilder's
        /// text refresh list.
        /// </summary>
        public BrawlerTextObj DrawText(Vector2 position, string locString, float duration, float layer = 1f)
        {
            BrawlerTextObj brawlerTextObj = DrawNonLocText(position, "", duration, layer);
            brawlerTextObj.Text = LocaleBuilder.getString(locString, brawlerTextObj);
            return brawlerTextObj;
        }

        /// <summary>
        /// Like DrawText but draws from the player action pool and records the owning player.
        /// ResetObj clears that player when the object is recycled.
        /// </summary>
        public PlayerActionTextObj DrawPlayerText(Vector2 position, string locString, float duration, PlayerObj player, float layer = 1f)
        {
            PlayerActionTextObj playerActionTextObj = GetFreeObj(TextEnum.PlayerActionText) as PlayerActionTextObj;
            playerActionTextObj.Active = true;
            playerActionTextObj.player = player;
            playerActionTextObj.Visible = true;
            playerActionTextObj.Text = LocaleBuilder.getString(locString, playerActionTextObj);
            playerActionTextObj.Position = position;
            playerActionTextObj.Layer = layer;
            playerActionTextObj.TextAlign = TextAlign.Center;
            playerActionTextObj.WidthAnchorAlign = WidthAlign.Center;
            if (duration != 0f)
            {
                Tween.RunFunction(duration, this, "DestroyObj", TextEnum.PlayerActionText, playerActionTextObj);
            }
            return playerActionTextObj;
        }

        /// <summary>
        /// Puts an externally created object straight into the given kind's active list and marks
        /// the arrays dirty, so the next Draw includes it. isResourcePooled false makes DestroyObj
        /// and DestroyNode unlink it instead of pushing it into the free pool.
        /// </summary>
        public void AddNonResourcePooledTextObj(Enum textEnum, BrawlerTextObj textObj)
        {
            m_poolDict[textEnum].ActiveObjList.AddLast(textObj);
            m_poolDirty = true;
            textObj.isResourcePooled = false;
            textObj.Active = true;
            textObj.Visible = true;
        }

        /// <summary>
        /// Unlinks and hides the object without returning it to any free pool. Ownership stays with
        /// whoever created it.
        /// </summary>
        public void DestroyNonResourcePooledTextObj(Enum textEnum, BrawlerTextObj textObj)
        {
            m_poolDict[textEnum].ActiveObjList.Remove(textObj);
            m_poolDirty = true;
            textObj.isResourcePooled = false;
            textObj.Active = false;
            textObj.Visible = false;
        }

        /// <summary>
        /// Only the two text kinds are handled; other enum values are ignored. The object's
        /// isResourcePooled flag decides between unlinking and recycling.
        /// </summary>
        public override void DestroyObj(Enum enumType, GameObj obj)
        {
            TextEnum textEnum = (TextEnum)(object)enumType;
            if (textEnum == TextEnum.Text || textEnum == TextEnum.PlayerActionText)
            {
                BrawlerTextObj brawlerTextObj = obj as BrawlerTextObj;
                if (!brawlerTextObj.isResourcePooled)
                {
                    DestroyNonResourcePooledTextObj(enumType, brawlerTextObj);
                }
                else
                {
                    base.DestroyObj(enumType, obj);
                }
            }
        }

        /// <summary>
        /// The next node is captured before destroying the current one, because destroying unlinks
        /// that node and its Next would no longer be reachable.
        /// </summary>
        public void DestroyAllTextObjs()
        {
            foreach (KeyValuePair<Enum, CDGPool<GameObj>> item in m_poolDict)
            {
                LinkedList<GameObj> activeObjList = GetActiveObjList(item.Key);
                LinkedListNode<GameObj> nextNode;
                for (LinkedListNode<GameObj> linkedListNode = activeObjList.First; linkedListNode != null; linkedListNode = nextNode)
                {
                    nextNode = linkedListNode.Next;
                    DestroyNode(item.Key, linkedListNode);
                }
            }
        }

        /// <summary>
        /// Applies the same pooled/non-pooled split as DestroyObj, but works from a list node.
        /// </summary>
        public override void DestroyNode(Enum enumType, LinkedListNode<GameObj> node)
        {
            TextEnum textEnum = (TextEnum)(object)enumType;
            if (textEnum == TextEnum.Text || textEnum == TextEnum.PlayerActionText)
            {
                BrawlerTextObj brawlerTextObj = node.Value as BrawlerTextObj;
                if (!brawlerTextObj.isResourcePooled)
                {
                    DestroyNonResourcePooledTextObj(enumType, brawlerTextObj);
                }
                else
                {
                    base.DestroyNode(enumType, node);
                }
            }
        }

        /// <summary>
        /// Copies both active lists into their arrays, then nulls the tail left over from a larger
        /// previous count. For example, if the count drops from 5 to 3, slots 3 and 4 are cleared,
        /// so removed objects are no longer referenced. It then clears the dirty flag.
        /// </summary>
        private void updateArrays()
        {
            int num = textarray_count;
            textarray_count = 0;
            foreach (BrawlerTextObj item in m_poolDict[TextEnum.Text].ActiveObjList)
            {
                textarray[textarray_count++] = item;
            }
            for (int i = textarray_count; i < num; i++)
            {
                textarray[i] = null;
            }
            num = textplayer_count;
            textplayer_count = 0;
            foreach (BrawlerTextObj item2 in m_poolDict[TextEnum.PlayerActionText].ActiveObjList)
            {
                textplayer[textplayer_count++] = item2;
            }
            for (int j = textplayer_count; j < num; j++)
            {
                textplayer[j] = null;
            }
            m_poolDirty = false;
        }

        /// <summary>
        /// Plain text is drawn before player action text. Objects that are empty, invisible, fully
        /// transparent or zero-scaled on either axis are skipped, so they never run UpdateDraw.
        /// </summary>
        public virtual void Draw(Camera2D camera, float elapsedSeconds)
        {
            if (m_poolDirty)
            {
                updateArrays();
            }
            for (int i = 0; i < textarray_count; i++)
            {
                BrawlerTextObj brawlerTextObj = textarray[i];
                if (!brawlerTextObj.m_isEmpty && brawlerTextObj.m_visible && brawlerTextObj.m_opacity > 0f && brawlerTextObj.m_scale.X != 0f && brawlerTextObj.m_scale.Y != 0f)
                {
                    brawlerTextObj.UpdateDraw(camera, elapsedSeconds);
                }
            }
            for (int j = 0; j < textplayer_count; j++)
            {
                BrawlerTextObj brawlerTextObj2 = textplayer[j];
                if (!brawlerTextObj2.m_isEmpty && brawlerTextObj2.m_visible && brawlerTextObj2.m_opacity > 0f && brawlerTextObj2.m_scale.X != 0f && brawlerTextObj2.m_scale.Y != 0f)
                {
                    brawlerTextObj2.UpdateDraw(camera, elapsedSeconds);
                }
            }
        }

        /// <summary>
        /// Matches Tag exactly and only deactivates matching objects. They stay in the active lists
        /// and arrays.
        /// </summary>
        public void StopAllContaining(string tag)
        {
            if (m_poolDirty)
            {
                updateArrays();
            }
            for (int i = 0; i < textarray_count; i++)
            {
                BrawlerTextObj brawlerTextObj = textarray[i];
                if (brawlerTextObj.Tag == tag)
                {
                    brawlerTextObj.Active = false;
                }
            }
            for (int j = 0; j < textplayer_count; j++)
            {
                BrawlerTextObj brawlerTextObj2 = textplayer[j];
                if (brawlerTextObj2.Tag == tag)
                {
                    brawlerTextObj2.Active = false;
                }
            }
        }

        /// <summary>
        /// An object is deactivated only when both its target reference and its tag match.
        /// </summary>
        public void StopAllContainingTarget(GameObj target, string tag)
        {
            if (m_poolDirty)
            {
                updateArrays();
            }
            for (int i = 0; i < textarray_count; i++)
            {
                BrawlerTextObj brawlerTextObj = textarray[i];
                if (brawlerTextObj.target == target && brawlerTextObj.Tag == tag)
                {
                    brawlerTextObj.Active = false;
                }
            }
            for (int j = 0; j < textplayer_count; j++)
            {
                BrawlerTextObj brawlerTextObj2 = textplayer[j];
                if (brawlerTextObj2.target == target && brawlerTextObj2.Tag == tag)
                {
                    brawlerTextObj2.Active = false;
                }
            }
        }

        /// <summary>
        /// Pauses every active object of both kinds; ResumeAllTimers reverses this through the same
        /// arrays.
        /// </summary>
        public void PauseAllTimers()
        {
            if (m_poolDirty)
            {
                updateArrays();
            }
            for (int i = 0; i < textarray_count; i++)
            {
                textarray[i].isPaused = true;
            }
            for (int j = 0; j < textplayer_count; j++)
            {
                textplayer[j].isPaused = true;
            }
        }

        public void ResumeAllTimers()
        {
            if (m_poolDirty)
            {
                updateArrays();
            }
            for (int i = 0; i < textarray_count; i++)
            {
                textarray[i].isPaused = false;
            }
            for (int j = 0; j < textplayer_count; j++)
            {
                textplayer[j].isPaused = false;
            }
        }

        /// <summary>
        /// Player action objects also drop their player reference. An unknown enum value returns
        /// before any reset, including the base reset. All others are restored to defaults before
        /// going back to the pool: left/top alignment, font size 10, black colour, no outline or
        /// shadow, no target, cleared text and locale data, unit scale and the default font.
        /// </summary>
        public override void ResetObj(Enum enumType, GameObj obj)
        {
            TextEnum textEnum = (TextEnum)(object)enumType;
            switch (textEnum)
            {
                case TextEnum.Text:
                    break;
                case TextEnum.PlayerActionText:
                    PlayerActionTextObj obj2 = obj as PlayerActionTextObj;
                    obj2.player = null;
                    break;
                default:
                    return;
            }
            BrawlerTextObj brawlerTextObj = obj as BrawlerTextObj;
            brawlerTextObj.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.Top);
            brawlerTextObj.FontSize = 10f;
            brawlerTextObj.TextureColor = Microsoft.Xna.Framework.Color.Black;
            brawlerTextObj.outlineColour = Microsoft.Xna.Framework.Color.Black;
            brawlerTextObj.outlineWidth = 0;
            brawlerTextObj.dropShadowOffset = Vector2.Zero;
            brawlerTextObj.target = null;
            brawlerTextObj.targetOffset = Vector2.Zero;
            brawlerTextObj.forceWholeMovements = false;
            brawlerTextObj.WordWrap = 0;
            brawlerTextObj.isTimer = false;
            brawlerTextObj.locStringID = "";
            brawlerTextObj.ClearLocaleOffsets();
            brawlerTextObj.Text = "";
            brawlerTextObj.Scale = Vector2.One;
            brawlerTextObj.spriteScale = Vector2.One;
            brawlerTextObj.ChangeFontNoDefault(brawlerTextObj.defaultFontName);
            LocaleBuilder.RemoveFromTextRefreshList(brawlerTextObj);
            base.ResetObj(enumType, obj);
        }
    }
}
