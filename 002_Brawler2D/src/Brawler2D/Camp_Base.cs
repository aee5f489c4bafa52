/*
 * Runs the base-camp hub screen, where players walk between shop props and open the skill tree,
 * equipment, treasury, radio, instruments, monoliths, map exit and new-game-plus portal. Every
 * prop is indexed by ShopType across three parallel lists: the container sprite, a trigger
 * rectangle, and a timer that drives its bobbing label. LoadContent builds the menus, dialogs and
 * render targets as a coroutine. Initialize then binds level objects and triggers into those
 * lists, and OnEnter shows or hides props from the host player's progress. Each frame,
 * UpdateCollisionCheck assigns a context object to any player standing in a trigger, and
 * HandleInput sends input either to the open dialog or menu or to the player's character. Draw
 * layers the labels, icons, an occlusion pass for the per-player menus, and the modal dialogs.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SpriteSystem2;
using System;
using System.Collections.Generic;
using System.Linq;
using Tweener;
using Ease = Tweener.Ease;

namespace Brawler2D
{
    /// <summary>
    /// Abstract camp screen that shares all prop, shop and dialog logic; subclasses supply
    /// m_warmongerGenericDialogue and may override PlayCampfire, SetMonolithBeaten and
    /// SetWarmongerDialogue.
    /// </summary>
    abstract class Camp_Base : ArenaScreen
    {
        /// <summary>
        /// Each value except MAX is an index into m_spriteList, m_triggerRectList and
        /// m_elapsedTimeList, so the order here sets those slots. MAX equals 13, which is why
        /// LoadContent fills exactly 13 entries per list.
        /// </summary>
        protected enum ShopType { SkillTree, Equipment, Treasury, Campfire, Map, Radio, Warmonger, Monolith1, Monolith2, Monolith3, Monolith4, Portal, Instruments, MAX };

        Dialogue_Tutorial_FirstMastery_01 m_masteryDialogue;
        Dialogue_Tutorial_NGPlus_01 m_ngPlusDialogue;
        /// <summary>
        /// Prop containers indexed by (int)ShopType; LoadContent fills every slot with null and
        /// Initialize replaces each with the level object of the matching name.
        /// </summary>
        protected List<BrawlerContainerObj> m_spriteList;
        /// <summary>
        /// Per-prop running time in seconds; each starts at a random 0–2 offset so the sine bob of
        /// each label is out of phase with its neighbours.
        /// </summary>
        protected List<float> m_elapsedTimeList;
        /// <summary>
        /// Interaction rectangles indexed by ShopType; slots with no matching trigger in the level
        /// keep the empty CDGRect created in LoadContent.
        /// </summary>
        protected List<CDGRect> m_triggerRectList;
        /// <summary>
        /// Set elsewhere before the camp loads; OnEnter reads it to skip the intro animation and
        /// place players around the map prop, then resets it to false so it affects one entry only.
        /// </summary>
        public static bool loadedFromMap;

        /// <summary>
        /// The first child of the skill-tree container, played once at random intervals by Update.
        /// </summary>
        private SpriteObj m_skillNPC;
        /// <summary>
        /// Seconds left before m_skillNPC plays again; it only counts down while the NPC is not
        /// already animating.
        /// </summary>
        private float m_skillNPCAnimCounter;

        // Text lists
        private BrawlerTextObj m_changePartyText;
        private BrawlerTextObj m_goToMapText;
        private BrawlerTextObj m_newGamePlusText;
        private BrawlerTextObj m_treasuryHostOnlyText;

        // Player icons
        private BrawlerSpriteObj m_hostOnlyIcon;
        /// <summary>
        /// Icon rows above the skill tree, treasury and equipment props; each child is a slot that
        /// the Refresh*PlayerIcons methods re-sprite and PositionPlayerIcon shows or hides.
        /// </summary>
        private BrawlerContainerObj m_skillsPlayerIcons;
        private BrawlerContainerObj m_treasuryPlayerIcons;
        private BrawlerContainerObj m_equipmentPlayerIcons;
        private BrawlerContainerObj m_monolith1PlayerIcons;
        private BrawlerContainerObj m_monolith2PlayerIcons;
        private BrawlerContainerObj m_monolith3PlayerIcons;
        private BrawlerContainerObj m_monolith4PlayerIcons;

        // Npcs
        protected BrawlerContainerObj m_sniper;
        protected BrawlerContainerObj m_tank;
        protected BrawlerContainerObj m_fighter;
        protected BrawlerContainerObj m_engineer;

        protected BrawlerContainerObj m_campFire;
        protected Enemy_Cat_Basic m_cat;
        protected Enemy_Dog_Basic m_dog;

        /// <summary>
        /// One menu per player slot (four entries), indexed by PlayerObj.playerIndex in
        /// HandleInput, UpdateCollisionCheck and the Display* methods.
        /// </summary>
        public List<SkillTreeObj> m_skillTreeObjList;
        public List<EquipmentShopObj> m_equipmentObjList;
        public List<TreasuryShopObj> m_treasuryObjList;

        /// <summary>
        /// Shared radio menu; only one player drives it at a time, recorded in its player field,
        /// which HandleInput checks before routing input.
        /// </summary>
        public RadioMenuObj m_radioMenuObj;

        /// <summary>
        /// Receives a soft light sprite drawn around each active player; DrawOcclusion binds it to
        /// texture slot 1 for the occlusion shader.
        /// </summary>
        private RenderTarget2D m_occlusionLightSourceRT;
        /// <summary>
        /// Receives the open shop menus and radio; DrawOcclusion composites it back to the screen
        /// through the occlusion shader.
        /// </summary>
        private RenderTarget2D m_occlusionRT;
        /// <summary>
        /// Rebuilt each draw by UpdateOcclusionList with the current class object of each active
        /// player.
        /// </summary>
        private List<GameObj> m_occlusionObjList;
        private BrawlerSpriteObj m_occlusionSprite;
        /// <summary>
        /// A single ellipse that UpdateCampfireCollisions moves onto each sleeping NPC in turn, so
        /// no per-NPC collision object is needed.
        /// </summary>
        private CDGEllipse m_collisionEllipse;

        /// <summary>
        /// Each OptionsDialogObj is paired with a m_display* flag; HandleInput lets only the first
        /// set flag take input and Draw draws every dialog whose flag is set.
        /// </summary>
        private OptionsDialogObj m_retryDialogObj;
        private bool m_displayRetryDialog;

        private OptionsDialogObj m_swapCharDialogObj;
        /// <summary>
        /// The player who used the campfire; the swap dialog reads input from this player's map
        /// rather than the host's.
        /// </summary>
        private PlayerObj m_swapCharPlayerController;
        private bool m_displaySwapCharDialog;

        private OptionsDialogObj m_enterMapDialogObj;
        private bool m_displayEnterMapDialog;

        private OptionsDialogObj m_newGamePlusDialogObj;
        private bool m_displayNewGamePlusDialog;
        private OptionsDialogObj m_newGamePlusConfirmDialogObj;
        private bool m_displayNewGamePlusConfirmDialog;

        /// <summary>
        /// FMOD event handles; PlayCampfire and PlayPortal stop the old handle before starting a
        /// new one so repeated calls do not stack looping sounds.
        /// </summary>
        protected FMOD.Studio.EventInstance m_campfireEvent;
        private FMOD.Studio.EventInstance m_portalEvent;

        private Dialogue_Tutorial_Trophy_01 m_dialogueTreasury;
        private Dialogue_Tutorial_Equipment_01 m_dialogueEquipment;
        private Dialogue_Tutorial_Leveling_01 m_dialogueSkillTree;
        private Dialogue_Tutorial_WarmongerIntro_01 m_dialogueWarmonger;
        private Dialogue_PrometheusStoneExplain m_dialogueWarmonger2;
        private Dialogue_Hint_PromGate_01 m_dialoguePromGate;
        private Dialogue_Tutorial_Board_01 m_discountTutorial;

        private SkillType m_monolithPromClue1;
        private SkillType m_monolithPromClue2;
        private SkillType m_monolithPromClue3;
        private SkillType m_monolithPromClue4;
        private SkillType m_monolithPromNote1;
        private SkillType m_monolithPromNote2;
        private SkillType m_monolithPromNote3;
        private SkillType m_monolithPromNote4;

        /// <summary>
        /// Seconds until the warmonger plays its eye-open peek; Update re-arms it with a new random
        /// value after each peek.
        /// </summary>
        private float m_warmongerPeekCounter;

        /// <summary>
        /// Set in OnEnter or RefreshRadio once the host has JukeBox_All; gates the radio trigger,
        /// the radio outline and the per-frame radio update in Draw.
        /// </summary>
        private bool m_hasRadio;
        /// <summary>
        /// Set when the warmonger is unlocked and its final gate not beaten; UpdateCollisionCheck
        /// needs it true as well as the container being active.
        /// </summary>
        private bool m_hasWarmonger;

        private SpriteObjManager m_spriteManager;
        private TextObjManager m_textManager;

        private BrawlerTextObj m_newText;

        // Monolith methods
        protected IDialogueObj m_warmongerGenericDialogue;
        /// <summary>
        /// Dialogue the warmonger runs when no tutorial speech is due; chosen by
        /// SetWarmongerDialogue from the first missing clue or note.
        /// </summary>
        private IDialogueObj m_currentWarmongerDialogue;

        /// <summary>
        /// Each context object stores this screen and the name of the member here that it is set up
        /// to call, which is assigned to a player's contextObj when they stand in the matching
        /// trigger.
        /// </summary>
        private ContextSensitiveObj m_warmongerContextObj;
        private ContextSensitiveObj m_treasuryContextObj;
        private ContextSensitiveObj m_skillTreeContextObj;
        private ContextSensitiveObj m_equipmentContextObj;
        private ContextSensitiveObj m_monolith1ContextObj;
        private ContextSensitiveObj m_monolith2ContextObj;
        private ContextSensitiveObj m_monolith3ContextObj;
        private ContextSensitiveObj m_monolith4ContextObj;
        private ContextSensitiveObj m_mapContextObj;
        private ContextSensitiveObj m_radioContextObj;
        private ContextSensitiveObj m_portalContextObj;
        private ContextSensitiveObj m_campFireContextObj;
        private ContextSensitiveObj m_instrumentsContextObj;

        /// <summary>
        /// Last frame chosen for the skill-tree prop; the -1 start value differs from any clamped
        /// result, so the first UpdateSkillTreeShopkeep call always records a frame.
        /// </summary>
        private int m_previousSkillTreeFrame = -1;
        private int m_previousEquipmentFrame = -1;

        private BrawlerContainerObj m_newTrophyIcon;

        #region SecretMonolith vars
        /// <summary>
        /// The seven-step button sequence that HandleSecretInput matches while the host is playing
        /// an instrument.
        /// </summary>
        PlayerAction[] m_monolithSecretArray;
        /// <summary>
        /// Position in m_monolithSecretArray of the next expected press; reset to 0 on a mismatch,
        /// on completion, or when the host stops playing.
        /// </summary>
        int m_secretInputIndex;
        #endregion

        Dialogue_PrometheusForceUnlock_01 m_warmongerForceUnlockDialogue;
        Dialogue_PrometheusForceTalk_01 m_warmongerForceTalkDialogue;
        Dialogue_PrometheusForceTalk2_01 m_warmongerForceTalkDialogue2;
        /// <summary>
        /// Keeps LoadMap from queueing the same system message again while one is still on screen;
        /// WarmongerSystemMessageComplete clears it 3.5 seconds after queueing.
        /// </summary>
        bool m_warmongerSystemMessageDisplayed;

        public SpriteObjManager spriteManager { get { return m_spriteManager; } }
        public TextObjManager textManager { get { return m_textManager; } }

        /// <summary>
        /// Returns the sleeping campfire NPC that matches a class; any class value not listed falls
        /// back to the engineer sprite.
        /// </summary>
        public BrawlerContainerObj GetClassSprite(ClassType classType)
        {
            switch (classType)
            {
                case ClassType.Engineer: return m_engineer;
                case ClassType.Fighter: return m_fighter;
                case ClassType.Sniper: return m_sniper;
                case ClassType.Tank: return m_tank;
            }
            return m_engineer;
        }

        /// <summary>
        /// Creates the dialogue objects up front so later calls only run them; content and sprites
        /// are created later, in LoadContent and Initialize.
        /// </summary>
        public Camp_Base(GameController game)
            : base(game)
        {
            // The screen does not update while another screen covers it.
            UpdateIfCovered = false;

            m_dialogueSkillTree = new Dialogue_Tutorial_Leveling_01();
            m_dialogueEquipment = new Dialogue_Tutorial_Equipment_01();
            m_dialogueTreasury = new Dialogue_Tutorial_Trophy_01();
            m_dialogueWarmonger = new Dialogue_Tutorial_WarmongerIntro_01();
            m_dialogueWarmonger2 = new Dialogue_PrometheusStoneExplain();

            m_warmongerForceTalkDialogue = new Dialogue_PrometheusForceTalk_01();
            m_warmongerForceTalkDialogue2 = new Dialogue_PrometheusForceTalk2_01();
            m_warmongerForceUnlockDialogue = new Dialogue_PrometheusForceUnlock_01();

            m_dialoguePromGate = new Dialogue_Hint_PromGate_01();

            m_masteryDialogue = new Dialogue_Tutorial_FirstMastery_01();

            m_discountTutorial = new Dialogue_Tutorial_Board_01();

            m_ngPlusDialogue = new Dialogue_Tutorial_NGPlus_01();

            // First warmonger peek comes a random whole number of seconds, between 5 and 15, after
            // the screen is built.
            m_warmongerPeekCounter = cs.Blit.RNG.get(739).RandomInt(5, 15);

            // OnEnter passes this to PlayMusic; subclasses can change it before entry.
            m_defaultSongType = SongType.World1_BaseCamp;

            // For secret monolith
            m_monolithSecretArray = new PlayerAction[7] {PlayerAction.SpellA, PlayerAction.Attack, PlayerAction.SpellY, PlayerAction.SpellB, PlayerAction.SpellA, PlayerAction.Attack, PlayerAction.SpellA };
        }

        /// <summary>
        /// Coroutine loader: every yield return null hands control back to the caller, so the
        /// spritesheet, the four sets of per-player menus, the dialogs and the labels load in small
        /// slices, and base.LoadContent runs last.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            // Registers the sheet path with the screen manager before loading it through the
            // disposable content manager.
            Game.ScreenManager.AddLoadedSpritesheetPath("Art//Misc//Campspritesheet");
            {
                // Inner loaders are drained item by item, yielding once per item, so their own
                // steps are spread across frames too.
                var temp =  SpriteLibrary.LoadSpritesheetCoro(Game.disposableContent, "Art//Misc//Campspritesheet");
                foreach (var item in temp)
                    yield return null;
            }

            // Screen-local sprite and text managers; Update advances them and Draw renders them
            // after the occlusion pass.
            m_spriteManager = new SpriteObjManager(10);
            m_textManager = new TextObjManager(10);

            m_occlusionObjList = new List<GameObj>();
            m_skillTreeObjList = new List<SkillTreeObj>();
            m_equipmentObjList = new List<EquipmentShopObj>();
            m_treasuryObjList = new List<TreasuryShopObj>();
            // Four iterations give one skill tree, equipment shop and treasury per player slot,
            // matching the playerIndex lookups elsewhere.
            for (int i = 0; i < 4; i++)
            {
                SkillTreeObj skillTreeObj = new SkillTreeObj();
                {
                    var temp = skillTreeObj.LoadContent();
                    foreach (var item in temp)
                        yield return null;
                }
                m_skillTreeObjList.Add(skillTreeObj);

                EquipmentShopObj equipmentObj = new EquipmentShopObj();
                {
                    var temp = equipmentObj.LoadContent();
                    foreach (var item in temp)
                        yield return null;
                }
                m_equipmentObjList.Add(equipmentObj);

                TreasuryShopObj treasuryObj = new TreasuryShopObj();
                {
                    var temp = treasuryObj.LoadContent();
                    foreach (var item in temp)
                        yield return null;
                }
                m_treasuryObjList.Add(treasuryObj);
            }

            m_radioMenuObj = new RadioMenuObj(this);
            {
                var temp = m_radioMenuObj.LoadContent();
                foreach (var item in temp)
                    yield return null;
            }
            // Fixed screen position of the radio menu panel.
            m_radioMenuObj.Position = new Vector2(170f, 460f);

            // Both render targets are 960×540; DrawOcclusion draws the occlusion target at
            // Vector2.Zero and uses the light target as a second texture.
            m_occlusionLightSourceRT = new RenderTarget2D(Game.GraphicsDevice, 960, 540);
            yield return null;
            m_occlusionRT = new RenderTarget2D(Game.GraphicsDevice, 960, 540);

            m_occlusionSprite = new BrawlerSpriteObj("LightSource_Sprite");
            // forceDraw is set here and on the other overlay objects before they are drawn in
            // DrawOcclusion and Draw.
            m_occlusionSprite.forceDraw = true;
            yield return null;

            // Three separate copies of the same icon container so skill, treasury and equipment
            // rows can show different counts; every slot starts hidden until a Refresh*PlayerIcons
            // pass.
            m_skillsPlayerIcons = new BrawlerContainerObj("CampPlayerIcons_Container");
            m_treasuryPlayerIcons = new BrawlerContainerObj("CampPlayerIcons_Container");
            m_equipmentPlayerIcons = new BrawlerContainerObj("CampPlayerIcons_Container");
            // Uses the skills container's child count for all three, which holds because all three
            // come from the same container definition.
            for (int i = 0; i < m_skillsPlayerIcons.NumChildren; i++)
            {
                m_skillsPlayerIcons.GetChildAt(i).Visible = false;
                m_treasuryPlayerIcons.GetChildAt(i).Visible = false;
                m_equipmentPlayerIcons.GetChildAt(i).Visible = false;
            }

            // Monolith icon rows start at opacity 0; Draw still draws the "NEW" label at each
            // visible child.
            m_monolith1PlayerIcons = new BrawlerContainerObj("CampPlayerIcons_Container");
            m_monolith1PlayerIcons.Opacity = 0f;
            m_monolith2PlayerIcons = new BrawlerContainerObj("CampPlayerIcons_Container");
            m_monolith2PlayerIcons.Opacity = 0f;
            m_monolith3PlayerIcons = new BrawlerContainerObj("CampPlayerIcons_Container");
            m_monolith3PlayerIcons.Opacity = 0f;
            m_monolith4PlayerIcons = new BrawlerContainerObj("CampPlayerIcons_Container");
            m_monolith4PlayerIcons.Opacity = 0f;

            // Retry dialog shown by ExitStage after the host has just died: Yes reloads the last
            // stage, No goes to the map through LoadMap.
            m_retryDialogObj = new OptionsDialogObj(Game);
            m_retryDialogObj.n_replicable = true;
            {
                var temp = m_retryDialogObj.LoadContent();
                foreach (var item in temp)
                    yield return null;
            }
            // Dialog text and buttons take localisation keys, not display text.
            m_retryDialogObj.SetDialogText("LOC_ID_GAME_GO_TO_LAST_STAGE");
            m_retryDialogObj.SetConfirm("LOC_ID_GENERAL_YES", LoadLastStage);
            m_retryDialogObj.SetCancel("LOC_ID_GENERAL_NO", LoadMap);
            // Integer division gives (480, 240), the point every dialog here is placed at.
            m_retryDialogObj.Position = new Vector2(960 / 2, 480 / 2);
            m_retryDialogObj.forceDraw = true;

            m_swapCharDialogObj = new OptionsDialogObj(Game);
            m_swapCharDialogObj.n_replicable = true;
            {
                var temp = m_swapCharDialogObj.LoadContent();
                foreach (var item in temp)
                    yield return null;
            }
            m_swapCharDialogObj.SetDialogText("LOC_ID_GAME_CONFIRM_CHAR_SELECT");
            m_swapCharDialogObj.SetConfirm("LOC_ID_GENERAL_YES", LoadCharSelect);
            m_swapCharDialogObj.SetCancel("LOC_ID_GENERAL_NO", CancelLoadCharSelect);
            m_swapCharDialogObj.Position = new Vector2(960 / 2, 480 / 2);
            m_swapCharDialogObj.forceDraw = true;

            m_enterMapDialogObj = new OptionsDialogObj(Game);
            m_enterMapDialogObj.n_replicable = true;
            {
                var temp = m_enterMapDialogObj.LoadContent();
                foreach (var item in temp)
                    yield return null;
            }
            m_enterMapDialogObj.SetDialogText("LOC_ID_CAMP_MAP_CHECK_CONFIRM");
            m_enterMapDialogObj.SetConfirm("LOC_ID_GENERAL_YES", LoadMap);
            m_enterMapDialogObj.SetCancel("LOC_ID_GENERAL_NO", CancelLoadMap);
            m_enterMapDialogObj.Position = new Vector2(960 / 2, 480 / 2);
            m_enterMapDialogObj.forceDraw = true;

            m_newGamePlusDialogObj = new OptionsDialogObj(Game);
            m_newGamePlusDialogObj.n_replicable = true;
            {
                var temp = m_newGamePlusDialogObj.LoadContent();
                foreach (var item in temp)
                    yield return null;
            }
            // New-game-plus prompt font size is read from a localisation resource; RefreshTextObjs
            // re-reads it when the language changes.
            m_newGamePlusDialogObj.SetDialogText("LOC_ID_CAMP_NEW_GAME_PLUS_CONFIRM");
            m_newGamePlusDialogObj.SetDialogTextFontSize(LocaleBuilder.getResourceInt("LOC_UI_ID_CAMP_NEW_GAME_PLUS_CONFIRM_FONT_SIZE"));
            // Yes does not start new game plus; it opens the second confirmation dialog through
            // DisplayNewGamePlusConfirm.
            m_newGamePlusDialogObj.SetConfirm("LOC_ID_GENERAL_YES", DisplayNewGamePlusConfirm);
            m_newGamePlusDialogObj.SetCancel("LOC_ID_GENERAL_NO", CancelNewGamePlus);
            m_newGamePlusDialogObj.Position = new Vector2(960 / 2, 480 / 2);
            m_newGamePlusDialogObj.forceDraw = true;

            m_newGamePlusConfirmDialogObj = new OptionsDialogObj(Game);
            m_newGamePlusConfirmDialogObj.n_replicable = true;
            {
                var temp = m_newGamePlusConfirmDialogObj.LoadContent();
                foreach (var item in temp)
                    yield return null;
            }
            // Second confirmation; only its Yes reaches LoadNewGamePlus, so two confirmations are
            // needed before progress is reset.
            m_newGamePlusConfirmDialogObj.SetDialogText("LOC_ID_CAMP_NEW_GAME_PLUS_DOUBLE_CONFIRM");
            m_newGamePlusConfirmDialogObj.SetDialogTextFontSize(LocaleBuilder.getResourceInt("LOC_UI_ID_CAMP_NEW_GAME_PLUS_DOUBLE_CONFIRM_FONT_SIZE"));
            m_newGamePlusConfirmDialogObj.SetConfirm("LOC_ID_GENERAL_YES", LoadNewGamePlus);
            m_newGamePlusConfirmDialogObj.SetCancel("LOC_ID_GENERAL_NO", CancelNewGamePlus);
            m_newGamePlusConfirmDialogObj.Position = new Vector2(960 / 2, 480 / 2);
            m_newGamePlusConfirmDialogObj.forceDraw = true;
            yield return null;

            // Text
            m_hostOnlyIcon = new BrawlerSpriteObj("CampIcon_Engineer");

            // Host-only labels appear only in multiplayer; RefreshInputIcons fills their text and
            // visibility.
            m_treasuryHostOnlyText = new BrawlerTextObj("LoveYa15");
            m_treasuryHostOnlyText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            m_treasuryHostOnlyText.FontSize = 9;
            m_treasuryHostOnlyText.dropShadowOffset = new Vector2(2);
            yield return null;

            m_changePartyText = new BrawlerTextObj("LoveYa15");
            m_changePartyText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            m_changePartyText.FontSize = 9;
            m_changePartyText.dropShadowOffset = new Vector2(2);
            yield return null;

            m_goToMapText = new BrawlerTextObj("LoveYa15");
            m_goToMapText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            // Copies the change-party size so the map and portal labels match it.
            m_goToMapText.FontSize = m_changePartyText.FontSize;
            m_goToMapText.dropShadowOffset = new Vector2(2);
            yield return null;

            m_newGamePlusText = new BrawlerTextObj("LoveYa15");
            m_newGamePlusText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            m_newGamePlusText.FontSize = m_changePartyText.FontSize;
            m_newGamePlusText.dropShadowOffset = new Vector2(2);
            yield return null;

            // Yellow "NEW" label reused by Draw under every skill, equipment and monolith icon row
            // that has a visible icon.
            m_newText = new BrawlerTextObj("LoveYa15");
            m_newText.forceDraw = true;
            m_newText.Text = LocaleBuilder.getString("LOC_ID_CAMP_NEW", m_newText);
            m_newText.FontSize = 10;
            m_newText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            m_newText.TextureColor = Color.Yellow;
            m_newText.outlineWidth = 2;
            yield return null;

            // Trigger Rects
            m_triggerRectList = new List<CDGRect>();

            // Sprites
            m_spriteList = new List<BrawlerContainerObj>();
            // Parallel lists start empty and are filled to ShopType.MAX entries just below.
            m_elapsedTimeList = new List<float>();

            yield return null;
            // 13 is the ShopType.MAX count; each slot gets a random phase, a null sprite
            // placeholder and an empty trigger rectangle.
            for (int i = 0; i < 13; i++)
            {
                float randomTime = cs.Blit.RNG.get(740).RandomFloat(0f, 2f);
                m_elapsedTimeList.Add(randomTime);
                m_spriteList.Add(null);
                m_triggerRectList.Add(new CDGRect());
            }

            // Create Sprite objs
            m_warmongerContextObj = new ContextSensitiveObj();
            // Using the warmonger trigger and pressing the interact button leads to
            // RunWarmongerDialogue through this context object.
            m_warmongerContextObj.methodObject1 = this;
            m_warmongerContextObj.method1Name = "RunWarmongerDialogue";
            yield return null;

            m_treasuryContextObj = new ContextSensitiveObj();
            m_treasuryContextObj.methodObject1 = this;
            m_treasuryContextObj.method1Name = "RunTreasury";
            yield return null;

            m_skillTreeContextObj = new ContextSensitiveObj();
            m_skillTreeContextObj.methodObject1 = this;
            m_skillTreeContextObj.method1Name = "RunSkillTree";
            yield return null;

            m_equipmentContextObj = new ContextSensitiveObj();
            m_equipmentContextObj.methodObject1 = this;
            m_equipmentContextObj.method1Name = "RunEquipment";
            yield return null;

            // The map context is tied to LoadMap, which may run a forced warmonger dialogue
            // instead of leaving the camp.
            m_mapContextObj = new ContextSensitiveObj();
            m_mapContextObj.methodObject1 = this;
            m_mapContextObj.method1Name = "LoadMap";
            yield return null;

            m_campFireContextObj = new ContextSensitiveObj();
            m_campFireContextObj.methodObject1 = this;
            m_campFireContextObj.method1Name = "RunCampFire";
            yield return null;

            m_monolith1ContextObj = new ContextSensitiveObj();
            m_monolith1ContextObj.methodObject1 = this;
            m_monolith1ContextObj.method1Name = "RunMonolith1";
            yield return null;

            m_monolith2ContextObj = new ContextSensitiveObj();
            m_monolith2ContextObj.methodObject1 = this;
            m_monolith2ContextObj.method1Name = "RunMonolith2";
            yield return null;

            m_monolith3ContextObj = new ContextSensitiveObj();
            m_monolith3ContextObj.methodObject1 = this;
            m_monolith3ContextObj.method1Name = "RunMonolith3";
            yield return null;

            m_monolith4ContextObj = new ContextSensitiveObj();
            m_monolith4ContextObj.methodObject1 = this;
            m_monolith4ContextObj.method1Name = "RunMonolith4";
            yield return null;

            m_radioContextObj = new ContextSensitiveObj();
            m_radioContextObj.methodObject1 = this;
            m_radioContextObj.method1Name = "RunRadio";
            yield return null;

            m_portalContextObj = new ContextSensitiveObj();
            m_portalContextObj.methodObject1 = this;
            m_portalContextObj.method1Name = "RunPortal";
            yield return null;

            m_instrumentsContextObj = new ContextSensitiveObj();
            m_instrumentsContextObj.methodObject1 = this;
            m_instrumentsContextObj.method1Name = "PlayInstrument";
            yield return null;

            // Marker shown above the treasury when a trophy icon is pending; its gold text child
            // sits 30 pixels above the arrow.
            m_newTrophyIcon = new BrawlerContainerObj("Revive_Arrow_Container");
            BrawlerTextObj newTrophyText = new BrawlerTextObj("LoveYa35");
            newTrophyText.Text = LocaleBuilder.getString("LOC_ID_CAMP_NEW_TROPHY", newTrophyText);
            newTrophyText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Top);
            newTrophyText.outlineWidth = 2;
            newTrophyText.FontSize = 15f;
            newTrophyText.forceDraw = true;
            newTrophyText.TextureColor = new Color(255, 215, 0); // Gold
            newTrophyText.outlineColour = new Color(56, 51, 46);
            newTrophyText.Position = new Vector2(0, -30);
            m_newTrophyIcon.AddChild(newTrophyText);
            yield return null;
            {
                // The base ArenaScreen content loads after the camp assets, and Initialize later
                // relies on level objects that base content provides.
                var temp = base.LoadContent();
                foreach (var item in temp)
                    yield return null;
            }
        }

        /// <summary>
        /// Must run after LoadContent: it lays out the per-player menus, binds level objects by
        /// name into m_spriteList, parses the monolith skill types, sets up the NPCs and fills the
        /// trigger rectangles, then builds the localised labels.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // Each set of player menus is initialised and parked inactive until a Display* call
            // opens it.
            for (int i = 0; i < m_skillTreeObjList.Count; i++)
            {
                SkillTreeObj skillTreeObj = m_skillTreeObjList[i];
                skillTreeObj.forceDraw = true;
                skillTreeObj.Initialize();
                // x = 120 + i·240, giving columns at 120, 360, 600 and 840 across the 960-wide
                // screen, one per player.
                skillTreeObj.Position = new Vector2(120 + i * 960 / 4f, 260f);
                skillTreeObj.Active = false;

                EquipmentShopObj equipmentObj = m_equipmentObjList[i];
                equipmentObj.forceDraw = true;
                equipmentObj.Initialize();
                equipmentObj.Position = new Vector2(120 + i * 960 / 4f, 291f);
                equipmentObj.Active = false;

                TreasuryShopObj treasuryObj = m_treasuryObjList[i];
                treasuryObj.forceDraw = true;
                treasuryObj.Initialize();
                treasuryObj.Position = new Vector2(120 + i * 960 / 4f, 288f);
                treasuryObj.Active = false;
            }

            // Binds level objects by name into their ShopType slots; later code indexes these
            // slots directly.
            m_spriteList[(int)ShopType.Equipment] = GetObjByName("Equipment") as BrawlerContainerObj;
            m_spriteList[(int)ShopType.SkillTree] = GetObjByName("Skills") as BrawlerContainerObj;
            m_spriteList[(int)ShopType.Treasury] = GetObjByName("Treasury") as BrawlerContainerObj;
            m_spriteList[(int)ShopType.Map] = GetObjByName("Map") as BrawlerContainerObj;
            m_spriteList[(int)ShopType.Campfire] = GetObjByName("Campfire") as BrawlerContainerObj;
            m_spriteList[(int)ShopType.Warmonger] = GetObjByName("Warmonger") as BrawlerContainerObj;
            m_spriteList[(int)ShopType.Radio] = GetObjByName("Radio") as BrawlerContainerObj;
            m_spriteList[(int)ShopType.Monolith1] = GetObjByName("Monolith1") as BrawlerContainerObj;
            m_spriteList[(int)ShopType.Monolith2] = GetObjByName("Monolith2") as BrawlerContainerObj;
            m_spriteList[(int)ShopType.Monolith3] = GetObjByName("Monolith3") as BrawlerContainerObj;
            m_spriteList[(int)ShopType.Monolith4] = GetObjByName("Monolith4") as BrawlerContainerObj;
            m_spriteList[(int)ShopType.Portal] = GetObjByName("Portal") as BrawlerContainerObj;
            m_spriteList[(int)ShopType.Instruments] = GetObjByName("Instruments") as BrawlerContainerObj;

            // Hides each monolith's second child and sets its shadow before the active state is
            // decided in OnEnter.
            InitializeMonolith(ShopType.Monolith1);
            InitializeMonolith(ShopType.Monolith2);
            InitializeMonolith(ShopType.Monolith3);
            InitializeMonolith(ShopType.Monolith4);

            // Each monolith's Tag must contain "_Monolith"; replacing it with "_PromClue" or
            // "_PromNote" must give an exact SkillType name, or Enum.Parse throws. For example a
            // tag "Foo_Monolith" gives "Foo_PromClue" and "Foo_PromNote".
            m_monolithPromClue1 = (SkillType)Enum.Parse(typeof(SkillType), m_spriteList[(int)ShopType.Monolith1].Tag.Replace("_Monolith", "_PromClue"));
            m_monolithPromClue2 = (SkillType)Enum.Parse(typeof(SkillType), m_spriteList[(int)ShopType.Monolith2].Tag.Replace("_Monolith", "_PromClue"));
            m_monolithPromClue3 = (SkillType)Enum.Parse(typeof(SkillType), m_spriteList[(int)ShopType.Monolith3].Tag.Replace("_Monolith", "_PromClue"));
            m_monolithPromClue4 = (SkillType)Enum.Parse(typeof(SkillType), m_spriteList[(int)ShopType.Monolith4].Tag.Replace("_Monolith", "_PromClue"));
            m_monolithPromNote1 = (SkillType)Enum.Parse(typeof(SkillType), m_spriteList[(int)ShopType.Monolith1].Tag.Replace("_Monolith", "_PromNote"));
            m_monolithPromNote2 = (SkillType)Enum.Parse(typeof(SkillType), m_spriteList[(int)ShopType.Monolith2].Tag.Replace("_Monolith", "_PromNote"));
            m_monolithPromNote3 = (SkillType)Enum.Parse(typeof(SkillType), m_spriteList[(int)ShopType.Monolith3].Tag.Replace("_Monolith", "_PromNote"));
            m_monolithPromNote4 = (SkillType)Enum.Parse(typeof(SkillType), m_spriteList[(int)ShopType.Monolith4].Tag.Replace("_Monolith", "_PromNote"));

            // Pixel-sprite mode and 10 frames per second for every bound prop; the null check
            // covers slots whose level object is not a BrawlerContainerObj.
            for (int i = 0; i < m_spriteList.Count; i++)
            {
                BrawlerContainerObj spriteObj = m_spriteList[i];
                if (spriteObj != null)
                {
                    spriteObj.isPixelSprite = true;
                    spriteObj.AnimationSpeed = 1 / 10f;
                }
            }

            // Starts at child 1, so child 0 of the treasury is left as is; every trophy child is
            // scaled to half and hidden until UpdateTreasury shows the ones owned.
            for (int i = 1; i < m_spriteList[(int)ShopType.Treasury].NumChildren; i++)
            {
                SpriteObj spriteObj = m_spriteList[(int)ShopType.Treasury].GetChildAt(i) as SpriteObj;
                spriteObj.Scale = new Vector2(0.5f);
                spriteObj.Visible = false;
            }

            // Child 0 of the skill-tree prop is the animated NPC driven by Update.
            m_skillNPC = m_spriteList[(int)ShopType.SkillTree].GetChildAt(0) as SpriteObj;

            // Each NPC's draw layer is computed from its Y plus its shadow offset and then locked,
            // so it sorts with other objects by its feet, not its origin.
            m_sniper = GetObjByName("Sniper") as BrawlerContainerObj;
            m_sniper.AnimationSpeed = 1 / 7f;
            m_sniper.isPixelSprite = true;
            m_sniper.Layer = getLayerValue(m_sniper.Y + 20);
            m_sniper.lockLayer = true;
            m_sniper.hasShadow = true;
            m_sniper.shadowWidth = 50;
            m_sniper.shadowYOffset = 20;

            m_fighter = GetObjByName("Fighter") as BrawlerContainerObj;
            m_fighter.AnimationSpeed = 1 / 7f;
            m_fighter.isPixelSprite = true;
            m_fighter.Layer = getLayerValue(m_fighter.Y + 32);
            m_fighter.lockLayer = true;
            m_fighter.hasShadow = true;
            m_fighter.shadowWidth = 50;
            m_fighter.shadowYOffset = 32;

            m_tank = GetObjByName("Tank") as BrawlerContainerObj;
            m_tank.AnimationSpeed = 1 / 7f;
            m_tank.isPixelSprite = true;
            m_tank.Layer = getLayerValue(m_tank.Y + 28);
            m_tank.lockLayer = true;
            m_tank.hasShadow = true;
            m_tank.shadowWidth = 50;
            m_tank.shadowYOffset = 28;

            m_engineer = GetObjByName("Engineer") as BrawlerContainerObj;
            m_engineer.AnimationSpeed = 1 / 7f;
            m_engineer.isPixelSprite = true;
            m_engineer.Layer = getLayerValue(m_engineer.Y + 28);
            m_engineer.lockLayer = true;
            m_engineer.hasShadow = true;
            m_engineer.shadowWidth = 50;
            m_engineer.shadowYOffset = 28;

            // Same level object as the Campfire slot of m_spriteList; the campfire sound is
            // attached to it.
            m_campFire = GetObjByName("Campfire") as BrawlerContainerObj;

            // The cat and dog enemies are found by tag among the loaded enemies; OnEnter disables
            // them unless the host owns them.
            for (int i = 0; i < Game.EnemyManager.enemyArray_count; i++)
            {
                EnemyObj enemy = Game.EnemyManager.enemyArray[i];
                if (enemy.Tag == "GoCat")
                    m_cat = enemy as Enemy_Cat_Basic;
                if (enemy.Tag == "Cerby")
                    m_dog = enemy as Enemy_Dog_Basic;
            }

            // Collision ellipse shared by the four NPCs, re-positioned for each one in
            // UpdateCampfireCollisions.
            m_collisionEllipse = new CDGEllipse(0f, 0f, 50f, 18.867924f);

            // Triggers in the first global zone are matched by name; a trigger with another name
            // is ignored, and a prop with no trigger keeps an empty rectangle.
            foreach (TriggerObj trigger in m_globalZones[0].triggerList)
            {
                switch (trigger.Name)
                {
                    case "EquipmentTrigger": m_triggerRectList[(int)ShopType.Equipment] = trigger.AbsBounds; break;
                    case "SkillsTrigger": m_triggerRectList[(int)ShopType.SkillTree] = trigger.AbsBounds; break;
                    case "CampfireTrigger": m_triggerRectList[(int)ShopType.Campfire] = trigger.AbsBounds; break;
                    case "TreasuryTrigger": m_triggerRectList[(int)ShopType.Treasury] = trigger.AbsBounds; break;
                    case "WarmongerTrigger": m_triggerRectList[(int)ShopType.Warmonger] = trigger.AbsBounds; break;
                    case "MapTrigger": m_triggerRectList[(int)ShopType.Map] = trigger.AbsBounds; break;
                    case "RadioTrigger": m_triggerRectList[(int)ShopType.Radio] = trigger.AbsBounds; break;
                    case "Monolith1Trigger": m_triggerRectList[(int)ShopType.Monolith1] = trigger.AbsBounds; break;
                    case "Monolith2Trigger": m_triggerRectList[(int)ShopType.Monolith2] = trigger.AbsBounds; break;
                    case "Monolith3Trigger": m_triggerRectList[(int)ShopType.Monolith3] = trigger.AbsBounds; break;
                    case "Monolith4Trigger": m_triggerRectList[(int)ShopType.Monolith4] = trigger.AbsBounds; break;
                    case "PortalTrigger": m_triggerRectList[(int)ShopType.Portal] = trigger.AbsBounds; break;
                    case "InstrumentsTrigger": m_triggerRectList[(int)ShopType.Instruments] = trigger.AbsBounds; break;
                }
            }

            // Builds the label text now that the player manager knows whether the game is single
            // player.
            RefreshInputIcons();
        }

        /// <summary>
        /// Hides child 1 of the monolith, which SetMonolithActiveState or SetMonolithBeaten turn on
        /// later, and gives it a wide shadow.
        /// </summary>
        private void InitializeMonolith(ShopType monolithType)
        {
            BrawlerContainerObj container = m_spriteList[(int)monolithType];
            container.GetChildAt(1).Visible = false;
            container.hasShadow = true;
            container.shadowWidth = 95;

            // Monolith1 has its shadow shifted 4 pixels left; the other three shift 5 pixels
            // right.
            switch (monolithType)
            {
                case ShopType.Monolith1: container.shadowXOffset = -4; break;
                default: container.shadowXOffset = 5; break;
            }
        }

        /// <summary>
        /// Rebuilds the campfire, map and portal labels from localisation; in multiplayer the map
        /// and portal labels gain a second "host only" line and the treasury host-only label is
        /// turned on.
        /// </summary>
        public void RefreshInputIcons()
        {
            m_changePartyText.Text = LocaleBuilder.getString("LOC_ID_CAMP_CHANGE_PARTY", m_changePartyText);
            m_goToMapText.Text = LocaleBuilder.getString("LOC_ID_CAMP_GO_TO_MAP", m_goToMapText);
            // Hidden first so that single player leaves it off; the multiplayer branch below turns
            // it back on.
            m_treasuryHostOnlyText.Visible = false;

            m_newGamePlusText.Text = LocaleBuilder.getString("LOC_ID_CAMP_NEW_GAME_PLUS_TITLE", m_newGamePlusText);

            // Called again when the party changes, so the host-only lines track the current player
            // count.
            if (!Game.PlayerManager.isSinglePlayer)
            {
                m_goToMapText.Text += "\n" + LocaleBuilder.getString("LOC_ID_CAMP_HOST_ONLY", m_goToMapText);
                m_newGamePlusText.Text += "\n" + LocaleBuilder.getString("LOC_ID_CAMP_HOST_ONLY", m_newGamePlusText);
                m_treasuryHostOnlyText.Text = LocaleBuilder.getString("LOC_ID_CAMP_HOST_ONLY", m_treasuryHostOnlyText);
                m_treasuryHostOnlyText.Visible = true;
            }
        }

        /// <summary>
        /// Restarts the portal loop sound attached to the portal prop.
        /// </summary>
        public void PlayPortal()
        {
            // The previous handle is stopped with fade-out before the new one starts.
            GameController.soundManager.StopEvent(m_portalEvent, FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            m_portalEvent = GameController.soundManager.PlayEvent("event:/SFX/Props/Portal/sfx_prop_portal", m_spriteList[(int)ShopType.Portal]);
        }

        /// <summary>
        /// Restarts the campfire loop attached to the campfire prop; virtual so subclasses can
        /// change the sound.
        /// </summary>
        public virtual void PlayCampfire()
        {
            // Immediate stop avoids the old loop overlapping the new one while it fades.
            StopCampfire(FMOD.Studio.STOP_MODE.IMMEDIATE);
            m_campfireEvent = GameController.soundManager.PlayEvent("event:/SFX/Props/FirePit/sfx_prop_campfire", m_campFire);
        }

        /// <summary>
        /// Stops the campfire sound; fades out unless the caller asks otherwise.
        /// </summary>
        public void StopCampfire(FMOD.Studio.STOP_MODE stopMode = FMOD.Studio.STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(m_campfireEvent, stopMode);
        }

        /// <summary>
        /// Sets the camp up for entry: hides progress-gated props, re-fires achievements and
        /// reveals props from the host's state, runs base.OnEnter, places players, refreshes the
        /// shop props and icons, starts the animations and queues any tutorial dialogues.
        /// </summary>
        public override void OnEnter()
        {
            uP2P.rich("RichPresenceCamp", LocaleBuilder.getResourceString("LOC_ID_RICH_PRESENCE_CAMP_DESCRIPTION"));

            // The cat and dog start disabled and killed; they come back only through
            // EnemySpawnAnimator when the host owns them.
            m_cat.Active = false;
            m_cat.Visible = false;
            m_cat.IsKilled = true;
            m_dog.Active = false;
            m_dog.Visible = false;
            m_dog.IsKilled = true;
            // Skill tree, equipment, warmonger, portal and instruments start hidden and inactive;
            // the host checks below turn them back on.
            m_spriteList[(int)ShopType.SkillTree].Visible = false;
            m_spriteList[(int)ShopType.SkillTree].Active = false;
            m_spriteList[(int)ShopType.Equipment].Visible = false;
            m_spriteList[(int)ShopType.Equipment].Active = false;
            m_spriteList[(int)ShopType.Warmonger].Visible = false;
            m_spriteList[(int)ShopType.Warmonger].Active = false;
            m_spriteList[(int)ShopType.Portal].Visible = false;
            m_spriteList[(int)ShopType.Portal].Active = false;
            m_spriteList[(int)ShopType.Instruments].Visible = false;
            m_spriteList[(int)ShopType.Instruments].Active = false;

            // With no host player all progress-based reveals are skipped and those props stay
            // hidden.
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            if (hostPlayer != null)
            {
                // Re-triggers every achievement the host has already met, so unlocks earned while
                // offline or elsewhere are reported on entering camp.
                if (AchievementHelper.IsAchievementComplete(hostPlayer, AchievementType.STONE_ONE))
                    AchievementHelper.TriggerAchievement(AchievementType.STONE_ONE);
                if (AchievementHelper.IsAchievementComplete(hostPlayer, AchievementType.STONE_SNOW))
                    AchievementHelper.TriggerAchievement(AchievementType.STONE_SNOW);
                if (AchievementHelper.IsAchievementComplete(hostPlayer, AchievementType.STONE_FOREST))
                    AchievementHelper.TriggerAchievement(AchievementType.STONE_FOREST);
                if (AchievementHelper.IsAchievementComplete(hostPlayer, AchievementType.STONE_DESERT))
                    AchievementHelper.TriggerAchievement(AchievementType.STONE_DESERT);
                if (AchievementHelper.IsAchievementComplete(hostPlayer, AchievementType.STONE_STYX))
                    AchievementHelper.TriggerAchievement(AchievementType.STONE_STYX);
                if (AchievementHelper.IsAchievementComplete(hostPlayer, AchievementType.STONE_TARTARUS))
                    AchievementHelper.TriggerAchievement(AchievementType.STONE_TARTARUS);
                if (AchievementHelper.IsAchievementComplete(hostPlayer, AchievementType.TROPHY_CAT))
                    AchievementHelper.TriggerAchievement(AchievementType.TROPHY_CAT);
                if (AchievementHelper.IsAchievementComplete(hostPlayer, AchievementType.TROPHY_DOG))
                    AchievementHelper.TriggerAchievement(AchievementType.TROPHY_DOG);
                if (AchievementHelper.IsAchievementComplete(hostPlayer, AchievementType.TROPHY_ALL))
                    AchievementHelper.TriggerAchievement(AchievementType.TROPHY_ALL);
                if (AchievementHelper.IsAchievementComplete(hostPlayer, AchievementType.TROPHY_IOU))
                    AchievementHelper.TriggerAchievement(AchievementType.TROPHY_IOU);

                // Class, mastery and equipment achievements are checked per local player, since
                // each local player's own progress counts.
                for (int i = 0; i < Net.pm.activePlayerArray_count; i++)
                {
                    PlayerObj player = Net.pm.activePlayerArray[i];
                    if (player.IsLocal() && AchievementHelper.IsAchievementComplete(player, AchievementType.CLASS_SKILLS_ALL))
                        AchievementHelper.TriggerAchievement(AchievementType.CLASS_SKILLS_ALL);
                    if (player.IsLocal() && AchievementHelper.IsAchievementComplete(player, AchievementType.MASTERY_ONE))
                        AchievementHelper.TriggerAchievement(AchievementType.MASTERY_ONE);
                    if (player.IsLocal() && AchievementHelper.IsAchievementComplete(player, AchievementType.MASTERY_FIVE))
                        AchievementHelper.TriggerAchievement(AchievementType.MASTERY_FIVE);
                    if (player.IsLocal() && AchievementHelper.IsAchievementComplete(player, AchievementType.EQUIPMENT_ONE))
                        AchievementHelper.TriggerAchievement(AchievementType.EQUIPMENT_ONE);
                    if (player.IsLocal() && AchievementHelper.IsAchievementComplete(player, AchievementType.EQUIPMENT_ALL))
                        AchievementHelper.TriggerAchievement(AchievementType.EQUIPMENT_ALL);
                }

                // A skill level above 0 for the cat or dog makes that pet appear at once without
                // the spawn animation.
                if (hostPlayer.GetSkillLevel(SkillType.Cat_All) > 0)
                    EnemySpawnAnimator.AnimationComplete(m_cat);
                if (hostPlayer.GetSkillLevel(SkillType.Dog_All) > 0)
                    EnemySpawnAnimator.AnimationComplete(m_dog);

                // Shows the skill tree only if unlocked; a new player gets it shown later in this
                // method and the tutorial sequence.
                if (hostPlayer.skillTreeUnlocked)
                {
                    m_spriteList[(int)ShopType.SkillTree].Visible = true;
                    m_spriteList[(int)ShopType.SkillTree].Active = true;
                }

                if (hostPlayer.GetSkillLevel(SkillType.Equipment_All) > 0)
                {
                    m_spriteList[(int)ShopType.Equipment].Visible = true;
                    m_spriteList[(int)ShopType.Equipment].Active = true;
                }

                // Shows the warmonger once unlocked; the next check hides it again once the final
                // gate stage is beaten.
                if (hostPlayer.GetSkillLevel(SkillType.Prometheus_All) > 0)
                {
                    m_spriteList[(int)ShopType.Warmonger].Visible = true;
                    m_spriteList[(int)ShopType.Warmonger].Active = true;
                }

                // StageState comparison with >= means Beaten and any later state both count.
                if (hostPlayer.GetStageState("PrometheusGate_W99_06") >= StageState.Beaten)
                {
                    m_spriteList[(int)ShopType.Warmonger].Visible = false;
                    m_spriteList[(int)ShopType.Warmonger].Active = false;
                }

                // The portal appears only before the first new game plus (newGamePlusCount 0);
                // after one run it stays hidden.
                if (hostPlayer.GetSkillLevel(SkillType.NewGame_All) > 0 && hostPlayer.newGamePlusCount < 1)
                {
                    m_spriteList[(int)ShopType.Portal].Visible = true;
                    m_spriteList[(int)ShopType.Portal].Active = true;
                    PlayPortal();
                }

                // Instruments need MusicKit01_All above 0.
                if (hostPlayer.GetSkillLevel(SkillType.MusicKit01_All) > 0)
                {
                    m_spriteList[(int)ShopType.Instruments].Visible = true;
                    m_spriteList[(int)ShopType.Instruments].Active = true;
                }
            }

            // Campfire sound starts before base.OnEnter so it is already playing as the screen
            // appears.
            PlayCampfire();

            // Coming back from the map skips the intro animation; the flag is cleared only after
            // base.OnEnter has read playIntroAnimation.
            if (loadedFromMap)
                playIntroAnimation = false;
            base.OnEnter();
            // Placing players must follow base.OnEnter, which would otherwise place them at the
            // default spawn.
            if (loadedFromMap)
            {
                loadedFromMap = false;
                PositionPlayersAroundMap();
            }

            if (hostPlayer != null)
            {
                // After a death every active player's base-camp visit count rises by one.
                if (hostPlayer.justDied)
                {
                    PlayerManager pm = Game.PlayerManager;
                    for (int i = 0; i < pm.activePlayerArray_count; i++)
                    {
                        pm.activePlayerArray[i].numBaseCampVisits++;
                    }
                }

                // Display the tutorial for the skill tree if this is the first time the player has entered the base camp
                if (!hostPlayer.skillTreeUnlocked)
                {
                    // Shown right away so the camera pan in RunSkillTreeTutorial has a prop to
                    // move to; the tutorial itself starts 2.1 seconds later.
                    m_spriteList[(int)ShopType.SkillTree].Visible = true;
                    m_spriteList[(int)ShopType.SkillTree].Active = true;

                    Tween.RunFunction(2.1f, this, "RunSkillTreeTutorial", hostPlayer);
                }
            }

            // Refreshes the skill-tree and equipment props without the pillar effect (false), so
            // they jump straight to their progress frame.
            UpdateSkillTreeShopkeep(false);
            UpdateTreasury();
            UpdateEquipmentRack(false);
            RefreshCampfire();
            UpdateExclamations(0);
            RefreshAllPlayerIcons();

            // The skill NPC plays once now, then waits a random 0.5–2 seconds before Update lets
            // it play again.
            m_skillNPC.PlayAnimation(false, false);
            m_skillNPCAnimCounter = cs.Blit.RNG.get(741).RandomFloat(0.5f, 2f);
            m_spriteList[(int)ShopType.Warmonger].PlayAnimation("IdleStart", "IdleEnd", true, false);

            // Play animations
            m_engineer.PlayAnimation("SleepOpenStart", "SleepCloseEnd", true, false);
            // Each sleeping NPC starts on a random frame of its sleep loop so the four do not
            // breathe in step.
            m_engineer.GoToFrame(cs.Blit.RNG.get(742).RandomInt(m_engineer.GetFrameFromLabel("SleepOpenStart"), m_engineer.GetFrameFromLabel("SleepCloseEnd")));
            m_sniper.PlayAnimation("SleepOpenStart", "SleepCloseEnd", true, false);
            m_sniper.GoToFrame(cs.Blit.RNG.get(743).RandomInt(m_sniper.GetFrameFromLabel("SleepOpenStart"), m_sniper.GetFrameFromLabel("SleepCloseEnd")));
            m_fighter.PlayAnimation("SleepOpenStart", "SleepCloseEnd", true, false);
            m_fighter.GoToFrame(cs.Blit.RNG.get(744).RandomInt(m_fighter.GetFrameFromLabel("SleepOpenStart"), m_fighter.GetFrameFromLabel("SleepCloseEnd")));
            m_tank.PlayAnimation("SleepOpenStart", "SleepCloseEnd", true, false);
            m_tank.GoToFrame(cs.Blit.RNG.get(745).RandomInt(m_tank.GetFrameFromLabel("SleepOpenStart"), m_tank.GetFrameFromLabel("SleepCloseEnd")));

            // Stops the shared music event at once before PlayMusic starts the camp song at the
            // end of this method.
            GameController.soundManager.StopEvent(BrawlerScreen.musicEvent, FMOD.Studio.STOP_MODE.IMMEDIATE);

            // Campfire loops its lit animation; the shop props are held still on the frames the
            // update calls above chose.
            m_spriteList[(int)ShopType.Campfire].PlayAnimation("OnStart", "OnEnd", true, false);
            m_spriteList[(int)ShopType.SkillTree].StopAnimation();
            m_spriteList[(int)ShopType.Treasury].StopAnimation();
            m_spriteList[(int)ShopType.Equipment].StopAnimation();
            m_spriteList[(int)ShopType.Radio].StopAnimation();
            m_spriteList[(int)ShopType.Instruments].StopAnimation();

            // The portal plays its loop even while hidden, so it is already looping if
            // ActivatePortal2 is not reached.
            m_spriteList[(int)ShopType.Portal].PlayAnimation("PortalLoopStart", "PortalLoopEnd", true, false);
            m_spriteList[(int)ShopType.Portal].hasShadow = true;
            m_spriteList[(int)ShopType.Portal].shadowWidth = 50;

            // Decides each monolith's active state from the host's clue and note levels.
            SetMonolithActiveState(ShopType.Monolith1);
            SetMonolithActiveState(ShopType.Monolith2);
            SetMonolithActiveState(ShopType.Monolith3);
            SetMonolithActiveState(ShopType.Monolith4);

            if (hostPlayer != null)
            {
                // Picks the warmonger's hint dialogue from the host's current progress.
                SetWarmongerDialogue(hostPlayer);

                // The radio becomes usable once JukeBox_All is owned; RefreshRadio repeats this
                // check later.
                if (hostPlayer.GetSkillLevel(SkillType.JukeBox_All) > 0)
                    m_hasRadio = true;
                // m_hasWarmonger is true only while the final gate stage is not exactly Beaten.
                if (hostPlayer.GetSkillLevel(SkillType.Prometheus_All) > 0 && hostPlayer.GetStageState("PrometheusGate_W99_06") != StageState.Beaten)
                    m_hasWarmonger = true;
                // The mastery tutorial is queued 2 seconds after entry if any of the four
                // equipment slots has a mastery level above 0; the loop stops at the first such
                // slot.
                if (!hostPlayer.masteryTutorialComplete)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        int masteryLevel = hostPlayer.GetTotalMasteryLevel((EquipmentSlotType)i);
                        if (masteryLevel > 0)
                        {
                            Tween.RunFunction(2f, this, "DisplayMasteryDialogue", hostPlayer);
                            break;
                        }
                    }
                }
            }

            // Global override that turns on all four monoliths, the warmonger and the radio
            // regardless of progress.
            if (GlobalEV.UNLOCK_ALL_MONOLITHS)
            {
                m_spriteList[(int)ShopType.Monolith1].Active = true;
                m_spriteList[(int)ShopType.Monolith2].Active = true;
                m_spriteList[(int)ShopType.Monolith3].Active = true;
                m_spriteList[(int)ShopType.Monolith4].Active = true;
                m_spriteList[(int)ShopType.Warmonger].Visible = true;
                m_spriteList[(int)ShopType.Warmonger].Active = true;
                m_hasWarmonger = true;

                m_hasRadio = true;
            }

            // Without a radio its highlight outline is turned off; RefreshRadio turns it back on
            // once unlocked.
            if (!m_hasRadio)
                (m_spriteList[(int)ShopType.Radio] as Outline_ContainerObj).disableOutline = true;

            // UpdateLayers(0) sorts the props before the first frame is drawn.
            PlayMusic(m_defaultSongType);
            UpdateLayers(0f);
        }

        /// <summary>
        /// A monolith starts inactive and unshadowed; it becomes usable when the host has found its
        /// clue or its note, and shows child 1 when both are found.
        /// </summary>
        private void SetMonolithActiveState(ShopType monolithType)
        {
            // Resetting first means a monolith whose conditions are not met stays off even if it
            // was on during a previous visit.
            m_spriteList[(int)monolithType].Active = false;
            m_spriteList[(int)monolithType].hasShadow = false;
            SkillType promClue = SkillType.None;
            SkillType promNote = SkillType.None;
            switch (monolithType)
            {
                case ShopType.Monolith1: promClue = m_monolithPromClue1; promNote = m_monolithPromNote1; break;
                case ShopType.Monolith2: promClue = m_monolithPromClue2; promNote = m_monolithPromNote2; break;
                case ShopType.Monolith3: promClue = m_monolithPromClue3; promNote = m_monolithPromNote3; break;
                case ShopType.Monolith4: promClue = m_monolithPromClue4; promNote = m_monolithPromNote4; break;
            }

            // With no host the monolith stays inactive.
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;

            if (hostPlayer == null)
                return;

            // For clues whose SkillType name contains "W03" or "W05", the monolith stays off
            // unless the clue itself is found; the note alone is not enough.
            if (promClue.ToString().Contains("W03") || promClue.ToString().Contains("W05"))
            {
                if (hostPlayer.GetSkillLevel(promClue) <= -1)
                    return;
            }

            // A skill level of -1 is treated as not found here, so any value above -1, including
            // 0, counts as found.
            if (hostPlayer.GetSkillLevel(promClue) > -1 ||
                hostPlayer.GetSkillLevel(promNote) > -1)
            {
                m_spriteList[(int)monolithType].Active = true;
                m_spriteList[(int)monolithType].hasShadow = true;
            }

            // Both found reveals child 1 of the monolith container.
            if (hostPlayer.GetSkillLevel(promClue) > -1 && hostPlayer.GetSkillLevel(promNote) > -1)
            {
                m_spriteList[(int)monolithType].GetChildAt(1).Visible = true;
            }
        }

        /// <summary>
        /// Swaps in the beaten dialogue when the stage named after that dialogue's type is Beaten,
        /// colours the monolith's outline green and shows child 1; the ref lets it replace the
        /// caller's field.
        /// </summary>
        protected virtual void SetMonolithBeaten(ref IDialogueObj monolithDialogue, IDialogueObj monolithBeatenDialogue, ShopType monolithType, PlayerObj player)
        {
            if (monolithDialogue != null && monolithBeatenDialogue != null)
            {
                // The stage key is the dialogue's ToString text with "Brawler2D." removed; for a
                // type that keeps object's default ToString that is the bare class name.
                string beatenDialogueTag = monolithBeatenDialogue.ToString();
                beatenDialogueTag = beatenDialogueTag.Replace("Brawler2D.", "");
                // Only Beaten counts here, not later states.
                if (player.GetStageState(beatenDialogueTag) == StageState.Beaten)
                {
                    monolithDialogue = monolithBeatenDialogue;
                    (m_spriteList[(int)monolithType] as Outline_ContainerObj).outlineColour = Color.LawnGreen;
                    m_spriteList[(int)monolithType].GetChildAt(1).Visible = true;
                }
            }
        }

        /// <summary>
        /// Sets m_currentWarmongerDialogue in order: the gate hint until the first interlude is
        /// beaten, then a hint for the first clue not yet found, then a hint for the first note not
        /// yet found, then the generic dialogue. The player argument is not read; the host's
        /// progress decides.
        /// </summary>
        protected virtual void SetWarmongerDialogue(PlayerObj player)
        {
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            m_currentWarmongerDialogue = null;

            // Clues are tested in monolith order 1 to 4 and only the first with level -1 is kept;
            // for example, if clue 1 is found and clue 2 is not, the hint is for clue 2.
            string promClueString = "";
            if (hostPlayer.GetSkillLevel(m_monolithPromClue1) == -1)
            {
                promClueString = m_monolithPromClue1.ToString();
            }
            else if (hostPlayer.GetSkillLevel(m_monolithPromClue2) == -1)
            {
                promClueString = m_monolithPromClue2.ToString();
            }
            else if (hostPlayer.GetSkillLevel(m_monolithPromClue3) == -1)
            {
                promClueString = m_monolithPromClue3.ToString();
            }
            else if (hostPlayer.GetSkillLevel(m_monolithPromClue4) == -1)
            {
                promClueString = m_monolithPromClue4.ToString();
            }

            // Until the interlude gate is beaten the gate hint is used and the clue and note
            // searches are skipped.
            if (hostPlayer.GetStageState("PrometheusGate_W01_Interlude_01") != StageState.Beaten)
            {
                m_currentWarmongerDialogue = m_dialoguePromGate;
                return;
            }
            else
            {
                if (promClueString != "")
                {
                    // Type.GetType with a name-only string looks in the calling assembly; if no
                    // class named "Brawler2D.Dialogue_Hint_" plus the clue name exists, no hint is
                    // set and the note search runs.
                    Type type = Type.GetType("Brawler2D.Dialogue_Hint_" + promClueString);
                    IDialogueObj temp = null;
                    if (type != null)
                    {
                        temp = Activator.CreateInstance(type) as IDialogueObj;
                        m_currentWarmongerDialogue = temp;
                    }
                }
            }

            // A clue hint takes priority over any note hint.
            if (m_currentWarmongerDialogue != null)
                return;

            // Same first-missing search as for clues, applied to the four notes.
            string promNoteString = "";
            if (hostPlayer.GetSkillLevel(m_monolithPromNote1) == -1)
            {
                promNoteString = m_monolithPromNote1.ToString();
            }
            else if (hostPlayer.GetSkillLevel(m_monolithPromNote2) == -1)
            {
                promNoteString = m_monolithPromNote2.ToString();
            }
            else if (hostPlayer.GetSkillLevel(m_monolithPromNote3) == -1)
            {
                promNoteString = m_monolithPromNote3.ToString();
            }
            else if (hostPlayer.GetSkillLevel(m_monolithPromNote4) == -1)
            {
                promNoteString = m_monolithPromNote4.ToString();
            }

            // A missing note-hint class also leaves the dialogue null, which falls through to the
            // generic dialogue.
            if (promNoteString != "")
            {
                Type type = Type.GetType("Brawler2D.Dialogue_Hint_" + promNoteString);
                IDialogueObj temp = null;
                if (type != null)
                {
                    temp = Activator.CreateInstance(type) as IDialogueObj;
                    m_currentWarmongerDialogue = temp;
                }
            }

            if (m_currentWarmongerDialogue != null)
                return;
            // Generic fallback, assigned by subclasses; if a subclass never assigns it, the
            // dialogue stays null and RunWarmongerDialogue writes a console message.
            m_currentWarmongerDialogue = m_warmongerGenericDialogue;
        }

        /// <summary>
        /// Call after the jukebox is bought; only turns the radio on, never off.
        /// </summary>
        public void RefreshRadio()
        {
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            if (hostPlayer != null && hostPlayer.GetSkillLevel(SkillType.JukeBox_All) > 0)
                m_hasRadio = true;

            if (m_hasRadio)
                (m_spriteList[(int)ShopType.Radio] as Outline_ContainerObj).disableOutline = false;
        }

        /// <summary>
        /// Fires the cat trophy achievement and spawns the cat with its animation unless it is
        /// already active, so a second call does not respawn it.
        /// </summary>
        public void ActivateTHECAT()
        {
            AchievementHelper.TriggerAchievement(AchievementType.TROPHY_CAT);
            // The true argument is passed to SpawnEnemy; its meaning is set by EnemySpawnAnimator.
            if (m_cat.Active != true)
                EnemySpawnAnimator.SpawnEnemy(m_cat, true);
        }

        /// <summary>
        /// Same as ActivateTHECAT for the dog.
        /// </summary>
        public void ActivateCerby()
        {
            AchievementHelper.TriggerAchievement(AchievementType.TROPHY_DOG);
            if (m_dog.Active != true)
                EnemySpawnAnimator.SpawnEnemy(m_dog, true);
        }

        /// <summary>
        /// Pops the skill-tree prop in after a purchase unlocks it: it starts at scale 0 and 10
        /// pixels low, then grows to scale 2 and rises 10 pixels with a back ease after a 0.25 s
        /// delay. Does nothing if it is already active.
        /// </summary>
        public void ActivateSkillTree()
        {
            ContainerObj skillTreeContainer = m_spriteList[(int)ShopType.SkillTree];

            if (!skillTreeContainer.Active)
            {
                skillTreeContainer.Visible = true;
                skillTreeContainer.Active = true;
                // Scale 0 then tween to 2, so the prop's normal scale is 2.
                skillTreeContainer.Scale = Vector2.Zero;
                skillTreeContainer.Y += 10;

                // The sound, the smoke and the pop all start 0.25 s in, so they happen together.
                Tween.RunFunction(0f + 0.25f, GameController.soundManager, "PlayEvent", "event:/SFX/Front End/Title Screen/sfx_title_ember_explosion", false, false);
                // To sets an absolute scale; By in the next line moves Y relative to the +10
                // offset applied above.
                Tween.To(skillTreeContainer, 0.25f, Ease.Back.EaseOut, "delay", 0.25f, "ScaleX", 2, "ScaleY", 2);
                Tween.By(skillTreeContainer, 0.25f, Ease.Back.EaseOut, "delay", 0.25f, "Y", -10);

                // Smoke is spawned 20 pixels above the prop's position at the moment of the call.
                Tween.RunFunction(0f + 0.25f, this, "ActivateSkillTree2", skillTreeContainer.Position + new Vector2(0, -20));
            }
        }

        /// <summary>
        /// Spawns four smoke puffs in a row around pos, each with random size, spin, drift and
        /// fade, shared by the skill-tree and warmonger pop-ins.
        /// </summary>
        public void ActivateSkillTree2(Vector2 pos)
        {
            for (int i = 0; i < 4; i++)
            {
                BrawlerSpriteObj smoke = Game.SpriteManager.GetLayeredSprite("Projectile_Smoke_Sprite");
                // x offsets step by 25 from -45: -45, -20, 5, 30; all sit 20 pixels below pos.
                smoke.Position = pos + new Vector2(-45 + i * 25, 20);
                float scale = cs.Blit.RNG.get(746).RandomFloat(1f, 1.5f);

                int randomXRange = 15;
                int randomYRange = 20;

                smoke.Scale = new Vector2(scale, scale);
                smoke.Rotation = cs.Blit.RNG.get(747).RandomInt(0, 90);
                smoke.PlayAnimation(true, false);
                // The layer is set just above the equipment prop's layer and locked so the smoke
                // stays in front of nearby props whichever prop it is spawned for.
                smoke.Layer = m_spriteList[(int)ShopType.Equipment].Layer + 0.1001f;
                smoke.lockLayer = true;

                float desiredTime = cs.Blit.RNG.get(748).RandomFloat(0.5f, 1.25f);
                float randomScale = cs.Blit.RNG.get(749).RandomFloat(0f, 0.1f);
                // Opacity fades after a 0.2 s delay over desiredTime - 0.2 s, so the fade ends
                // when the other tweens do; for desiredTime 1.0 it fades over 0.8 s.
                Tween.To(smoke, desiredTime - 0.2f, Ease.Quad.EaseOut, "delay", 0.2f, "Opacity", 0f);
                Tween.By(smoke, desiredTime, Ease.Back.EaseIn, "ScaleX", randomScale, "ScaleY", randomScale);
                Tween.By(smoke, desiredTime, Ease.Quad.EaseOut, "X", (float)cs.Blit.RNG.get(750).RandomInt(-randomXRange, randomXRange), "Y", (float)cs.Blit.RNG.get(751).RandomInt(-randomYRange, 0));
                // The end handler goes on the drift tween just added, stopping the smoke animation
                // when it finishes.
                Tween.AddEndHandlerToLastTween(smoke, "StopAnimation", new Object[] { });
                Tween.By(smoke, desiredTime - 0.1f, Ease.Quad.EaseOut, "Rotation", (float)cs.Blit.RNG.get(752).RandomInt(-140, 140));
            }
        }

        /// <summary>
        /// Equipment rack pop-in; same scale and rise as ActivateSkillTree but without the sound.
        /// </summary>
        public void ActivateEquipment()
        {
            ContainerObj equipmentObj = m_spriteList[(int)ShopType.Equipment];
            if (!equipmentObj.Active)
            {
                equipmentObj.Visible = true;
                equipmentObj.Active = true;
                equipmentObj.Scale = Vector2.Zero;
                equipmentObj.Y += 10;

                Tween.To(equipmentObj, 0.25f, Ease.Back.EaseOut, "delay", 0.25f, "ScaleX", 2, "ScaleY", 2);
                Tween.By(equipmentObj, 0.25f, Ease.Back.EaseOut, "delay", 0.25f, "Y", -10);

                // Uses the wider eight-puff smoke row sized for the rack.
                Tween.RunFunction(0f + 0.25f, this, "ActivateEquipment2", equipmentObj.Position + new Vector2(0, -20));
            }
        }

        /// <summary>
        /// Eight-puff version of ActivateSkillTree2 for wider props.
        /// </summary>
        public void ActivateEquipment2(Vector2 pos)
        {
            for (int i = 0; i < 8; i++)
            {
                BrawlerSpriteObj smoke = Game.SpriteManager.GetLayeredSprite("Projectile_Smoke_Sprite");
                // x offsets run from -100 to +75 in steps of 25.
                smoke.Position = pos + new Vector2(-100 + i * 25, 20);
                float scale = cs.Blit.RNG.get(753).RandomFloat(1f, 1.5f);

                int randomXRange = 15;
                int randomYRange = 20;

                smoke.Scale = new Vector2(scale, scale);
                smoke.Rotation = cs.Blit.RNG.get(754).RandomInt(0, 90);
                smoke.PlayAnimation(true, false);
                smoke.Layer = m_spriteList[(int)ShopType.Equipment].Layer + 0.1001f;
                smoke.lockLayer = true;

                float desiredTime = cs.Blit.RNG.get(755).RandomFloat(0.5f, 1.25f);
                float randomScale = cs.Blit.RNG.get(756).RandomFloat(0f, 0.1f);
                Tween.To(smoke, desiredTime - 0.2f, Ease.Quad.EaseOut, "delay", 0.2f, "Opacity", 0f);
                Tween.By(smoke, desiredTime, Ease.Back.EaseIn, "ScaleX", randomScale, "ScaleY", randomScale);
                Tween.By(smoke, desiredTime, Ease.Quad.EaseOut, "X", (float)cs.Blit.RNG.get(757).RandomInt(-randomXRange, randomXRange), "Y", (float)cs.Blit.RNG.get(758).RandomInt(-randomYRange, 0));
                Tween.AddEndHandlerToLastTween(smoke, "StopAnimation", new Object[] { });
                Tween.By(smoke, desiredTime - 0.1f, Ease.Quad.EaseOut, "Rotation", (float)cs.Blit.RNG.get(759).RandomInt(-140, 140));
            }
        }

        /// <summary>
        /// Refreshes the warmonger's hint first, so even an already visible warmonger gets current
        /// dialogue; the pop-in runs only if it was inactive.
        /// </summary>
        public void ActivateWarmonger()
        {
            // Uses the host's state regardless of who triggered the unlock.
            SetWarmongerDialogue(Game.PlayerManager.hostPlayer);
            ContainerObj warmongerContainer = m_spriteList[(int)ShopType.Warmonger];
            if (!warmongerContainer.Active)
            {
                m_hasWarmonger = true;
                warmongerContainer.Visible = true;
                warmongerContainer.Active = true;
                warmongerContainer.Scale = Vector2.Zero;
                warmongerContainer.Y += 10;

                Tween.To(warmongerContainer, 0.25f, Ease.Back.EaseOut, "delay", 0.25f, "ScaleX", 2, "ScaleY", 2);
                Tween.By(warmongerContainer, 0.25f, Ease.Back.EaseOut, "delay", 0.25f, "Y", -10);

                // Reuses the four-puff smoke of the skill tree.
                Tween.RunFunction(0f + 0.25f, this, "ActivateSkillTree2", warmongerContainer.Position + new Vector2(0, -20));
            }
        }

        /// <summary>
        /// Opens the portal at 30 frames per second, then ActivatePortal2 switches it to a 20
        /// frames per second loop.
        /// </summary>
        public void ActivatePortal()
        {
            BrawlerContainerObj portal = m_spriteList[(int)ShopType.Portal];
            if (!portal.Active)
            {
                portal.Visible = true;
                portal.Active = true;
                // AnimationSpeed is seconds per frame, so 1/30 is faster than the 1/20 loop.
                portal.AnimationSpeed = 1 / 30f;
                portal.PlayAnimationThenFunction("PortalOpenStart", "PortalOpenEnd", this, "ActivatePortal2");
            }
        }
        /// <summary>
        /// Called when the opening animation ends.
        /// </summary>
        public void ActivatePortal2()
        {
            ContainerObj portal = m_spriteList[(int)ShopType.Portal];
            portal.AnimationSpeed = 1 / 20f;
            portal.PlayAnimation("PortalLoopStart", "PortalLoopEnd", true, false);
        }

        /// <summary>
        /// Instruments pop-in, reusing the equipment rack's eight-puff smoke.
        /// </summary>
        public void ActivateInstruments()
        {
            ContainerObj instruments = m_spriteList[(int)ShopType.Instruments];
            if (!instruments.Active)
            {
                instruments.Visible = true;
                instruments.Active = true;
                instruments.Scale = Vector2.Zero;
                instruments.Y += 10;

                Tween.To(instruments, 0.25f, Ease.Back.EaseOut, "delay", 0.25f, "ScaleX", 2, "ScaleY", 2);
                Tween.By(instruments, 0.25f, Ease.Back.EaseOut, "delay", 0.25f, "Y", -10);

                Tween.RunFunction(0f + 0.25f, this, "ActivateEquipment2", instruments.Position + new Vector2(0, -20));
            }
        }

        /// <summary>
        /// Places up to four players around the map prop's centre and moves the camera.
        /// </summary>
        private void PositionPlayersAroundMap()
        {
            PlayerObj hostPlayer = null;
            // Uses the centre of the map prop's absolute bounds as the anchor.
            Vector2 center = m_spriteList[(int)ShopType.Map].AbsBounds.Center;
            PlayerManager pm = Game.PlayerManager;
            for (int i = 0; i < pm.activePlayerArray_count; i++)
            {
                PlayerObj player = pm.activePlayerArray[i];
                PlayerClassObj playerClass = player.currentPlayerClass;
                if (player.isHost)
                    hostPlayer = player;
                playerClass.Opacity = 1f;
                playerClass.CancelBlink();
                // Slots by array order: two players above-left and above-right (±100, -30), two
                // below (±40, +50); a fifth player, if any, keeps its position.
                switch (i)
                {
                    case 0: playerClass.Position = center + new Vector2(-100, -30); break;
                    case 1: playerClass.Position = center + new Vector2(-40, 50); break;
                    case 2: playerClass.Position = center + new Vector2(40, 50); break;
                    case 3: playerClass.Position = center + new Vector2(100, -30); break;
                }
            }

            // With one or two players the camera follows the host; with three or four it centres
            // on the map so everyone is in view.
            if (Game.PlayerManager.activePlayerArray_count < 3)
                Camera.Position = hostPlayer.currentPlayerClass.Position;
            else
                Camera.Position = center;
            // Keeps the camera inside the level bounds after the jump.
            ConstrainCamera();
        }

        /// <summary>
        /// Clears shared context state and stops camp sounds before leaving, then resets each
        /// player's per-visit flags.
        /// </summary>
        public override void OnExit()
        {
            // Static reset on ContextSensitiveObj, so no stale context carries into the next
            // screen.
            ContextSensitiveObj.NetReset();
            StopCampfire();
            GameController.soundManager.StopEvent(m_portalEvent, FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            PlayerManager pm = Game.PlayerManager;
            for (int i = 0; i < pm.activePlayerArray_count; i++)
            {
                PlayerObj player = pm.activePlayerArray[i];
                player.currentPlayerClass.triggerRDisabled = false;
                // In single player both of the player's classes have triggerRDisabled cleared, not
                // only the active one.
                if (Game.PlayerManager.isSinglePlayer && player.GetOtherClass() != null)
                    player.GetOtherClass().triggerRDisabled = false;
                player.justDied = false;
                player.currentPlayerClass.StopAllActions();
            }

            base.OnExit();
        }

        /// <summary>
        /// After a death, leaving the camp first shows the retry dialog and pauses the screen, and
        /// the normal exit is skipped.
        /// </summary>
        protected override void ExitStage()
        {
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            if (hostPlayer.justDied)
            {
                m_displayRetryDialog = true;
                PauseScreen();
                return;
            }

            base.ExitStage();
        }

        /// <summary>
        /// Retry Yes: reloads the last played stage; if no stage is stored, leaves the normal way.
        /// </summary>
        private void LoadLastStage()
        {
            string lastStage = Game.ScreenManager.lastStagePlayed;
            // Both null and empty strings count as no last stage.
            if (lastStage != "" && lastStage != null)
                Game.ScreenManager.LoadScreen(lastStage, hostControllerIndex);
            else
                base.ExitStage();
        }

        /// <summary>
        /// Leaves for the map, unless the host still owes a warmonger conversation, in which case
        /// that dialogue runs and the method returns.
        /// </summary>
        public void LoadMap()
        {
            PlayerObj player = Game.PlayerManager.hostPlayer;
            // The test flag skips the checks and goes straight to the exit at the bottom.
            if (player != null && !GlobalEV.DISABLE_WARMONGER_DIALOGUE_TEST)
            {
                // Level exactly 0 forces the unlock speech; -1 does not match any branch, so the
                // exit goes ahead, which is the state LoadNewGamePlus sets.
                if (player.GetSkillLevel(SkillType.Prometheus_All) == 0)
                {
                    if (!m_warmongerSystemMessageDisplayed)
                    {
                        m_warmongerSystemMessageDisplayed = true;
                        // The system message shows for 3 seconds after a 0.5 s delay; the flag is
                        // cleared at 3.5 s so the message can be queued again.
                        Tween.RunFunction(0.5f, this, "DisplayMessageText", "LOC_ID_TUTORIAL_FORCE_UNLOCK_PROMETHEUS", 3);
                        Tween.RunFunction(0.5f + 3, this, "WarmongerSystemMessageComplete");
                    }
                    // The dialogue runs on every blocked attempt, even while the message is still
                    // up.
                    m_warmongerForceUnlockDialogue.RunDialogue(Game, player.controllerIndex, "");
                    return;
                }
                else if (player.GetSkillLevel(SkillType.Prometheus_All) >= 1 && !player.warmongerTutorialComplete)
                {
                    // Second gate: warmonger unlocked but its intro not yet heard.
                    if (!m_warmongerSystemMessageDisplayed)
                    {
                        m_warmongerSystemMessageDisplayed = true;
                        Tween.RunFunction(0.5f, this, "DisplayMessageText", "LOC_ID_TUTORIAL_FORCE_TALK_PROMETHEUS", 3);
                        Tween.RunFunction(0.5f + 3, this, "WarmongerSystemMessageComplete");
                    }
                    m_warmongerForceTalkDialogue.RunDialogue(Game, player.controllerIndex, "");
                    return;
                }
                else if (player.GetSkillLevel(SkillType.Prometheus_All) >= 1 && player.GetStageState("Level_W05_TitanBoss_01") == StageState.Beaten
                    && !player.warmongerSpeech2Complete)
                {
                    if (!m_warmongerSystemMessageDisplayed)
                    {
                        m_warmongerSystemMessageDisplayed = true;
                        Tween.RunFunction(0.5f, this, "DisplayMessageText", "LOC_ID_TUTORIAL_FORCE_TALK_PROMETHEUS2", 3);
                        Tween.RunFunction(0.5f + 3, this, "WarmongerSystemMessageComplete");
                    }
                    m_warmongerForceTalkDialogue2.RunDialogue(Game, player.controllerIndex, "");
                    return;
                }

                // Transition sound plays before the base exit starts.
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Transitions/sfx_fe_transition_to_lvlselect");
                base.ExitStage();
            }
            else
            {
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Transitions/sfx_fe_transition_to_lvlselect");
                base.ExitStage();
            }
        }

        /// <summary>
        /// Tween callback that ends the cooldown set in LoadMap.
        /// </summary>
        public void WarmongerSystemMessageComplete()
        {
            m_warmongerSystemMessageDisplayed = false;
        }


        /// <summary>
        /// Map dialog No: unpauses and hides the dialog.
        /// </summary>
        private void CancelLoadMap()
        {
            UnpauseScreen();
            m_displayEnterMapDialog = false;
        }

        /// <summary>
        /// Swap dialog Yes: closes any open shop first so no menu keeps input locked, then opens
        /// the loadout screen.
        /// </summary>
        public void LoadCharSelect()
        {
            CloseAllShops();
            // Offline it overlays the loadout screen locally; online a zero-delay RunFunction
            // calls LoadScreen on Net.sm with the bootstrap loadout screen type.
            if (!BlitNet.Online)
            {
                UnpauseScreen();
                Game.ScreenManager.DisplayScreen(ScreenType.Loadout, hostControllerIndex);
            }
            else
                Tween.RunFunction(0f, Net.sm, "LoadScreen", ScreenType.BootstrapLoadoutScreen, "", hostControllerIndex);
            m_displaySwapCharDialog = false;
        }

        /// <summary>
        /// Unpauses only when offline, matching RunCampFire, which pauses only when offline.
        /// </summary>
        private void CancelLoadCharSelect()
        {
            if (!BlitNet.Online)
                UnpauseScreen();
            m_displaySwapCharDialog = false;
        }

        /// <summary>
        /// First new-game-plus Yes: hands over to the second confirmation and hides the first.
        /// </summary>
        private void DisplayNewGamePlusConfirm()
        {
            m_displayNewGamePlusConfirmDialog = true;
            m_newGamePlusConfirmDialogObj.Display();
            m_displayNewGamePlusDialog = false;
        }

        /// <summary>
        /// Second Yes: resets the host's stage states and story flags, bumps the new-game-plus
        /// count and loads the opening cutscene.
        /// </summary>
        public void LoadNewGamePlus()
        {
            // Unpause only offline, mirroring RunPortal2.
            if (!BlitNet.Online)
                UnpauseScreen();
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            if (hostPlayer != null)
            {
                // Stage states, Prometheus and rosetta stones are reset, but skills, gold and
                // equipment are not touched here.
                hostPlayer.ResetAllStageStates();
                hostPlayer.newGamePlusCount++;
                // Setting Prometheus_All to -1 lets LoadMap exit without forcing the warmonger
                // unlock speech.
                hostPlayer.SetSkillLevel(SkillType.Prometheus_All, -1);
                hostPlayer.ResetRosettaStones();
                // The cutscene name is stored as currentStage and also passed to LoadScreen below.
                hostPlayer.currentStage = "Cutscene_W01_GameIntro_01";
                hostPlayer.currentMap = "Map_World_01";
                hostPlayer.act1Seen = false;
                hostPlayer.act2Seen = false;
                hostPlayer.act3Seen = false;
                hostPlayer.act4Seen = false;
                hostPlayer.act5Seen = false;
                hostPlayer.act6Seen = false;
                hostPlayer.act7Seen = false;
                hostPlayer.act8Seen = false;
                hostPlayer.act9Seen = false;
                hostPlayer.act10Seen = false;
                hostPlayer.loadLevelFromAct = false;
                hostPlayer.checkpointTransitionZoneTag = "";
                hostPlayer.checkpointStageName = "";
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Cut Scenes/Intro/sfx_cutscene_intro_start");
                Game.ScreenManager.LoadScreen("Cutscene_W01_GameIntro_01", hostControllerIndex);
            }
            m_displayNewGamePlusConfirmDialog = false;
        }

        /// <summary>
        /// Shared No for both new-game-plus dialogs.
        /// </summary>
        private void CancelNewGamePlus()
        {
            if (!BlitNet.Online)
                UnpauseScreen();
            // The flags are cleared only when BlitNet.Lobby.IsMaster is true.
            if (BlitNet.Lobby.IsMaster)
            {
                m_displayNewGamePlusDialog = false;
                m_displayNewGamePlusConfirmDialog = false;
            }
        }

        /// <summary>
        /// Shows all four sleeping NPCs, then hides each class that an active player is using, and
        /// in single player also the player's second class.
        /// </summary>
        public void RefreshCampfire()
        {
            m_engineer.Visible = true;
            m_fighter.Visible = true;
            m_sniper.Visible = true;
            m_tank.Visible = true;

            // Only active players hide a sprite, so unused classes keep sleeping by the fire.
            PlayerManager pm = Game.PlayerManager;
            for (int i = 0; i < pm.activePlayerArray_count; i++)
            {
                PlayerObj player = pm.activePlayerArray[i];
                GetClassSprite(player.firstSwappableClassType).Visible = false;
                if (Game.PlayerManager.isSinglePlayer)
                    GetClassSprite(player.secondSwappableClassType).Visible = false;
            }
        }

        /// <summary>
        /// Moves the skill-tree prop to a frame proportional to the host's highest class level;
        /// with upgradePurchased it plays the pillar effect, otherwise it changes frame at once.
        /// </summary>
        public void UpdateSkillTreeShopkeep(bool upgradePurchased)
        {
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;

            if (hostPlayer != null)
            {
                SpriteObj sheets = m_spriteList[(int)ShopType.SkillTree].GetChildAt(1) as SpriteObj;
                // The engineer's total class skill level count is used as the 100% mark for every
                // class.
                int totalSkillTreeSkills = SkillEV.GetTotalClassSkillLevels(ClassType.Engineer);

                int maxClassLevel = 0;
                // Casts 1 to 4 to ClassType, so those four values are assumed to be the playable
                // classes.
                for (int i = 1; i < 5; i++)
                {
                    int classLevel = hostPlayer.GetClassLevel((ClassType)i);
                    if (classLevel > maxClassLevel)
                        maxClassLevel = classLevel;
                }

                int totalFrames = sheets.TotalFrames;
                // Ratio of best class level to the maximum; for example level 10 of 20 gives 0.5.
                float percentage = (float)maxClassLevel / (float)totalSkillTreeSkills;
                // Frame = (totalFrames-1)·ratio + 1, truncated and clamped to 1..totalFrames; with
                // 5 frames and ratio 0.5 that is 4·0.5+1 = 3.
                int stepsToTake = (int)MathHelper.Clamp(((totalFrames - 1) * percentage) + 1, 1, totalFrames);

                // Acts only when the frame changes, so repeated calls after a purchase do not
                // replay the pillar.
                if (m_previousSkillTreeFrame != stepsToTake)
                {
                    m_previousSkillTreeFrame = stepsToTake;
                    // A result of 1 is recorded but no frame change is issued.
                    if (m_previousSkillTreeFrame != 1)
                    {
                        if (upgradePurchased)
                            TeleportPillarAnimation(m_spriteList[(int)ShopType.SkillTree], stepsToTake);
                        else
                            TeleportChangeFrame(m_spriteList[(int)ShopType.SkillTree], stepsToTake);
                    }
                }
            }
        }

        /// <summary>
        /// Shows each treasury trophy child whose name, after its first underscore, is a SkillType
        /// the host owns at level above 0.
        /// </summary>
        public void UpdateTreasury()
        {
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;

            if (hostPlayer != null)
            {
                BrawlerContainerObj trophyContainer = m_spriteList[(int)ShopType.Treasury];
                // Child 0 is skipped, as in Initialize.
                for (int i = 1; i < trophyContainer.NumChildren; i++)
                {
                    SpriteObj spriteObj = trophyContainer.GetChildAt(i) as SpriteObj;
                    spriteObj.Visible = false;
                    string tag = spriteObj.spriteName;
                    // For a sprite named "Prefix_Foo" the tag becomes "Foo"; names that do not
                    // parse as a SkillType stay hidden.
                    tag = tag.Substring(tag.IndexOf("_") + 1);
                    SkillType skillType;
                    if (Enum.TryParse<SkillType>(tag, out skillType))
                    {
                        if (hostPlayer.GetSkillLevel(skillType) > 0)
                            spriteObj.Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Same frame logic as UpdateSkillTreeShopkeep, driven by the most equipment bought for any
        /// one class out of 12.
        /// </summary>
        public void UpdateEquipmentRack(bool upgradePurchased)
        {
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;

            if (hostPlayer != null)
            {
                // 12 purchases map to the last frame.
                int maxPurchased = 12;
                int maxEquipmentGotten = 0;
                int totalFrames = m_spriteList[(int)ShopType.Equipment].TotalFrames;

                for (int i = 1; i < 5; i++)
                {
                    int classEquipments = hostPlayer.GetClassEquipmentPurchased((ClassType)i);
                    if (classEquipments > maxEquipmentGotten)
                        maxEquipmentGotten = classEquipments;
                }

                // With 4 frames and 6 purchases: 3·0.5+1 = 2.5, truncated to frame 2.
                float percentage = (float)maxEquipmentGotten / (float)maxPurchased;
                int stepsToTake = (int)MathHelper.Clamp(((totalFrames - 1) * percentage) + 1, 1, totalFrames);

                if (m_previousEquipmentFrame != stepsToTake)
                {
                    m_previousEquipmentFrame = stepsToTake;
                    if (m_previousEquipmentFrame != 1)
                    {
                        if (upgradePurchased)
                            TeleportPillarAnimation(m_spriteList[(int)ShopType.Equipment], stepsToTake);
                        else
                            TeleportChangeFrame(m_spriteList[(int)ShopType.Equipment], stepsToTake);
                    }
                }
            }
        }

        /// <summary>
        /// Pushes each player out of any visible sleeping NPC by the minimum translation distance
        /// between their ellipses.
        /// </summary>
        public void UpdateCampfireCollisions()
        {
            PlayerManager pm = Game.PlayerManager;
            for (int i = 0; i < pm.activePlayerArray_count; i++)
            {
                PlayerObj player = pm.activePlayerArray[i];
                PlayerClassObj playerClass = player.currentPlayerClass;
                // The ellipse is centred on the NPC's shadow; it is moved even for hidden NPCs but
                // only tested when the NPC is visible.
                m_collisionEllipse.position = m_engineer.Position + m_engineer.shadowOffset;
                if (m_engineer.Visible)
                {
                    CDGEllipse playerEllipse = playerClass.collisionEllipse;
                    if (playerEllipse.Intersects(m_collisionEllipse))
                        playerClass.Position += playerClass.collisionEllipse.MTD(m_collisionEllipse);
                }

                m_collisionEllipse.position = m_fighter.Position + m_fighter.shadowOffset;
                if (m_fighter.Visible)
                {
                    CDGEllipse playerEllipse = playerClass.collisionEllipse;
                    if (playerEllipse.Intersects(m_collisionEllipse))
                        playerClass.Position += playerClass.collisionEllipse.MTD(m_collisionEllipse);
                }

                m_collisionEllipse.position = m_tank.Position + m_tank.shadowOffset;
                if (m_tank.Visible)
                {
                    CDGEllipse playerEllipse = playerClass.collisionEllipse;
                    if (playerEllipse.Intersects(m_collisionEllipse))
                        playerClass.Position += playerClass.collisionEllipse.MTD(m_collisionEllipse);
                }

                m_collisionEllipse.position = m_sniper.Position + m_sniper.shadowOffset;
                if (m_sniper.Visible)
                {
                    CDGEllipse playerEllipse = playerClass.collisionEllipse;
                    if (playerEllipse.Intersects(m_collisionEllipse))
                        playerClass.Position += playerClass.collisionEllipse.MTD(m_collisionEllipse);
                }
            }
        }

        /// <summary>
        /// Sends input to the first open dialog, in order swap, retry, map, new game plus,
        /// confirmation; otherwise each player's input goes to their open radio, skill tree,
        /// equipment or treasury menu, or to their character.
        /// </summary>
        public override void HandleInput()
        {
            // Exits at once when that check returns true; no other input is handled that frame.
            if (CheckLastLocalClientLeaveAsk()) return;

            displayCursor = false;

            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            // Only the host controls the retry, map and new-game-plus dialogs; the swap dialog
            // listens to the player who used the campfire.
            if (m_displaySwapCharDialog)
                m_swapCharDialogObj.HandleInput(m_swapCharPlayerController.inputMap);
            else if (m_displayRetryDialog)
                m_retryDialogObj.HandleInput(hostPlayer.inputMap);
            else if (m_displayEnterMapDialog)
                m_enterMapDialogObj.HandleInput(hostPlayer.inputMap);
            else if (m_displayNewGamePlusDialog)
                m_newGamePlusDialogObj.HandleInput(hostPlayer.inputMap);
            else if (m_displayNewGamePlusConfirmDialog)
                m_newGamePlusConfirmDialogObj.HandleInput(hostPlayer.inputMap);
            else
            {
                PlayerManager pm = Game.PlayerManager;
                for (int i = 0; i < pm.activePlayerArray_count; i++)
                {
                    PlayerObj player = pm.activePlayerArray[i];
                    // Menus are chosen by playerIndex, so each player has their own instance.
                    SkillTreeObj skillTree = m_skillTreeObjList[player.playerIndex];
                    EquipmentShopObj equipmentShop = m_equipmentObjList[player.playerIndex];
                    TreasuryShopObj treasuryShop = m_treasuryObjList[player.playerIndex];

                    // Pause opens Options for gamepad users at any time; keyboard users get it
                    // only when none of their menus is open and the radio is closed or held by
                    // another player.
                    if (player.inputMap.JustPressed(PlayerAction.Pause, BrawlerMap.Locking.LOCK_IGNORE))
                    {
                        // Don't want to open options if the radio menu is open
                        if (!player.inputMap.useKeyboard ||
                            (player.inputMap.useKeyboard && !skillTree.Active && !equipmentShop.Active && !treasuryShop.Active && (!m_radioMenuObj.Active || (m_radioMenuObj.Active && m_radioMenuObj.player != player))))
                        {
                            Game.ScreenManager.DisplayScreen(ScreenType.Options, player.controllerIndex);
                            return;
                        }
                    }

                    // The prompt flag is cleared each frame and turned back on by
                    // UpdateCollisionCheck while the player stands in a trigger.
                    player.displayInputIcon = false;
                    if (m_radioMenuObj.Active && m_radioMenuObj.player == player)
                        m_radioMenuObj.HandleInput();
                    else if (skillTree.Active)
                        skillTree.HandleInput();
                    else if (equipmentShop.Active)
                        equipmentShop.HandleInput();
                    else if (treasuryShop.Active)
                        treasuryShop.HandleInput();
                    else
                    {
                        // Only free-roaming players can act; a player whose context is not active
                        // has their context object cleared.
                        player.currentPlayerClass.HandleInput();
                        if (!player.contextObjActive)
                            player.contextObj = null;
                    }
                }
            }

            // The secret sequence is checked even while a dialog is open.
            HandleSecretInput();

            // Debug input runs only when no player is active.
            if (Game.PlayerManager.numActivePlayers == 0)
                HandleDebugInput();
        }

        /// <summary>
        /// Matches the host's presses against m_monolithSecretArray while they are playing an
        /// instrument; all seven in order queue the secret monolith 1.5 seconds later.
        /// </summary>
        private void HandleSecretInput()
        {
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            if (hostPlayer != null)
            {
                // Stopping the instrument resets progress.
                if (hostPlayer.currentPlayerClass.playingInstrument)
                {
                    float sequenceTotal = m_monolithSecretArray.Length;
                    if (m_secretInputIndex < sequenceTotal)
                    {
                        // controllerIndex - 1 clamped to 0..3; for example controller 1 reads pad
                        // One and out-of-range values are held at the ends.
                        PlayerIndex playerIndex = (PlayerIndex)MathHelper.Clamp(hostPlayer.controllerIndex - 1, 0, 3);
                        if (Game.InputManager.AnyButtonJustPressed(playerIndex) ||
                            Game.InputManager.AnyKeyJustPressed() ||
                            (hostPlayer.useKeyboard && Game.InputManager.AnyMousePressed()))
                        {
                            PlayerAction inputSequence = m_monolithSecretArray[m_secretInputIndex];
                            // Only Menu_Left, Menu_Right, Menu_Up and Menu_Down have alternates,
                            // and none appear in the shown sequence, so for it the alternate stays
                            // null.
                            PlayerAction? inputDPadEquivalent = GetDPadEquivalent(inputSequence);

                            bool success = false;
                            success = hostPlayer.inputMap.JustPressed(inputSequence, BrawlerMap.Locking.LOCK_IGNORE);
                            if (!success && inputDPadEquivalent != null)
                                success = hostPlayer.inputMap.JustPressed(inputDPadEquivalent.Value, BrawlerMap.Locking.LOCK_IGNORE);

                            // Any button that is not the expected one restarts from index 0
                            // without being tested as a first step; for example SpellA at step 3,
                            // where SpellB is expected, leaves the index at 0, not 1.
                            if (success)
                                m_secretInputIndex++;
                            else
                                m_secretInputIndex = 0;

                            // After the seventh correct press the reveal is queued and the index
                            // resets, so the sequence can be entered again.
                            if (m_secretInputIndex >= sequenceTotal)
                            {
                                Tween.RunFunction(1.5f, this, "DisplaySecretMonolith");
                                m_secretInputIndex = 0;
                            }
                        }
                    }
                }
                else
                    m_secretInputIndex = 0;
            }
        }

        /// <summary>
        /// Tween-callable wrapper so the reveal can be delayed with RunFunction.
        /// </summary>
        public void DisplaySecretMonolith()
        {
            Secrets.DisplaySecretMonolith();
        }

        /// <summary>
        /// Maps a menu direction to its alternate binding; every other action maps to null.
        /// </summary>
        private PlayerAction? GetDPadEquivalent(PlayerAction action)
        {
            switch (action)
            {
                case PlayerAction.Menu_Left: return PlayerAction.Menu_AltLeft;
                case PlayerAction.Menu_Right: return PlayerAction.Menu_AltRight;
                case PlayerAction.Menu_Up: return PlayerAction.Menu_AltUp;
                case PlayerAction.Menu_Down: return PlayerAction.Menu_AltDown;
                default: return null;
            }
        }

        /// <summary>
        /// While paused only the mouse base position is updated; otherwise players heal, NPC
        /// animations tick, triggers and NPC collisions are checked, the base update runs and the
        /// labels bob.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            // Pausing stops healing, triggers and animations together, which RunCampFire and
            // RunPortal2 rely on offline.
            if (IsPaused)
            {
                UpdateMouseBasePosition();
                return;
            }

            PlayerManager pm = Game.PlayerManager;
            for (int i = 0; i < pm.activePlayerArray_count; i++)
            {
                PlayerObj player = pm.activePlayerArray[i];
                PlayerClassObj playerClass = player.currentPlayerClass;
                // Living characters regain 10 health per second; for example 0.5 s adds 5.
                if (!playerClass.IsKilled)
                    playerClass.CurrentHealth += (10 * elapsedSeconds);
            }

            // After each peek the counter is re-armed with a new 5–15 second delay.
            if (m_warmongerPeekCounter > 0)
            {
                m_warmongerPeekCounter -= elapsedSeconds;
                if (m_warmongerPeekCounter <= 0)
                {
                    m_spriteList[(int)ShopType.Warmonger].PlayAnimation("EyeOpenStart", "EyeOpenEnd", false, false);
                    m_warmongerPeekCounter = cs.Blit.RNG.get(760).RandomInt(5, 15);
                }
            }
            // Once the one-shot peek ends the idle loop resumes.
            if (!m_spriteList[(int)ShopType.Warmonger].IsAnimating)
            {
                m_spriteList[(int)ShopType.Warmonger].PlayAnimation("IdleStart", "IdleEnd", true, false);
            }
            m_spriteManager.Update(elapsedSeconds);
            m_textManager.Update(elapsedSeconds);

            // The counter runs only between plays, so the wait starts after the animation
            // finishes; the new wait is 1–4 seconds.
            if (!m_skillNPC.IsAnimating)
            {
                m_skillNPCAnimCounter -= elapsedSeconds;
                if (m_skillNPCAnimCounter <= 0)
                {
                    m_skillNPCAnimCounter = cs.Blit.RNG.get(761).RandomFloat(1f, 4f);
                    m_skillNPC.PlayAnimation(false, false);
                }
            }

            // Triggers and collisions are resolved before base.Update moves objects, so prompts
            // reflect positions from the end of the last frame.
            UpdateCollisionCheck();
            UpdateCampfireCollisions();
            base.Update(elapsedSeconds);
            UpdateExclamations(elapsedSeconds);
        }

        /// <summary>
        /// Counts one icon per player class that can afford and unlock at least one more skill,
        /// then lays out the row; in single player the player's second class can add a second icon.
        /// </summary>
        public void RefreshSkillTreePlayerIcons()
        {
            int numIcons = 0;
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;

            PlayerManager pm = Game.PlayerManager;
            for (int i = 0; i < pm.activePlayerArray_count; i++)
            {
                PlayerObj player = pm.activePlayerArray[i];
                int playerGold = player.goldCollected;

                bool iconAdded = false;
                bool iconAddedSingle = false;
                // Skill data index j doubles as the SkillType value; scanning stops adding for a
                // class once iconAdded is set, but the loop keeps running through all skills.
                for (int j = 0; j < SkillEV.SkillData.Count; j++) // Controlling player's class
                {
                    SkillData skillData = SkillEV.SkillData[j];
                    if (skillData.classType == player.currentClassType && !iconAdded)
                    {
                        int currentSkillLevel = player.GetSkillLevel((SkillType)j);
                        int maxLevel = skillData.maxLevel;

                        // With Base_Skills_All the level caps rise: 14 becomes 20 and 3 becomes 6;
                        // other caps are unchanged.
                        if (hostPlayer.GetSkillLevel(SkillType.Base_Skills_All) > 0)
                        {
                            switch (maxLevel)
                            {
                                case 14: maxLevel += 6; break; // Primary skill
                                case 3: maxLevel += 3; break; // Special skill
                            }
                        }

                        // Discount = -15 per total skill level - 120; a negative total is treated
                        // as 0 with no -120. For example, total level 10 gives -270.
                        int totalPlayerLevel = player.GetTotalSkillLevel();
                        int discountMinZeroNum = -120;
                        if (totalPlayerLevel < 0)
                        {
                            discountMinZeroNum = 0;
                            totalPlayerLevel = 0;
                        }

                        // Clamped at -4000, reached from total level 259 upward (-15·259 - 120 =
                        // -4005).
                        int totalSkillDiscount = -15 * totalPlayerLevel + discountMinZeroNum;
                        // Cost = base + 115·classLevel + costAppreciation·level +
                        // scalingAppreciation·level². Example: base 200, class 3, appreciation 50,
                        // scaling 10, level 2 gives 200+345+100+40 = 685, or 415 with the -270
                        // discount.
                        int costFromPlayerLevel = (int)(115f * player.GetClassLevel(player.currentClassType));
                        int costFromSkillLevel = (skillData.costAppreciation * currentSkillLevel);
                        if (totalSkillDiscount < -4000)
                            totalSkillDiscount = -4000;
                        if (hostPlayer != null && hostPlayer.GetSkillLevel(SkillType.Shop_All) < 1)
                            totalSkillDiscount = 0;
                        // Squared term grows fastest; at level 5 with scaling 10 it adds 250.
                        int costFromSkillUpgrades = (skillData.scalingAppreciation * currentSkillLevel * currentSkillLevel);
                        int skillCost = (int)(skillData.cost + costFromPlayerLevel + costFromSkillLevel + costFromSkillUpgrades);
                        int discountedSkillCost = skillCost + totalSkillDiscount;
                        // Counted only if the skill has a positive cost, is affordable after
                        // discount and is below its cap.
                        if (skillData.cost > 0 && skillCost > 0 && discountedSkillCost <= playerGold && currentSkillLevel < maxLevel) // Player has enough money
                        {
                            // A skill already at level above 0 counts at once; a level-0 skill
                            // counts only if the skill tree says it is not locked for this player.
                            bool lockSkillTreeIcon = true;
                            if (currentSkillLevel > 0)
                            {
                                lockSkillTreeIcon = false;
                            }
                            if (lockSkillTreeIcon)
                            {
                                SkillTreeObj skillTree = m_skillTreeObjList[player.playerIndex];
                                lockSkillTreeIcon = skillTree.IsSkillLocked((SkillType)j, player);
                            }
                            if (lockSkillTreeIcon == false)
                            {
                                SpriteObj sprite = m_skillsPlayerIcons.GetChildAt(numIcons) as SpriteObj;
                                sprite.ChangeSprite("CampIcon_" + player.currentClassType);
                                numIcons++;
                                iconAdded = true;
                            }
                        }
                    }

                    // Same calculation for the player's other class in single player, using that
                    // class's level for the 115 term.
                    if (Game.PlayerManager.isSinglePlayer && !iconAddedSingle && skillData.classType == player.GetOtherClassType()) // Second class
                    {
                        int currentSkillLevel = player.GetSkillLevel((SkillType)j);
                        int maxLevel = skillData.maxLevel;

                        if (hostPlayer.GetSkillLevel(SkillType.Base_Skills_All) > 0)
                        {
                            switch (maxLevel)
                            {
                                case 14:
                                    maxLevel += 6; // Primary skill
                                    break;
                                case 3:
                                    maxLevel += 3; // Special skill
                                    break;
                            }
                        }

                        // The discount uses the player's total skill level, shared by both
                        // classes.
                        int totalPlayerLevel = player.GetTotalSkillLevel();
                        int discountMinZeroNum = -120;
                        if (totalPlayerLevel < 0)
                        {
                            discountMinZeroNum = 0;
                            totalPlayerLevel = 0;
                        }

                        int totalSkillDiscount = -15 * totalPlayerLevel + discountMinZeroNum;
                        int costFromPlayerLevel = (int)(115f * player.GetClassLevel(player.GetOtherClassType()));
                        int costFromSkillLevel = (skillData.costAppreciation * currentSkillLevel);
                        if (totalSkillDiscount < -4000)
                            totalSkillDiscount = -4000;
                        if (hostPlayer != null && hostPlayer.GetSkillLevel(SkillType.Shop_All) < 1)
                            totalSkillDiscount = 0;
                        int costFromSkillUpgrades = (skillData.scalingAppreciation * currentSkillLevel * currentSkillLevel);
                        int skillCost = (skillData.cost + costFromPlayerLevel + costFromSkillLevel + costFromSkillUpgrades);
                        int discountedSkillCost = skillCost + totalSkillDiscount;
                        if (skillData.cost > 0 && skillCost > 0 && discountedSkillCost <= playerGold && currentSkillLevel < maxLevel) // Player has enough money
                        {
                            bool lockSkillTreeIcon = true;
                            if (currentSkillLevel > 0)
                            {
                                lockSkillTreeIcon = false;
                            }
                            if (lockSkillTreeIcon)
                            {
                                SkillTreeObj skillTree = m_skillTreeObjList[player.playerIndex];
                                lockSkillTreeIcon = skillTree.IsSkillLocked((SkillType)j, player);
                            }
                            if (lockSkillTreeIcon == false)
                            {
                                SpriteObj sprite = m_skillsPlayerIcons.GetChildAt(numIcons) as SpriteObj;
                                sprite.ChangeSprite("CampIcon_" + player.GetOtherClassType());
                                numIcons++;
                                iconAddedSingle = true;
                            }
                        }
                    }
                }
            }

            // All icon slots are laid out; those at index numIcons and above are hidden.
            float iconWidth = 42;
            for (int i = 0; i < m_skillsPlayerIcons.NumChildren; i++)
            {
                int localNumIcons = numIcons;
                SpriteObj playerIcon = m_skillsPlayerIcons.GetChildAt(i) as SpriteObj;
                PositionPlayerIcon(playerIcon, localNumIcons, iconWidth, i);
            }
        }

        /// <summary>
        /// Counts one icon per class with an equipment blueprint that is new and unseen, or owned
        /// and affordable; in multiplayer only the current class is scanned, in single player both
        /// classes.
        /// </summary>
        public void RefreshEquipmentShopPlayerIcons()
        {
            int numIcons = 0;

            PlayerManager pm = Game.PlayerManager;
            for (int i = 0; i < pm.activePlayerArray_count; i++)
            {
                PlayerObj player = pm.activePlayerArray[i];
                int playerGold = player.goldCollected;

                bool iconAdded = false;
                bool iconAddedSingle = false;
                for (int j = 0; j < EquipmentEV.EquipmentData.Count; j++)
                {
                    // Multiplayer skips other classes and breaks once the current class has an
                    // icon.
                    if (!Game.PlayerManager.isSinglePlayer)
                    {
                        if (EquipmentEV.EquipmentData[j].classType == player.currentClassType)
                        {
                            if (iconAdded == true)
                                break;
                        }
                        else
                            continue;
                    }
                    else
                    {
                        // Single player breaks when both classes have an icon and skips entries
                        // for other classes or for a class that already has one.
                        if (iconAdded == true && iconAddedSingle == true)
                            break;
                        else if ((EquipmentEV.EquipmentData[j].classType != player.currentClassType && EquipmentEV.EquipmentData[j].classType != player.GetOtherClassType()) ||
                            (EquipmentEV.EquipmentData[j].classType == player.currentClassType && iconAdded != false) || (EquipmentEV.EquipmentData[j].classType == player.GetOtherClassType() && iconAddedSingle != false))
                            continue;
                    }

                    // Equipment data index j doubles as the EquipmentType value.
                    EquipmentState equipmentState = player.GetEquipmentState((EquipmentType)j);
                    if (equipmentState == EquipmentState.BlueprintOwnedButNotSeen)
                    {
                        if (iconAdded != true || iconAddedSingle != true)
                        {
                            SpriteObj sprite = m_equipmentPlayerIcons.GetChildAt(numIcons) as SpriteObj;
                            sprite.ChangeSprite("CampIcon_" + EquipmentEV.EquipmentData[j].classType);
                            numIcons++;
                            if (EquipmentEV.EquipmentData[j].classType == player.currentClassType)
                                iconAdded = true;
                            else
                                iconAddedSingle = true;
                        }
                    }
                    else
                    {
                        // Owned blueprints count only when the player can pay the price below.
                        if (equipmentState == EquipmentState.BlueprintOwned)
                        {
                            if (iconAdded != true || iconAddedSingle != true)
                            {
                                int totalPurchased = player.GetTotalEquipmentPurchased();
                                int thisTypePurchase = player.GetClassEquipmentPurchased(EquipmentEV.EquipmentData[j].classType);
                                // Price = 125 + 125 per piece bought in total (the per-class term
                                // is multiplied by 0); with 3 bought that is 500.
                                float equipmentCost = 125f + (0f * thisTypePurchase) + (125f * totalPurchased);
                                equipmentCost = (int)equipmentCost;
                                if (equipmentCost > 0 && equipmentCost <= playerGold)
                                {
                                    SpriteObj sprite = m_equipmentPlayerIcons.GetChildAt(numIcons) as SpriteObj;
                                    sprite.ChangeSprite("CampIcon_" + EquipmentEV.EquipmentData[j].classType);
                                    numIcons++;
                                    if (EquipmentEV.EquipmentData[j].classType == player.currentClassType)
                                        iconAdded = true;
                                    else
                                        iconAddedSingle = true;
                                }
                            }
                        }
                    }
                }
            }

            // Same layout as the skill icons, 42 pixels apart.
            float iconWidth = 42;
            for (int i = 0; i < m_equipmentPlayerIcons.NumChildren; i++)
            {
                int localNumIcons = numIcons;
                SpriteObj playerIcon = m_equipmentPlayerIcons.GetChildAt(i) as SpriteObj;
                PositionPlayerIcon(playerIcon, localNumIcons, iconWidth, i);
            }
        }

        /// <summary>
        /// Shows one host icon, or two in single player, when any classless skill is at level 0
        /// with a cost of 0 or more.
        /// </summary>
        public void RefreshTrophyShelfPlayerIcons()
        {
            int numIcons = 0;
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;

            if (hostPlayer != null)
            {
                bool iconAdded = false;
                for (int j = 0; j < SkillEV.SkillData.Count; j++) // Controlling player's class
                {
                    SkillData skillData = SkillEV.SkillData[j];
                    // Only the first such skill adds icons; iconAdded blocks the rest.
                    if (skillData.classType == ClassType.None && !iconAdded)
                    {
                        int currentSkillLevel = hostPlayer.GetSkillLevel((SkillType)j);

                        // A level of 0 with a non-negative cost counts; -1 does not.
                        if (currentSkillLevel == 0 &&
                            skillData.cost >= 0)
                        {
                            SpriteObj sprite = m_treasuryPlayerIcons.GetChildAt(numIcons) as SpriteObj;
                            sprite.ChangeSprite("CampIcon_" + hostPlayer.currentClassType);
                            numIcons++;

                            // Single player adds the host's second class as a second icon.
                            if (Game.PlayerManager.isSinglePlayer)
                            {
                                sprite = m_treasuryPlayerIcons.GetChildAt(numIcons) as SpriteObj;
                                sprite.ChangeSprite("CampIcon_" + hostPlayer.GetOtherClassType());
                                numIcons++;
                            }
                            iconAdded = true;
                        }
                    }
                }
            }

            float iconWidth = 42;
            for (int i = 0; i < m_treasuryPlayerIcons.NumChildren; i++)
            {
                int localNumIcons = numIcons;
                SpriteObj playerIcon = m_treasuryPlayerIcons.GetChildAt(i) as SpriteObj;
                PositionPlayerIcon(playerIcon, localNumIcons, iconWidth, i);
            }
        }

        /// <summary>
        /// Gives each monolith one centred icon until its read flag stage is Beaten, then none.
        /// </summary>
        public void RefreshMonolithPlayerIcons()
        {
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            if (hostPlayer != null)
            {
                for (int i = 0; i < 4; i++)
                {
                    BrawlerContainerObj iconContainer = null;
                    string stageString = "";

                    switch (i)
                    {
                        case 0: iconContainer = m_monolith1PlayerIcons; stageString = m_spriteList[(int)ShopType.Monolith1].Tag; break;
                        case 1: iconContainer = m_monolith2PlayerIcons; stageString = m_spriteList[(int)ShopType.Monolith2].Tag; break;
                        case 2: iconContainer = m_monolith3PlayerIcons; stageString = m_spriteList[(int)ShopType.Monolith3].Tag; break;
                        case 3: iconContainer = m_monolith4PlayerIcons; stageString = m_spriteList[(int)ShopType.Monolith4].Tag; break;
                    }

                    // The read key is the tag with "_Monolith" replaced by "_MonolithRead", the
                    // same key RunMonolithDialogue sets to Beaten.
                    stageString = stageString.Replace("_Monolith", "_MonolithRead");
                    int numIcons = 0;
                    float iconWidth = 42;
                    StageState iconReadState = hostPlayer.GetStageState(stageString);
                    // Any state other than Beaten counts as unread.
                    if (iconReadState != StageState.Beaten)
                        numIcons++;

                    for (int j = 0; j < iconContainer.NumChildren; j++)
                    {
                        SpriteObj iconSprite = iconContainer.GetChildAt(j) as SpriteObj;
                        PositionPlayerIcon(iconSprite, numIcons, iconWidth, j);
                    }
                }
            }
        }

        /// <summary>
        /// True if any child of the container is visible.
        /// </summary>
        public bool PlayerIconsVisible(BrawlerContainerObj playerContainer)
        {
            for (int i = 0; i < playerContainer.NumChildren; i++)
            {
                if (playerContainer.GetChildAt(i).Visible)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Re-runs each icon pass; skill and equipment icons are skipped until those props are
        /// unlocked, while treasury, monolith and host-only icons always refresh.
        /// </summary>
        public void RefreshAllPlayerIcons()
        {
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            if (hostPlayer != null)
            {
                if (hostPlayer.skillTreeUnlocked)
                    RefreshSkillTreePlayerIcons();
                // Gated on GetSkillAmount, not GetSkillLevel as in OnEnter.
                if (hostPlayer.GetSkillAmount(SkillType.Equipment_All) > 0)
                    RefreshEquipmentShopPlayerIcons();
            }
            RefreshTrophyShelfPlayerIcons();
            RefreshMonolithPlayerIcons();
            RefreshHostOnlyIcon();
        }

        /// <summary>
        /// Shows the first numIcons slots centred on 0 and hides the rest.
        /// </summary>
        private void PositionPlayerIcon(SpriteObj playerIcon, int numIcons, float iconWidth, int index)
        {
            if (index < numIcons)
            {
                playerIcon.Visible = true;
                playerIcon.Y = 0;
                // x = (n-1)·(-w/2) + w·index; with 3 icons of width 42 that gives -42, 0 and 42.
                float firstSpace = (numIcons - 1) * (-iconWidth / 2);
                float nextSpace = iconWidth * index;
                playerIcon.X = firstSpace + nextSpace;
            }
            else
                playerIcon.Visible = false;
        }

        /// <summary>
        /// Advances every prop timer and places each label and icon row above its prop, bobbing by
        /// sin(time·10).
        /// </summary>
        public void UpdateExclamations(float elapsedSeconds)
        {
            // Timers grow without reset; OnEnter calls this with 0 so labels are placed before the
            // first frame.
            for (int i = 0; i < m_elapsedTimeList.Count; i++)
            {
                m_elapsedTimeList[i] = elapsedSeconds + m_elapsedTimeList[i];
            }

            // At 10 radians per second one bob takes about 0.63 s; most rows move ±2 pixels, the
            // treasury ±4.
            float speed = 10f;
            float range = 2;

            m_treasuryHostOnlyText.Position = m_spriteList[(int)ShopType.Treasury].Position + new Vector2(0, -175);
            // Host-only treasury text and treasury icons use the treasury timer and a 4-pixel
            // range.
            m_treasuryHostOnlyText.Y += (float)Math.Sin(m_elapsedTimeList[(int)ShopType.Treasury] * speed) * 4f;

            m_changePartyText.Position = m_spriteList[(int)ShopType.Campfire].Position + new Vector2(0, -85);
            m_changePartyText.Y += (float)Math.Sin(m_elapsedTimeList[(int)ShopType.Campfire] * speed) * range;

            // The map and portal labels sit 5 or 10 pixels higher in multiplayer to make room for
            // their extra host-only line.
            if (Game.PlayerManager.isSinglePlayer)
                m_goToMapText.Position = m_spriteList[(int)ShopType.Map].Position + new Vector2(0, -105);
            else
                m_goToMapText.Position = m_spriteList[(int)ShopType.Map].Position + new Vector2(0, -110);
            m_goToMapText.Y += (float)Math.Sin(m_elapsedTimeList[(int)ShopType.Map] * speed) * range;

            if (Game.PlayerManager.isSinglePlayer)
                m_newGamePlusText.Position = m_spriteList[(int)ShopType.Portal].Position + new Vector2(0, -115);
            else
                m_newGamePlusText.Position = m_spriteList[(int)ShopType.Portal].Position + new Vector2(0, -125);
            m_newGamePlusText.Y += (float)Math.Sin(m_elapsedTimeList[(int)ShopType.Portal] * speed) * range;

            m_equipmentPlayerIcons.Position = m_spriteList[(int)ShopType.Equipment].Position + new Vector2(22, -110);
            m_equipmentPlayerIcons.Y += (float)Math.Sin(m_elapsedTimeList[(int)ShopType.Equipment] * speed) * range;

            m_skillsPlayerIcons.Position = m_spriteList[(int)ShopType.SkillTree].Position + new Vector2(0, -105);
            m_skillsPlayerIcons.Y += (float)Math.Sin(m_elapsedTimeList[(int)ShopType.SkillTree] * speed) * range;

            m_treasuryPlayerIcons.Position = m_spriteList[(int)ShopType.Treasury].Position + new Vector2(0, -185);
            m_treasuryPlayerIcons.Y += (float)Math.Sin(m_elapsedTimeList[(int)ShopType.Treasury] * speed) * 4f;

            // Shared height for the four monolith rows; Monolith2 is also shifted 5 pixels right.
            float exclamtionOffset = -135;
            m_monolith1PlayerIcons.Position = m_spriteList[(int)ShopType.Monolith1].Position + new Vector2(0, exclamtionOffset);
            m_monolith1PlayerIcons.Y += (float)Math.Sin(m_elapsedTimeList[(int)ShopType.Monolith1] * speed) * range;

            m_monolith2PlayerIcons.Position = m_spriteList[(int)ShopType.Monolith2].Position + new Vector2(5, exclamtionOffset);
            m_monolith2PlayerIcons.Y += (float)Math.Sin(m_elapsedTimeList[(int)ShopType.Monolith2] * speed) * range;

            m_monolith3PlayerIcons.Position = m_spriteList[(int)ShopType.Monolith3].Position + new Vector2(0, exclamtionOffset);
            m_monolith3PlayerIcons.Y += (float)Math.Sin(m_elapsedTimeList[(int)ShopType.Monolith3] * speed) * range;

            m_monolith4PlayerIcons.Position = m_spriteList[(int)ShopType.Monolith4].Position + new Vector2(0, exclamtionOffset);
            m_monolith4PlayerIcons.Y += (float)Math.Sin(m_elapsedTimeList[(int)ShopType.Monolith4] * speed) * range;
        }

        /// <summary>
        /// For each player, finds the first trigger rectangle containing their shadow and, if that
        /// prop is usable, sets their context object and input prompt.
        /// </summary>
        public void UpdateCollisionCheck()
        {
            PlayerManager pm = Game.PlayerManager;
            for (int j = 0; j < pm.activePlayerArray_count; j++)
            {
                PlayerObj player = pm.activePlayerArray[j];
                for (int i = 0; i < m_triggerRectList.Count; i++)
                {
                    // Remote players get a 20-pixel margin; local players are tested against the
                    // exact rectangle.
                    if (m_triggerRectList[i].ContainsMargin(player.currentPlayerClass.shadowPosition, player.IsLocal() ? 0f : 20f))
                    {
                        // Each case also checks that the prop is active, and shop cases also check
                        // that the player's own menu is closed.
                        switch (i)
                        {
                            case (int)ShopType.Campfire:
                                player.displayInputIcon = true;
                                player.contextObj = m_campFireContextObj;
                                break;
                            case (int)ShopType.Treasury:
                                TreasuryShopObj treasuryShop = m_treasuryObjList[player.playerIndex];
                                if (!treasuryShop.Active && m_spriteList[(int)ShopType.Treasury].Active)
                                {
                                    player.displayInputIcon = true;
                                    player.contextObj = m_treasuryContextObj;
                                }
                                break;
                            case (int)ShopType.Equipment:
                                EquipmentShopObj equipmentShop = m_equipmentObjList[player.playerIndex];
                                if (!equipmentShop.Active && m_spriteList[(int)ShopType.Equipment].Active)
                                {
                                    player.displayInputIcon = true;
                                    player.contextObj = m_equipmentContextObj;
                                }
                                break;
                            case (int)ShopType.SkillTree:
                                SkillTreeObj skillTreeShop = m_skillTreeObjList[player.playerIndex];
                                if (!skillTreeShop.Active && m_spriteList[(int)ShopType.SkillTree].Active)
                                {
                                    player.displayInputIcon = true;
                                    player.contextObj = m_skillTreeContextObj;
                                }
                                break;
                            case (int)ShopType.Warmonger:
                                if (m_hasWarmonger && m_spriteList[(int)ShopType.Warmonger].Active)
                                {
                                    player.displayInputIcon = true;
                                    player.contextObj = m_warmongerContextObj;
                                }
                                break;
                            // Map and portal need the host; others only get no prompt.
                            case (int)ShopType.Map: // Only the host will be able to leave
                                if (player.isHost)
                                {
                                    player.displayInputIcon = true;
                                    player.contextObj = m_mapContextObj;
                                }
                                break;
                            case (int)ShopType.Monolith1:
                                if (m_spriteList[(int)ShopType.Monolith1].Active)
                                {
                                    player.displayInputIcon = true;
                                    player.contextObj = m_monolith1ContextObj;
                                }
                                break;
                            case (int)ShopType.Monolith2:
                                if (m_spriteList[(int)ShopType.Monolith2].Active)
                                {
                                    player.displayInputIcon = true;
                                    player.contextObj = m_monolith2ContextObj;
                                }
                                break;
                            case (int)ShopType.Monolith3:
                                if (m_spriteList[(int)ShopType.Monolith3].Active)
                                {
                                    player.displayInputIcon = true;
                                    player.contextObj = m_monolith3ContextObj;
                                }
                                break;
                            case (int)ShopType.Monolith4:
                                if (m_spriteList[(int)ShopType.Monolith4].Active)
                                {
                                    player.displayInputIcon = true;
                                    player.contextObj = m_monolith4ContextObj;
                                }
                                break;
                            case (int)ShopType.Radio:
                                if (m_hasRadio && !m_radioMenuObj.isOn)
                                {
                                    player.displayInputIcon = true;
                                    player.contextObj = m_radioContextObj;
                                }
                                break;
                            case (int)ShopType.Portal:
                                if (player.isHost && m_spriteList[(int)ShopType.Portal].Active)
                                {
                                    player.displayInputIcon = true;
                                    player.contextObj = m_portalContextObj;
                                }
                                break;
                            case (int)ShopType.Instruments:
                                if (m_spriteList[(int)ShopType.Instruments].Active)
                                {
                                    player.displayInputIcon = true;
                                    player.contextObj = m_instrumentsContextObj;
                                }
                                break;
                        }
                        // The search stops at the first containing rectangle even if its case set
                        // nothing, so where rectangles overlap the lower ShopType wins.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Stops everyone's instrument, pauses offline, and opens the character-swap dialog for the
        /// player who used the fire.
        /// </summary>
        public void RunCampFire()
        {
            PlayerManager pm = Game.PlayerManager;
            for (int i = 0; i < pm.activePlayerArray_count; i++)
            {
                PlayerObj player = pm.activePlayerArray[i];
                if (player != null)
                    ResetInstrument(player);
            }

            // Online the screen keeps running while the dialog is up.
            if (!BlitNet.Online)
                PauseScreen();
            m_displaySwapCharDialog = true;
            // The swap dialog takes input from this stored player in HandleInput.
            PlayerObj controlPlayer = m_campFireContextObj.contextPlayer;
            m_swapCharPlayerController = controlPlayer;
            m_swapCharDialogObj.Display();
        }

        /// <summary>
        /// On the first treasury visit marks the tutorial done for all players, then starts the
        /// tutorial dialogue with the treasury menu queued behind it; later visits open the menu
        /// directly.
        /// </summary>
        public void RunTreasury()
        {
            PlayerObj player = m_treasuryContextObj.contextPlayer;
            ResetInstrument(player);
            // The host's flag decides whether the tutorial runs for everyone.
            if (!Game.PlayerManager.hostPlayer.treasuryTutorialComplete)
            {
                PlayerManager pm = Game.PlayerManager;
                for (int i = 0; i < pm.activePlayerArray_count; i++)
                    pm.activePlayerArray[i].treasuryTutorialComplete = true;

                // Zero-delay RunFunction puts the menu on the tween queue instead of opening it
                // within this call, before the dialogue starts.
                Tween.RunFunction(0f, this, "DisplayTreasury", player);
                m_dialogueTreasury.RunDialogue(Game, player.controllerIndex, "");
            }
            else
                DisplayTreasury(player);
        }

        /// <summary>
        /// First-entry skill tree unlock: marks it unlocked for every player, locks players idle,
        /// pans the camera to the prop, runs the tutorial dialogue and pans back.
        /// </summary>
        public void RunSkillTreeTutorial(PlayerObj hostPlayer)
        {
            if (!hostPlayer.skillTreeUnlocked)
            {
                PlayerManager pm = Game.PlayerManager;
                for (int i = 0; i < pm.activePlayerArray_count; i++)
                {
                    PlayerObj player = pm.activePlayerArray[i];
                    player.skillTreeTutorialComplete = true;
                    player.skillTreeUnlocked = true;
                }

                RefreshSkillTreePlayerIcons();
                // Both camera flags stay off until RunSkillTreeTutorialComplete, so nothing
                // overrides the tweened camera.
                disableCharacterCameraBounds = true;
                disableAllCameraLogic = true;

                // Players stay locked until the return pan ends.
                Game.PlayerManager.LockAllPlayersIdle();

                Vector2 originalCamPos = Camera.Position;

                ContainerObj skillTreeOrb = m_spriteList[(int)ShopType.SkillTree];
                // 1 s pan; the dialogue starts at 1.5 s and the return pan at 1.6 s.
                Tween.To(Camera, 1f, Ease.Quad.EaseInOut, "X", skillTreeOrb.X, "Y", skillTreeOrb.Y);
                // The original camera position is passed along so the return pan lands where the
                // camera began.
                Tween.RunFunction(0.4f + 1.2f, this, "RunSkillTreeTutorial2", originalCamPos);
                Tween.RunFunction(0.3f + 1.2f, m_dialogueSkillTree, "RunDialogue", Game, hostPlayer.controllerIndex, "");
            }
        }

        /// <summary>
        /// 0.5 s pan back, then RunSkillTreeTutorialComplete restores control.
        /// </summary>
        public void RunSkillTreeTutorial2(Vector2 originalCamPos)
        {
            Tween.To(Camera, 0.5f, Ease.Quad.EaseInOut, "X", originalCamPos.X, "Y", originalCamPos.Y);
            Tween.AddEndHandlerToLastTween(this, "RunSkillTreeTutorialComplete");
        }

        /// <summary>
        /// Undoes the locks from RunSkillTreeTutorial.
        /// </summary>
        public void RunSkillTreeTutorialComplete()
        {
            disableAllCameraLogic = false;
            disableCharacterCameraBounds = false;
            Game.PlayerManager.UnlockAllPlayersIdle();
        }

        /// <summary>
        /// Opens the skill tree for the player who used it, first playing the discount tutorial
        /// once when the host owns Shop_All.
        /// </summary>
        public void RunSkillTree()
        {
            PlayerObj player = m_skillTreeContextObj.contextPlayer;
            ResetInstrument(player);
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            // Only when the discount system is unlocked.
            if (hostPlayer != null && !hostPlayer.discountTutorialComplete && hostPlayer.GetSkillLevel(SkillType.Shop_All) > 0)
            {
                PlayerManager pm = Game.PlayerManager;
                for (int i = 0; i < pm.activePlayerArray_count; i++)
                    pm.activePlayerArray[i].discountTutorialComplete = true;

                Tween.RunFunction(0f, this, "DisplaySkillTree", player);
                m_discountTutorial.RunDialogue(Game, player.controllerIndex, "");
            }
            else
                DisplaySkillTree(player);
        }

        /// <summary>
        /// Same once-only tutorial pattern as RunTreasury, for equipment.
        /// </summary>
        public void RunEquipment()
        {
            PlayerObj player = m_equipmentContextObj.contextPlayer;
            ResetInstrument(player);
            if (!Game.PlayerManager.hostPlayer.equipmentTutorialComplete)
            {
                PlayerManager pm = Game.PlayerManager;
                for (int i = 0; i < pm.activePlayerArray_count; i++)
                    pm.activePlayerArray[i].equipmentTutorialComplete = true;

                Tween.RunFunction(0f, this, "DisplayEquipment", player);
                m_dialogueEquipment.RunDialogue(Game, player.controllerIndex, "");
            }
            else
                DisplayEquipment(player);
        }

        /// <summary>
        /// Each RunMonolithN passes its monolith's level tag and the interacting player to
        /// RunMonolithDialogue.
        /// </summary>
        public void RunMonolith1()
        {
            PlayerObj player = m_monolith1ContextObj.contextPlayer;
            string monolithString = m_spriteList[(int)ShopType.Monolith1].Tag;
            RunMonolithDialogue(monolithString, player);
        }

        public void RunMonolith2()
        {
            PlayerObj player = m_monolith2ContextObj.contextPlayer;
            string monolithString = m_spriteList[(int)ShopType.Monolith2].Tag;
            RunMonolithDialogue(monolithString, player);
        }

        public void RunMonolith3()
        {
            PlayerObj player = m_monolith3ContextObj.contextPlayer;
            string monolithString = m_spriteList[(int)ShopType.Monolith3].Tag;
            RunMonolithDialogue(monolithString, player);
        }

        public void RunMonolith4()
        {
            PlayerObj player = m_monolith4ContextObj.contextPlayer;
            string monolithString = m_spriteList[(int)ShopType.Monolith4].Tag;
            RunMonolithDialogue(monolithString, player);
        }

        /// <summary>
        /// Runs the monolith's dialogue with a section chosen from what the host has found, then
        /// marks it read for all players and refreshes the icons.
        /// </summary>
        private void RunMonolithDialogue(string monolithString, PlayerObj controllingPlayer)
        {
            // A tag without "Monolith" throws instead of reaching the enum parses below.
            if (!monolithString.Contains("Monolith"))
                throw new Exception("Wrong format for monolith");

            string promClueString = monolithString.Replace("_Monolith", "_PromClue");
            string promNoteString = monolithString.Replace("_Monolith", "_PromNote");
            // Parsing throws if either derived name is not a SkillType.
            SkillType promClueType = (SkillType)Enum.Parse(typeof(SkillType), promClueString);
            SkillType promNoteType = (SkillType)Enum.Parse(typeof(SkillType), promNoteString);

            // The dialogue class is "Brawler2D.Dialogue_" plus the tag; if no such class exists
            // nothing runs and the monolith is not marked read.
            Type type = Type.GetType("Brawler2D.Dialogue_" + monolithString);
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;

            if (hostPlayer != null && type != null)
            {
                IDialogueObj temp = Activator.CreateInstance(type) as IDialogueObj;

                // Both found plays "All", clue alone "Clue", otherwise "Note", including when
                // neither is found.
                if (hostPlayer.GetSkillLevel(promClueType) != -1 && hostPlayer.GetSkillLevel(promNoteType) != -1)
                {
                    temp.RunDialogue(Game, controllingPlayer.controllerIndex, "All");
                }
                else if (hostPlayer.GetSkillLevel(promClueType) != -1)
                {
                    temp.RunDialogue(Game, controllingPlayer.controllerIndex, "Clue");
                }
                else
                {
                    temp.RunDialogue(Game, controllingPlayer.controllerIndex, "Note");
                }

                // The read flag is set for all players, which clears this monolith's icon in
                // RefreshMonolithPlayerIcons.
                Game.PlayerManager.SetAllPlayerStageState(monolithString.Replace("_Monolith", "_MonolithRead"), StageState.Beaten, true, false, false);
                RefreshMonolithPlayerIcons();
            }
        }

        /// <summary>
        /// Plays the warmonger intro once, then the second speech once after the titan boss,
        /// otherwise the current hint dialogue.
        /// </summary>
        public void RunWarmongerDialogue()
        {
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            PlayerObj controllingPlayer = m_warmongerContextObj.contextPlayer;

            // After the intro the hint is reselected so the next visit has current text.
            if (hostPlayer != null && !hostPlayer.warmongerTutorialComplete)
            {
                PlayerManager pm = Game.PlayerManager;
                for (int i = 0; i < pm.activePlayerArray_count; i++)
                    pm.activePlayerArray[i].warmongerTutorialComplete = true;
                m_dialogueWarmonger.RunDialogue(Game, controllingPlayer.controllerIndex, "");
                SetWarmongerDialogue(Game.PlayerManager.hostPlayer);
            }
            else if (hostPlayer != null && hostPlayer.GetStageState("Level_W05_TitanBoss_01") == StageState.Beaten && !hostPlayer.warmongerSpeech2Complete)
            {
                // Second speech flag is set for all players, so it also stops LoadMap from forcing
                // this speech.
                PlayerManager pm = Game.PlayerManager;
                for (int i = 0; i < pm.activePlayerArray_count; i++)
                    pm.activePlayerArray[i].warmongerSpeech2Complete = true;
                m_dialogueWarmonger2.RunDialogue(Game, controllingPlayer.controllerIndex, "");
            }
            else if (m_currentWarmongerDialogue != null)
                m_currentWarmongerDialogue.RunDialogue(Game, controllingPlayer.controllerIndex, "");
            else
                Console.WriteLine("Cannot run warmonger dialogue as it is null");
        }

        /// <summary>
        /// Stops the user's instrument and gives them the radio.
        /// </summary>
        public void RunRadio()
        {
            PlayerObj player = m_radioContextObj.contextPlayer;
            ResetInstrument(player);
            m_radioMenuObj.ActivateRadio(player);
        }

        /// <summary>
        /// Radio talk loop, kept until StopRadioAnimation.
        /// </summary>
        public void AnimateRadio()
        {
            m_spriteList[(int)ShopType.Radio].PlayAnimation("TalkStart", "TalkEnd", true, false);
        }

        /// <summary>
        /// Idle range played without looping.
        /// </summary>
        public void StopRadioAnimation()
        {
            m_spriteList[(int)ShopType.Radio].PlayAnimation("IdleStart", "IdleEnd", false, false);
        }

        /// <summary>
        /// Runs the new-game-plus dialogue with the prompt dialog queued behind it; the host
        /// controller is always used.
        /// </summary>
        public void RunPortal()
        {
            Tween.RunFunction(0f, this, "RunPortal2");
            m_ngPlusDialogue.RunDialogue(Game, hostControllerIndex, "");
        }

        /// <summary>
        /// Pauses offline and shows the first new-game-plus dialog.
        /// </summary>
        public void RunPortal2()
        {
            if (!BlitNet.Online)
                PauseScreen();
            m_displayNewGamePlusDialog = true;
            m_newGamePlusDialogObj.Display();
        }

        /// <summary>
        /// Toggles playing for the player at the instruments: stops their character, then either
        /// stops playing or starts and shows the class's instrument on frame 2.
        /// </summary>
        public void PlayInstrument()
        {
            PlayerObj activePlayer = m_instrumentsContextObj.contextPlayer;
            activePlayer.currentPlayerClass.ResetPreviousAnimationState();
            activePlayer.currentPlayerClass.State = CharacterState.Idle;
            activePlayer.currentPlayerClass.CurrentSpeed = 0;

            // Using the instruments a second time stops playing.
            if (activePlayer.currentPlayerClass.playingInstrument)
            {
                ResetInstrument(activePlayer);
                return;
            }

            activePlayer.currentPlayerClass.playingInstrument = true;
            SpriteObj instrumentsIcon = null;
            // Children 1–4 are the engineer, fighter, sniper and tank instruments.
            switch (activePlayer.currentClassType)
            {
                case ClassType.Engineer:
                    instrumentsIcon = m_spriteList[(int)ShopType.Instruments].GetChildAt(1) as SpriteObj;
                    break;
                case ClassType.Fighter:
                    instrumentsIcon = m_spriteList[(int)ShopType.Instruments].GetChildAt(2) as SpriteObj;
                    break;
                case ClassType.Sniper:
                    instrumentsIcon = m_spriteList[(int)ShopType.Instruments].GetChildAt(3) as SpriteObj;
                    break;
                case ClassType.Tank:
                    instrumentsIcon = m_spriteList[(int)ShopType.Instruments].GetChildAt(4) as SpriteObj;
                    break;
            }
            // Frame 2 is the playing state and frame 1 the idle state set by ResetInstrument.
            instrumentsIcon.GoToFrame(2);
        }

        /// <summary>
        /// Clears playing for the player and returns their class's instrument to frame 1.
        /// </summary>
        public void ResetInstrument(PlayerObj player)
        {
            player.currentPlayerClass.playingInstrument = false;
            SpriteObj instrumentsIcon = null;
            switch (player.currentClassType)
            {
                case ClassType.Engineer:
                    instrumentsIcon = m_spriteList[(int)ShopType.Instruments].GetChildAt(1) as SpriteObj;
                    break;
                case ClassType.Fighter:
                    instrumentsIcon = m_spriteList[(int)ShopType.Instruments].GetChildAt(2) as SpriteObj;
                    break;
                case ClassType.Sniper:
                    instrumentsIcon = m_spriteList[(int)ShopType.Instruments].GetChildAt(3) as SpriteObj;
                    break;
                case ClassType.Tank:
                    instrumentsIcon = m_spriteList[(int)ShopType.Instruments].GetChildAt(4) as SpriteObj;
                    break;
            }
            instrumentsIcon.GoToFrame(1);
        }

        /// <summary>
        /// Opens the player's own skill tree for their current class.
        /// </summary>
        public void DisplaySkillTree(PlayerObj activePlayer)
        {
            SkillTreeObj skillTree = m_skillTreeObjList[activePlayer.playerIndex];

            activePlayer.currentPlayerClass.ResetStates(false);
            activePlayer.currentPlayerClass.PlayAnimation("StandStart", "StandEnd", true, false);
            skillTree.SetPlayer(activePlayer, activePlayer.currentClassType);
            skillTree.Active = true;
            // Input locks are set before OnEnter so the character ignores presses while the menu
            // is open.
            activePlayer.inputMap.SetAllLocks(true);
            skillTree.OnEnter();
        }

        /// <summary>
        /// Opens the player's equipment shop: resets cooldowns, in single player for both classes,
        /// and removes their turrets first.
        /// </summary>
        public void DisplayEquipment(PlayerObj activePlayer)
        {
            EquipmentShopObj equipmentShop = m_equipmentObjList[activePlayer.playerIndex];

            activePlayer.currentPlayerClass.ResetStates(false);
            activePlayer.currentPlayerClass.ResetCooldowns();
            if (Game.PlayerManager.isSinglePlayer)
                activePlayer.GetOtherClass().ResetCooldowns();
            // Turrets are destroyed on entering, so none keep acting while the shop is open.
            activePlayer.DestroyPlayerTurrets(true);
            equipmentShop.SetPlayer(activePlayer, activePlayer.currentClassType);
            equipmentShop.Active = true;
            activePlayer.inputMap.SetAllLocks(true);
            equipmentShop.OnEnter();
        }

        /// <summary>
        /// Opens the player's treasury menu.
        /// </summary>
        public void DisplayTreasury(PlayerObj activePlayer)
        {
            TreasuryShopObj trophyShop = m_treasuryObjList[activePlayer.playerIndex];

            activePlayer.currentPlayerClass.ResetStates(false);
            trophyShop.SetPlayer(activePlayer, activePlayer.currentClassType);
            trophyShop.Active = true;
            activePlayer.inputMap.SetAllLocks(true);
            trophyShop.OnEnter();
        }

        /// <summary>
        /// Closes every open shop of every player; treasury menus use their CloseSkillTree method.
        /// </summary>
        public void CloseAllShops()
        {
            foreach (EquipmentShopObj shop in m_equipmentObjList)
                if (shop.Active)
                    shop.CloseShop();
            foreach (SkillTreeObj skillTree in m_skillTreeObjList)
                if (skillTree.Active)
                    skillTree.CloseSkillTree();
            foreach (TreasuryShopObj treasury in m_treasuryObjList)
                if (treasury.Active)
                    treasury.CloseSkillTree();
        }

        /// <summary>
        /// After the base draw: world labels and icons, screen-space input icons, occlusion,
        /// foreground sprites and text, then the cursor and any open dialogs on top.
        /// </summary>
        public override void Draw(float elapsedSeconds)
        {
            // The radio menu is updated here, in Draw, only while the radio is unlocked.
            if (m_hasRadio)
                m_radioMenuObj.Update(elapsedSeconds);
            base.Draw(elapsedSeconds);

            // First pass uses the camera transform, so labels and icons move with the world.
            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null, Camera.TransformMatrix);

            // In multiplayer the host's class icon is drawn 40 pixels above the map label, and
            // above the portal label when the portal is active.
            if (!Game.PlayerManager.isSinglePlayer)
            {
                m_hostOnlyIcon.Position = m_goToMapText.Position;
                m_hostOnlyIcon.Y -= 40;
                m_hostOnlyIcon.Draw(Camera, elapsedSeconds);
            }
            m_changePartyText.Draw(Camera, elapsedSeconds);
            m_goToMapText.Draw(Camera, elapsedSeconds);
            if (m_spriteList[(int)ShopType.Portal].Active == true)
            {
                if (!Game.PlayerManager.isSinglePlayer)
                {
                    m_hostOnlyIcon.Position = m_newGamePlusText.Position;
                    m_hostOnlyIcon.Y -= 40;
                    m_hostOnlyIcon.Draw(Camera, elapsedSeconds);
                }
                m_newGamePlusText.Draw(Camera, elapsedSeconds);
            }

            m_skillsPlayerIcons.Draw(Camera, elapsedSeconds);

            // "NEW" appears under the skill icons when any slot is active and visible.
            bool newIconDrawn = false;
            for (int i = 0; i < m_skillsPlayerIcons.NumChildren; i++)
            {
                SpriteObj sprite = m_skillsPlayerIcons.GetChildAt(i) as SpriteObj;
                if (sprite.Active == true && sprite.Visible == true)
                {
                    newIconDrawn = true;
                    break;
                }
            }

            if (newIconDrawn)
            {
                m_newText.Position = m_skillsPlayerIcons.AbsPosition + new Vector2(0, 15);
                m_newText.Draw(Camera, elapsedSeconds);
            }

            // Treasury uses the gold "NEW TROPHY" marker instead.
            newIconDrawn = false;
            for (int i = 0; i < m_treasuryPlayerIcons.NumChildren; i++)
            {
                SpriteObj sprite = m_treasuryPlayerIcons.GetChildAt(i) as SpriteObj;
                if (sprite.Active == true && sprite.Visible == true)
                {
                    newIconDrawn = true;
                    break;
                }
            }

            if (newIconDrawn)
            {
                m_newTrophyIcon.Position = m_treasuryPlayerIcons.AbsPosition + new Vector2(0, 25);
                m_newTrophyIcon.Draw(Camera, elapsedSeconds);
            }

            newIconDrawn = false;

            m_equipmentPlayerIcons.Draw(Camera, elapsedSeconds);
            for (int i = 0; i < m_equipmentPlayerIcons.NumChildren; i++)
            {
                SpriteObj sprite = m_equipmentPlayerIcons.GetChildAt(i) as SpriteObj;
                if (sprite.Active == true && sprite.Visible == true)
                {
                    newIconDrawn = true;
                    break;
                }
            }

            if (newIconDrawn)
            {
                m_newText.Position = m_equipmentPlayerIcons.AbsPosition + new Vector2(0, 15);
                m_newText.Draw(Camera, elapsedSeconds);
            }

            // Each monolith shows a "NEW" label at every visible icon, and only while its monolith
            // is active.
            m_monolith1PlayerIcons.Draw(Camera, elapsedSeconds);
            if (m_monolith1PlayerIcons.Visible == true && m_monolith1PlayerIcons.Active == true && m_spriteList[(int)ShopType.Monolith1].Active)
            {
                for (int i = 0; i < m_monolith1PlayerIcons.NumChildren; i++)
                {
                    SpriteObj sprite = m_monolith1PlayerIcons.GetChildAt(i) as SpriteObj;
                    if (sprite.Active == true && sprite.Visible == true)
                    {
                        m_newText.Position = sprite.AbsPosition + new Vector2(0, 15);
                        m_newText.Draw(Camera, elapsedSeconds);
                    }
                }
            }

            m_monolith2PlayerIcons.Draw(Camera, elapsedSeconds);
            if (m_monolith2PlayerIcons.Visible == true && m_monolith2PlayerIcons.Active == true && m_spriteList[(int)ShopType.Monolith2].Active)
            {
                for (int i = 0; i < m_monolith2PlayerIcons.NumChildren; i++)
                {
                    SpriteObj sprite = m_monolith2PlayerIcons.GetChildAt(i) as SpriteObj;
                    if (sprite.Active == true && sprite.Visible == true)
                    {
                        m_newText.Position = sprite.AbsPosition + new Vector2(0, 15);
                        m_newText.Draw(Camera, elapsedSeconds);
                    }
                }
            }

            m_monolith3PlayerIcons.Draw(Camera, elapsedSeconds);
            if (m_monolith3PlayerIcons.Visible == true && m_monolith3PlayerIcons.Active == true && m_spriteList[(int)ShopType.Monolith3].Active)
            {
                for (int i = 0; i < m_monolith3PlayerIcons.NumChildren; i++)
                {
                    SpriteObj sprite = m_monolith3PlayerIcons.GetChildAt(i) as SpriteObj;
                    if (sprite.Active == true && sprite.Visible == true)
                    {
                        m_newText.Position = sprite.AbsPosition + new Vector2(0, 15);
                        m_newText.Draw(Camera, elapsedSeconds);
                    }
                }
            }

            m_monolith4PlayerIcons.Draw(Camera, elapsedSeconds);
            if (m_monolith4PlayerIcons.Visible == true && m_monolith4PlayerIcons.Active == true && m_spriteList[(int)ShopType.Monolith4].Active)
            {
                for (int i = 0; i < m_monolith4PlayerIcons.NumChildren; i++)
                {
                    SpriteObj sprite = m_monolith4PlayerIcons.GetChildAt(i) as SpriteObj;
                    if (sprite.Active == true && sprite.Visible == true)
                    {
                        m_newText.Position = sprite.AbsPosition + new Vector2(0, 15);
                        m_newText.Draw(Camera, elapsedSeconds);
                    }
                }
            }

            Camera.End();

            // Input icons are drawn without the camera transform, in screen space.
            if (!TrailerEV.hideInputIcons)
            {
                Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null);
                PlayerManager pm = Game.PlayerManager;
                for (int i = 0; i < pm.activePlayerArray_count; i++)
                    pm.activePlayerArray[i].DrawInputIcons(Camera, elapsedSeconds);
                Camera.End();
            }

            // Occlusion draws the open menus over the world before the foreground layers.
            DrawOcclusion(elapsedSeconds);
            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null);
            spriteManager.DrawFGObjects(Camera, elapsedSeconds);
            Camera.End();

            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null);
            textManager.Draw(Camera, elapsedSeconds);
            Camera.End();

            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null, Camera.TransformMatrix);
            Game.SpriteManager.DrawFGObjects(Camera, elapsedSeconds);
            Game.TextManager.Draw(Camera, elapsedSeconds);
            Camera.End();

            // Dialogs are drawn last in screen space so they cover everything else.
            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null);

            DrawCursor(elapsedSeconds);
            // Several dialogs can draw together; the confirmation draws before the first
            // new-game-plus dialog.
            if (m_displayRetryDialog) m_retryDialogObj.Draw(Camera, elapsedSeconds);
            if (m_displaySwapCharDialog) m_swapCharDialogObj.Draw(Camera, elapsedSeconds);
            if (m_displayEnterMapDialog) m_enterMapDialogObj.Draw(Camera, elapsedSeconds);
            if (m_displayNewGamePlusConfirmDialog) m_newGamePlusConfirmDialogObj.Draw(Camera, elapsedSeconds);
            if (m_displayNewGamePlusDialog) m_newGamePlusDialogObj.Draw(Camera, elapsedSeconds);
            Camera.End();
        }

        /// <summary>
        /// Draws soft light around each player into one target, the open menus into another, then
        /// composites the menus through the occlusion shader with the light target bound to texture
        /// slot 1.
        /// </summary>
        private void DrawOcclusion(float elapsedSeconds)
        {
            UpdateOcclusionList();

            // The original target is saved and restored before the composite.
            RenderTarget2D originalRT = Camera.currentRenderTarget;

            m_occlusionSprite.Scale = Vector2.One;
            m_occlusionSprite.Opacity = 0.35f;
            CDGRect originalBounds = m_occlusionSprite.SpriteBounds;

            // Draw lightsource rts
            Camera.GraphicsDevice.SetRenderTarget(m_occlusionLightSourceRT);
            // Cleared to transparent so the shader only sees this frame's light.
            Camera.GraphicsDevice.Clear(Color.Transparent);
            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null, Camera.TransformMatrix);
            foreach (GameObj lightSourceObj in m_occlusionObjList)
            {
                CDGRect bounds = lightSourceObj.AbsBounds;
                m_occlusionSprite.Position = bounds.Center;
                // Scaled to the object's bounds plus 100 pixels; a 60-wide object over a 200-wide
                // sprite gives scale 0.8.
                m_occlusionSprite.Scale = new Vector2((bounds.Width + 100) / originalBounds.Width, (bounds.Height + 100) / originalBounds.Height);
                m_occlusionSprite.Draw(Camera, elapsedSeconds);
            }
            Camera.End();

            // Draw occlusion rt
            Camera.GraphicsDevice.SetRenderTarget(m_occlusionRT);
            Camera.GraphicsDevice.Clear(Color.Transparent);
            // Menus are drawn back to front, without the camera transform.
            Camera.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null);
            foreach (SkillTreeObj skillTreeObj in m_skillTreeObjList)
            {
                if (skillTreeObj.Active)
                    skillTreeObj.Draw(Camera, elapsedSeconds);
            }
            foreach (EquipmentShopObj equipmentShopObj in m_equipmentObjList)
            {
                if (equipmentShopObj.Active)
                    equipmentShopObj.Draw(Camera, elapsedSeconds);
            }
            foreach (TreasuryShopObj treasuryShopObj in m_treasuryObjList)
            {
                if (treasuryShopObj.Active)
                    treasuryShopObj.Draw(Camera, elapsedSeconds);
            }
            if (m_radioMenuObj.isOn)
                m_radioMenuObj.Draw(Camera, elapsedSeconds);
            Camera.End();

            // Draw occlusion
            Game.shaderManager.Begin(ShaderType.Occlusion);
            // Back on the original target before drawing the composite.
            Camera.GraphicsDevice.SetRenderTargets(originalRT);
            // Slot 1 is the light texture for the shader; slot 0 is the occlusion target passed to
            // Draw.
            Camera.GraphicsDevice.Textures[1] = m_occlusionLightSourceRT;
            Camera.GraphicsDevice.SamplerStates[1] = SamplerState.LinearClamp;
            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, Game.shaderManager.GetShader(ShaderType.Occlusion));
            Camera.Draw(m_occlusionRT, Vector2.Zero, Color.White);
            Camera.End();
            Game.shaderManager.End();
        }

        /// <summary>
        /// Lights one object per active player, their current class.
        /// </summary>
        private void UpdateOcclusionList()
        {
            m_occlusionObjList.Clear();
            PlayerManager pm = Game.PlayerManager;
            for (int i = 0; i < pm.activePlayerArray_count; i++)
            {
                m_occlusionObjList.Add(pm.activePlayerArray[i].currentPlayerClass);
            }
        }

        /// <summary>
        /// Pillar teleport for a shop upgrade: a tall thin pillar and a bright pillar drop onto the
        /// prop, the frame changes at 0.25 s, and both dissolve at 0.5 s.
        /// </summary>
        public void TeleportPillarAnimation(BrawlerContainerObj sprite, int endFrame)
        {
            float screenBottom = sprite.AbsBounds.Bottom;

            BrawlerSpriteObj emptyPillar = Game.SpriteManager.GetLayeredSprite("General_SpawnPillarSmall_Sprite");
            // The last frame is used only to measure width, then the pillar returns to frame 1.
            emptyPillar.GoToFrame(emptyPillar.TotalFrames);
            // Width = prop width + 70 over the sprite width; a 100-wide prop over a 34-wide sprite
            // gives 5.
            float newScale = (sprite.AbsBounds.Width + 70) / emptyPillar.SpriteBounds.Width;
            emptyPillar.GoToFrame(1);
            emptyPillar.PlayAnimation("LoopStart", "LoopEnd", true, false);
            emptyPillar.PlayAnimationThenFunction("AppearStart", "AppearEnd", emptyPillar, "PlayAnimation", "LoopStart", "LoopEnd", true, false);
            // Y scale 2000 stretches the pillar far above the screen.
            emptyPillar.Scale = new Vector2(newScale, 2000);
            emptyPillar.Position = new Vector2(sprite.X, screenBottom);
            // Layered just above the prop, with the large pillar 0.001 higher still.
            emptyPillar.Layer = sprite.Layer + 0.005f;
            emptyPillar.disableAutoKill = true;
            emptyPillar.AnimationSpeed = 1 / 20f;
            emptyPillar.lockLayer = true;
            emptyPillar.isPixelSprite = true;

            BrawlerSpriteObj largePillar = Game.SpriteManager.GetLayeredSprite("General_SpawnPillar_Sprite");
            largePillar.PlayAnimationThenFunction("AppearStart", "AppearEnd", largePillar, "PlayAnimation", "LoopStart", "LoopEnd", true, false);
            largePillar.Scale = new Vector2(newScale, 2);
            largePillar.Position = emptyPillar.Position;
            largePillar.Layer = emptyPillar.Layer + 0.001f;
            largePillar.AnimationSpeed = 1 / 20f;
            largePillar.Y += 20;
            largePillar.disableAutoKill = true;
            largePillar.isPixelSprite = true;
            largePillar.lockLayer = true;

            // Sprites take 0.25 seconds to animate their way up
            // After the pillar collides with the sprite, we'd like the object they have teleported to appear
            // We need to hurry this along so that it looks as though it comes out of the middle of the light
            // by drawing the sprite just behind the top half of the pillar
            Tween.RunFunction(0.25f, this, "TeleportChangeFrame", sprite, endFrame);
            // Cleanup and particles after half a second.
            Tween.RunFunction(0.5f, this, "TeleportPillarAnimationComplete", sprite, emptyPillar, largePillar);
        }

        /// <summary>
        /// Sets the prop frame; also called directly when no pillar is wanted.
        /// </summary>
        public void TeleportChangeFrame(BrawlerContainerObj sprite, int endFrame)
        {
            sprite.GoToFrame(endFrame);
        }

        /// <summary>
        /// Dissolves both pillars upward and scatters 50 fading snowflakes inside the beam, from
        /// the camera top down to the prop.
        /// </summary>
        public void TeleportPillarAnimationComplete(BrawlerContainerObj sprite, BrawlerSpriteObj pillarSmall, BrawlerSpriteObj pillarLarge)
        {
            // Creation of particle effects
            CDGRect beamArea = new CDGRect(pillarLarge.AbsSpriteBounds.Left, Game.Camera.RelBounds.Top, pillarLarge.AbsSpriteBounds.Width, sprite.Y - Game.Camera.RelBounds.Top);

            // Dissipation
            pillarSmall.disableAutoKill = false;
            // disableAutoKill is cleared so the pillars can be removed after the reverse
            // animation.
            pillarSmall.PlayAnimation("AppearEnd", "AppearStart", false, false);
            Tween.By(pillarSmall, 0.25f, Tween.EaseNone, "Y", -1000);

            pillarLarge.disableAutoKill = false;
            pillarLarge.PlayAnimation("AppearEnd", "AppearStart", false, false);
            Tween.By(pillarLarge, 0.25f, Tween.EaseNone, "Y", -1000);

            // Each flake is destroyed by the SpriteManager when its fade ends.
            for (int i = 0; i < 50; i++)
            {
                BrawlerSpriteObj snowFlake = Game.SpriteManager.GetLayeredSprite("Effect_Snowflake02");
                snowFlake.Layer = sprite.Layer + 0.001f;
                snowFlake.lockLayer = true;
                snowFlake.disableAutoKill = true;
                snowFlake.Opacity = cs.Blit.RNG.get(762).RandomFloat(0.5f, 1f);
                snowFlake.Scale = new Vector2(cs.Blit.RNG.get(763).RandomFloat(0.2f, 0.5f));
                snowFlake.Rotation = cs.Blit.RNG.get(764).RandomFloat(0, 180);
                snowFlake.Position = new Vector2(cs.Blit.RNG.get(765).RandomFloat(beamArea.Left, beamArea.Right), cs.Blit.RNG.get(766).RandomFloat(beamArea.Top, beamArea.Bottom));

                Tween.By(snowFlake, cs.Blit.RNG.get(767).RandomFloat(1f, 1.5f), Tween.EaseNone, "Y", cs.Blit.RNG.get(768).RandomFloat(-20f, -10f));
                Tween.To(snowFlake, 0.5f, Tween.EaseNone, "delay", cs.Blit.RNG.get(769).RandomFloat(0.5f, 1f), "Opacity", 0);
                // The destroy handler goes on the fade tween just added.
                Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, snowFlake);
            }
        }

        /// <summary>
        /// Marks the mastery tutorial done for all players and runs it once.
        /// </summary>
        public void DisplayMasteryDialogue(PlayerObj hostPlayer)
        {
            if (!hostPlayer.masteryTutorialComplete)
            {
                PlayerManager pm = Game.PlayerManager;
                for (int i = 0; i < pm.activePlayerArray_count; i++)
                    pm.activePlayerArray[i].masteryTutorialComplete = true;

                m_masteryDialogue.RunDialogue(Game, hostPlayer.controllerIndex, "");
            }
        }

        /// <summary>
        /// Sets the host-only icon to the host's current class.
        /// </summary>
        public void RefreshHostOnlyIcon()
        {
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            if (hostPlayer != null)
                m_hostOnlyIcon.ChangeSprite("CampIcon_" + hostPlayer.currentClassType);
        }

        /// <summary>
        /// Guarded by IsDisposed, so a second call does nothing; disposes owned objects and nulls
        /// references before base.Dispose.
        /// </summary>
        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_skillNPC = null;

                m_changePartyText.Dispose();
                m_changePartyText = null;
                m_goToMapText.Dispose();
                m_goToMapText = null;
                m_newGamePlusText.Dispose();
                m_newGamePlusText = null;
                m_treasuryHostOnlyText.Dispose();
                m_treasuryHostOnlyText = null;

                m_newTrophyIcon.Dispose();
                m_newTrophyIcon = null;

                m_hostOnlyIcon.Dispose();
                m_hostOnlyIcon = null;

                // Prop slots are nulled; the level owns those objects.
                for (int i = 0; i < m_spriteList.Count; i++)
                {
                    m_spriteList[i] = null;
                }
                m_spriteList.Clear();
                m_spriteList = null;
                m_elapsedTimeList.Clear();
                m_elapsedTimeList = null;
                m_triggerRectList.Clear();
                m_triggerRectList = null;

                m_skillsPlayerIcons.Dispose();
                m_skillsPlayerIcons = null;
                m_treasuryPlayerIcons.Dispose();
                m_treasuryPlayerIcons = null;
                m_equipmentPlayerIcons.Dispose();
                m_equipmentPlayerIcons = null;
                m_monolith1PlayerIcons.Dispose();
                m_monolith1PlayerIcons = null;
                m_monolith2PlayerIcons.Dispose();
                m_monolith2PlayerIcons = null;
                m_monolith3PlayerIcons.Dispose();
                m_monolith3PlayerIcons = null;
                m_monolith4PlayerIcons.Dispose();
                m_monolith4PlayerIcons = null;

                m_sniper = null;
                m_tank = null;
                m_fighter = null;
                m_engineer = null;

                for (int i = 0; i < m_skillTreeObjList.Count; i++)
                {
                    m_skillTreeObjList[i].Dispose();
                    m_skillTreeObjList[i] = null;
                }
                m_skillTreeObjList.Clear();
                m_skillTreeObjList = null;

                for (int i = 0; i < m_equipmentObjList.Count; i++)
                {
                    m_equipmentObjList[i].Dispose();
                    m_equipmentObjList[i] = null;
                }
                m_equipmentObjList.Clear();
                m_equipmentObjList = null;

                for (int i = 0; i < m_treasuryObjList.Count; i++)
                {
                    m_treasuryObjList[i].Dispose();
                    m_treasuryObjList[i] = null;
                }
                m_treasuryObjList.Clear();
                m_treasuryObjList = null;

                m_radioMenuObj.Dispose();
                m_radioMenuObj = null;

                m_occlusionLightSourceRT.Dispose();
                m_occlusionLightSourceRT = null;
                m_occlusionRT.Dispose();
                m_occlusionRT = null;
                m_occlusionObjList.Clear();
                m_occlusionObjList = null;
                m_occlusionSprite.Dispose();
                m_occlusionSprite = null;

                m_retryDialogObj.Dispose();
                m_retryDialogObj = null;

                m_swapCharDialogObj.Dispose();
                m_swapCharDialogObj = null;

                m_enterMapDialogObj.Dispose();
                m_enterMapDialogObj = null;

                m_newGamePlusDialogObj.Dispose();
                m_newGamePlusDialogObj = null;

                m_swapCharPlayerController = null;

                m_newGamePlusConfirmDialogObj.Dispose();
                m_newGamePlusConfirmDialogObj = null;

                // Sounds stop at once, not faded, since the screen is going away.
                GameController.soundManager.StopEvent(m_campfireEvent, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_campfireEvent = null;
                GameController.soundManager.StopEvent(m_portalEvent, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_portalEvent = null;

                m_dialogueTreasury = null;
                m_dialogueEquipment = null;
                m_dialogueSkillTree = null;
                m_dialogueWarmonger = null;
                m_dialogueWarmonger2 = null;

                m_warmongerForceTalkDialogue = null;
                m_warmongerForceTalkDialogue2 = null;
                m_warmongerForceUnlockDialogue = null;

                m_dialoguePromGate = null;

                m_discountTutorial = null;

                m_spriteManager.Dispose();
                m_spriteManager = null;
                m_textManager.Dispose();
                m_textManager = null;
                m_newText.Dispose();
                m_newText = null;

                m_cat = null;
                m_dog = null;
                m_campFire = null;

                // Dispose dialogue objs
                m_warmongerGenericDialogue = null;
                m_currentWarmongerDialogue = null;

                // Dispose contextSensitiveObj
                DisposeHelper(m_campFireContextObj);
                m_campFireContextObj = null;
                DisposeHelper(m_mapContextObj);
                m_mapContextObj = null;
                DisposeHelper(m_treasuryContextObj);
                m_treasuryContextObj = null;
                DisposeHelper(m_equipmentContextObj);
                m_equipmentContextObj = null;
                DisposeHelper(m_skillTreeContextObj);
                m_skillTreeContextObj = null;
                DisposeHelper(m_monolith1ContextObj);
                m_monolith1ContextObj = null;
                DisposeHelper(m_monolith2ContextObj);
                m_monolith2ContextObj = null;
                DisposeHelper(m_monolith3ContextObj);
                m_monolith3ContextObj = null;
                DisposeHelper(m_monolith4ContextObj);
                m_monolith4ContextObj = null;
                DisposeHelper(m_radioContextObj);
                m_radioContextObj = null;
                DisposeHelper(m_warmongerContextObj);
                m_warmongerContextObj = null;
                DisposeHelper(m_portalContextObj);
                m_portalContextObj = null;
                DisposeHelper(m_instrumentsContextObj);
                m_instrumentsContextObj = null;

                m_masteryDialogue = null;

                m_ngPlusDialogue = null;

                // The secret sequence is cleared and dropped.
                Array.Clear(m_monolithSecretArray, 0, m_monolithSecretArray.Length);
                m_monolithSecretArray = null;

                // Base resources are released last.
                base.Dispose();
            }
        }

        /// <summary>
        /// Refreshes the text of every per-player menu after a language change.
        /// </summary>
        public override void RefreshTextObjs()
        {
            foreach (SkillTreeObj skillTreeObj in m_skillTreeObjList)
                skillTreeObj.RefreshTextObjs();

            foreach (EquipmentShopObj equipmentShopObj in m_equipmentObjList)
                equipmentShopObj.RefreshTextObjs();

            foreach (TreasuryShopObj treasuryShopObj in m_treasuryObjList)
                treasuryShopObj.RefreshTextObjs();

            // Re-reads the new-game-plus font sizes, which depend on language.
            m_newGamePlusDialogObj.SetDialogTextFontSize(LocaleBuilder.getResourceInt("LOC_UI_ID_CAMP_NEW_GAME_PLUS_CONFIRM_FONT_SIZE"));
            m_newGamePlusConfirmDialogObj.SetDialogTextFontSize(LocaleBuilder.getResourceInt("LOC_UI_ID_CAMP_NEW_GAME_PLUS_DOUBLE_CONFIRM_FONT_SIZE"));

            base.RefreshTextObjs();
        }
    }
}
