/*
 * Runs the world-map screen, where the host walks a party of animated icons between connected map
 * zones and picks a stage to enter. Zones and arena rectangles are added through AddMapZone and
 * AddArenaZone before Initialize, which builds one map icon per zone in the same order and picks
 * the starting zone. OnEnter reads the host's saved stage states through InitializeZoneStates to
 * reveal the zones that are open, then places the icons and plays the cloud and input-bar intros.
 * HandleInput turns directional presses into MoveToZone and confirm presses into LoadLevel.
 * UpdateObjective picks the compass targets, and Draw layers the depth-sorted map, icons,
 * interface and letterbox bars.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Tweener;
using Ease = Tweener.Ease;
using JalmeVik;
using SpriteSystem2;
using cs.Blit;

namespace Brawler2D
{
    public class MapScreen : BrawlerGameScreen
    {
        /// <summary>
        /// Order matters here. m_mapIconsList is built parallel to this list, so a zone's index is
        /// also its icon's index. Element 0 seeds the starting-zone search in Initialize.
        /// </summary>
        protected List<MapZone> m_mapZones = new List<MapZone>();
        /// <summary>
        /// Arena rectangles used for camera limits and zone effects. The first one added also
        /// bounds every cloud object in SortStaticObjs.
        /// </summary>
        private List<ArenaZone> m_arenaZones = new List<ArenaZone>();
        /// <summary>
        /// Zones the compass and objective markers point at. UpdateObjective rebuilds this list,
        /// and Draw reads it every frame.
        /// </summary>
        private List<MapZone> m_objectiveZones = new List<MapZone>();
        private BrawlerTextObj m_debugLevelNameText;
        /// <summary>
        /// Zone the party currently stands on. Most movement, icon placement and NetUpdaterStep
        /// read it, so it must be set once OnEnter has run.
        /// </summary>
        public MapZone m_currentMapZone;
        /// <summary>
        /// Zone nearest to startingPos, chosen in Initialize. It is used when the host's saved
        /// stage matches no zone.
        /// </summary>
        private MapZone m_startingMapZone;

        /// <summary>
        /// Point the starting zone is measured from. It has to be set before Initialize to affect
        /// that choice.
        /// </summary>
        private Vector2 m_startingPos;
        public Vector2 startingPos { get { return m_startingPos; } set { m_startingPos = value; } }

        public MapZone getZoneByTag(string tag)
        {
            // Linear search that returns the first zone whose tag equals tag exactly, or null when
            // none does. With duplicate tags, the earliest added zone wins.
            foreach (MapZone node in m_mapZones)
            {
                if (node.tag == tag)
                {
                    return node;
                }
            }
            return null;
        }

        public MapZone getZoneByStageName(string stageName)
        {
            // Same search on stageName. Several zones can share a stage name, so this returns only
            // the first of them; getAllZonesByStageName returns every one.
            foreach (MapZone node in m_mapZones)
            {
                if (node.stageName == stageName)
                {
                    return node;
                }
            }
            return null;
        }

        public void getAllZonesByStageName(string stageName, List<MapZone> zoneList)
        {
            // The caller's list is cleared first, so one list can be reused across calls, and a
            // stage name with no zones leaves it empty.
            zoneList.Clear();
            foreach (MapZone node in m_mapZones)
            {
                if (node.stageName == stageName)
                {
                    zoneList.Add(node);
                }
            }
        }

        public void SetAllObjVisibilityByTag(string tag, bool visible)
        {
            // Sets Visible on every object in every layer whose Tag names the given tag. A Tag
            // holding '|' is read as a list, so tag B matches an object tagged A|B. Without a pipe
            // only an exact match counts, so A does not match AB.
            for (int i = 0; i < m_layerArray_count; i++)
            {
                LayerList layer = m_layerArray[i];

                for (int j = 0; j < layer.count; j++)
                {
                    GameObj obj = layer.values[j];
                    if (obj.Tag.Contains("|"))
                    {
                        string[] tempTags = obj.Tag.Split('|');
                        foreach (string tempTag in tempTags)
                        {
                            if (tempTag == tag)
                            {
                                obj.Visible = visible;
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (obj.Tag == tag)
                        {
                            obj.Visible = visible;
                        }
                    }
                }
            }
        }

        public void SetAllLayerVisibilityByTag(string tag, bool visible)
        {
            // Same tag matching against layer names, toggling whole layers. Initialize and
            // InitializeZoneStates call this and SetAllObjVisibilityByTag in opposite senses. A
            // locked zone has its tagged objects hidden and its tagged layer shown, and an open
            // zone the reverse, so the layer named after a zone is the cover over it.
            for (int i = 0; i < m_layerArray_count; i++)
            {
                LayerList layer = m_layerArray[i];
                if (layer.layerName.Contains("|"))
                {
                    string[] tempTags = layer.layerName.Split('|');
                    foreach (string tempTag in tempTags)
                    {
                        if (tempTag == tag)
                        {
                            layer.visible = visible;
                            break;
                        }
                    }
                }
                else
                {
                    if (layer.layerName == tag)
                    {
                        layer.visible = visible;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the screen's own list, so callers adding to or removing from it change this
        /// screen's zones.
        /// </summary>
        public List<ArenaZone> arenaZoneList { get { return m_arenaZones; } }
        public List<MapZone> mapZoneList { get { return m_mapZones; } }

        /// <summary>
        /// Arena that contains the starting zone's centre, picked in OnEnter. It bounds the camera
        /// in ConstrainCamera and runs its zone effects in Update and Draw. While it is null there
        /// is no clamping and there are no effects.
        /// </summary>
        private ArenaZone m_currentArenaZone;

        /// <summary>
        /// Scratch list that DrawLayeredObjs clears and refills every frame. It is kept as a field
        /// so each frame reuses the same list.
        /// </summary>
        private List<GameObj> m_drawList = new List<GameObj>();

        /// <summary>
        /// One icon per map zone, added in the same order as m_mapZones, so
        /// m_mapZones.IndexOf(zone) also indexes that zone's icon.
        /// </summary>
        protected List<BrawlerMapIconSpriteObj> m_mapIconsList = new List<BrawlerMapIconSpriteObj>();
        /// <summary>
        /// Clone gives this screen its own float array, so clearing or editing it leaves GlobalEV's
        /// array unchanged. OnEnter hands this array to the enemy manager.
        /// </summary>
        protected float[] m_enemySpawnLimit = (float[])GlobalEV.STARTING_ENEMY_SPAWN_LIMIT.Clone();
        /// <summary>
        /// Base enemy level. OnEnter multiplies it by the host's new game plus factor before giving
        /// it to the enemy manager.
        /// </summary>
        protected int m_enemyStartLevel = 0;
        public int enemyStartLevel { get { return m_enemyStartLevel; } }

        private BrawlerSpriteObj m_topBannerPlate;
        private BrawlerSpriteObj m_bottomBanner;

        private BrawlerContainerObj m_topBannerNamePlate;
        private SpriteObj m_topBannerPipeLeft;
        private SpriteObj m_topBannerPipeRight;
        private BrawlerTextObj m_topBannerText;

        private SpriteObj m_baseCampBG;
        private SpriteObj m_baseCampTent;
        private PlayerActionTextObj m_baseCampIcon;

        private SpriteObj m_objectiveBG;
        private BrawlerSpriteObj m_objectiveBGIcon;
        private BrawlerSpriteObj m_objectiveMapIcon;
        private BrawlerTextObj m_objectiveText;
        private float m_objectiveTextHeight; //used to help size the text bg element

        private BrawlerSpriteObj m_objectivePointerBG;
        private BrawlerSpriteObj m_objectivePointerRim;

        private BrawlerTextObj m_unlockSkillsText;
        private BrawlerSpriteObj m_unlockSkillsBG;
        /// <summary>
        /// Draw shows the skill-unlock banner only while this is true. OnEnter sets it false.
        /// </summary>
        private bool m_displayUnlockSkillsText;

        /// <summary>
        /// Four icons created in LoadContent, indexed by player index 0 to 3. With one active
        /// player, index 1 is shown as well and carries that player's second class.
        /// </summary>
        protected List<BrawlerContainerObj> m_playerMapIconList = new List<BrawlerContainerObj>();
        /// <summary>
        /// One speech bubble per player index, matching m_playerMapIconList.
        /// </summary>
        private List<SpeechBubbleObj> m_campSpeechBubbleList = new List<SpeechBubbleObj>();
        private List<Vector2> m_playerMapIconOffsetList = new List<Vector2>();
        /// <summary>
        /// Vertical tweak for the class last passed to ChangeMapIcon. It is one field for all
        /// icons, so GetPlayerMapIconOffset adds the value from the most recent change to every
        /// player's offset.
        /// </summary>
        private float m_heightOffset;

        /// <summary>
        /// Seconds left before confirm is accepted. OnEnter sets it to 1 and Update counts it down,
        /// so confirm presses in the first second on the map are ignored.
        /// </summary>
        private float m_confirmInputDelayCounter;
        /// <summary>
        /// Set while RunVisibilityAnimations runs with lockInput. HandleInput ignores all input
        /// until RunVisibilityAnimationsComplete clears it.
        /// </summary>
        private bool m_visibilityAnimationRunning;
        /// <summary>
        /// Static, so every MapScreen instance shares this value. MoveMapIcon sets it,
        /// AnimationComplete clears it, and HandleInput does nothing while it is set.
        /// </summary>
        public static bool m_isAnimating = false;

        /// <summary>
        /// While true, Update stops making the camera follow icon 0. OnEnter and LoadCamp set it,
        /// and CloudAnimationComplete clears it.
        /// </summary>
        private bool m_disableCameraLogic;
        public bool disableCameraLogic
        {
            get { return m_disableCameraLogic; }
            set { m_disableCameraLogic = value; }
        }

        /// <summary>
        /// Height in pixels of the black letterbox bars drawn at the end of Draw.
        /// RunVisibilityAnimations tweens it from 0 to 60 and back. It is a property so Tween can
        /// drive it by name.
        /// </summary>
        private float m_borderYTween;
        public float borderYTween
        {
            get { return m_borderYTween; }
            set { m_borderYTween = value; }
        }

        //Clouds
        protected List<RollingCloud_SpriteObj> m_cloudList;

        /// <summary>
        /// Full-screen cloud, starting transparent, that RunCloudAnimationOut fades in during its
        /// last quarter second. Draw renders it without the camera transform.
        /// </summary>
        protected ParticleObj m_cloudFront;
        /// <summary>
        /// True while a cloud intro or outro is running; HandleInput ignores input meanwhile. Only
        /// CloudAnimationComplete, hooked up by RunCloudAnimationIn, clears it.
        /// </summary>
        private bool m_cloudsTransitioning;

        //Input Bar
        private SpriteObj m_inputBar;
        protected PlayerActionTextObj m_enterLevel;
        protected PlayerActionTextObj m_navigateText;
        protected PlayerActionTextObj m_enterBaseCamp;

        /// <summary>
        /// Stage names whose unlock animation in RunVisibilityAnimations also schedules
        /// PlaySecretStinger.
        /// </summary>
        protected List<string> m_secretStages = new List<string>();

        private OptionsDialogObj m_loadCheckpointDialog;
        /// <summary>
        /// While true, HandleInput passes the host's input only to m_loadCheckpointDialog, and Draw
        /// shows the dialog.
        /// </summary>
        private bool m_displayCheckpointDialog;

        /// <summary>
        /// Whether Draw shows the objective panel and compass. OnEnter makes it false once the host
        /// has beaten Level_W99_TitanBoss_01.
        /// </summary>
        private bool m_drawCompass;

        public MapZone startingMapZone { get { return m_startingMapZone; } }

        /// <summary>
        /// Marks the screen as the map type and starts with the global fade on. OnEnter turns the
        /// fade off once setup is done.
        /// </summary>
        public MapScreen(GameController game)
            : base(game)
        {
            m_screenType = ScreenType.Map;
            hasGlobalFade = true;
        }

        /// <summary>
        /// Coroutine loader: each step of the map spritesheet, of the checkpoint dialog and of the
        /// base content yields null, so the caller can spread loading over frames. Everything is
        /// built only while content is not yet loaded; later calls end at once. Positions here are
        /// in a 960 by 540 screen space, with x 480 as the horizontal centre.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            if (!IsContentLoaded)
            {

                IEnumerator<object> spritesheetCoro = SpriteLibrary.LoadSpritesheetCoro(Game.disposableContent, "Art//levels//OW01_spritesheet").AsEnumerable().GetEnumerator();
                while (spritesheetCoro.MoveNext())
                {
                    object retVal = spritesheetCoro.Current;
                    yield return null;
                }

                Game.ScreenManager.AddLoadedSpritesheetPath("Art//levels//OW01_spritesheet");

                m_debugLevelNameText = new BrawlerTextObj("RobotoBold20Squeezed");
                m_debugLevelNameText.forceDraw = true;
                m_debugLevelNameText.TextAlign = TextAlign.Center;
                m_debugLevelNameText.WidthAnchorAlign = WidthAlign.Center;
                m_debugLevelNameText.FontSize = 7f;
                m_debugLevelNameText.outlineWidth = 2;

                m_topBannerPlate = new BrawlerSpriteObj("MapTopBannerPlate_Sprite");
                m_topBannerPlate.forceDraw = true;
                m_topBannerPlate.Position = new Vector2(480, 0);

                m_topBannerNamePlate = new BrawlerContainerObj("Map_MetalFrame_Container");
                m_topBannerNamePlate.forceDraw = true;
                m_topBannerNamePlate.Position = new Vector2(480, 0);

                m_topBannerPipeLeft = new BrawlerSpriteObj("Map_Pipe_Left");
                m_topBannerPipeLeft.forceDraw = true;
                m_topBannerPipeLeft.Position = new Vector2(480, 0);

                m_topBannerPipeRight = new BrawlerSpriteObj("Map_Pipe_Right");
                m_topBannerPipeRight.forceDraw = true;
                m_topBannerPipeRight.Position = new Vector2(480, 0);

                m_bottomBanner = new BrawlerSpriteObj("MapBottomBanner_Sprite");
                m_bottomBanner.forceDraw = true;
                m_bottomBanner.Position = new Vector2(480, 540);

                m_topBannerText = new BrawlerTextObj("AllertaStencil35");
                m_topBannerText.FontSize = 15;
                // Placeholder banner text. OnEnter replaces it through DisplayNamePlate with the
                // current zone's name.
                m_topBannerText.Text = LocaleBuilder.getString("LOC_ID_LEVEL_NAME_W01_01", m_topBannerText);
                m_topBannerText.TextureColor = new Color(255, 221, 0);
                m_topBannerText.dropShadowOffset = new Vector2(0, 2);
                m_topBannerText.TextAlign = TextAlign.Center;
                m_topBannerText.WidthAnchorAlign = WidthAlign.Center;
                m_topBannerText.HeightAnchorAlign = HeightAlign.Center;
                m_topBannerText.Position = new Vector2(480, 25);
                m_topBannerText.forceDraw = true;

                m_unlockSkillsBG = new BrawlerSpriteObj("UI_SystemMessageBG_Sprite");
                m_unlockSkillsBG.forceDraw = true;
                m_unlockSkillsBG.Position = new Vector2(480, 100);

                m_unlockSkillsText = new BrawlerTextObj("LoveYa35");
                m_unlockSkillsText.forceDraw = true;
                m_unlockSkillsText.FontSize = 11f;
                m_unlockSkillsText.TextureColor = new Color(191, 179, 153);
                m_unlockSkillsText.Text = LocaleBuilder.getString("LOC_ID_CAMP_AVAILABLE_SKILLS", m_unlockSkillsText);
                m_unlockSkillsText.WidthAnchorAlign = WidthAlign.Center;
                m_unlockSkillsText.HeightAnchorAlign = HeightAlign.Center;
                m_unlockSkillsText.TextAlign = TextAlign.Center;
                m_unlockSkillsText.Position = m_unlockSkillsBG.Position;

                // Builds four icons, one per player index 0 to 3, each starting hidden as the
                // engineer. Indices 1 to 3 switch to the hammer, sniper and tank sprites.
                // ChangeMapIcon later sets the sprite to the class each player actually uses.
                for (int i = 0; i <= 3; i++)
                {
                    BrawlerContainerObj playerIcon = new BrawlerContainerObj("PlayerEngineer_Character");
                    playerIcon.forceDraw = true;
                    playerIcon.hasShadow = true;
                    playerIcon.shadowWidth = 20;
                    playerIcon.shadowYOffset = 14;
                    playerIcon.AnimationSpeed = 0.05f;
                    playerIcon.PlayAnimation("StandStart", "StandEnd");
                    playerIcon.isPixelSprite = true;
                    playerIcon.forceWholeMovements = true;
                    playerIcon.Visible = false;
                    m_playerMapIconList.Add(playerIcon);

                    switch (i)
                    {
                        case 1:
                            playerIcon.ChangeSprite("PlayerHammer_Character");
                            break;
                        case 2:
                            playerIcon.ChangeSprite("PlayerSniper_Character");
                            break;
                        case 3:
                            playerIcon.ChangeSprite("PlayerTank_Character");
                            break;
                    }

                    // Each player index also gets a hidden camp-request bubble, which
                    // DisplayCampTextBubble shows.
                    SpeechBubbleObj speechBubble = new SpeechBubbleObj();
                    speechBubble.SetText("LOC_ID_STATUS_TEXTS_CAMP", true);
                    speechBubble.Visible = false;
                    m_campSpeechBubbleList.Add(speechBubble);
                }

                m_baseCampBG = new SpriteObj("Map_Basecamp_BG");
                m_baseCampBG.forceDraw = true;
                m_baseCampBG.Position = new Vector2(40, 80);

                m_baseCampTent = new SpriteObj("Map_Basecamp_Tent");
                m_baseCampTent.forceDraw = true;
                m_baseCampTent.Position = new Vector2(m_baseCampBG.X + 7, m_baseCampBG.Y - 5);

                m_baseCampIcon = new PlayerActionTextObj("LoveYa15");
                m_baseCampIcon.FontSize = 10f;
                m_baseCampIcon.forceDraw = true;
                m_baseCampIcon.WidthAnchorAlign = WidthAlign.Center;
                m_baseCampIcon.HeightAnchorAlign = HeightAlign.Center;
                m_baseCampIcon.TextAlign = TextAlign.Center;
                m_baseCampIcon.Position = new Vector2(m_baseCampTent.X + 55, m_baseCampTent.Y + 5);

                m_objectiveBG = new SpriteObj("Map_ObjectiveBG");
                m_objectiveBG.forceDraw = true;
                m_objectiveBG.Position = new Vector2(960, 455);

                m_objectiveBGIcon = new BrawlerSpriteObj("MapIcon_Crystal_Sprite");
                m_objectiveBGIcon.isPixelSprite = true;
                m_objectiveBGIcon.forceDraw = true;
                m_objectiveBGIcon.PlayAnimation(true);
                m_objectiveBGIcon.AnimationSpeed = 0.1f;
                m_objectiveBGIcon.Scale = new Vector2(1.5f);
                m_objectiveBGIcon.forceWholeMovements = true;
                m_objectiveBGIcon.Position = new Vector2(900, m_objectiveBG.Y);

                m_objectiveText = new BrawlerTextObj("LoveYa15");
                m_objectiveText.forceWholeMovements = true;
                m_objectiveText.FontSize = 10f;
                m_objectiveText.TextureColor = new Color(255, 240, 202);
                m_objectiveText.forceDraw = true;
                // One-line placeholder text. Its height, measured below, is the single-line height
                // that UpdateObjective divides by to count wrapped lines.
                m_objectiveText.Text = "test";
                m_objectiveText.WordWrap = 240;
                m_objectiveText.TextAlign = TextAlign.Right;
                m_objectiveText.WidthAnchorAlign = WidthAlign.Right;
                m_objectiveText.HeightAnchorAlign = HeightAlign.Center;
                m_objectiveText.Position = new Vector2(m_objectiveBGIcon.X - 65, m_objectiveBGIcon.Y);
                m_objectiveText.dropShadowColour = new Color(51, 51, 51);
                m_objectiveText.dropShadowOffset = new Vector2(1, 1);
                m_objectiveTextHeight = m_objectiveText.AbsHeight;

                // This sprite is neither forceDraw nor positioned here. Draw moves it above each
                // objective zone in turn and draws it once per zone.
                m_objectiveMapIcon = new BrawlerSpriteObj("MapIcon_Crystal_Sprite");
                m_objectiveMapIcon.AnimationSpeed = 0.1f;
                m_objectiveMapIcon.isPixelSprite = true;
                m_objectiveMapIcon.Scale = new Vector2(1.5f);
                m_objectiveMapIcon.PlayAnimation(true);

                m_objectivePointerBG = new BrawlerSpriteObj("Map_ObjectivePointerBG");
                m_objectivePointerBG.forceDraw = true;
                m_objectivePointerBG.Position = m_objectiveBGIcon.Position;

                m_objectivePointerRim = new BrawlerSpriteObj("Map_ObjectivePointerRim");
                m_objectivePointerRim.forceDraw = true;
                m_objectivePointerRim.Position = m_objectivePointerBG.Position;

                //Clouds
                m_cloudList = new List<RollingCloud_SpriteObj>();
                // Lays out 30 clouds in rows of six, 250 apart across and 140 down, starting from
                // (130, 80). Cloud 7 is column 1 of row 1 at (380, 220), and cloud 29 ends at
                // (1380, 640). They start hidden; OnEnter shifts them by the camera corner and
                // shows them before the intro.
                int xCounter = 0;
                int yCounter = 0;
                float cloudBuffer = 250;
                Vector2 startingPos = new Vector2(130, 80);
                for (int i = 0; i < 30; i++)
                {
                    RollingCloud_SpriteObj cloud = new RollingCloud_SpriteObj("OW01_RollingCloud_0" + RNG.get(1034).RandomInt(1, 4));
                    cloud.forceDraw = true;
                    cloud.Scale = new Vector2(3);
                    cloud.Position = startingPos + new Vector2(xCounter * cloudBuffer, yCounter * (cloudBuffer - 110));
                    cloud.Visible = false;
                    if (RNG.get(1035).RandomPlusMinus() > 0)
                    {
                        cloud.Flip = SpriteEffects.FlipHorizontally;
                    }

                    xCounter++;
                    if (xCounter > 5)
                    {
                        xCounter = 0;
                        yCounter++;
                    }
                    m_cloudList.Add(cloud);
                }

                //Cloud Front
                m_cloudFront = new ParticleObj("OW01_RollingCloud_04", 1);
                m_cloudFront.forceDraw = true;
                // Centred on the 960 by 540 screen and scaled up tenfold. Draw uses no camera
                // transform for it, so it stays fixed to the screen.
                m_cloudFront.position = new Vector2(480, 270);
                m_cloudFront.opacity = 0;
                m_cloudFront.scale = new Vector2(10);

                //Input UI
                m_inputBar = new SpriteObj("LoadoutUI_InputBar_Sprite");
                m_inputBar.forceDraw = true;
                // Starts at the bottom edge. RunInputBarAnimation resets its Y and slides it up
                // with the prompts.
                m_inputBar.Position = new Vector2(0, 540);
                m_inputBar.Opacity = 0;

                m_navigateText = new PlayerActionTextObj("RobotoBold20Squeezed");
                m_navigateText.player = this.Game.PlayerManager.GetPlayerAtPlayerIndex(0);
                PlayerAction playerAction = PlayerAction.Left;
                // Each prompt's text is the bracketed action name followed by the localized label.
                // RefreshTextObjs and SetStartingPlayerMapIcons rebuild it the same way.
                m_navigateText.Text = "[" + playerAction + "] " + LocaleBuilder.getString("LOC_ID_MENUSCREEN_NAVIGATE", m_navigateText);
                m_navigateText.locStringID = "LOC_ID_MENUSCREEN_NAVIGATE";
                m_navigateText.FontSize = 9f;
                m_navigateText.forceDraw = true;
                m_navigateText.TextAlign = TextAlign.Right;
                m_navigateText.WidthAnchorAlign = WidthAlign.Right;
                m_navigateText.X = 960 - 120;
                m_navigateText.Y = 35;
                m_navigateText.dropShadowOffset = Vector2.One;

                m_enterLevel = new PlayerActionTextObj("RobotoBold20Squeezed");
                m_enterLevel.player = this.Game.PlayerManager.GetPlayerAtPlayerIndex(0);
                playerAction = PlayerAction.Menu_Confirm;
                m_enterLevel.Text = "[" + playerAction + "] " + LocaleBuilder.getString("LOC_ID_CAMP_ENTER_LEVEL", m_enterLevel);
                m_enterLevel.FontSize = m_navigateText.FontSize;
                m_enterLevel.forceDraw = true;
                m_enterLevel.TextAlign = TextAlign.Right;
                m_enterLevel.WidthAnchorAlign = WidthAlign.Right;
                m_enterLevel.X = 110;
                m_enterLevel.Y = m_navigateText.Y;
                m_enterLevel.dropShadowOffset = Vector2.One;

                m_enterBaseCamp = new PlayerActionTextObj("RobotoBold20Squeezed");
                m_enterBaseCamp.player = this.Game.PlayerManager.GetPlayerAtPlayerIndex(0);
                playerAction = PlayerAction.SwapPlayerClass;
                m_enterBaseCamp.Text = "[" + playerAction + "] " + LocaleBuilder.getString("LOC_ID_CAMP_CAMP_TITLE", m_enterBaseCamp);
                m_enterBaseCamp.FontSize = m_navigateText.FontSize;
                m_enterBaseCamp.forceDraw = true;
                m_enterBaseCamp.TextAlign = TextAlign.Right;
                m_enterBaseCamp.WidthAnchorAlign = WidthAlign.Right;
                // Provisional X only. RunInputBarAnimation and RefreshTextObjs recompute all three
                // prompt positions.
                m_enterBaseCamp.X = m_enterLevel.AbsBounds.Right + 80;
                m_enterBaseCamp.Y = m_enterLevel.Y;
                m_enterBaseCamp.dropShadowOffset = Vector2.One;

                // Load From Checkpoint Dialog
                m_loadCheckpointDialog = new OptionsDialogObj(this.Game);
                // The dialog loads as its own coroutine, stepped here so its loading is also
                // spread over frames.
                IEnumerator<object> scoreCoroutine = m_loadCheckpointDialog.LoadContent().AsEnumerable().GetEnumerator();
                while (scoreCoroutine.MoveNext())
                    yield return null;

                m_loadCheckpointDialog.SetDialogText("LOC_ID_MISC_CHECKPOINT");
                // The confirm button carries the 'no' label and clears loadFromCheckpoint. The
                // cancel button carries the 'yes' label and sets it. Either way the current zone
                // is then loaded.
                m_loadCheckpointDialog.SetConfirm("LOC_ID_GENERAL_NO", CancelLoadFromCheckpoint);
                m_loadCheckpointDialog.SetCancel("LOC_ID_GENERAL_YES", LoadFromCheckpoint);
                m_loadCheckpointDialog.Position = new Vector2(480, 240);
                m_loadCheckpointDialog.forceDraw = true;
                m_loadCheckpointDialog.disableCancelInput = true;

                // Base content loads last, after all of this screen's own objects exist.
                IEnumerator<object> defaultLoadContentCoro = base.LoadContent().GetEnumerator();

                while (defaultLoadContentCoro.MoveNext())
                    yield return null;
            }

            yield break;
        }

        /// <summary>
        /// Dialog callback: sets the screen manager's loadFromCheckpoint flag, then loads the zone
        /// the party stands on for the host.
        /// </summary>
        private void LoadFromCheckpoint()
        {
            Game.ScreenManager.loadFromCheckpoint = true;
            LoadLevel(m_currentMapZone, this.Game.PlayerManager.hostPlayer);
        }

        /// <summary>
        /// Dialog callback: clears the checkpoint flag before loading the same zone, so that load
        /// runs without it.
        /// </summary>
        private void CancelLoadFromCheckpoint()
        {
            Game.ScreenManager.loadFromCheckpoint = false;
            LoadLevel(m_currentMapZone, this.Game.PlayerManager.hostPlayer);
        }

        /// <summary>
        /// Rebuilds the three input prompts from the localized strings and lays them out right to
        /// left, 80 px apart, then shifts the group so it is centred on x 480. With prompt widths
        /// 100, 120 and 140 the group spans 520 px. Before the shift the navigate prompt's right
        /// edge is at 960; the offset is 480 - 260 = 220, so it ends at 740. UpdateObjective then
        /// reruns so the objective text follows the current language.
        /// </summary>
        public override void RefreshTextObjs()
        {
            PlayerAction playerAction = PlayerAction.SwapPlayerClass;
            m_enterBaseCamp.Text = "[" + playerAction + "] " + LocaleBuilder.getString("LOC_ID_CAMP_CAMP_TITLE", m_enterBaseCamp);
            playerAction = PlayerAction.Menu_Confirm;
            m_enterLevel.Text = "[" + playerAction + "] " + LocaleBuilder.getString("LOC_ID_CAMP_ENTER_LEVEL", m_enterLevel);
            playerAction = PlayerAction.Left;
            m_navigateText.Text = "[" + playerAction + "] " + LocaleBuilder.getString("LOC_ID_MENUSCREEN_NAVIGATE", m_navigateText);

            float length = 80;
            m_navigateText.X = 960;
            m_enterLevel.X = m_navigateText.X - m_navigateText.Bounds.Width - length;
            m_enterBaseCamp.X = m_enterLevel.X - m_enterLevel.Bounds.Width - length;
            float length2 = m_navigateText.Bounds.Width + length + m_enterBaseCamp.Bounds.Width + length + m_enterLevel.Bounds.Width;
            float xOff = 480 - (length2 / 2);
            m_navigateText.X -= xOff;
            m_enterBaseCamp.X -= xOff;
            m_enterLevel.X -= xOff;

            UpdateObjective(false);
        }

        /// <summary>
        /// Runs once. It tints and animates crystal containers, builds one map icon per zone,
        /// initializes every arena and map zone, resets every zone to locked with its scenery
        /// covered, and picks the zone nearest startingPos as the start. At least one map zone is
        /// needed, since m_mapZones[0] seeds that search.
        /// </summary>
        public override void Initialize()
        {
            if (!IsInitialized)
            {
                // Assign sprites and sounds to all objects on map.
                for (int i = 0; i < m_layerArray_count; i++)
                {
                    LayerList layer = m_layerArray[i];

                    for (int j = 0; j < layer.count; j++)
                    {
                        GameObj obj = layer.values[j];
                        BrawlerContainerObj crystalContainer = obj as BrawlerContainerObj;
                        if (crystalContainer != null)
                        {
                            Color objColour = Color.White;
                            bool addAnimation = false;
                            // Only the five named crystal containers animate; any other container
                            // is left as it is.
                            switch (crystalContainer.Name)
                            {
                                case "CrystalBlue":
                                    objColour = Color.LightBlue;
                                    addAnimation = true;
                                    break;
                                case "CrystalGreen":
                                    objColour = Color.LightGreen;
                                    addAnimation = true;
                                    break;
                                case "CrystalYellow":
                                    objColour = Color.Yellow;
                                    addAnimation = true;
                                    break;
                                case "CrystalRed":
                                    objColour = Color.PaleVioletRed;
                                    addAnimation = true;
                                    break;
                                case "CrystalWhite":
                                    objColour = Color.White;
                                    addAnimation = true;
                                    break;
                            }

                            if (addAnimation)
                            {
                                crystalContainer.AnimationSpeed = .1f;
                                crystalContainer.PlayAnimation();
                                // Starting each crystal on a random frame keeps the crystals from
                                // all showing the same frame.
                                crystalContainer.GoToFrame(RNG.get(1036).RandomInt(1, crystalContainer.TotalFrames));
                                crystalContainer.TextureColor = objColour;
                                crystalContainer.isPixelSprite = true;
                            }
                        }
                    }
                }

                for (int i = 0; i < mapZoneList.Count; i++)
                {
                    MapZone mapZone = m_mapZones[i];

                    // One icon per zone, centred on the zone rectangle and hidden until
                    // InitializeZoneStates or an unlock animation shows it.
                    BrawlerMapIconSpriteObj tempIcon = new BrawlerMapIconSpriteObj();
                    tempIcon.isPixelSprite = false;
                    tempIcon.Scale = new Vector2(1);
                    tempIcon.forceWholeMovements = true;
                    tempIcon.forceDraw = true;
                    tempIcon.Visible = false;
                    tempIcon.Position = mapZone.zoneRect.Center + new Vector2(0, -1); //We need to adjust the icon position as all the map icons are drawn at a seperate scaling method

                    //Find the map icon string by the level name in the zones we create from the xml
                    string levelName = mapZone.stageName;
                    // This boss gets the sub-boss icon by name. It has no 'SubBoss' in it, so the
                    // chain below would otherwise give it the boss icon.
                    if (levelName == "Level_W02_TitanBoss_01")
                    {
                        tempIcon.ChangeIconSprite("MapIcon_Subboss_Outlined");
                        m_mapIconsList.Add(tempIcon);
                    }
                    else
                    {
                        // The first substring that matches wins, so order matters. 'SubBoss' must
                        // come before 'Boss' and 'Nexus2' before 'Nexus'. The class, interlude and
                        // key-gate words also come before the general 'Level_', so
                        // Level_W03_Interlude_02 gets the cutscene icon rather than the stage
                        // icon. A name with none of these words keeps the icon's default sprite.
                        if (levelName.Contains("SubBoss"))
                        {
                            tempIcon.ChangeIconSprite("MapIcon_Subboss_Outlined");
                        }
                        else if (levelName.Contains("Boss"))
                        {
                            tempIcon.ChangeIconSprite("MapIcon_Boss_Outlined");
                        }
                        else if (levelName.Contains("Interlude_"))
                        {
                            tempIcon.ChangeIconSprite("MapIcon_Cutscene_Outlined");
                        }
                        else if (levelName.Contains("KeyGate_"))
                        {
                            tempIcon.ChangeIconSprite("MapIcon_Key_Outlined");
                        }
                        else if (levelName.Contains("Tank_"))
                        {
                            tempIcon.ChangeIconSprite("MapIcon_Tank_Outlined");
                        }
                        else if (levelName.Contains("Fighter_"))
                        {
                            tempIcon.ChangeIconSprite("MapIcon_Fighter_Outlined");
                        }
                        else if (levelName.Contains("Engineer_"))
                        {
                            tempIcon.ChangeIconSprite("MapIcon_Engineer_Outlined");
                        }
                        else if (levelName.Contains("Sniper_"))
                        {
                            tempIcon.ChangeIconSprite("MapIcon_Sniper_Outlined");
                        }
                        else if (levelName.Contains("Level_"))
                        {
                            tempIcon.ChangeIconSprite("MapIcon_Stage_Outlined");
                        }
                        else if (levelName.Contains("Cutscene_"))
                        {
                            tempIcon.ChangeIconSprite("MapIcon_Cutscene_Outlined");
                        }
                        else if (levelName.Contains("PromNote"))
                        {
                            tempIcon.ChangeIconSprite("MapIcon_Dialogue_Outlined");
                        }
                        else if (levelName.Contains("PromClue"))
                        {
                            tempIcon.ChangeIconSprite("MapIcon_MagnifyingGlass_Outlined");
                        }
                        else if (levelName.Contains("Dialogue_"))
                        {
                            tempIcon.ChangeIconSprite("MapIcon_Book_Outlined");
                        }
                        else if (levelName.Contains("Nexus2"))
                        {
                            tempIcon.ChangeIconSprite("MapIcon_PortalRed_Outlined");
                        }
                        else if (levelName.Contains("Nexus"))
                        {
                            tempIcon.ChangeIconSprite("MapIcon_Portal_Outlined");
                        }
                        else if (levelName.Contains("Map_") || levelName.Contains("Link_"))
                        {
                            tempIcon.ChangeIconSprite("MapIcon_MapTransition_Outlined");
                        }
                        else if (levelName.Contains("PrometheusGate_"))
                        {
                            tempIcon.ChangeIconSprite("MapIcon_PrometheusGate_Outlined");
                        }
                        else if (levelName.Contains("Locked_"))
                        {
                            tempIcon.ChangeIconSprite("MapIcon_Gate_Outlined");
                        }
                        // Added for every zone, matched or not, so the icon list stays parallel to
                        // m_mapZones.
                        m_mapIconsList.Add(tempIcon);
                    }
                }

                foreach (ArenaZone arenaZone in m_arenaZones)
                {
                    arenaZone.Initialize();
                }

                foreach (MapZone mapZone in m_mapZones)
                {
                    mapZone.Initialize();
                }

                // Seeds the nearest-zone search. The loop replaces it only with a zone strictly
                // closer to startingPos, so among equally close zones the earliest one added wins.
                m_startingMapZone = m_mapZones[0];

                foreach (MapZone mapZone in m_mapZones)
                {
                    // reset layer visibility
                    SetAllObjVisibilityByTag(mapZone.tag, false);
                    SetAllLayerVisibilityByTag(mapZone.tag, true);

                    // reset zone states
                    mapZone.stageState = StageState.Locked;

                    // determine the starting map zone
                    if (CDGMath.DistanceBetweenPts(startingPos, mapZone.position) < CDGMath.DistanceBetweenPts(startingPos, m_startingMapZone.position))
                    {
                        m_startingMapZone = mapZone;
                    }
                }

                base.Initialize();
            }
        }

        /// <summary>
        /// Measures the map's extent, marks objects on merged layers collidable and registers their
        /// physics. It then gives every object on a sorted layer, and on the game layer, a depth
        /// from its Y position and reorders that layer by depth. The bounds fields only move
        /// outward here, first from each arena rectangle and then from each object's bounds, and
        /// then grow by 100 on every side. UpdateLayers and DrawLayeredObjs rely on these depths
        /// and on m_topMostYPt and m_bottomMostYPt.
        /// </summary>
        public override void SortStaticObjs()
        {
            // Get measurements for sorting static objects by layer

            // Arena zones used for setting cloud movement zones, and map move constraints, measurements are done here first
            foreach (ArenaZone arenaZone in m_arenaZones)
            {
                float bottom = arenaZone.zoneRect.Bottom;
                float top = arenaZone.zoneRect.Top;
                float left = arenaZone.zoneRect.Left;
                float right = arenaZone.zoneRect.Right;

                if (bottom > m_bottomMostYPt)
                {
                    m_bottomMostYPt = bottom;
                }
                if (top < m_topMostYPt)
                {
                    m_topMostYPt = top;
                }
                if (left < m_leftMostXPt)
                {
                    m_leftMostXPt = left;
                }
                if (right > m_rightMostXPt)
                {
                    m_rightMostXPt = right;
                }
            }         

            for (int i = 0; i < m_layerArray_count; i++)
            {
                LayerList layer = m_layerArray[i];
                for (int j = 0; j < layer.count; j++)
                {
                    GameObj gameObj = layer.values[j];

                    CDGRect objBounds = gameObj.AbsBounds;
                    float bottom = objBounds.Bottom;
                    float top = objBounds.Top;
                    float left = objBounds.Left;
                    float right = objBounds.Right;

                    if (bottom > m_bottomMostYPt)
                    {
                        m_bottomMostYPt = bottom;
                    }
                    if (top < m_topMostYPt)
                    {
                        m_topMostYPt = top;
                    }
                    if (left < m_leftMostXPt)
                    {
                        m_leftMostXPt = left;
                    }
                    if (right > m_rightMostXPt)
                    {
                        m_rightMostXPt = right;
                    }

                    ICloudObj cloud = gameObj as ICloudObj;
                    if (cloud != null)
                    {
                        // Every cloud object on any layer is bounded by the first arena zone's
                        // rectangle, so a map holding cloud objects needs at least one arena zone.
                        cloud.zoneRect = m_arenaZones[0].zoneRect;
                    }
                }
            }

            // now we can sort things
            m_topMostYPt -= 100;
            m_bottomMostYPt += 100;
            m_leftMostXPt -= 100;
            m_rightMostXPt += 100;
            // Total depth range. It is the divisor for every depth computed here and in
            // UpdateLayers.
            float levelMapHeight = m_bottomMostYPt - m_topMostYPt;

            LayerList gameLayer = m_layerArray[gameLayerIndex];

            // sort non-game objects
            for (int i = 0; i < m_layerArray_count; i++)
            {
                LayerList layer = m_layerArray[i];

                // White means no overlay, so only a non-white layer colour is copied onto its
                // objects.
                bool applyColourOverlay = layer.layerOverlay != Color.White;
                Color objColourOverlay = layer.layerOverlay;

                // add objects to game layer
                if (layer.addToGameLayer)
                {
                    for (int j = 0; j < layer.count; j++)
                    {
                        GameObj obj = layer.values[j];
                        // Everything on a layer merged into the game layer becomes collidable.
                        // Objects flagged addPhysics are also registered with the physics manager,
                        // which requires them to be IPhysicsObj.
                        obj.Collidable = true;

                        IBrawlerGameObj brawlerObj = obj as IBrawlerGameObj;
                        if (brawlerObj != null)
                        {
                            if (applyColourOverlay)
                            {
                                brawlerObj.colourOverlay = objColourOverlay;
                            }

                            if (brawlerObj.addPhysics)
                            {
                                Game.PhysicsManager.AddObj((IPhysicsObj)obj);
                            }
                        }
                    }
                }
            }

            // first pass - sort things on the map layer
            for (int i = 0; i < m_layerArray_count; i++)
            {
                LayerList layer = m_layerArray[i];

                if (layer.sortLayer || layer == gameLayer)
                {
                    for (int j = 0; j < layer.count; j++)
                    {
                        GameObj obj = layer.values[j];

                        // Depth is the object's Y as a fraction of the map height: 0 at the top
                        // and 1 at the bottom, so lower objects draw in front. With top -100,
                        // bottom 900 and Y 400, the range is 1000 and Layer = 1 - 500 / 1000 =
                        // 0.5.
                        float bottom = m_bottomMostYPt - obj.Y;

                        obj.Layer = 1f - bottom / levelMapHeight;

                        // now ensure this obj is not drawn at an identical z
                        for (int k = 0; k < layer.count; k++)
                        {
                            GameObj obj2 = layer.values[k];
                            if (obj2 != obj && obj2.Layer == obj.Layer)
                            {
                                obj.Layer += .0000001f;
                            }
                        }
                    }

                    // second pass - sort things in order of layer depth
                    for (int j = 0; j < layer.count; j++)
                    {
                        // Swap sort. For each slot j, any later object with a smaller depth is
                        // swapped in, so slot j ends up holding the smallest remaining depth. The
                        // layer ends in ascending depth order, back to front.
                        GameObj tempObj;
                        GameObj refObj = layer.values[j];

                        for (int k = j + 1; k < layer.count; k++)
                        {
                            GameObj compObj = layer.values[k];

                            if (compObj.Layer < refObj.Layer)
                            {
                                tempObj = compObj;
                                layer.values[k] = refObj;
                                layer.values[j] = refObj = tempObj;
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates an arena zone with the given rectangle and tag and appends it. The first one
        /// added also bounds cloud objects in SortStaticObjs.
        /// </summary>
        public ArenaZone AddArenaZone(float x, float y, float width, float height, string tag)
        {
            ArenaZone arenaZone = new ArenaZone(this);
            arenaZone.zoneRect = new ArenaZoneRect(x, y, width, height, 1f, AxisLock.Centre);
            arenaZone.tag = tag;
            m_arenaZones.Add(arenaZone);
            return arenaZone;
        }

        /// <summary>
        /// Creates a map zone, marks it as a warp zone and appends it. Adding order fixes the
        /// zone's icon index in Initialize, and the first zone seeds the starting-zone search, so
        /// zones must be added before Initialize.
        /// </summary>
        public MapZone AddMapZone(float x, float y, float width, float height, string tag)
        {
            MapZone mapZone = new MapZone(this);
            mapZone.zoneRect = new CDGRect(x, y, width, height);
            mapZone.isWarpZone = true;
            mapZone.tag = tag;
            m_mapZones.Add(mapZone);
            return mapZone;
        }

        /// <summary>
        /// Puts the party on the starting zone and this player's icon in its slot there. It throws
        /// when no starting zone has been chosen. With exactly one active player, that player's
        /// controller becomes hostControllerIndex.
        /// </summary>
        public void PositionPlayerAtStart(PlayerObj player)
        {
            if (m_startingMapZone == null)
            {
                throw new Exception();
            }

            m_currentMapZone = m_startingMapZone;
            m_playerMapIconList[player.playerIndex].Position = m_startingMapZone.zoneRect.Center + GetPlayerMapIconOffset(player.playerIndex);

            if (Game.PlayerManager.numActivePlayers == 1)
            {
                hostControllerIndex = player.controllerIndex;
            }
        }

        /// <summary>
        /// Moves the party to the first zone whose rectangle contains pos and places this player's
        /// icon there. If no zone contains pos, only a console message is written and nothing
        /// changes.
        /// </summary>
        public void PositionPlayerAtPoint(PlayerObj player, Vector2 pos)
        {
            MapZone zoneAtPoint = null;
            foreach (MapZone mapZone in m_mapZones)
            {
                if (mapZone.zoneRect.Contains(pos))
                {
                    zoneAtPoint = mapZone;
                    break;
                }
            }

            if (zoneAtPoint != null)
            {
                m_currentMapZone = zoneAtPoint;
                m_playerMapIconList[player.playerIndex].Position = m_currentMapZone.zoneRect.Center + GetPlayerMapIconOffset(player.playerIndex);

                if (Game.PlayerManager.numActivePlayers == 1)
                {
                    hostControllerIndex = player.controllerIndex;
                }
            }
            else
            {
                Console.WriteLine("Cannot spawn players at position: " + pos + "  as a map zone at that point does not exist.");
            }
        }

        /// <summary>
        /// A null or empty name falls back to the game-intro cutscene zone. The name is tried first
        /// as a zone tag and then as a stage name, because MoveToZone stores either one in
        /// currentStage. A name matching neither only logs and leaves m_currentMapZone as it was.
        /// </summary>
        public void PositionPlayerAtLevel(PlayerObj player, string levelName)
        {
            if (levelName == null || levelName == "")
            {
                levelName = "Cutscene_W01_GameIntro_01";
            }

            MapZone levelZone = getZoneByTag(levelName);
            if (levelZone == null)
            {
                levelZone = getZoneByStageName(levelName);
            }

            if (levelZone != null)
            {
                m_currentMapZone = levelZone;
                m_playerMapIconList[player.playerIndex].Position = m_currentMapZone.zoneRect.Center + GetPlayerMapIconOffset(player.playerIndex);

                if (Game.PlayerManager.numActivePlayers == 1)
                {
                    hostControllerIndex = player.controllerIndex;
                }
            }
            else
            {
                Console.WriteLine("Cannot spawn players at MapZone: " + levelName + "  as it does not exist.");
            }
        }

        /// <summary>
        /// Prepares the map each time it is shown, and the order matters. Checkpoints are cleared,
        /// enemy settings applied and the camera reset to the starting zone. The host is placed and
        /// zone states are read before the name plate and icons use m_currentMapZone. base.OnEnter
        /// runs before the queued unlock animations, and the zoom, clouds and input bar start last.
        /// </summary>
        public override void OnEnter()
        {
            m_isAnimating = false;
            uP2P.rich("RichPresenceMap", LocaleBuilder.getResourceString("LOC_ID_RICH_PRESENCE_MAP_DESCRIPTION"));
            Game.ScreenManager.loadFromCheckpoint = false;

            PlayerManager playerManager = Game.PlayerManager;
            int activePlayerCount = playerManager.activePlayerArray_count;
            // Arriving on the map drops any stored checkpoint for every active player.
            for (int i = 0; i < activePlayerCount; i++)
            {
                PlayerObj player = playerManager.activePlayerArray[i];
                player.checkpointStageName = "";
                player.checkpointTransitionZoneTag = "";
            }

            // Falls back to the player on hostControllerIndex when the manager reports no host.
            // The rest of OnEnter checks whether this is still null.
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            if (hostPlayer == null)
            {
                hostPlayer = Game.PlayerManager.GetPlayerAtControllerIndex(hostControllerIndex);
            }

            PlayMusic(m_defaultSongType);
            // Confirm presses are ignored for one second; Update counts this down.
            m_confirmInputDelayCounter = 1;
            Game.ScreenManager.loadoutScreenCharSelectOnly = false;
            m_displayUnlockSkillsText = false;

            for (int i = 0; i < activePlayerCount; i++)
            {
                PlayerObj player = playerManager.activePlayerArray[i];
                player.justJoinedGame = false;
                player.ResetAllClassStates(true);
                Console.WriteLine("active playerIndex: " + player.playerIndex);
            }

            if (GlobalEV.UNLOCK_ALL_LEVELS && Game.PlayerManager.hostPlayer != null)
            {
                AutoBeatAllLevels(Game.PlayerManager.hostPlayer);
            }

            // enemy levels scale up with each new game plus
            float enemyLevelMultiplier = 1;
            // The multiplier is twice the new game plus count and never below 1. A count of 0
            // gives 0, which is raised to 1. A count of 3 gives 6, so a base level of 5 becomes
            // 30.
            if (hostPlayer != null)
            {
                enemyLevelMultiplier = hostPlayer.newGamePlusCount * 2f;
            }
            if (enemyLevelMultiplier < 1)
            {
                enemyLevelMultiplier = 1;
            }

            Game.EnemyManager.SetEnemySpawnLimit(m_enemySpawnLimit);
            Game.EnemyManager.enemyStartLevel = (int)(m_enemyStartLevel * enemyLevelMultiplier);

            Game.Camera.Position = Vector2.Zero;
            Game.Camera.Zoom = 1;

            // Picks the first arena that holds the starting zone's centre. If none does, the
            // camera stays unconstrained.
            if (m_startingMapZone != null)
            {
                foreach (ArenaZone arenaZone in m_arenaZones)
                {
                    if (arenaZone.zoneRect.Contains(m_startingMapZone.zoneRect.Center))
                    {
                        m_currentArenaZone = arenaZone;
                        break;
                    }
                }

                Game.Camera.Position = m_startingMapZone.zoneRect.Center;
                ConstrainCamera();
            }

            if (hostPlayer != null)
            {
                // Records this map on the host, then places the party at the host's saved stage.
                // InitializeZoneStates then reveals the open zones.
                hostPlayer.currentMap = stageName;
                PositionPlayerAtLevel(hostPlayer, hostPlayer.currentStage);
                InitializeZoneStates(hostPlayer);

                // If the saved stage matched no zone, the party starts on the starting zone
                // instead.
                if (m_currentMapZone == null)
                {
                    PositionPlayerAtStart(hostPlayer);
                }
            }

            // Moves the plate off screen first. With no current zone, the starting zone's name is
            // shown, which needs Initialize to have chosen one.
            ResetNamePlate();
            if (m_currentMapZone != null)
            {
                DisplayNamePlate(m_currentMapZone.stageFakeName, false);
            }
            else
            {
                DisplayNamePlate(m_startingMapZone.stageFakeName, false);
            }

            // Icons are placed on m_currentMapZone, so this must follow the party placement above.
            SetStartingPlayerMapIcons();

            base.OnEnter();

            // Queued stage-state changes play as unlock and completion animations after two
            // seconds. Otherwise the objective is refreshed directly; RunVisibilityAnimations
            // calls UpdateObjective itself.
            if (Game.ScreenManager.stageAnimationStateDict.Count > 0)
            {
                RunVisibilityAnimations(2, true);
            }
            else
            {
                UpdateObjective(false);
            }

            UpdateCamera();
            ConstrainCamera();

            // From here the screen handles its own fade. It starts zoomed out at 0.7 with camera
            // following off; RunCloudAnimationIn zooms back to 1 while the clouds part, and
            // CloudAnimationComplete turns following back on.
            hasGlobalFade = false;
            Camera.Zoom = 0.7f;
            disableCameraLogic = true;

            foreach (RollingCloud_SpriteObj cloud in m_cloudList)
            {
                // Cloud positions are laid out in screen terms, so adding the camera's top-left
                // corner puts the grid over the current view.
                cloud.Position += Camera.RelTopLeftCorner;
                cloud.Visible = true;
            }

            RunCloudAnimationIn(1);

            // In the demo build, beating Level_W02_TitanBoss_02 marks the demo complete once,
            // saves, and runs the demo-end dialogue found by type name through reflection. If that
            // type is absent, no dialogue runs.
            if (GlobalEV.CREATE_DEMO_VERSION && hostPlayer != null && !hostPlayer.demoCompleted && hostPlayer.GetStageState("Level_W02_TitanBoss_02") == StageState.Beaten)
            {
                hostPlayer.demoCompleted = true;
                SaveManager.SaveGame(hostPlayer.profileIndex, true, false, "CORRUPTED FILE", null);

                IDialogueObj demoEndDialogue = null;
                Type dialogueType = Type.GetType("Brawler2D.Dialogue_W01_DemoEnd_01");
                if (dialogueType != null)
                {
                    demoEndDialogue = Activator.CreateInstance(dialogueType) as IDialogueObj;
                    demoEndDialogue.RunDialogue(Game, hostPlayer.controllerIndex, "");
                }
            }

            RunInputBarAnimation();

            m_drawCompass = true;
            if (hostPlayer != null)
            {
                // The compass is hidden once this boss is beaten.
                m_drawCompass = hostPlayer.GetStageState("Level_W99_TitanBoss_01") != StageState.Beaten;

                AchievementType[] achievementsToCheck = new AchievementType[]
                {
                    AchievementType.LEVEL_CHALLENGES_ALL,
                    AchievementType.BOSS_MINOTAUR,
                    AchievementType.BOSS_TURTLE,
                    AchievementType.BOSS_SCORPION,
                    AchievementType.BOSS_CRONUS,
                    AchievementType.BOSS_CHARON,
                    AchievementType.BOSS_PROMETHEUS,
                    AchievementType.CAVE_ENTER,
                    AchievementType.END_FALSE,
                    AchievementType.END_DECISION,
                    AchievementType.END_TRUE,
                    AchievementType.END_TWO,
                    AchievementType.COMBO_AIR_CRIT,
                };

                // Each listed achievement whose condition is already met is triggered on every
                // entry to the map, and only for a local host.
                foreach (AchievementType achievement in achievementsToCheck)
                {
                    if (hostPlayer.IsLocal() && AchievementHelper.IsAchievementComplete(hostPlayer, achievement))
                    {
                        AchievementHelper.TriggerAchievement(achievement);
                    }
                }
            }
        }

        /// <summary>
        /// Lays the three prompts out along y 510 the same way RefreshTextObjs does, centred on x
        /// 480. It then drops them and the bar 50 px lower, makes the prompts transparent, and
        /// after a 0.2 s delay tweens them back up over half a second while they fade in.
        /// </summary>
        public void RunInputBarAnimation()
        {
            m_inputBar.Y = 540;

            float spacing = 80;
            m_navigateText.X = 960;
            m_navigateText.Y = 510;
            m_navigateText.Opacity = 1;
            m_enterLevel.X = m_navigateText.X - m_navigateText.Bounds.Width - spacing;
            m_enterLevel.Y = m_navigateText.Y;
            m_enterLevel.Opacity = 1;
            m_enterBaseCamp.X = m_enterLevel.X - m_enterLevel.Bounds.Width - spacing;
            m_enterBaseCamp.Y = m_navigateText.Y;
            m_enterBaseCamp.Opacity = 1;

            float totalWidth = m_navigateText.Bounds.Width + spacing + m_enterBaseCamp.Bounds.Width + spacing + m_enterLevel.Bounds.Width;
            float xOffset = 480 - (totalWidth / 2);
            m_navigateText.X -= xOffset;
            m_enterBaseCamp.X -= xOffset;
            m_enterLevel.X -= xOffset;

            float yOffset = 50;
            float tweenDuration = 0.5f;

            m_enterLevel.Opacity = 0;
            m_navigateText.Opacity = 0;
            m_enterBaseCamp.Opacity = 0;
            m_enterLevel.Y += yOffset;
            m_navigateText.Y += yOffset;
            m_enterBaseCamp.Y += yOffset;
            m_inputBar.Y += yOffset;

            Tween.By(m_enterLevel, tweenDuration, Ease.Cubic.EaseOut, "delay", 0.2f, "Y", -yOffset);
            Tween.To(m_enterLevel, tweenDuration, Tween.EaseNone, "delay", 0.2f, "Opacity", 1);
            Tween.By(m_navigateText, tweenDuration, Ease.Cubic.EaseOut, "delay", 0.2f, "Y", -yOffset);
            Tween.To(m_navigateText, tweenDuration, Tween.EaseNone, "delay", 0.2f, "Opacity", 1);
            Tween.By(m_enterBaseCamp, tweenDuration, Ease.Cubic.EaseOut, "delay", 0.2f, "Y", -yOffset);
            Tween.To(m_enterBaseCamp, tweenDuration, Tween.EaseNone, "delay", 0.2f, "Opacity", 1);
            Tween.By(m_inputBar, tweenDuration, Ease.Cubic.EaseOut, "delay", 0.2f, "Y", -yOffset);
        }

        /// <summary>
        /// Chooses what the objective panel and compass show. Everything is hidden and
        /// m_objectiveZones emptied first, so with no host, or with every objective beaten, the
        /// panel stays hidden. Otherwise the code finds the first objective whose marker stage the
        /// host has not beaten and sets its text. It then collects compass targets, trying in turn
        /// the marker's own zone, beaten zones toward the marker's world, and link zones, and
        /// finally sizes the background to the text.
        /// </summary>
        public void UpdateObjective(bool animate)
        {
            m_objectiveText.Visible = false;
            m_objectiveBG.Visible = false;
            m_objectiveBGIcon.Visible = false;
            m_objectiveMapIcon.Visible = false;
            m_objectiveZones.Clear();

            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            if (hostPlayer == null)
            {
                return;
            }

            // find the first objective that has not been beaten yet
            ObjectiveData objective = PlayerEV.objectiveList[0];
            // When the first objective is unbeaten, the search loop is skipped and objectiveIndex
            // stays 1. Otherwise the loop stops at the first unbeaten objective: states beaten,
            // beaten, unbeaten end it at 2. When every objective is beaten it runs to the list
            // length.
            int objectiveIndex = 1;
            if (hostPlayer.GetStageState(objective.stageObjectiveMarker) == StageState.Beaten)
            {
                for (; objectiveIndex < PlayerEV.objectiveList.Length; objectiveIndex++)
                {
                    objective = PlayerEV.objectiveList[objectiveIndex];
                    if (hostPlayer.GetStageState(objective.stageObjectiveMarker) != StageState.Beaten)
                    {
                        break;
                    }
                }
            }

            // Every objective is beaten, so nothing more is shown.
            if (objectiveIndex >= PlayerEV.objectiveList.Length)
            {
                return;
            }

            string objectiveMarker = objective.stageObjectiveMarker;
            m_objectiveText.Text = LocaleBuilder.getString(objective.objectiveDescrip, m_objectiveText);
            // World code that zone stage names are matched against below. It stays W1 unless the
            // marker names another world.
            string worldTag = "W1";

            MapZone objectiveZone = getZoneByStageName(objective.stageObjectiveMarker);
            // When the marker stage is on this map, the compass points straight at it and the
            // world search is skipped.
            if (objectiveZone != null)
            {
                m_objectiveZones.Add(objectiveZone);
            }
            else
            {
                // The marker is on another map, so that world's map name is appended to the
                // objective text. 'W01a_' does not contain 'W01_', so these two checks never
                // overlap.
                if (objectiveMarker.Contains("W01_"))
                {
                    m_objectiveText.Text += LocaleBuilder.getString("LOC_ID_MAP_NAMES_W01", null);
                    worldTag = "W1";
                }
                else if (objectiveMarker.Contains("W01a_"))
                {
                    m_objectiveText.Text += LocaleBuilder.getString("LOC_ID_MAP_NAMES_W01a", null);
                    worldTag = "W1a";
                }
                else if (objectiveMarker.Contains("W02_"))
                {
                    m_objectiveText.Text += LocaleBuilder.getString("LOC_ID_MAP_NAMES_W02", null);
                    worldTag = "W2";
                }
                else if (objectiveMarker.Contains("W03_"))
                {
                    m_objectiveText.Text += LocaleBuilder.getString("LOC_ID_MAP_NAMES_W03", null);
                    worldTag = "W3";
                }
                else if (objectiveMarker.Contains("W04_"))
                {
                    m_objectiveText.Text += LocaleBuilder.getString("LOC_ID_MAP_NAMES_W04", null);
                    worldTag = "W4";
                }
                else if (objectiveMarker.Contains("W05_"))
                {
                    m_objectiveText.Text += LocaleBuilder.getString("LOC_ID_MAP_NAMES_W05", null);
                    worldTag = "W5";
                }
                else if (objectiveMarker.Contains("PrometheusGate_W99_"))
                {
                    m_objectiveText.Text += LocaleBuilder.getString("LOC_ID_MAP_NAMES_W99a", null);
                }
                else if (objectiveMarker.Contains("Level_W99_"))
                {
                    m_objectiveText.Text += LocaleBuilder.getString("LOC_ID_MAP_NAMES_W99b", null);
                }

                // Collects beaten zones on this map that lead toward the marker's world. For W99
                // markers these are beaten Nexus3 zones, or, depending on this map's own stage
                // name, beaten Nexus2 zones or other beaten Nexus zones. For W05 markers they are
                // beaten Nexus zones of that world. Otherwise they are beaten zones of the world
                // tag that are not Nexus zones and contain no capital P; on Map_World_02 a W01a
                // marker also takes every zone whose name contains W1.
                foreach (MapZone zone in m_mapZones)
                {
                    string zoneStageName = zone.stageName;
                    if (objectiveMarker.Contains("W99"))
                    {
                        if (zoneStageName.Contains("Nexus3") && hostPlayer.GetStageState(zoneStageName) >= StageState.Beaten)
                        {
                            m_objectiveZones.Add(zone);
                        }
                        else if (stageName.Contains("Nexus_01"))
                        {
                            if (zoneStageName.Contains("Nexus2") && hostPlayer.GetStageState(zoneStageName) >= StageState.Beaten)
                            {
                                m_objectiveZones.Add(zone);
                            }
                        }
                        else if (!stageName.Contains("Nexus") && zoneStageName.Contains("Nexus") && hostPlayer.GetStageState(zoneStageName) >= StageState.Beaten)
                        {
                            m_objectiveZones.Add(zone);
                        }
                    }
                    else if (objectiveMarker.Contains("W05"))
                    {
                        if (zoneStageName.Contains(worldTag) && zoneStageName.Contains("Nexus") && hostPlayer.GetStageState(zoneStageName) >= StageState.Beaten)
                        {
                            m_objectiveZones.Add(zone);
                        }
                    }
                    else
                    {
                        if (objectiveMarker.Contains("W01a_") && zoneStageName.Contains("W1") && stageName == "Map_World_02")
                        {
                            m_objectiveZones.Add(zone);
                        }

                        if (zoneStageName.Contains(worldTag) && !zoneStageName.Contains("Nexus") && !zoneStageName.Contains("P") && hostPlayer.GetStageState(zoneStageName) >= StageState.Beaten)
                        {
                            m_objectiveZones.Add(zone);
                        }
                    }
                }
            }

            // fall back to pointing at the links out of this map
            if (m_objectiveZones.Count < 1)
            {
                // Beaten link zones become the fallback targets. W99 markers take the ones that
                // also name a Nexus, W05 markers the Nexus ones without a capital P, and other
                // markers link zones with neither.
                foreach (MapZone zone in m_mapZones)
                {
                    if (objectiveMarker.Contains("W99"))
                    {
                        if (zone.stageName.Contains("Link_") && zone.stageName.Contains("Nexus") && hostPlayer.GetStageState(zone.stageName) >= StageState.Beaten)
                        {
                            m_objectiveZones.Add(zone);
                        }
                    }
                    else if (objectiveMarker.Contains("W05"))
                    {
                        if (zone.stageName.Contains("Link_") && zone.stageName.Contains("Nexus") && !zone.stageName.Contains("P") && hostPlayer.GetStageState(zone.stageName) >= StageState.Beaten)
                        {
                            m_objectiveZones.Add(zone);
                        }
                    }
                    else if (zone.stageName.Contains("Link_") && !zone.stageName.Contains("Nexus") && !zone.stageName.Contains("P") && hostPlayer.GetStageState(zone.stageName) >= StageState.Beaten)
                    {
                        m_objectiveZones.Add(zone);
                    }
                }
            }

            // Last fallback. On a Nexus_02 map, unless this is the final objective index, any
            // beaten link zone counts. Elsewhere, markers outside W99 and W05 take beaten link
            // zones whose names contain W.
            if (m_objectiveZones.Count < 1)
            {
                if (stageName.Contains("Nexus_02") && objectiveIndex < PlayerEV.objectiveList.Length - 1)
                {
                    foreach (MapZone zone in m_mapZones)
                    {
                        if (zone.stageName.Contains("Link_") && hostPlayer.GetStageState(zone.stageName) >= StageState.Beaten)
                        {
                            m_objectiveZones.Add(zone);
                        }
                    }
                }
                else
                {
                    foreach (MapZone zone in m_mapZones)
                    {
                        if (!objectiveMarker.Contains("W99") && !objectiveMarker.Contains("W05") && zone.stageName.Contains("Link_") && zone.stageName.Contains("W") && hostPlayer.GetStageState(zone.stageName) >= StageState.Beaten)
                        {
                            m_objectiveZones.Add(zone);
                        }
                    }
                }
            }

            // At this one index, three from the end of the list, the compass gets no target,
            // whatever was found above.
            if (objectiveIndex == PlayerEV.objectiveList.Length - 3)
            {
                m_objectiveZones.Clear();
            }

            // With no target the rim switches to a sprite without the arrow, and Draw leaves its
            // rotation at 0.
            if (m_objectiveZones.Count <= 0)
            {
                m_objectivePointerRim.ChangeSprite("Map_ObjectivePointerRim_NoArrow");
            }
            else
            {
                m_objectivePointerRim.ChangeSprite("Map_ObjectivePointerRim");
            }

            m_objectiveMapIcon.Visible = true;
            m_objectiveText.Visible = true;
            m_objectiveBG.Visible = true;
            m_objectiveBGIcon.Visible = true;

            // The line count is the wrapped text height divided by the one-line height measured at
            // load, truncated, so three lines of text scale the background by 3. The background
            // then starts 40 px left of the right-aligned text's left edge.
            int lineCount = (int)(m_objectiveText.AbsHeight / m_objectiveTextHeight);
            m_objectiveBG.ScaleY = lineCount * 1f;
            m_objectiveBG.X = m_objectiveText.AbsBounds.Left - 40;
        }

        /// <summary>
        /// Shows each active player's icon in their first class; a lone player also gets icon 1 in
        /// their second class. For the host, the camp icon and the three prompts are tied to that
        /// player. Keyboard users get an arrow-key label on the navigate prompt instead of the Left
        /// action.
        /// </summary>
        public void SetStartingPlayerMapIcons()
        {
            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                PlayerObj player = Game.PlayerManager.activePlayerArray[i];

                ChangeMapIcon(i, player.firstSwappableClassType);
                if (Game.PlayerManager.activePlayerArray_count == 1)
                {
                    ChangeMapIcon(i + 1, player.secondSwappableClassType);
                }

                if (player.isHost)
                {
                    m_baseCampIcon.player = player;
                    m_baseCampIcon.Text = "[SwapPlayerClass]";

                    m_enterBaseCamp.player = player;
                    m_enterBaseCamp.Text = m_enterBaseCamp.Text;

                    m_enterLevel.player = player;
                    m_enterLevel.Text = m_enterLevel.Text;

                    m_navigateText.player = player;
                    if (!player.inputMap.useKeyboard)
                    {
                        PlayerAction playerAction = PlayerAction.Left;
                        m_navigateText.Text = "[" + playerAction + "] " + LocaleBuilder.getString("LOC_ID_MENUSCREEN_NAVIGATE", m_navigateText);
                        m_navigateText.locStringID = "LOC_ID_MENUSCREEN_NAVIGATE";
                    }
                    else
                    {
                        m_navigateText.Text = "[ArrowKey_All] " + LocaleBuilder.getString("LOC_ID_MENUSCREEN_NAVIGATE", m_navigateText);
                        m_navigateText.locStringID = "LOC_ID_MENUSCREEN_NAVIGATE";
                    }
                }
            }
        }

        /// <summary>
        /// Shows the icon at this index with the sprite for the class and restarts its stand loop
        /// on a random frame. It also sets m_heightOffset for the class: 0 for engineer and tank,
        /// -2 for fighter, 3 for sniper. The shadow offset becomes 14 minus that, so a sniper's
        /// shadow sits at 11. A class outside these four keeps the previous sprite and offset. The
        /// icon is placed on the current zone, so m_currentMapZone must be set.
        /// </summary>
        private void ChangeMapIcon(int index, ClassType classToSwapTo)
        {
            BrawlerContainerObj playerIcon = m_playerMapIconList[index];
            playerIcon.Visible = true;

            switch (classToSwapTo)
            {
                case ClassType.Engineer:
                    playerIcon.ChangeSprite("PlayerEngineer_Character");
                    m_heightOffset = 0;
                    break;
                case ClassType.Fighter:
                    playerIcon.ChangeSprite("PlayerHammer_Character");
                    m_heightOffset = -2;
                    break;
                case ClassType.Sniper:
                    playerIcon.ChangeSprite("PlayerSniper_Character");
                    m_heightOffset = 3;
                    break;
                case ClassType.Tank:
                    playerIcon.ChangeSprite("PlayerTank_Character");
                    m_heightOffset = 0;
                    break;
            }

            int standStartFrame = playerIcon.GetFrameFromLabel("StandStart");
            int standEndFrame = playerIcon.GetFrameFromLabel("StandEnd");
            playerIcon.PlayAnimation("StandStart", "StandEnd");
            playerIcon.GoToFrame(RNG.get(1037).RandomInt(standStartFrame, standEndFrame));
            playerIcon.shadowYOffset = 14 - m_heightOffset;
            playerIcon.Position = m_currentMapZone.zoneRect.Center + GetPlayerMapIconOffset(index);
        }

        public override void OnExit()
        {
            base.OnExit();
        }

        /// <summary>
        /// Converts OnlineBeaten to Beaten for a fixed list of special stages, for
        /// Level_W01a_KeyGate_01 while on Map_World_01a, and, while on Map_Nexus_02, for five
        /// journal, gate and link triples.
        /// </summary>
        private void CheckOnlineBeatenForSpecialStages(PlayerObj hostPlayer)
        {
            string[] specialStages = new string[]
            {
                "Level_W02_Special_02",
                "Level_W02_Special_03",
                "Level_W02_Special_04",
                "Level_W02_Special_06",
                "Level_W03_Interlude_02",
                "Level_W99_Interlude_03",
                "Dialogue_W04_IntroStyx_01",
            };

            foreach (string specialStage in specialStages)
            {
                if (hostPlayer.GetStageState(specialStage) == StageState.OnlineBeaten)
                {
                    hostPlayer.SetStageState(specialStage, StageState.Beaten, true, false, true);
                }
            }

            if (stageName == "Map_World_01a" && hostPlayer.GetStageState("Level_W01a_KeyGate_01") == StageState.OnlineBeaten)
            {
                hostPlayer.SetStageState("Level_W01a_KeyGate_01", StageState.Beaten, true, false, true);
            }

            if (stageName == "Map_Nexus_02")
            {
                // For i from 1 to 5, the names built are Dialogue_W0i_PromJournal_01,
                // PrometheusGate_W99_0i and Link_Pi_Nexus2. A gate beaten online becomes beaten
                // and sets its journal to unlocked. If either the journal or the gate is no longer
                // locked, a still-locked link is unlocked.
                for (int i = 1; i <= 5; i++)
                {
                    string journalStage = "Dialogue_W0" + i + "_PromJournal_01";
                    string gateStage = "PrometheusGate_W99_0" + i;
                    string linkStage = "Link_P" + i + "_Nexus2";

                    if (hostPlayer.GetStageState(journalStage) == StageState.OnlineBeaten)
                    {
                        hostPlayer.SetStageState(journalStage, StageState.Beaten, true, false, true);
                    }

                    if (hostPlayer.GetStageState(gateStage) == StageState.OnlineBeaten)
                    {
                        hostPlayer.SetStageState(gateStage, StageState.Beaten, true, false, true);
                        hostPlayer.SetStageState(journalStage, StageState.Unlocked, false, false, true);
                    }

                    if (hostPlayer.GetStageState(journalStage) != StageState.Locked || hostPlayer.GetStageState(gateStage) != StageState.Locked)
                    {
                        if (hostPlayer.GetStageState(linkStage) == StageState.Locked)
                        {
                            hostPlayer.SetStageState(linkStage, StageState.Unlocked, true, false, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the host's stage states onto the zones and works out what is visible, in three
        /// passes. The first converts online results that follow beaten zones, the second applies
        /// unlocks from beaten zones, and the third shows icons and scenery for the zones the host
        /// can reach. Each pass rereads the states, because the pass before may have changed them.
        /// </summary>
        public void InitializeZoneStates(PlayerObj hostPlayer)
        {
            CheckOnlineBeatenForSpecialStages(hostPlayer);

            // convert online beaten stages that follow a beaten stage, starting over after each change
            bool restartCheck = true;
            // Converts an OnlineBeaten stage to Beaten when a beaten zone lists it to unlock,
            // restarting the scan after each conversion so chains resolve. Say A is beaten and
            // unlocks B, and B unlocks C, both online beaten. The first scan converts B, the
            // second sees B beaten and converts C, and the third finds nothing, which ends the
            // loop.
            while (restartCheck)
            {
                restartCheck = false;
                foreach (MapZone mapZone in m_mapZones)
                {
                    mapZone.stageState = hostPlayer.GetStageState(mapZone.stageName);
                    if (mapZone.stageState == StageState.Beaten)
                    {
                        foreach (string levelToUnlock in mapZone.levelsToUnlockList)
                        {
                            if (hostPlayer.GetStageState(levelToUnlock) == StageState.OnlineBeaten)
                            {
                                hostPlayer.SetStageState(levelToUnlock, StageState.Beaten, true, false, true);
                                restartCheck = true;
                                break;
                            }
                        }
                    }

                    if (restartCheck)
                    {
                        break;
                    }
                }
            }

            // Beaten zones unlock the stages they list and lift forceLockNode on the zones whose
            // tags they list. OnlineUnlocked stages become Unlocked.
            foreach (MapZone mapZone in m_mapZones)
            {
                mapZone.stageState = hostPlayer.GetStageState(mapZone.stageName);
                if (mapZone.stageState == StageState.Beaten)
                {
                    foreach (string levelToUnlock in mapZone.levelsToUnlockList)
                    {
                        hostPlayer.SetStageState(levelToUnlock, StageState.Unlocked, false, false, true);
                    }

                    foreach (string tagToUnlock in mapZone.tagsToUnlockList)
                    {
                        MapZone zoneToUnlock = getZoneByTag(tagToUnlock);
                        if (zoneToUnlock != null)
                        {
                            zoneToUnlock.forceLockNode = false;
                        }
                    }
                }

                if (mapZone.stageState == StageState.OnlineUnlocked)
                {
                    hostPlayer.SetStageState(mapZone.stageName, StageState.Unlocked, true, false, true);
                }
            }

            // Only zones in a local state (not locked, not online-only) that are not linkers get
            // their icon shown, marked complete when beaten, and their scenery uncovered. The icon
            // is found through the zone's index, which relies on the two lists being parallel.
            // Names containing GATE_ keep their icon hidden.
            foreach (MapZone mapZone in m_mapZones)
            {
                mapZone.stageState = hostPlayer.GetStageState(mapZone.stageName);
                if (mapZone.stageState != StageState.Locked && mapZone.stageState != StageState.OnlineBeaten && mapZone.stageState != StageState.OnlineUnlocked && !mapZone.isLinker)
                {
                    BrawlerMapIconSpriteObj mapIcon = m_mapIconsList[m_mapZones.IndexOf(mapZone)];
                    mapIcon.Visible = true;
                    if (mapZone.stageName.Contains("GATE_"))
                    {
                        mapIcon.Visible = false;
                    }

                    if (mapZone.stageState == StageState.Beaten)
                    {
                        mapIcon.stageComplete = true;
                    }

                    SetAllObjVisibilityByTag(mapZone.tag, true);
                    SetAllLayerVisibilityByTag(mapZone.tag, false);
                }
            }
        }

        /// <summary>
        /// Plays the stage-state changes queued in the screen manager, then clears the queue; an
        /// empty queue does nothing. The letterbox bars slide in, each newly unlocked zone loses
        /// its cover layer as its objects fade in, and each changed zone's icon plays an unlock or
        /// completion animation. Every zone adds 0.1 s to the delay, so three zones start at 0, 0.1
        /// and 0.2 s past startingDelay.
        /// </summary>
        public void RunVisibilityAnimations(float startingDelay = 0f, bool lockInput = true)
        {
            float delay = startingDelay;
            if (Game.ScreenManager.stageAnimationStateDict.Count <= 0)
            {
                return;
            }

            borderYTween = 0;
            Tween.To(this, 0.5f, Ease.Quad.EaseOut, "borderYTween", 60f);

            if (lockInput)
            {
                m_visibilityAnimationRunning = true;
            }

            // One list reused for every stage name, since one stage can appear in several zones
            // and getAllZonesByStageName clears it per name.
            List<MapZone> zoneList = new List<MapZone>();
            foreach (KeyValuePair<string, StageState> stageAnimation in Game.ScreenManager.stageAnimationStateDict)
            {
                string animStageName = stageAnimation.Key;
                StageState animState = stageAnimation.Value;
                getAllZonesByStageName(animStageName, zoneList);

                foreach (MapZone zone in zoneList)
                {
                    if (animState == StageState.Unlocked)
                    {
                        if (m_secretStages.Contains(animStageName))
                        {
                            Tween.RunFunction(delay + 0.5f, this, "PlaySecretStinger");
                        }

                        SetAllObjVisibilityByTag(zone.tag, true);
                        SetAllLayerVisibilityByTag(zone.tag, true);
                        // The cover fades from startingDelay for every zone, while the objects
                        // fade in at each zone's staggered delay plus 0.5 s.
                        AnimateLayerFadeOut(zone.tag, startingDelay);
                        AnimateAllFadeInObjs(zone.tag, delay + 0.5f);
                    }

                    BrawlerMapIconSpriteObj mapIcon = m_mapIconsList[m_mapZones.IndexOf(zone)];
                    mapIcon.Visible = true;
                    if (animStageName.Contains("GATE_"))
                    {
                        mapIcon.Visible = false;
                    }

                    if (animState == StageState.Unlocked)
                    {
                        mapIcon.RunStageUnlockedAnimation(delay + 0.75f);
                    }
                    else if (animState == StageState.Beaten)
                    {
                        mapIcon.stageComplete = true;
                        mapIcon.RunStageCompleteAnimation(delay);
                    }

                    delay += 0.1f;
                }
            }

            // Clearing the queue here keeps a later OnEnter from replaying these animations.
            Game.ScreenManager.ClearStageAnimationStates();
            UpdateObjective(false);
            // Input stays locked until one second after the last zone's delay, and the bars start
            // closing 0.25 s after that.
            Tween.RunFunction(delay + 1, this, "RunVisibilityAnimationsComplete");
            Tween.To(this, 0.5f, Ease.Quad.EaseIn, "delay", delay + 1.25f, "borderYTween", 0);
        }

        public void RunVisibilityAnimationsComplete()
        {
            m_visibilityAnimationRunning = false;
        }

        /// <summary>
        /// Reads input only when no cloud transition, unlock animation, console or icon run is
        /// active. Only the host moves the party, enters stages and opens camp; other players can
        /// just nudge their own icon and show a camp request. While the checkpoint dialog is up, it
        /// gets all of the host's input.
        /// </summary>
        public override void HandleInput()
        {
            if (m_cloudsTransitioning || m_visibilityAnimationRunning || Game.console.isActive || m_isAnimating)
            {
                return;
            }

            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            if (hostPlayer != null)
            {
                if (m_displayCheckpointDialog)
                {
                    m_loadCheckpointDialog.HandleInput(hostPlayer.inputMap, false);
                    return;
                }

                var inputMap = hostPlayer.inputMap;
                // Left, right, up and down are checked in that order, so at most one neighbour is
                // picked per frame. A missing neighbour leaves zoneSelected null, which
                // CheckForValidZone rejects.
                MapZone zoneSelected = null;
                string direction = "None";

                if (inputMap.JustPressed(PlayerAction.Left, BrawlerMap.Locking.LOCK_USE) || inputMap.JustPressed(PlayerAction.AltLeft, BrawlerMap.Locking.LOCK_USE))
                {
                    zoneSelected = m_currentMapZone.leftZone;
                    direction = "Left";
                }
                else if (inputMap.JustPressed(PlayerAction.Right, BrawlerMap.Locking.LOCK_USE) || inputMap.JustPressed(PlayerAction.AltRight, BrawlerMap.Locking.LOCK_USE))
                {
                    zoneSelected = m_currentMapZone.rightZone;
                    direction = "Right";
                }
                else if (inputMap.JustPressed(PlayerAction.Up, BrawlerMap.Locking.LOCK_USE) || inputMap.JustPressed(PlayerAction.AltUp, BrawlerMap.Locking.LOCK_USE))
                {
                    zoneSelected = m_currentMapZone.upZone;
                    direction = "Up";
                }
                else if (inputMap.JustPressed(PlayerAction.Down, BrawlerMap.Locking.LOCK_USE) || inputMap.JustPressed(PlayerAction.AltDown, BrawlerMap.Locking.LOCK_USE))
                {
                    zoneSelected = m_currentMapZone.downZone;
                    direction = "Down";
                }

                // MoveToZone runs only for a valid neighbour; any other press does nothing.
                if (CheckForValidZone(zoneSelected))
                {
                    MoveToZone(zoneSelected, direction, true);
                }

                bool levelLoaded = false;
                // A left mouse click counts as confirm only for a local host using the keyboard,
                // and the one-second delay from OnEnter must have run out.
                bool confirmPressed = inputMap.JustPressed(PlayerAction.Menu_Confirm, BrawlerMap.Locking.LOCK_USE) || (hostPlayer.useKeyboard && hostPlayer.IsLocal() && Game.InputManager.MouseLeftJustPressed());
                if (confirmPressed && m_confirmInputDelayCounter <= 0)
                {
                    // The choice is passed to Net.Master before the level is loaded locally.
                    Net.Master.MapLoadLevel(m_currentMapZone.tag, (byte)hostPlayer.playerIndex);
                    LoadLevel(m_currentMapZone, hostPlayer);
                    levelLoaded = true;
                }

                // Camp opens only if this frame did not already start a level.
                if (!levelLoaded && inputMap.JustPressed(PlayerAction.SwapPlayerClass, BrawlerMap.Locking.LOCK_USE))
                {
                    LoadCamp();
                }

                if (GlobalEV.ENABLE_ONLINE_CHEAT && Net.im.MouseRightJustPressed())
                {
                    AutoBeatSelectedLevel();
                }

                if (GlobalEV.DEBUG_MODE || GlobalEV.CREATE_CONSOLE_QA_VERSION)
                {
                    if (inputMap.JustPressed(PlayerAction.Attack, BrawlerMap.Locking.LOCK_USE) && !hostPlayer.useKeyboard)
                    {
                        AutoBeatSelectedLevel();
                        SaveManager.SaveGame(hostPlayer.profileIndex, true, false, "CORRUPTED FILE", null);
                    }
                    else if (inputMap.JustPressed(PlayerAction.Menu_Delete, BrawlerMap.Locking.LOCK_USE))
                    {
                        IDialogueObj demoDialogue = null;
                        Type dialogueType = Type.GetType("Brawler2D.Dialogue_IGFDemo_01");
                        if (dialogueType != null)
                        {
                            demoDialogue = Activator.CreateInstance(dialogueType) as IDialogueObj;
                            demoDialogue.RunDialogue(Game, hostPlayer.controllerIndex, "");
                        }
                    }
                }
            }

            // MoveToZone above may have started an icon run and set m_isAnimating, in which case
            // the other players' input is skipped this frame.
            if (m_isAnimating)
            {
                return;
            }

            // non-host players can only nudge their icon and ask for camp
            PlayerManager playerManager = Game.PlayerManager;
            int activePlayerCount = playerManager.activePlayerArray_count;
            for (int i = 0; i < activePlayerCount; i++)
            {
                PlayerObj player = playerManager.activePlayerArray[i];
                if (player == hostPlayer)
                {
                    continue;
                }

                var inputMap = player.inputMap;
                if (inputMap.JustPressed(PlayerAction.Left, BrawlerMap.Locking.LOCK_USE) || inputMap.JustPressed(PlayerAction.AltLeft, BrawlerMap.Locking.LOCK_USE))
                {
                    PushPlayerInDirection("Left", player);
                }
                else if (inputMap.JustPressed(PlayerAction.Right, BrawlerMap.Locking.LOCK_USE) || inputMap.JustPressed(PlayerAction.AltRight, BrawlerMap.Locking.LOCK_USE))
                {
                    PushPlayerInDirection("Right", player);
                }
                else if (inputMap.JustPressed(PlayerAction.Up, BrawlerMap.Locking.LOCK_USE) || inputMap.JustPressed(PlayerAction.AltUp, BrawlerMap.Locking.LOCK_USE))
                {
                    PushPlayerInDirection("Up", player);
                }
                else if (inputMap.JustPressed(PlayerAction.Down, BrawlerMap.Locking.LOCK_USE) || inputMap.JustPressed(PlayerAction.AltDown, BrawlerMap.Locking.LOCK_USE))
                {
                    PushPlayerInDirection("Down", player);
                }

                if (inputMap.JustPressed(PlayerAction.SwapPlayerClass, BrawlerMap.Locking.LOCK_USE))
                {
                    DisplayCampTextBubble(player);
                }
            }

            base.HandleInput();
        }

        /// <summary>
        /// Passes the camp choice to Net.Master, stops camera following and flags the camp as
        /// entered from the map. It then plays the cloud outro, whose end loads the Camp screen,
        /// while the prompts slide 50 px down and off the 540-high screen.
        /// </summary>
        public void LoadCamp()
        {
            Net.Master.StageSelectCamp();
            disableCameraLogic = true;
            Camp_Base.loadedFromMap = true;
            RunCloudAnimationOut(1, "Camp");
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Transitions/sfx_fe_transition_to_camp", false, false);

            Tween.By(m_navigateText, 0.5f, Ease.Quad.EaseIn, "Y", 50);
            Tween.By(m_enterLevel, 0.5f, Ease.Quad.EaseIn, "Y", 50);
            Tween.By(m_enterBaseCamp, 0.5f, Ease.Quad.EaseIn, "Y", 50);
        }

        /// <summary>
        /// Calls Net.Master every time, but the bubble only pops when it is not already showing. It
        /// grows in 0.15 s, shrinks after 0.5 s, and HideSpeechBubble hides it at 1 s.
        /// </summary>
        public void DisplayCampTextBubble(PlayerObj player)
        {
            Net.Master.MapCampBubble((byte)player.playerIndex);

            SpeechBubbleObj speechBubble = m_campSpeechBubbleList[player.playerIndex];
            if (speechBubble.Visible)
            {
                return;
            }

            BrawlerContainerObj playerIcon = m_playerMapIconList[player.playerIndex];
            speechBubble.Visible = true;
            speechBubble.target = playerIcon;
            speechBubble.targetOffset = new Vector2(10, -10);
            speechBubble.Scale = Vector2.Zero;

            Tween.To(speechBubble, 0.15f, Ease.Back.EaseOut, "ScaleX", 1, "ScaleY", 1);
            Tween.To(speechBubble, 0.15f, Ease.Back.EaseIn, "delay", 0.5f, "ScaleX", 0, "ScaleY", 0);
            Tween.RunFunction(1, this, "HideSpeechBubble", speechBubble);
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Level Select/sfx_fe_lvlselect_camp_request", (IPositionalObj)null, false, false);
        }

        public void HideSpeechBubble(SpeechBubbleObj speechBubble)
        {
            speechBubble.Visible = false;
        }

        /// <summary>
        /// Passes the nudge to Net.Master, snaps the icon back to its resting slot and stops its
        /// tweens, so repeated presses do not make it drift. It then moves the icon 5 px in the
        /// given direction and back, 0.1 s each way. An unknown direction only snaps the icon.
        /// </summary>
        public void PushPlayerInDirection(string direction, PlayerObj player)
        {
            Net.Master.MapNudgePlayer(direction, (byte)player.playerIndex);

            BrawlerContainerObj playerIcon = m_playerMapIconList[player.playerIndex];
            playerIcon.Position = m_currentMapZone.zoneRect.Center + GetPlayerMapIconOffset(player.playerIndex);
            Tween.StopAllContaining(playerIcon, true);

            float nudgeDistance = 5;
            float nudgeDuration = 0.1f;

            switch (direction)
            {
                case "Left":
                    Tween.By(playerIcon, nudgeDuration, Ease.Quad.EaseInOut, "X", -nudgeDistance);
                    Tween.By(playerIcon, nudgeDuration, Ease.Quad.EaseInOut, "delay", nudgeDuration, "X", nudgeDistance);
                    break;
                case "Right":
                    Tween.By(playerIcon, nudgeDuration, Ease.Quad.EaseInOut, "X", nudgeDistance);
                    Tween.By(playerIcon, nudgeDuration, Ease.Quad.EaseInOut, "delay", nudgeDuration, "X", -nudgeDistance);
                    break;
                case "Up":
                    Tween.By(playerIcon, nudgeDuration, Ease.Quad.EaseInOut, "Y", -nudgeDistance);
                    Tween.By(playerIcon, nudgeDuration, Ease.Quad.EaseInOut, "delay", nudgeDuration, "Y", nudgeDistance);
                    break;
                case "Down":
                    Tween.By(playerIcon, nudgeDuration, Ease.Quad.EaseInOut, "Y", nudgeDistance);
                    Tween.By(playerIcon, nudgeDuration, Ease.Quad.EaseInOut, "delay", nudgeDuration, "Y", -nudgeDistance);
                    break;
            }
        }

        /// <summary>
        /// A zone can be entered when it exists, is not locked, and is the current zone's neighbour
        /// in a direction that is unlocked, or whose lock lifts because the current zone is beaten.
        /// If the current zone is unbeaten and lockRightUntilBeaten is set, its right neighbour is
        /// refused. The unlock-all flag skips the direction checks but not the null and locked
        /// ones.
        /// </summary>
        private bool CheckForValidZone(MapZone zone)
        {
            if (zone == null || zone.stageState == StageState.Locked)
            {
                return false;
            }

            if (GlobalEV.UNLOCK_ALL_LEVELS)
            {
                return true;
            }

            bool currentZoneBeaten = m_currentMapZone.stageState == StageState.Beaten;

            if (zone == m_currentMapZone.leftZone && (!m_currentMapZone.lockLeftUntilBeaten || currentZoneBeaten))
            {
                return true;
            }
            if (zone == m_currentMapZone.rightZone && (!m_currentMapZone.lockRightUntilBeaten || currentZoneBeaten))
            {
                return true;
            }
            if (zone == m_currentMapZone.upZone && (!m_currentMapZone.lockUpUntilBeaten || currentZoneBeaten))
            {
                return true;
            }
            if (zone == m_currentMapZone.downZone && (!m_currentMapZone.lockDownUntilBeaten || currentZoneBeaten))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Makes zone the current one and moves the icons there. The host's currentStage gets the
        /// zone's tag, or its stage name for untagged, Map_ and Link_ zones, and
        /// PositionPlayerAtLevel reads it back on the next OnEnter. Teleports never animate.
        /// Unanimated moves snap the icons and set the plate at once.
        /// </summary>
        public virtual void MoveToZone(MapZone zone, string direction, bool animate)
        {
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            if (hostPlayer != null)
            {
                if (zone.tag == null || zone.tag == "" || zone.stageName.Contains("Map_") || zone.stageName.Contains("Link_"))
                {
                    hostPlayer.currentStage = zone.stageName;
                }
                else
                {
                    hostPlayer.currentStage = zone.tag;
                }

                Console.WriteLine("Moving to: " + zone.stageName + " beaten state: " + hostPlayer.GetStageState(zone.stageName));
            }

            if (direction == "Teleport")
            {
                animate = false;
            }

            // The distance is measured from the old zone, so it must be taken before
            // m_currentMapZone changes.
            float distance = CDGMath.DistanceBetweenPts(zone.position, m_currentMapZone.position);
            m_currentMapZone = zone;

            if (animate)
            {
                DisplayNamePlate(m_currentMapZone.stageFakeName, true);

                // Zones 10 units apart or closer skip the move sound and the icon run, leaving the
                // icons where they were.
                if (distance > 10)
                {
                    GameController.soundManager.PlayEvent("event:/SFX/Front End/Level Select/sfx_fe_lvlselect_move", (IPositionalObj)null, false, false);

                    for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
                    {
                        MoveMapIcon(i, direction);
                        // A lone player has two icons, so icon 1 follows as well.
                        if (Game.PlayerManager.activePlayerArray_count == 1)
                        {
                            MoveMapIcon(i + 1, direction);
                        }
                    }
                }
            }
            else
            {
                DisplayNamePlate(m_currentMapZone.stageFakeName, false);

                for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
                {
                    m_playerMapIconList[i].Position = m_currentMapZone.zoneRect.Center + GetPlayerMapIconOffset(i);
                    if (Game.PlayerManager.activePlayerArray_count == 1)
                    {
                        m_playerMapIconList[i + 1].Position = m_currentMapZone.zoneRect.Center + GetPlayerMapIconOffset(i + 1);
                    }
                }
            }
        }

        /// <summary>
        /// Faces the icon left for left and up moves and right for right and down moves, then plays
        /// the run loop. It tweens the icon to its slot on the new zone in 0.15 s, each index
        /// starting 0.02 s after the one before. Sniper sprites land 5 px lower. The end handler
        /// calls AnimationComplete with the index.
        /// </summary>
        protected virtual void MoveMapIcon(int index, string direction)
        {
            BrawlerContainerObj playerIcon = m_playerMapIconList[index];
            Tween.StopAllContaining(playerIcon, false);

            switch (direction)
            {
                case "Left":
                    playerIcon.Flip = SpriteEffects.FlipHorizontally;
                    break;
                case "Right":
                    playerIcon.Flip = SpriteEffects.None;
                    break;
                case "Up":
                    playerIcon.Flip = SpriteEffects.FlipHorizontally;
                    break;
                case "Down":
                    playerIcon.Flip = SpriteEffects.None;
                    break;
            }

            playerIcon.PlayAnimation("RunStart", "RunEnd");
            // Flip is set above before the offset is read, because the offset depends on the
            // icon's facing.
            Vector2 iconOffset = GetPlayerMapIconOffset(index);
            Vector2 zoneCenter = m_currentMapZone.zoneRect.Center;

            if (playerIcon.spriteName.Contains("Sniper"))
            {
                Tween.To(playerIcon, 0.15f, Tween.EaseNone, "delay", index * 0.02f, "X", zoneCenter.X + iconOffset.X, "Y", zoneCenter.Y + iconOffset.Y + 5);
            }
            else
            {
                Tween.To(playerIcon, 0.15f, Tween.EaseNone, "delay", index * 0.02f, "X", zoneCenter.X + iconOffset.X, "Y", zoneCenter.Y + iconOffset.Y);
            }

            Tween.AddEndHandlerToLastTween(this, "AnimationComplete", index);
            m_isAnimating = true;
        }

        /// <summary>
        /// Slot of a player's icon around the zone centre, chosen by index and facing, plus
        /// m_heightOffset. Facing right, index 1 sits at (-20, -8); facing left it moves to (20,
        /// -18). If the last class changed was a sniper, 3 is added to Y. Indices outside 0 to 3
        /// get only the height offset.
        /// </summary>
        protected Vector2 GetPlayerMapIconOffset(int playerIndex)
        {
            Vector2 offset = Vector2.Zero;

            if (m_playerMapIconList[playerIndex].Flip == SpriteEffects.None)
            {
                switch (playerIndex)
                {
                    case 0:
                        offset = new Vector2(0, -10);
                        break;
                    case 1:
                        offset = new Vector2(-20, -8);
                        break;
                    case 2:
                        offset = new Vector2(-8, -25);
                        break;
                    case 3:
                        offset = new Vector2(-28, -20);
                        break;
                }
            }
            else
            {
                switch (playerIndex)
                {
                    case 0:
                        offset = new Vector2(0, -10);
                        break;
                    case 1:
                        offset = new Vector2(20, -18);
                        break;
                    case 2:
                        offset = new Vector2(-8, -25);
                        break;
                    case 3:
                        offset = new Vector2(12, -29);
                        break;
                }
            }

            offset.Y += m_heightOffset;
            return offset;
        }

        /// <summary>
        /// Returns the icon to its stand loop on a random frame. Only the handler for index
        /// activePlayerArray_count - 1 clears m_isAnimating; with one player, that is icon 0.
        /// </summary>
        public void AnimationComplete(int playerIndex)
        {
            BrawlerContainerObj playerIcon = m_playerMapIconList[playerIndex];
            int standStartFrame = playerIcon.GetFrameFromLabel("StandStart");
            int standEndFrame = playerIcon.GetFrameFromLabel("StandEnd");
            playerIcon.PlayAnimation("StandStart", "StandEnd");
            playerIcon.GoToFrame(RNG.get(1038).RandomInt(standStartFrame, standEndFrame));

            if (playerIndex == Game.PlayerManager.activePlayerArray_count - 1)
            {
                m_isAnimating = false;
            }
        }

        /// <summary>
        /// Names containing GATE_ count as empty. Animated: the plate and pipes bounce up to -300
        /// in 0.075 s, and for a non-empty name drop back with the new text 0.075 s later; an empty
        /// name leaves the plate raised. Unanimated: a non-empty name is set and the plate snapped
        /// into place, while an empty one changes nothing.
        /// </summary>
        public void DisplayNamePlate(string levelName, bool animate)
        {
            if (levelName.Contains("GATE_"))
            {
                levelName = "";
            }

            if (animate)
            {
                Tween.To(m_topBannerNamePlate, 0.075f, Ease.Bounce.EaseIn, "Y", -300);
                Tween.To(m_topBannerPipeLeft, 0.075f, Ease.Bounce.EaseIn, "Y", -300);
                Tween.To(m_topBannerPipeRight, 0.075f, Ease.Bounce.EaseIn, "Y", -300);
                Tween.To(m_topBannerText, 0.075f, Ease.Bounce.EaseIn, "Y", -276);

                if (levelName != "")
                {
                    Tween.RunFunction(0.075f, this, "ChangeBannerText", levelName);
                    Tween.To(m_topBannerNamePlate, 0.075f, Ease.Bounce.EaseOut, "delay", 0.075f, "Y", 0);
                    Tween.To(m_topBannerPipeLeft, 0.075f, Ease.Bounce.EaseOut, "delay", 0.075f, "Y", 0);
                    Tween.To(m_topBannerPipeRight, 0.075f, Ease.Bounce.EaseOut, "delay", 0.075f, "Y", 0);
                    Tween.To(m_topBannerText, 0.075f, Ease.Bounce.EaseOut, "delay", 0.075f, "Y", 24);
                }
            }
            else if (levelName != "")
            {
                ChangeBannerText(levelName);
                m_topBannerText.Text = LocaleBuilder.getString(levelName, m_topBannerText);
                m_topBannerNamePlate.Y = 0;
                m_topBannerPipeLeft.Y = 0;
                m_topBannerPipeRight.Y = 0;
                m_topBannerText.Y = 24;
            }
        }

        /// <summary>
        /// Sets the localized name and stretches the plate's middle piece to the text width plus
        /// 20. ScaleX is reset to 1 first so Bounds.Width is the unscaled width: text 200 wide over
        /// a middle 100 wide gives a scale of 2.2. The end caps then sit 10 px inside the middle's
        /// edges and the pipes 10 px outside the caps. Children 0, 1 and 2 of the container must be
        /// the middle, left and right sprites.
        /// </summary>
        public void ChangeBannerText(string text)
        {
            m_topBannerText.Text = LocaleBuilder.getString(text, m_topBannerText);

            SpriteObj plateMiddle = m_topBannerNamePlate.GetChildAt(0) as SpriteObj;
            SpriteObj plateLeft = m_topBannerNamePlate.GetChildAt(1) as SpriteObj;
            SpriteObj plateRight = m_topBannerNamePlate.GetChildAt(2) as SpriteObj;

            // stretch the plate to fit the text
            plateMiddle.ScaleX = 1;
            plateMiddle.ScaleX = (m_topBannerText.AbsBounds.Width + 20) / plateMiddle.Bounds.Width;
            plateLeft.X = plateMiddle.Bounds.Left + 10;
            plateRight.X = plateMiddle.Bounds.Right - 10;

            m_topBannerPipeLeft.X = plateLeft.AbsX - 10;
            m_topBannerPipeRight.X = plateRight.AbsX + 10;
        }

        /// <summary>
        /// Hides the plate above the screen; DisplayNamePlate brings it back.
        /// </summary>
        public void ResetNamePlate()
        {
            m_topBannerNamePlate.Y = -300;
            m_topBannerText.Y = -275;
            m_topBannerPipeLeft.Y = -300;
            m_topBannerPipeRight.Y = -300;
        }

        /// <summary>
        /// For every object whose tag matches, pipe lists included, remembers its current opacity,
        /// sets it to 0, and tweens it back over 0.5 s after delay. Rolling clouds fade through
        /// internalOpacity instead of Opacity.
        /// </summary>
        public void AnimateAllFadeInObjs(string tag, float delay)
        {
            float fadeDuration = 0.5f;

            for (int i = 0; i < m_layerArray_count; i++)
            {
                LayerList layer = m_layerArray[i];

                for (int j = 0; j < layer.count; j++)
                {
                    GameObj obj = layer.values[j];

                    bool tagMatches = false;
                    if (obj.Tag.Contains("|"))
                    {
                        foreach (string tempTag in obj.Tag.Split('|'))
                        {
                            if (tempTag == tag)
                            {
                                tagMatches = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        tagMatches = obj.Tag == tag;
                    }

                    if (!tagMatches)
                    {
                        continue;
                    }

                    RollingCloud_SpriteObj cloud = obj as RollingCloud_SpriteObj;
                    if (cloud != null)
                    {
                        float targetOpacity = cloud.internalOpacity;
                        cloud.internalOpacity = 0;
                        Tween.To(obj, fadeDuration, Tween.EaseNone, "delay", delay, "internalOpacity", targetOpacity);
                    }
                    else
                    {
                        float targetOpacity = obj.Opacity;
                        obj.Opacity = 0;
                        Tween.To(obj, fadeDuration, Tween.EaseNone, "delay", delay, "Opacity", targetOpacity);
                    }
                }
            }
        }

        /// <summary>
        /// For every layer whose name matches the tag, sets each object fully opaque, then over one
        /// second after delay slides it 30 px right and fades it to 0. Rolling clouds fade through
        /// internalOpacity. This is how the cover over a newly unlocked zone clears away.
        /// </summary>
        public void AnimateLayerFadeOut(string tag, float delay)
        {
            float fadeDuration = 1;

            for (int i = 0; i < m_layerArray_count; i++)
            {
                LayerList layer = m_layerArray[i];

                bool tagMatches = false;
                if (layer.layerName.Contains("|"))
                {
                    foreach (string tempTag in layer.layerName.Split('|'))
                    {
                        if (tempTag == tag)
                        {
                            tagMatches = true;
                            break;
                        }
                    }
                }
                else
                {
                    tagMatches = layer.layerName == tag;
                }

                if (!tagMatches)
                {
                    continue;
                }

                for (int j = 0; j < layer.count; j++)
                {
                    GameObj obj = layer.values[j];
                    obj.Opacity = 1;
                    Tween.By(obj, fadeDuration, Ease.Quad.EaseIn, "delay", delay, "X", 30f);

                    if (obj is RollingCloud_SpriteObj)
                    {
                        Tween.To(obj, fadeDuration, Ease.Quad.EaseInOut, "delay", delay, "internalOpacity", 0);
                    }
                    else
                    {
                        Tween.To(obj, fadeDuration, Ease.Quad.EaseInOut, "delay", delay, "Opacity", 0);
                    }
                }
            }
        }

        /// <summary>
        /// The camera follows icon 0 and is clamped only while some player is active and camera
        /// logic is on. The arena's effects and the confirm delay then advance by the frame time.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            if (Game.PlayerManager.numActivePlayers > 0 && !disableCameraLogic)
            {
                UpdateCamera();
                ConstrainCamera();
            }

            if (m_currentArenaZone != null)
            {
                m_currentArenaZone.UpdateZoneEffects(elapsedSeconds);
            }

            if (m_confirmInputDelayCounter > 0)
            {
                m_confirmInputDelayCounter -= elapsedSeconds;
            }

            base.Update(elapsedSeconds);
        }

        public void DisplayLoadout(PlayerObj player)
        {
            Game.ScreenManager.DisplayScreen(ScreenType.Loadout, (int)player.controllerIndex);
        }

        /// <summary>
        /// When BlitNet.Lobby.IsMaster, it first sends a one-byte ordered message and then beats
        /// the current zone. Otherwise it goes ahead only when Net.isRPC is set, and returns if
        /// not.
        /// </summary>
        public void AutoBeatSelectedLevel()
        {
            if (BlitNet.Lobby.IsMaster)
            {
                BlitNet.Ordered.Make().Put(new byte[] { 62 }).Send();
            }
            else if (!Net.isRPC)
            {
                return;
            }

            AutoBeatLevel(m_currentMapZone, Game.PlayerManager.hostPlayer, true);
        }

        /// <summary>
        /// Marks the zone's stage beaten for every player, passing the screen manager's online
        /// check for that name; linkers are skipped. With initializeZoneStates set, it also
        /// re-derives the zone states and plays the queued animations without locking input.
        /// </summary>
        public void AutoBeatLevel(MapZone selectedZone, PlayerObj player, bool initializeZoneStates)
        {
            if (selectedZone.isLinker)
            {
                return;
            }

            string levelName = selectedZone.stageName;
            Game.PlayerManager.SetAllPlayerStageState(levelName, StageState.Beaten, true, Game.ScreenManager.CheckOnlineState(levelName), true);

            if (initializeZoneStates)
            {
                InitializeZoneStates(player);
                RunVisibilityAnimations(0, false);
            }
        }

        /// <summary>
        /// Beats every zone without refreshing after each one, then re-derives the states and
        /// animates once.
        /// </summary>
        public void AutoBeatAllLevels(PlayerObj player)
        {
            foreach (MapZone mapZone in m_mapZones)
            {
                AutoBeatLevel(mapZone, player, false);
            }

            InitializeZoneStates(player);
            RunVisibilityAnimations(0, false);
        }

        /// <summary>
        /// Acts on the chosen zone in order. A teleport tag moves the party to the tagged zone
        /// instead, and linkers do nothing. Otherwise stageToForceLoad, when set, replaces the
        /// stage name. Picture_ names open the picture screen, Dialogue_ names run the dialogue
        /// class of that name, and names with a stage, map, camp, gate or cutscene prefix load that
        /// screen. Any other name is only logged.
        /// </summary>
        public virtual void LoadLevel(MapZone zoneSelected, PlayerObj player)
        {
            if (zoneSelected.teleportToTag != "" && zoneSelected.teleportToTag != null)
            {
                MapZone teleportZone = getZoneByTag(zoneSelected.teleportToTag);
                MoveToZone(teleportZone, "Teleport", true);
                return;
            }

            if (zoneSelected.isLinker)
            {
                return;
            }

            string levelName = zoneSelected.stageName;
            if (zoneSelected.stageToForceLoad != null && zoneSelected.stageToForceLoad != "")
            {
                levelName = zoneSelected.stageToForceLoad;
            }

            if (levelName.Contains("Picture_"))
            {
                Game.PlayerManager.SetAllPlayerStageState(levelName, StageState.Beaten, false, true, true);

                // The picture name is the stage name with the prefix removed. A container of that
                // name is used when the library has one; otherwise a sprite of that name is used.
                string pictureName = levelName.Replace("Picture_", "");
                PictureScreen pictureScreen = Game.ScreenManager.GetScreenFromType(ScreenType.Picture, false) as PictureScreen;
                if (SpriteLibrary.HasContainer(pictureName))
                {
                    pictureScreen.SetContainer(pictureName);
                }
                else
                {
                    pictureScreen.SetSprite(pictureName);
                }

                Game.ScreenManager.DisplayScreen(ScreenType.Picture, (int)player.controllerIndex);
                return;
            }

            if (levelName.Contains("Dialogue_"))
            {
                // The dialogue class is looked up by name in the Brawler2D namespace, and nothing
                // happens when no such class exists. Queued unlock animations play first, with
                // input locked.
                Type dialogueType = Type.GetType("Brawler2D." + levelName);
                if (dialogueType != null)
                {
                    IDialogueObj dialogue = Activator.CreateInstance(dialogueType) as IDialogueObj;
                    RunVisibilityAnimations(0, true);
                    dialogue.RunDialogue(Game, player.controllerIndex, levelName);
                }
            }
            else if (levelName.Contains("Level_") || levelName.Contains("Map_") || levelName.Contains("Camp_") || levelName.Contains("PrometheusGate_") || levelName.Contains("Cutscene_"))
            {
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Level Select/sfx_fe_lvlselect_startlvl", (IPositionalObj)null, false, false);

                if (musicEvent != null)
                {
                    // Sets the music's leave_map parameter to 1. PlayMusic sets it back to 0 when
                    // the map starts music again.
                    musicEvent.setParameterValue("leave_map", 1f);
                }

                // The zone's display name is handed to the screen manager before the new screen
                // loads.
                Game.ScreenManager.stageFakeName = zoneSelected.stageFakeName;
                Game.ScreenManager.LoadScreen(levelName, (int)player.controllerIndex);
            }
            else
            {
                Console.WriteLine("Cannot load level: " + levelName);
            }
        }

        /// <summary>
        /// Centres the camera on icon 0, unless that icon is exactly at the origin.
        /// </summary>
        public void UpdateCamera()
        {
            if (m_playerMapIconList[0].Position != Vector2.Zero)
            {
                Camera.Position = m_playerMapIconList[0].Position;
            }
        }

        /// <summary>
        /// Pushes the camera so its view stays inside the current arena rectangle, one axis at a
        /// time. With the view's left edge at -80, the camera at X 400 and the arena starting at 0,
        /// X becomes 0 + (400 + 80) = 480, which puts the left edge on 0. Left is tested before
        /// right and top before bottom, so a view larger than the arena lines up with its left and
        /// top edges.
        /// </summary>
        public void ConstrainCamera()
        {
            if (m_currentArenaZone == null)
            {
                return;
            }

            CDGRect arenaBounds = m_currentArenaZone.zoneRect.ToCDGRect();

            if (Camera.RelBounds.Left < arenaBounds.Left)
            {
                Camera.X = arenaBounds.Left + (Camera.X - Camera.RelBounds.Left);
            }
            else if (Camera.RelBounds.Right > arenaBounds.Right)
            {
                Camera.X = arenaBounds.Right - (Camera.RelBounds.Right - Camera.X);
            }

            if (Camera.RelBounds.Top < arenaBounds.Top)
            {
                Camera.Y = arenaBounds.Top + (Camera.Y - Camera.RelBounds.Top);
            }
            else if (Camera.RelBounds.Bottom > arenaBounds.Bottom)
            {
                Camera.Y = arenaBounds.Bottom - (Camera.RelBounds.Bottom - Camera.Y);
            }
        }

        /// <summary>
        /// Draws the frame in passes, each with its own Begin and End. In order: background static
        /// layers, the depth-sorted map and icons, arena effects, foreground static layers,
        /// objective markers, debug lines and world text, the banners and compass, the compass icon
        /// and the clouds. Last come the front cloud, fade, input bar, dialog and letterbox bars.
        /// Passes using the camera transform are in map space, those without it in 960 by 540
        /// screen space.
        /// </summary>
        public override void Draw(float elapsedSeconds)
        {
            if (TrailerEV.displayMagentaBG)
            {
                Camera.GraphicsDevice.Clear(Color.Magenta);
            }
            else
            {
                Camera.GraphicsDevice.Clear(Color.Black);
            }

            // In magenta or fast-draw mode the background static layers are skipped.
            if (!TrailerEV.displayMagentaBG && !GlobalEV.FAST_DRAW)
            {
                DrawStaticObjs(0, gameLayerIndex - 1, elapsedSeconds);
            }

            // draw objs on all layers, that need sorting
            DrawLayeredObjs(elapsedSeconds);

            // Arena effects draw in map space after the layered objects, so they appear over the
            // map.
            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null, Camera.TransformMatrix);

            if (m_currentArenaZone != null)
            {
                m_currentArenaZone.DrawZoneEffects(Camera, elapsedSeconds);
            }

            Camera.End();

            if (!GlobalEV.FAST_DRAW)
            {
                // Foreground static layers, those after the game layer, draw over the layered map;
                // fast-draw mode skips them.
                DrawStaticObjs(gameLayerIndex + 1, layerCount - 1, elapsedSeconds);
            }

            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, null, Camera.TransformMatrix);

            // Marks each objective zone with the crystal icon 28 above its top. The icon is drawn
            // black four times, 2 px left, right, above and below, then white in place, which
            // gives it a black outline.
            for (int i = 0; i < m_objectiveZones.Count; i++)
            {
                MapZone zone = m_objectiveZones[i];
                m_objectiveMapIcon.Position = new Vector2(zone.zoneRect.Center.X + 1, zone.y - 28);     //We need to adjust the icon position as all the map icons are drawn at a seperate scaling method
                Vector2 originalPos = m_objectiveMapIcon.Position;
                m_objectiveMapIcon.TextureColor = Color.Black;

                //Outline - Pretty not-so-safe way of outlining pixel drawn icons
                m_objectiveMapIcon.X -= 2;
                m_objectiveMapIcon.Draw(Camera, elapsedSeconds);

                m_objectiveMapIcon.X += 4;
                m_objectiveMapIcon.Draw(Camera, elapsedSeconds);
                m_objectiveMapIcon.X -= 2;

                m_objectiveMapIcon.Y -= 2;
                m_objectiveMapIcon.Draw(Camera, elapsedSeconds);

                m_objectiveMapIcon.Y += 4;
                m_objectiveMapIcon.Draw(Camera, elapsedSeconds);

                //Reset position and color back to originals
                m_objectiveMapIcon.Position = originalPos;
                m_objectiveMapIcon.TextureColor = Color.White;
                m_objectiveMapIcon.Draw(Camera, elapsedSeconds);
            }

            Camera.End();


            // draw text objs
            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null, Camera.TransformMatrix);

            // debug zone display
            if (TrailerEV.displayDebug)
            {
                // Debug view: for each zone that is not locked, draws a line to every neighbour
                // that is not locked, and the zone's stage name under it.
                foreach (MapZone node in m_mapZones)
                {
                    if (node.stageState != StageState.Locked)
                    // not locked, draw the connecting lines
                    {
                        // def not terribly efficient
                        if (node.leftZone != null)
                        {
                            if (node.leftZone.stageState != StageState.Locked)
                            {
                                // left node is not locked, draw connecting line
                                DrawLine(node, node.leftZone, Camera);
                            }
                        }
                        if (node.rightZone != null)
                        {
                            if (node.rightZone.stageState != StageState.Locked)
                            {
                                // right node is not locked, draw connecting line
                                DrawLine(node, node.rightZone, Camera);
                            }
                        }
                        if (node.upZone != null)
                        {
                            if (node.upZone.stageState != StageState.Locked)
                            {
                                // up node is not locked, draw connecting line
                                DrawLine(node, node.upZone, Camera);
                            }
                        }
                        if (node.downZone != null)
                        {
                            if (node.downZone.stageState != StageState.Locked)
                            {
                                // down node is not locked, draw connecting line
                                DrawLine(node, node.downZone, Camera);
                            }
                        }

                        // display level name
                        m_debugLevelNameText.Text = node.stageName;
                        m_debugLevelNameText.Position = new Vector2(node.zoneRect.Center.X, node.zoneRect.Bottom);
                        m_debugLevelNameText.Draw(Camera, elapsedSeconds);
                    }
                }
            }

            Game.TextManager.Draw(Camera, elapsedSeconds);

            Camera.End();

            if (!TrailerEV.hideGameUI)
            {
                // draw all real sprites
                Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null);

                if (m_displayUnlockSkillsText)
                {
                    m_unlockSkillsBG.Draw(Camera, elapsedSeconds);
                    m_unlockSkillsText.Draw(Camera, elapsedSeconds);
                }

                m_topBannerPipeLeft.Draw(Camera, elapsedSeconds);
                m_topBannerPipeRight.Draw(Camera, elapsedSeconds);
                m_topBannerPlate.Draw(Camera, elapsedSeconds);
                m_topBannerNamePlate.Draw(Camera, elapsedSeconds);
                m_topBannerText.Draw(Camera, elapsedSeconds);

                m_bottomBanner.Draw(Camera, elapsedSeconds);

                if (m_drawCompass)
                {
                    m_objectiveBG.Draw(Camera, elapsedSeconds);
                    m_objectiveText.Draw(Camera, elapsedSeconds);
                    // The rim points at the first objective zone. Its marker point is moved into
                    // screen space by subtracting the camera's top-left corner so it can be
                    // compared with the panel icon's fixed screen position. With no target, the
                    // rotation stays 0.
                    m_objectivePointerRim.Rotation = 0;
                    if (m_objectiveZones.Count > 0)
                    {
                        Vector2 pos = new Vector2(m_objectiveZones[0].zoneRect.Center.X + 1, m_objectiveZones[0].y - 28); //We need to adjust the icon position as all the map icons are drawn at a seperate scaling method
                        m_objectivePointerRim.Rotation = CDGMath.AngleBetweenPts(m_objectiveBGIcon.Position, pos - Camera.RelTopLeftCorner);
                    }
                    m_objectivePointerBG.Draw(Camera, elapsedSeconds);
                    m_objectivePointerRim.Draw(Camera, elapsedSeconds);
                }

                Camera.End();

                // draw all real sprites
                if (m_drawCompass)
                {
                    Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, null);

                    // Same outline drawing as the map markers, here for the panel icon in screen
                    // space.
                    Vector2 originalPos = m_objectiveBGIcon.Position;
                    m_objectiveBGIcon.TextureColor = Color.Black;

                    //Outline - Pretty not-so-safe way of outlining pixel drawn icons
                    m_objectiveBGIcon.X -= 2;
                    m_objectiveBGIcon.Draw(Camera, elapsedSeconds);

                    m_objectiveBGIcon.X += 4;
                    m_objectiveBGIcon.Draw(Camera, elapsedSeconds);
                    m_objectiveBGIcon.X -= 2;

                    m_objectiveBGIcon.Y -= 2;
                    m_objectiveBGIcon.Draw(Camera, elapsedSeconds);

                    m_objectiveBGIcon.Y += 4;
                    m_objectiveBGIcon.Draw(Camera, elapsedSeconds);

                    //Reset position and color back to originals
                    m_objectiveBGIcon.Position = originalPos;
                    m_objectiveBGIcon.TextureColor = Color.White;
                    m_objectiveBGIcon.Draw(Camera, elapsedSeconds);

                    Camera.End();
                }
            }

            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null, Camera.TransformMatrix);
            // Clouds draw in map space over the banners and compass drawn so far. The front cloud,
            // fade, input bar and dialog still go over them.
            foreach (RollingCloud_SpriteObj cloud in m_cloudList)
            {
                cloud.Draw(Camera, elapsedSeconds);
            }
            Camera.End();

            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null);

            m_cloudFront.Draw(Camera, elapsedSeconds);

            // The global fade is a full-screen rectangle tinted by the fade colour times
            // fadeOpacity, drawn over the clouds but under the input bar and dialog.
            Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, 960, 540), globalFadeColour * fadeOpacity);

            if (!TrailerEV.hideInputIcons)
            {
                m_inputBar.Draw(Camera, elapsedSeconds);
                m_navigateText.Draw(Camera, elapsedSeconds);
                m_enterLevel.Draw(Camera, elapsedSeconds);
                m_enterBaseCamp.Draw(Camera, elapsedSeconds);
            }

            if (m_displayCheckpointDialog)
            {
                m_loadCheckpointDialog.Draw(Camera, elapsedSeconds);
            }

            // letterbox borders
            Camera.Draw(GameController.GenericTexture, new Rectangle(0, (int)(-70 + borderYTween), 960, 70), Color.Black);
            // Each bar is 70 tall, and borderYTween pushes it onto the screen. At 60 the top bar
            // spans y -10 to 60 and this bottom bar starts at 480; at 0 both lie just off screen.
            Camera.Draw(GameController.GenericTexture, new Rectangle(0, (int)(540 - borderYTween), 960, 70), Color.Black);
            Camera.End();

            base.Draw(elapsedSeconds);
        }

        /// <summary>
        /// After the base update, recomputes the depth of every map icon and player icon from its Y
        /// plus shadow offset, using the formula SortStaticObjs gives the scenery, so icons sort
        /// among the scenery as they move. With top -100 and bottom 900, a player at Y 386 with
        /// shadow offset 14 gets 1 - 500 / 1000 = 0.5.
        /// </summary>
        public override void UpdateLayers(float elapsedSeconds)
        {
            base.UpdateLayers(elapsedSeconds);

            float levelMapHeight = m_bottomMostYPt - m_topMostYPt;

            // Update Map Icons
            foreach (BrawlerSpriteObj mapIcon in m_mapIconsList)
            {
                float y = float.MinValue;
                y = mapIcon.Y + mapIcon.shadowYOffset;
                float bottom = m_bottomMostYPt - y;
                mapIcon.Layer = 1f - bottom / levelMapHeight;
            }

            // Update players    
            foreach (BrawlerContainerObj player in m_playerMapIconList)
            {
                float y = float.MinValue;
                y = player.Y + player.shadowYOffset;
                float bottom = m_bottomMostYPt - y;
                player.Layer = 1f - bottom / levelMapHeight;
            }
        }

        /// <summary>
        /// Gathers the player icons, map icons, the sprite manager's layered sprites and
        /// containers, the speech bubbles, the game layer, and visible on-screen objects of layers
        /// merged into it. It sorts them by depth, draws every shadow, then draws the objects one
        /// at a time.
        /// </summary>
        public void DrawLayeredObjs(float elapsedSeconds)
        {
            m_drawList.Clear();

            if (!TrailerEV.hidePlayers)
            {
                m_drawList.AddRange(m_playerMapIconList);
            }

            if (!TrailerEV.hideGameUI)
            {
                m_drawList.AddRange(m_mapIconsList);
            }

            m_drawList.AddRange(Game.SpriteManager.GetActiveObjList(SpriteEnum.SpriteLayered));
            m_drawList.AddRange(Game.SpriteManager.GetActiveObjList(SpriteEnum.ContainerLayered));
            foreach (SpeechBubbleObj speechBubble in m_campSpeechBubbleList)
            {
                //Find speech bubble target pos
                speechBubble.UpdateTargetPos();
                m_drawList.Add(speechBubble);
            }

            // first we get the game layer
            if (!TrailerEV.displayMagentaBG)
            {
                LayerList gameLayer = m_layerArray[gameLayerIndex];

                for (int i = 0; i < gameLayer.count; i++)
                {
                    m_drawList.Add(gameLayer.values[i]);
                }

                // then we iterate through the layers
                for (int i = 0; i < m_layerArray_count; i++)
                {
                    LayerList layer = m_layerArray[i];

                    // Objects from merged layers are added only when the layer is visible, the
                    // object is visible and the object touches the camera view. The game layer's
                    // own objects are added without these checks.
                    if (layer.addToGameLayer && layer != gameLayer && layer.visible)
                    {
                        for (int j = 0; j < layer.count; j++)
                        {
                            GameObj gameObj = layer.values[j];

                            if (gameObj.Visible)
                            {
                                //Checks to see if the object is seen by the camera before adding to layer List

                                if (Camera.RelBounds.Intersects(gameObj.AbsBounds))
                                {
                                    m_drawList.Add(gameObj);
                                }
                            }
                        }
                    }
                }
            }

            m_drawList.Sort(SortByLayer);

            // find the first object that is not on layer 0
            int indexBegin = 0;
            // The list is sorted in ascending depth, so depth-0 objects come first. indexBegin
            // ends at the first non-zero depth; it stays 0 when there is none, and the second loop
            // then draws everything.
            for (int i = 0; i < m_drawList.Count; i++)
            {
                GameObj curObj = m_drawList[i];
                if (curObj.Layer != 0)
                {
                    indexBegin = i;
                    break;
                }
            }

            // draw shadows
            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null, Camera.TransformMatrix);

            // Shadows go in their own batch before any sprite, so every shadow lies under every
            // object.
            foreach (IBrawlerGameObj gameObj in m_drawList)
            {
                if (gameObj.hasShadow)
                {
                    gameObj.DrawShadow(Camera, elapsedSeconds);
                }
            }

            Camera.End();

            // Immediate mode applies each draw as it is issued, so sampler changes made between
            // objects take effect object by object.
            Camera.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null, Camera.TransformMatrix);
            // !!!COLOUR OVERLAY DRAWN SEPERATELY TO NORMAL DRAW DUE TO NEED TO SETPIXELSHADER BETWEEN OBJECT DRAWS!!!
            for (int i = 0; i < indexBegin; i++)
            {
                GameObj curObj = m_drawList[i];
                IBrawlerGameObj gameObj = curObj as IBrawlerGameObj;

                // Depth-0 objects set the sampler on both the device and the camera every time;
                // the loop below sets only the device, and only when it differs. Pixel sprites use
                // point sampling, which keeps their pixels hard, and everything else uses linear
                // sampling.
                if (gameObj != null && gameObj.isPixelSprite)
                {
                    Game.GraphicsDevice.SamplerStates[0] = SamplerState.PointClamp;
                    Camera.currentSamplerState = SamplerState.PointClamp;
                }
                else
                {
                    Game.GraphicsDevice.SamplerStates[0] = SamplerState.LinearClamp;
                    Camera.currentSamplerState = SamplerState.LinearClamp;
                }

                if (gameObj.applyColourOverlay)
                {
                    Game.shaderManager.SetColourOverlayColour(gameObj.colourOverlay);
                    Game.shaderManager.Begin(ShaderType.ColourOverlay);
                }

                curObj.Draw(Camera, elapsedSeconds);

                if (gameObj.applyColourOverlay)
                {
                    Game.shaderManager.End();
                }
            }

            for (int i = indexBegin; i < m_drawList.Count; i++)
            {
                GameObj curObj = m_drawList[i];
                IBrawlerGameObj gameObj = curObj as IBrawlerGameObj;

                if (gameObj != null && gameObj.isPixelSprite)
                {
                    if (Game.GraphicsDevice.SamplerStates[0] != SamplerState.PointClamp)
                        Game.GraphicsDevice.SamplerStates[0] = SamplerState.PointClamp;
                }
                else
                {
                    if (Game.GraphicsDevice.SamplerStates[0] != SamplerState.LinearClamp)
                        Game.GraphicsDevice.SamplerStates[0] = SamplerState.LinearClamp;
                }

                if (gameObj.applyColourOverlay)
                {
                    Game.shaderManager.SetColourOverlayColour(gameObj.colourOverlay);
                    Game.shaderManager.Begin(ShaderType.ColourOverlay);
                }

                curObj.Draw(Camera, elapsedSeconds);

                if (gameObj.applyColourOverlay)
                {
                    Game.shaderManager.End();
                }
            }

            Camera.End();
        }

        /// <summary>
        /// Draws a 2 px black bar from one zone centre to the other. The rectangle starts at the
        /// first centre with the distance as its length and is rotated about its origin by the
        /// angle, which arrives in degrees, as the ToRadians call shows.
        /// </summary>
        public void DrawLine(MapZone mapZone1, MapZone mapZone2, Camera2D camera)
        {
            Vector2 pos1 = mapZone1.zoneRect.Center;
            Vector2 pos2 = mapZone2.zoneRect.Center;
            float length = CDGMath.DistanceBetweenPts(pos1, pos2);
            float angle = CDGMath.AngleBetweenPts(pos1, pos2);
            CDGRect blackLineRect = new CDGRect(pos1.X, pos1.Y, length, 2);
            camera.Draw(GameController.GenericTexture, blackLineRect.ToRectangle(), null, Color.Black, MathHelper.ToRadians(angle), Vector2.Zero, SpriteEffects.None, 1);
        }

        /// <summary>
        /// After the base starts the song, resets the leave_map parameter that LoadLevel raises to
        /// 1.
        /// </summary>
        public override void PlayMusic(SongType songType)
        {
            base.PlayMusic(songType);

            if (musicEvent != null && musicEvent != null)
                musicEvent.setParameterValue("leave_map", 0f);
        }

        /// <summary>
        /// Opens the cloud cover. After a random delay of up to 0.25 s, each cloud fades out, grows
        /// by 4 in scale, and moves away from the camera by its own offset, doubling its distance.
        /// The camera zooms to 1 over duration plus one second. That tween is added last, so its
        /// end calls CloudAnimationComplete, which frees input and camera following.
        /// </summary>
        public void RunCloudAnimationIn(float duration)
        {
            m_cloudsTransitioning = true;

            Easing easeIn = new Easing(Ease.Quad.EaseInOut);
            foreach (RollingCloud_SpriteObj cloud in m_cloudList)
            {
                float delay = RNG.get(1039).RandomFloat(0, .25f);

                float xDist = cloud.X - Camera.X;
                float yDist = cloud.Y - Camera.Y;
                Tween.To(cloud, duration, Ease.Quad.EaseOut, "delay", delay, "internalOpacity", 0);
                Tween.By(cloud, duration, Ease.Quad.EaseInOut, "delay", delay, "ScaleX", 4, "ScaleY", 4);
                Tween.By(cloud, duration, Ease.Quad.EaseInOut, "delay", delay, "X", xDist, "Y", yDist);
            }

            Tween.To(Camera, duration + 1.0f, Ease.Quad.EaseOut, "Zoom", 1);
            Tween.AddEndHandlerToLastTween(this, "CloudAnimationComplete");
        }

        /// <summary>
        /// Closes the cover. After 0.1 to 0.35 s each cloud fades in, shrinks by 4 and moves
        /// halfway back toward the camera, the camera zooms to 0.75, and the front cloud fades in
        /// over the last 0.25 s. That fade is the last tween added, so its end loads levelName
        /// through the screen manager for the host controller. m_cloudsTransitioning is left set.
        /// </summary>
        public void RunCloudAnimationOut(float duration, string levelName)
        {
            m_cloudsTransitioning = true;

            Easing easeIn = new Easing(Ease.Quad.EaseInOut);
            foreach (RollingCloud_SpriteObj cloud in m_cloudList)
            {
                float delay = .1f + RNG.get(1040).RandomFloat(0, .25f);

                float xDist = cloud.X - Camera.X;
                float yDist = cloud.Y - Camera.Y;
                Tween.To(cloud, duration, Ease.Quad.EaseIn, "delay", delay, "internalOpacity", 1);
                Tween.By(cloud, duration, Ease.Quad.EaseInOut, "delay", delay, "ScaleX", -4, "ScaleY", -4);
                Tween.By(cloud, duration, Ease.Quad.EaseInOut, "delay", delay, "X", -xDist / 2, "Y", -yDist / 2);
            }

            Tween.To(Camera, duration, Ease.Quad.EaseIn, "Zoom", .75f);
            Tween.To(m_cloudFront, .25f, Ease.Quad.EaseIn, "delay", duration - .25f, "opacity", 1);
            Tween.AddEndHandlerToLastTween(Game.ScreenManager, "LoadScreen", levelName, hostControllerIndex);
        }

        /// <summary>
        /// Ends the cloud intro, so input and camera following resume.
        /// </summary>
        public void CloudAnimationComplete()
        {
            m_cloudsTransitioning = false;
            disableCameraLogic = false;
        }

        /// <summary>
        /// Resumes the animations that PauseScreen stopped on the objective icons, player icons,
        /// clouds and map icons, then runs the base unpause.
        /// </summary>
        public override void UnpauseScreen()
        {
            m_objectiveBGIcon.ResumeAnimation();
            m_objectiveMapIcon.ResumeAnimation();

            foreach (BrawlerContainerObj player in m_playerMapIconList)
            {
                player.ResumeAnimation();
            }

            foreach (RollingCloud_SpriteObj cloud in m_cloudList)
            {
                cloud.ResumeAnimation();
            }

            foreach (BrawlerMapIconSpriteObj mapIcon in m_mapIconsList)
            {
                mapIcon.ResumeAnimation();
            }

            base.UnpauseScreen();
        }

        public override void PauseScreen()
        {
            m_objectiveBGIcon.PauseAnimation();
            m_objectiveMapIcon.PauseAnimation();

            foreach (BrawlerContainerObj player in m_playerMapIconList)
            {
                player.PauseAnimation();
            }

            foreach (RollingCloud_SpriteObj cloud in m_cloudList)
            {
                cloud.PauseAnimation();
            }

            foreach (BrawlerMapIconSpriteObj mapIcon in m_mapIconsList)
            {
                mapIcon.PauseAnimation();
            }

            base.PauseScreen();
        }

        /// <summary>
        /// Runs once. It disposes every owned zone, icon, sprite, text, cloud and the dialog,
        /// empties and nulls the lists, then disposes the base. The screen's fields are null
        /// afterwards, so it cannot be used again.
        /// </summary>
        public override void Dispose()
        {
            if (!IsDisposed)
            {

                for (int i = 0; i < m_mapZones.Count; i++)
                {
                    m_mapZones[i].Dispose();
                    m_mapZones[i] = null;
                }

                m_mapZones.Clear();
                m_mapZones = null;

                for (int i = 0; i < m_arenaZones.Count; i++)
                {
                    m_arenaZones[i].Dispose();
                    m_arenaZones[i] = null;
                }

                m_arenaZones.Clear();
                m_arenaZones = null;

                m_debugLevelNameText.Dispose();
                m_debugLevelNameText = null;

                m_currentMapZone = null;
                m_startingMapZone = null;
                m_currentArenaZone = null;

                m_drawList.Clear();
                m_drawList = null;

                for (int i = 0; i < m_mapIconsList.Count; i++)
                {
                    m_mapIconsList[i].Dispose();
                    m_mapIconsList[i] = null;
                }

                m_mapIconsList.Clear();
                m_mapIconsList = null;

                Array.Clear(m_enemySpawnLimit, 0, m_enemySpawnLimit.Length);
                m_enemySpawnLimit = null;

                m_topBannerPlate.Dispose();
                m_topBannerPlate = null;

                m_topBannerNamePlate.Dispose();
                m_topBannerNamePlate = null;

                m_topBannerPipeLeft.Dispose();
                m_topBannerPipeLeft = null;

                m_topBannerPipeRight.Dispose();
                m_topBannerPipeRight = null;

                m_bottomBanner.Dispose();
                m_bottomBanner = null;

                m_topBannerText.Dispose();
                m_topBannerText = null;

                m_baseCampBG.Dispose();
                m_baseCampBG = null;

                m_baseCampTent.Dispose();
                m_baseCampTent = null;

                m_baseCampIcon.Dispose();
                m_baseCampIcon = null;

                m_objectiveBG.Dispose();
                m_objectiveBG = null;

                m_objectiveBGIcon.Dispose();
                m_objectiveBGIcon = null;

                m_objectiveMapIcon.Dispose();
                m_objectiveMapIcon = null;

                m_objectiveText.Dispose();
                m_objectiveText = null;

                m_objectivePointerBG.Dispose();
                m_objectivePointerBG = null;

                m_objectivePointerRim.Dispose();
                m_objectivePointerRim = null;

                m_unlockSkillsText.Dispose();
                m_unlockSkillsText = null;

                m_unlockSkillsBG.Dispose();
                m_unlockSkillsBG = null;

                for (int i = 0; i < m_playerMapIconList.Count; i++)
                {
                    m_playerMapIconList[i].Dispose();
                    m_playerMapIconList[i] = null;
                }

                m_playerMapIconList.Clear();
                m_playerMapIconList = null;

                for (int i = 0; i < m_campSpeechBubbleList.Count; i++)
                {
                    m_campSpeechBubbleList[i].Dispose();
                    m_campSpeechBubbleList[i] = null;
                }

                m_campSpeechBubbleList.Clear();
                m_campSpeechBubbleList = null;

                m_playerMapIconOffsetList.Clear();
                m_playerMapIconOffsetList = null;

                for (int i = 0; i < m_cloudList.Count; i++)
                {
                    m_cloudList[i].Dispose();
                    m_cloudList[i] = null;
                }

                m_cloudList.Clear();
                m_cloudList = null;

                m_cloudFront.Dispose();
                m_cloudFront = null;

                m_enterLevel.Dispose();
                m_enterLevel = null;

                m_enterBaseCamp.Dispose();
                m_enterBaseCamp = null;

                m_navigateText.Dispose();
                m_navigateText = null;

                m_secretStages.Clear();
                m_secretStages = null;

                m_objectiveZones.Clear();
                m_objectiveZones = null;

                m_loadCheckpointDialog.Dispose();
                m_loadCheckpointDialog = null;

                base.Dispose();
            }
        }

        /// <summary>
        /// Moves the party to the zone whose centre is pos and picks a direction for the run
        /// animation. Direct neighbours are matched by exact centre in the order down, up, left,
        /// right. Otherwise the single zone within squared distance 0.05 is taken, and the
        /// direction comes from which of its links points back to the current zone: a downZone
        /// equal to the current zone means the move was up. If no zone matches, every active player
        /// is placed at pos without animation.
        /// </summary>
        public void ApplyMapScreenState(Vector2 pos)
        {
            MapZone zoneSelected = null;

            string direction = "";

            // Faster check against first index being real
            if (m_currentMapZone.downZone != null && m_currentMapZone.downZone.zoneRect.Center == pos)
            {
                zoneSelected = m_currentMapZone.downZone;
                direction = "Down";
            }
            else if (m_currentMapZone.upZone != null && m_currentMapZone.upZone.zoneRect.Center == pos)
            {
                zoneSelected = m_currentMapZone.upZone;
                direction = "Up";
            }
            else if (m_currentMapZone.leftZone != null && m_currentMapZone.leftZone.zoneRect.Center == pos)
            {
                zoneSelected = m_currentMapZone.leftZone;
                direction = "Left";
            }
            else if (m_currentMapZone.rightZone != null && (m_currentMapZone.rightZone.zoneRect.Center == pos))
            {
                zoneSelected = m_currentMapZone.rightZone;
                direction = "Right";
            }
            else 
            {
                //look through the other map zones for the one we moved to
                var things = mapZoneList.Where((mz) =>
                {
                    return mz != null && (mz.zoneRect.Center - pos).LengthSquared() < 0.05;
                });
                // Zero matches or several matches leave zoneSelected null.
                if (things.Count() == 1)
                {
                    var notAdjacent = things.First();
                    if (notAdjacent.downZone == m_currentMapZone)
                    {
                        zoneSelected = notAdjacent;
                        direction = "Up";
                    }
                    else if (notAdjacent.upZone == m_currentMapZone)
                    {
                        zoneSelected = notAdjacent;
                        direction = "Down";
                    }
                    else if (notAdjacent.leftZone == m_currentMapZone)
                    {
                        zoneSelected = notAdjacent;
                        direction = "Right";
                    }
                    else if (notAdjacent.rightZone == m_currentMapZone)
                    {
                        zoneSelected = notAdjacent;
                        direction = "Left";
                    }
                }
            }

            if (zoneSelected == null)
            {
                var playerMan = Game.PlayerManager;
                var count = playerMan.activePlayerArray_count;
                for (int i = 0; i < count; ++i)
                {
                    var player = playerMan.activePlayerArray[i];
                    this.PositionPlayerAtPoint(player, pos);
                }
                return;
            }
            this.MoveToZone(zoneSelected, direction, true);
        }
        
        /// <summary>
        /// When BlitNet.Lobby.IsMaster, each step sends a sequential message with a one-byte header
        /// followed by the current zone's centre. m_currentMapZone must therefore be set while the
        /// master is on this screen.
        /// </summary>
        protected override void NetUpdaterStep(float ms)
        {
            if (BlitNet.Lobby.IsMaster)
            {
                // keep map updated with last positions of current zone
                var msg = BlitNet.Sequential.Make()
                    .Put(new byte[] { 45 })
                    .Put(this.m_currentMapZone.zoneRect.Center)
                    ;
                msg.Send();
            }
        }
    }
}
