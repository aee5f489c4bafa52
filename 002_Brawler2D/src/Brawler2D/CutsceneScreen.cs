/*
 * Runs a scripted cutscene inside one or more rectangular arena zones that limit the camera. Zones
 * are added with AddZone, and SortStaticObjs then measures the world extents from the zones and
 * layer objects and gives each sortable object a depth from its Y position. OnEnter picks the zone
 * that holds cameraStartPos (or the first zone), runs the cutscene logic set once, and places and
 * zooms the camera. Each frame, Update advances the logic set and re-clamps the camera, and Draw
 * composes the layers, zone effects, text, a night tint, letterbox bars and the controlling
 * player's animation. SortStaticObjs and OnEnter both index the first zone, so at least one zone
 * must exist before either runs.
 */
using JalmeVik;
using FMOD;
using FMOD.Studio;
using InputSystem2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SpriteSystem2;
using System;
using System.Collections.Generic;
using System.Linq;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    public class CutsceneScreen : BrawlerGameScreen
    {
        /// <summary>
        /// Draw scales the black letterbox bars' alpha by borderOpacityTween and slides each
        /// 70-pixel bar inward by borderYTween pixels, so 70 shows a bar fully and 0 hides it.
        /// </summary>
        public float borderOpacityTween { get { return m_borderOpacityTween; } set { m_borderOpacityTween = value; } }
        public float borderYTween { get { return m_borderYTween; } set { m_borderYTween = value; } }

        private Vector2 m_cameraStartPos;
        /// <summary>
        /// OnEnter moves the camera here and takes the first zone, in insertion order, whose
        /// rectangle contains this point as the current zone.
        /// </summary>
        public Vector2 cameraStartPos { get { return m_cameraStartPos; } set { m_cameraStartPos = value; } }
        
        /// <summary>
        /// Executed once in OnEnter, then advanced by Update only while IsActive is true.
        /// </summary>
        protected LogicSet m_cutsceneLS;

        /// <summary>
        /// Stays null until OnEnter or ForceCurrentZone sets it; ConstrainCamera checks for null,
        /// but Update and Draw dereference it directly.
        /// </summary>
        protected ArenaZone m_currentZone;
        public List<ArenaZone> arenaZoneList { get { return m_globalZones; } }
        protected List<ArenaZone> m_globalZones;

        private float m_borderYTween;
        private float m_borderOpacityTween;
        /// <summary>
        /// Cleared and refilled on every DrawLayeredObjs call rather than reallocated.
        /// </summary>
        private List<GameObj> m_drawList;

        public CutsceneScreen(GameController game)
            : base(game)
        {
            m_screenType = ScreenType.Cutscene;
            m_globalZones = new List<ArenaZone>();
            pauseType = PauseType.HostControllerOnly;
            m_drawList = new List<GameObj>();
            // The name is built from the runtime type, so each subclass's logic set gets its own
            // label.
            m_cutsceneLS = new LogicSet(base.GetType().ToString() + ":m_cutsceneLS");
            hasGlobalFade = true;
            m_displayControllingPlayer = true;
            m_useSkipText = true;
        }

        /// <summary>
        /// Zones are appended in call order, and the first one added is the fallback zone in
        /// OnEnter and the rectangle handed to cloud objects.
        /// </summary>
        public ArenaZone AddZone(float x, float y, float width, float height, float innerZonePercent, AxisLock axisLock)
        {
            ArenaZone newZone = new ArenaZone(this);
            newZone.isArena = true;
            ArenaZoneRect newZoneRect = new ArenaZoneRect(x, y, width, height, innerZonePercent, axisLock);
            newZone.zoneRect = newZoneRect;

            m_globalZones.Add(newZone);

            return newZone;
        }

        public void ForceCurrentZone()
        {
            // The list indexer throws ArgumentOutOfRangeException if no zone has been added.
            m_currentZone = m_globalZones[0];
        }

        /// <summary>
        /// Widens the existing extent fields rather than resetting them, so earlier values in those
        /// fields still count as bounds.
        /// </summary>
        public override void SortStaticObjs()
        {
            foreach (ArenaZone zone in m_globalZones)
            {
                float bottom = zone.zoneRect.Bottom;
                float top = zone.zoneRect.Top;
                float left = zone.zoneRect.Left;
                float right = zone.zoneRect.Right;

                if (bottom > m_bottomMostYPt)
                    m_bottomMostYPt = bottom;
                if (top < m_topMostYPt)
                    m_topMostYPt = top;
                if (left < m_leftMostXPt)
                    m_leftMostXPt = left;
                if (right > m_rightMostXPt)
                    m_rightMostXPt = right;
            }

            for (int i = 0; i < m_layerArray_count; i++)
            {
                LayerList layer = m_layerArray[i];
                for (int j = 0; j < layer.count; j++)
                {
                    GameObj gameObj = layer.values[j];
                    CDGRect bounds = gameObj.AbsBounds;
                    float bottom = bounds.Bottom;
                    float top = bounds.Top;
                    float left = bounds.Left;
                    float right = bounds.Right;

                    if (bottom > m_bottomMostYPt)
                        m_bottomMostYPt = bottom;
                    if (top < m_topMostYPt)
                        m_topMostYPt = top;
                    if (left < m_leftMostXPt)
                        m_leftMostXPt = left;
                    if (right > m_rightMostXPt)
                        m_rightMostXPt = right;
                }
            }

            // A 100-unit pad on every side keeps the depth of an object whose Y lies within the
            // measured extents away from exactly 0 and 1, and DrawLayeredObjs treats a layer of 0
            // as a boundary.
            m_topMostYPt -= 100;
            m_bottomMostYPt += 100;
            m_leftMostXPt -= 100;
            m_rightMostXPt += 100;

            float yDif = m_bottomMostYPt - m_topMostYPt;


            LayerList gameLayer = m_layerArray[gameLayerIndex];
            for (int i = 0; i < m_layerArray_count; i++)
            {
                LayerList layer = m_layerArray[i];
                // White counts as no overlay; any other layer colour is copied onto each object in
                // that layer.
                bool hasOverlay = layer.layerOverlay != Color.White;
                Color overlay = layer.layerOverlay;
                
                // Objects in merged layers become collidable and may join physics; the cast throws
                // InvalidCastException for an object that does not implement IBrawlerGameObj.
                if (layer.addToGameLayer)
                {
                    for (int j = 0; j < layer.count; j++)
                    {
                        IBrawlerGameObj bObj = (IBrawlerGameObj)layer.values[j];
                        bObj.Collidable = true;
                        if (hasOverlay == true)
                        {
                            bObj.colourOverlay = overlay;
                        }
                        if (bObj.addPhysics == true)
                        {
                            Game.PhysicsManager.AddObj(bObj);
                        }
                    }
                }
            }

            for (int i = 0; i < m_layerArray_count; i++)
            {
                LayerList layer = m_layerArray[i];

                // Only layers flagged sortLayer, plus the game layer, get Y-based depths; other
                // layers keep the depths they already had.
                if (layer.sortLayer == false && layer != gameLayer)
                {
                    continue;
                }

                for (int j = 0; j < layer.count; j++)
                {
                    GameObj obj = layer.values[j];
                    float yDist = m_bottomMostYPt - obj.Y;
                    // Lower on screen means deeper in front: with extents -100 to 600 (yDif 700),
                    // an object at Y 250 has yDist 350 and gets Layer 1 - 0.5 = 0.5.
                    obj.Layer = 1 - (yDist / yDif);

                    for (int k = 0; k < layer.count; k++)
                    {
                        GameObj obj2 = layer.values[k];

                        if (obj2 != obj)
                        {
                            // Each other object with an exactly equal depth nudges this one up by
                            // 1e-7. Objects later in the loop compare against values that were
                            // already nudged, which breaks most ties.
                            if (obj2.Layer == obj.Layer)
                            {
                                obj.Layer += 0.0000001f;
                            }
                        }
                    }
                }

                // An in-place exchange sort, ascending by Layer. Writing tempObj back into obj
                // makes later comparisons use the new smallest value at position j.
                for (int j = 0; j < layer.count; j++)
                {
                    GameObj obj = layer.values[j];

                    for (int k = j + 1; k < layer.count; k++)
                    {
                        if (layer.values[k].Layer < obj.Layer)
                        {
                            GameObj tempObj = layer.values[k];
                            layer.values[k] = obj;
                            layer.values[j] = obj = tempObj;
                        }
                    }
                }
            }

            for (int i = 0; i < m_layerArray_count; ++i)
            {
                LayerList layer = m_layerArray[i];

                for (int j = 0; j < layer.count; ++j)
                {
                    GameObj obj = layer.values[j];
                    // Every cloud object in any layer is bound to the first zone's rectangle,
                    // whichever zone is current.
                    ICloudObj cObj = obj as ICloudObj;
                    if (cObj != null)
                    {
                        cObj.zoneRect = m_globalZones[0].zoneRect;
                    }
                }
            }
        }

        public override void OnEnter()
        {
            // The player on the host controller becomes the controlling player whose animation
            // Draw shows last.
            PlayerObj player = Game.PlayerManager.GetPlayerAtControllerIndex(hostControllerIndex);
            SetControllingPlayer(player);

            FadeScreen(0.5f, 1f, 0f);

            RunControllingPlayerAnimationIn();

            // Every active player's class sprite is hidden for the whole cutscene.
            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; ++i)
            {
                Game.PlayerManager.activePlayerArray[i].currentPlayerClass.Visible = false;
            }

            foreach (ArenaZone zone in m_globalZones)
            {
                if (zone.zoneRect.Contains(cameraStartPos))
                {
                    m_currentZone = zone;
                    break;
                }
            }

            // Falls back to the first zone when no zone contains cameraStartPos; this throws if
            // the zone list is empty.
            if (m_currentZone == null)
            {
                m_currentZone = m_globalZones[0];
            }

            using (new NetScope<Forced>())
            {
                // The logic set starts inside a NetScope<Forced> that the using block disposes as
                // soon as Execute returns.
                m_cutsceneLS.Execute();
            }

            // The view width is a fraction of the screen width; for example, innerZonePercent 0.5
            // with a screen width of 1920 gives a view 960 units wide.
            float cameraTo = m_currentZone.zoneRect.innerZonePercent * JalmeVikEV.ScreenWidth;

            Camera.Position = cameraStartPos;
            Camera.setZoomByWidth(cameraTo);
            // The camera is clamped after both position and zoom are set, so the clamp uses the
            // zoomed view bounds.
            ConstrainCamera();

            PlayMusic(defaultSongType);
            PlayAmbience();
            StartBorderTween();
        }

        void StartBorderTween()
        {
            // The end values are assigned at once, so the bars appear fully in place and opaque
            // from the first frame.
            borderYTween = 70;
            borderOpacityTween = 1f;
        }

        public override void Update(float elapsedSeconds)
        {
            // The logic set runs first, so scripted changes made this frame reach the sprite
            // update, and the camera is clamped last, after base.Update may have moved it.
            if (m_cutsceneLS.IsActive == true)
            {
                m_cutsceneLS.Update(elapsedSeconds);
            }

            m_currentZone.UpdateZoneEffects(elapsedSeconds);
            Game.SpriteManager.Update(elapsedSeconds);
            base.Update(elapsedSeconds);
            Game.SpriteManager.UpdateLayers(this);
            ConstrainCamera();
        }

        /// <summary>
        /// Shifts the camera so its view rectangle lies inside the current zone. With zone left 0,
        /// camera X 400 and view left -80, the offset is 480, so X becomes 480 and the view's left
        /// edge lands on 0. Only one side per axis is corrected, so a view wider than the zone
        /// stays aligned to its left or top edge.
        /// </summary>
        public void ConstrainCamera()
        {
            if (m_currentZone != null)
            {
                CDGRect zoneRect = m_currentZone.zoneRect.ToCDGRect();

                if (Camera.RelBounds.Left < zoneRect.Left)
                {
                    Camera.X = zoneRect.Left + (Camera.X - Camera.RelBounds.Left);
                }
                else if (Camera.RelBounds.Right > zoneRect.Right)
                {
                    Camera.X = zoneRect.Right - (Camera.RelBounds.Right - Camera.X);
                }

                if (Camera.RelBounds.Top < zoneRect.Top)
                {
                    Camera.Y = zoneRect.Top + (Camera.Y - Camera.RelBounds.Top);
                }
                else if (Camera.RelBounds.Bottom > zoneRect.Bottom)
                {
                    Camera.Y = zoneRect.Bottom - (Camera.RelBounds.Bottom - Camera.Y);
                }
            }
        }
        
        public override void Draw(float elapsedSeconds)
        {
            // Static layers behind the game layer are drawn first, then the depth-sorted objects,
            // then static layers in front.
            DrawStaticObjs(0, gameLayerIndex - 1, elapsedSeconds, null);
            DrawLayeredObjs(elapsedSeconds);
            DrawStaticObjs(gameLayerIndex + 1, layerCount - 1, elapsedSeconds, null);

            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null, Camera.TransformMatrix);
            CDGRect bounds = Camera.RelBounds;
            m_currentZone.DrawZoneEffects(Camera, elapsedSeconds);
            Game.TextManager.Draw(Camera, elapsedSeconds);
            Camera.End();

            Camera.Begin();
            // At night and sunrise, a 20% black tint covers the 960x540 screen, except on the camp
            // cutscene subclass.
            switch (timeOfDay)
            {
                case TimeOfDay.Night:
                case TimeOfDay.Sunrise:
                    if (!(this is CutsceneCampScreen))
                        Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, 960, 540), Color.Black * 0.2f);
                    break;
            }

            // At borderYTween 0 the top bar spans y -70 to 0, off screen; at 70 it covers y 0 to
            // 70, and the bottom bar covers y 470 to 540.
            Camera.Draw(GameController.GenericTexture, new Rectangle(0, (int)(-70 + borderYTween), 960, 70), Color.Black * borderOpacityTween);
            Camera.Draw(GameController.GenericTexture, new Rectangle(0, (int)(540 - borderYTween), 960, 70), Color.Black * borderOpacityTween);

            Camera.End();

            // The controlling player's animation is drawn after base.Draw, so it sits above
            // everything the base screen draws.
            base.Draw(elapsedSeconds);

            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null);
            DrawControllingPlayerAnimation(elapsedSeconds);
            Camera.End();
        }

        public virtual void EndCutscene()
        {
            // Marks the stage Beaten for all players before the Camp screen loads for the host
            // controller.
            Game.PlayerManager.SetAllPlayerStageState(stageName, StageState.Beaten, false, Game.ScreenManager.CheckOnlineState(stageName), true);
            Game.ScreenManager.LoadScreen("Camp", hostControllerIndex);
        }
        
        /// <summary>
        /// Gathers the sprite manager's layered objects, every game-layer object, and the visible,
        /// on-camera objects of the other merged layers, then sorts them by layer before drawing.
        /// </summary>
        public void DrawLayeredObjs(float elapsedSeconds)
        {
            m_drawList.Clear();
            m_drawList.AddRange(Game.SpriteManager.GetActiveObjList(SpriteEnum.SpriteLayered));
            m_drawList.AddRange(Game.SpriteManager.GetActiveObjList(SpriteEnum.ContainerLayered));

            LayerList gameLayer = m_layerArray[gameLayerIndex];

            for (int j = 0; j < gameLayer.count; j++)
            {
                m_drawList.Add(gameLayer.values[j]);
            }

            for (int i = 0; i < m_layerArray_count; i++)
            {
                LayerList layer = m_layerArray[i];

                if (layer.addToGameLayer && layer != gameLayer)
                {
                    for (int j = 0; j < layer.count; j++)
                    {
                        GameObj obj = layer.values[j];
                        if (obj.Visible == true)
                        {
                            CDGRect objBounds = obj.AbsBounds;
                            if (Camera.RelBounds.Intersects(objBounds))
                            {
                                m_drawList.Add(obj);
                            }
                        }
                    }
                }
            }


            m_drawList.Sort(SortByLayer);

            int gameLayerStart = 0;
            // Finds the first index whose Layer is non-zero; it stays 0 when every object's layer
            // is 0.
            for (int i = 0; i < m_drawList.Count; ++i)
            {
                GameObj obj = m_drawList[i];
                if (obj.Layer != 0f)
                {
                    gameLayerStart = i;
                    break;
                }
            }

            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null, Camera.TransformMatrix);
            // Shadows go in their own deferred batch before any object, so they sit under all
            // layered sprites. The foreach cast throws for an item that does not implement
            // IBrawlerGameObj.
            foreach (IBrawlerGameObj gObj in m_drawList)
            {
                if (gObj.hasShadow)
                    gObj.DrawShadow(Camera, elapsedSeconds);
            }
            Camera.End();

            // A BackToFront batch orders sprites by the layer depth passed with each draw call,
            // not by the order of these loops.
            Camera.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null, Camera.TransformMatrix);
            for (int i = 0; i < gameLayerStart; ++i)
            {
                GameObj obj = m_drawList[i];
                DrawLayerObj(obj, Camera, elapsedSeconds);
            }
            for (int i = gameLayerStart; i < m_drawList.Count; ++i)
            {
                GameObj obj = m_drawList[i];
                DrawLayerObj(obj, Camera, elapsedSeconds);
            }
            Camera.End();
        }

        public override void Dispose()
        {
            // The IsDisposed check makes repeated calls harmless. The logic set is stopped before
            // it is disposed, and after this method the nulled fields make Update or Draw throw.
            if (IsDisposed == false)
            {
                if (m_cutsceneLS != null)
                {
                    m_cutsceneLS.Stop();
                    m_cutsceneLS.Dispose();
                }
                m_cutsceneLS = null;
                m_currentZone = null;
                for (int i = 0; i < m_globalZones.Count; ++i)
                {
                    m_globalZones[i].Dispose();
                    m_globalZones[i] = null;
                }
                m_globalZones.Clear();
                m_globalZones = null;
                m_drawList.Clear();
                m_drawList = null;

                base.Dispose();
            }
        }
    }
}
