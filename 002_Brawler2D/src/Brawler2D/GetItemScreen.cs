/*
 * Shows a pop-up paper dossier for a piece of equipment or a trophy skill the host player has just
 * obtained, while every other screen and all tweens are paused. A caller sets either equipmentType
 * or trophyType before the screen is entered. OnEnter reads whichever one is set to fill the
 * titles, icon, class portrait and music sting, then PaperInAnimation slides the paper stack in
 * and chains the approval bar, the stamp and a screen shake through timed tween calls. Input is
 * ignored until PaperInAnimationComplete runs. Confirm or a mouse click then starts
 * OnExitTransition, which slides the papers off and removes the screen, and OnExit undoes the
 * pauses and stops the volume snapshot.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    class GetItemScreen : BrawlerScreen
    {
        /// <summary>
        /// Shared length of the rise and fade-in of the "approved for" text and the class name in
        /// ApprovedForAnimation.
        /// </summary>
        private const float PAPER_DROP_DURATION = 0.25f;

        /// <summary>
        /// Built from the "GetItem_Container" asset, whose prebuilt children supply the portrait,
        /// paper clip, stamp and approval bar at fixed indices; every text object and the icon are
        /// added to it in LoadContent.
        /// </summary>
        private ContainerObj m_documentContainer;
        private SpriteObj m_backPaper1, m_backPaper2, m_portrait, m_paperClip, m_stamp, m_approvedBar;
        private BrawlerSpriteObj m_icon;
        private SpriteObj m_iconBG;
        private BrawlerTextObj m_topSecretText, m_approvedForText, m_classText, m_titleText, m_itemTitleText, m_itemDescripText, m_itemEquipText;

        private EquipmentType m_equipmentType;
        /// <summary>
        /// Setting this clears equipmentType, so only one source is set at a time; OnEnter,
        /// SwapClass and Draw all branch on whether m_equipmentType is None.
        /// </summary>
        public SkillType trophyType
        {
            get { return m_trophyType; }
            set { m_trophyType = value; m_equipmentType = EquipmentType.None; }
        }
        /// <summary>
        /// Setting this clears trophyType; a value other than None makes the screen use the
        /// equipment tables instead of the skill tables.
        /// </summary>
        public EquipmentType equipmentType
        {
            get { return m_equipmentType; }
            set { m_equipmentType = value; m_trophyType = SkillType.None; }
        }

        private SkillType m_trophyType;
        /// <summary>
        /// True while the paper animations run; HandleInput returns early while it is set, so the
        /// screen cannot be closed mid-animation or closed twice.
        /// </summary>
        private bool m_isAnimating;

        /// <summary>
        /// Records whether SFX were already paused before this screen opened, so OnExit resumes
        /// them only if this screen paused them.
        /// </summary>
        private bool m_soundsAlreadyPaused;
        /// <summary>
        /// Snapshot event started in OnEnter and kept so OnExit can stop it.
        /// </summary>
        FMOD.Studio.EventInstance m_lowerVolSnapshot;

        public GetItemScreen(GameController game)
            : base(game)
        {
            m_screenType = ScreenType.GetItem;
            hasGlobalFade = true;
            m_displayControllingPlayer = true;
        }

        public override System.Collections.Generic.IEnumerable<object> LoadContent()
        {
            m_documentContainer = new ContainerObj("GetItem_Container");
            m_documentContainer.forceDraw = true;

            m_icon = new BrawlerSpriteObj("Equipment_EngineerAttackSemi_Sprite");
            m_icon.Scale = new Vector2(4f);
            m_icon.Position = new Vector2(70, 20);

            m_iconBG = new SpriteObj("SkillTree_IconBG_Sprite");
            m_iconBG.Scale = new Vector2(2.75f);
            m_iconBG.Position = m_icon.Position;
            m_iconBG.forceDraw = true;

            m_itemDescripText = new BrawlerTextObj("LoveYa35");
            m_itemDescripText.TextAlign = TextAlign.Center;
            m_itemDescripText.WidthAnchorAlign = WidthAlign.Center;
            m_itemDescripText.HeightAnchorAlign = HeightAlign.Top;
            m_itemDescripText.Text = "- description -";
            m_itemDescripText.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_ITEM_POPUP_DESCRIPTION_FONT_SIZE");
            m_itemDescripText.TextureColor = new Color(120, 111, 97);
            m_itemDescripText.WordWrap = 300;
            // Anchored at its top and placed 50 units below the icon, so wrapped lines (300 wide)
            // grow downward away from the icon.
            m_itemDescripText.Position = new Vector2(m_icon.X, m_icon.Y + 50);

            m_itemEquipText = new BrawlerTextObj("LoveYa35");
            m_itemEquipText.TextureColor = m_itemDescripText.TextureColor;
            m_itemEquipText.FontSize = 8f;
            m_itemEquipText.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.Bottom);
            m_itemEquipText.Position = new Vector2(-232, 135);
            m_itemEquipText.Text = LocaleBuilder.getString("LOC_ID_WRAPUP_EQUIPMENTINFO", m_itemEquipText);// "EQUIPMENT INFO";

            m_itemTitleText = new BrawlerTextObj("LoveYa35");
            m_itemTitleText.TextAlign = TextAlign.Center;
            m_itemTitleText.WidthAnchorAlign = WidthAlign.Center;
            m_itemTitleText.HeightAnchorAlign = HeightAlign.Bottom;
            m_itemTitleText.Text = "TITLE";
            m_itemTitleText.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_ITEM_POPUP_TITLE_FONT_SIZE");
            m_itemTitleText.TextureColor = new Color(235, 98, 39);
            m_itemTitleText.Position = new Vector2(70, -62);

            m_titleText = new BrawlerTextObj("AllertaStencil35");
            m_titleText.TextAlign = TextAlign.Center;
            m_titleText.WidthAnchorAlign = WidthAlign.Center;
            m_titleText.HeightAnchorAlign = HeightAlign.Bottom;
            m_titleText.Text = LocaleBuilder.getString("LOC_ID_ITEM_POPUP_EQUIPMENT_FOUND", m_titleText);
            m_titleText.FontSize = 14f;
            m_titleText.TextureColor = new Color(105, 98, 76);
            m_titleText.dropShadowOffset = new Vector2(1, 2);
            m_titleText.dropShadowColour = Color.Black * 0.25f;
            m_titleText.Y = -132;

            m_topSecretText = new BrawlerTextObj("LoveYa35");
            m_topSecretText.TextAlign = TextAlign.Center;
            m_topSecretText.WidthAnchorAlign = WidthAlign.Center;
            m_topSecretText.HeightAnchorAlign = HeightAlign.Bottom;
            m_topSecretText.Text = LocaleBuilder.getString("LOC_ID_ITEM_POPUP_TOP_SECRET", m_topSecretText);
            m_topSecretText.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_ITEM_POPUP_TOP_SECRET_FONT_SIZE");
            m_topSecretText.Rotation = -20;
            m_topSecretText.TextureColor = new Color(237, 222, 194);

            m_approvedForText = new BrawlerTextObj("LoveYa35");
            m_approvedForText.TextAlign = TextAlign.Left;
            m_approvedForText.WidthAnchorAlign = WidthAlign.Left;
            m_approvedForText.HeightAnchorAlign = HeightAlign.Bottom;
            m_approvedForText.Text = LocaleBuilder.getString("LOC_ID_ITEM_POPUP_APPROVED_FOR", m_approvedForText);
            m_approvedForText.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_ITEM_POPUP_APPROVED_FOR_FONT_SIZE");
            m_approvedForText.TextureColor = new Color(235, 98, 39);
            m_approvedForText.Position = new Vector2(-295, 93);

            m_classText = new BrawlerTextObj("Banger35");
            m_classText.TextAlign = TextAlign.Left;
            m_classText.WidthAnchorAlign = WidthAlign.Left;
            m_classText.HeightAnchorAlign = HeightAlign.Bottom;
            m_classText.Text = "ENGINEER";
            m_classText.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_ITEM_POPUP_CLASS_FONT_SIZE");
            // Places the class name 8 units right of the end of the "approved for" text and 2
            // units higher; it depends on that text's current width, so it is recomputed whenever
            // the font size or position changes.
            m_classText.Position = new Vector2(m_approvedForText.X + m_approvedForText.Bounds.Width + 8, m_approvedForText.Y - 2);

            m_backPaper1 = new SpriteObj("GetItem_PaperBG");
            m_backPaper1.TextureColor = new Color(75, 75, 75);
            m_backPaper1.Rotation = -8f;
            m_backPaper1.forceDraw = true;

            m_backPaper2 = new SpriteObj("GetItem_PaperBG");
            m_backPaper2.forceDraw = true;
            m_backPaper2.Rotation = 6f;
            m_backPaper2.TextureColor = new Color(120, 120, 120);

            // These indices refer to the container's prebuilt children and are read before
            // AddChildAt(1, ...) below inserts a child and shifts every later index, so the
            // lookups must stay ahead of the insertions.
            m_portrait = m_documentContainer.GetChildAt(1) as SpriteObj;
            m_paperClip = m_documentContainer.GetChildAt(2) as SpriteObj;
            m_stamp = m_documentContainer.GetChildAt(3) as SpriteObj;
            m_approvedBar = m_documentContainer.GetChildAt(5) as SpriteObj;

            m_documentContainer.AddChild(m_titleText);
            // Inserted at index 1, ahead of the prebuilt portrait and other children in the child
            // list, unlike the other texts, which are appended.
            m_documentContainer.AddChildAt(1, m_topSecretText);
            m_documentContainer.AddChild(m_itemDescripText);
            m_documentContainer.AddChild(m_iconBG);
            m_documentContainer.AddChild(m_icon);
            m_documentContainer.AddChild(m_itemTitleText);
            m_documentContainer.AddChild(m_approvedForText);
            m_documentContainer.AddChild(m_classText);
            m_documentContainer.AddChild(m_itemEquipText);

            // Runs the base loader and yields once per item it produces, so the caller can step
            // through loading.
            foreach (Object asset in base.LoadContent()) yield return null;
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void OnEnter()
        {
            base.OnEnter();
            // Font sizes are re-read from the locale resources on every entry, which also
            // repositions the class text for the new width.
            RefreshTextObjs();
            // Sampled before pausing; if SFX were already paused, this screen leaves them alone
            // both here and in OnExit.
            m_soundsAlreadyPaused = GameController.soundManager.sfxPaused;

            if (!m_soundsAlreadyPaused)
            {
                GameController.soundManager.PauseAllSFX();
            }

            m_isAnimating = false;
            Tween.PauseAll();
            Screen[] screenList = Game.ScreenManager.GetScreens();
            // Every screen except this one is paused; OnExit unpauses the same set.
            foreach (Screen screen in screenList)
            {
                if (screen != this)
                {
                    screen.PauseScreen();
                }
            }
            RunControllingPlayerAnimationIn();
            FadeScreen(0.25f, 0f, 0.5f);
            // Must run before PaperInAnimation, because those tweens move objects by relative
            // amounts; without the reset, offsets from the last showing would add up.
            ResetPositions();

            bool isStoneClue = false;
            if (m_equipmentType != EquipmentType.None)
            {
                EquipmentData equipmentData = EquipmentEV.EquipmentData[(int)m_equipmentType];
                m_icon.ChangeSprite(equipmentData.iconSpriteName);
                m_itemEquipText.Visible = true;
                m_itemTitleText.Text = LocaleBuilder.getString(equipmentData.titleLocID, m_itemTitleText);
                m_itemDescripText.Text = LocaleBuilder.getString(equipmentData.descripLocID, m_itemDescripText);

                m_titleText.Text = LocaleBuilder.getString("LOC_ID_ITEM_POPUP_EQUIPMENT_FOUND", m_titleText);
                m_itemEquipText.Text = LocaleBuilder.getString("LOC_ID_WRAPUP_EQUIPMENTINFO", m_itemEquipText);// "EQUIPMENT INFO";
            }
            else
            {
                // Trophy path: the icon scale is put back to 4 here because the crystal branches
                // below shrink it.
                SkillData skillData = SkillEV.SkillData[(int)m_trophyType];
                m_icon.ChangeSprite(skillData.iconName);
                m_icon.Scale = new Vector2(4f);
                m_itemEquipText.Visible = false;

                PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;

                if (hostPlayer != null)
                {
                    // Trophy kinds are told apart by substrings of the enum member name.
                    string trophyName = m_trophyType.ToString();
                    // Clue and note trophies come in pairs whose names differ only in "_PromClue"
                    // versus "_PromNote"; the paired member is found by swapping that suffix, and
                    // Enum.Parse throws if the partner name is not a SkillType member.
                    if (trophyName.Contains("_PromNote") || trophyName.Contains("_PromClue"))
                    {
                        isStoneClue = true;
                        SkillType clueSkillType = SkillType.None;
                        SkillType noteSkillType = SkillType.None;

                        if (trophyName.Contains("_PromClue"))
                        {
                            clueSkillType = (SkillType)Enum.Parse(typeof(SkillType), trophyName);
                            noteSkillType = (SkillType)Enum.Parse(typeof(SkillType), trophyName.Replace("_PromClue", "_PromNote"));
                        }
                        else
                        {
                            clueSkillType = (SkillType)Enum.Parse(typeof(SkillType), trophyName.Replace("_PromNote", "_PromClue"));
                            noteSkillType = (SkillType)Enum.Parse(typeof(SkillType), trophyName);
                        }

                        // The "solved" text is shown only when the host has both halves; for
                        // example, picking up the note while the clue is still at level -1 shows
                        // the clue text.
                        if (hostPlayer.GetSkillLevel(clueSkillType) == -1 || hostPlayer.GetSkillLevel(noteSkillType) == -1)// if we don't have BOTH of the clue and the note
                        {
                            m_titleText.Text = LocaleBuilder.getString("LOC_ID_ITEM_POPUP_STONE_CLUE_TITLE", m_titleText);
                            m_itemTitleText.Text = LocaleBuilder.getString("LOC_ID_ITEM_POPUP_STONE_CLUE_SUBTITLE", m_itemTitleText);
                            m_itemDescripText.Text = LocaleBuilder.getString("LOC_ID_ITEM_POPUP_STONE_CLUE_DETAILS", m_itemDescripText);
                        }
                        else
                        {
                            m_titleText.Text = LocaleBuilder.getString("LOC_ID_ITEM_POPUP_STONE_SOLVED_TITLE", m_titleText);
                            m_itemTitleText.Text = LocaleBuilder.getString("LOC_ID_ITEM_POPUP_STONE_SOLVED_SUBTITLE", m_itemTitleText);
                            m_itemDescripText.Text = LocaleBuilder.getString("LOC_ID_ITEM_POPUP_STONE_SOLVED_DETAILS", m_itemDescripText);
                        }
                    }
                    else if (trophyName.Contains("CrystalShard"))
                    {
                        int numCrystalShards = hostPlayer.GetNumCrystalShards();

                        // With 0 to 10 shards the shard text and shard sprite at scale 2 are
                        // shown; at 11 or more the sack text and sack sprite at scale 1 replace
                        // them.
                        if (numCrystalShards < 11)
                        {
                            m_titleText.Text = LocaleBuilder.getString("LOC_ID_ITEM_POPUP_STONE_SHARD_TITLE", m_titleText);
                            m_itemTitleText.Text = LocaleBuilder.getString(skillData.titleLocID, m_itemTitleText);
                            m_itemDescripText.Text = LocaleBuilder.getString(skillData.flavourLocID, m_itemDescripText);

                            m_icon.ChangeSprite("CrystalShard_Red");
                            m_icon.Scale = new Vector2(2f);
                        }
                        else
                        {
                            m_titleText.Text = LocaleBuilder.getString("LOC_ID_ITEM_POPUP_CRYSTAL_SACK_TITLE", m_titleText);
                            m_itemTitleText.Text = LocaleBuilder.getString("LOC_ID_ITEM_POPUP_CRYSTAL_SACK_SUBTITLE", m_itemTitleText);
                            m_itemDescripText.Text = LocaleBuilder.getString("LOC_ID_ITEM_POPUP_CRYSTAL_SACK_DESCRIPTION", m_itemDescripText);

                            m_icon.ChangeSprite("CrystalSack_Red");
                            m_icon.Scale = new Vector2(1f);
                        }
                    }
                    else
                    {
                        // Any other trophy shows the trophy-info label and the skill's own title
                        // and flavour text.
                        m_itemEquipText.Visible = true;
                        m_itemEquipText.Text = LocaleBuilder.getString("LOC_ID_WRAPUP_TROPHYINFO", m_itemEquipText);

                        m_titleText.Text = LocaleBuilder.getString("LOC_ID_ITEM_POPUP_ITEM_FOUND", m_titleText);

                        m_itemTitleText.Text = LocaleBuilder.getString(skillData.titleLocID, m_itemTitleText);
                        m_itemDescripText.Text = LocaleBuilder.getString(skillData.flavourLocID, m_itemDescripText);
                    }
                }
            }

            // Clue and note trophies use the music-muting snapshot and the monolith sting; all
            // other items use the cutscene snapshot and the positive sting.
            if (isStoneClue)
            {
                m_lowerVolSnapshot = GameController.soundManager.PlayEvent("snapshot:/mute_music", false, false);
                GameController.soundManager.PlayEvent("event:/Music/sting_foundmonolith", null, false, false);
            }
            else
            {
                m_lowerVolSnapshot = GameController.soundManager.PlayEvent("snapshot:/cutscene", false, false);
                GameController.soundManager.PlayEvent("event:/Music/sting_flex_positive", null, false, false);
            }

            // Portrait and class text are set before the paper slides in, so they are already
            // correct when it appears.
            SwapClass();
            PaperInAnimation();
        }

        public override void OnExit()
        {
            base.OnExit();
            // Stops the snapshot started in OnEnter.
            GameController.soundManager.StopEvent(m_lowerVolSnapshot);

            if (!m_soundsAlreadyPaused)
            {
                GameController.soundManager.ResumeAllSFX();
            }
            Tween.ResumeAll();

            // Unpauses every other screen, mirroring the loop in OnEnter.
            Screen[] screenList = Game.ScreenManager.GetScreens();
            foreach (Screen screen in screenList)
            {
                if (screen != this)
                {
                    screen.UnpauseScreen();
                }
            }
        }

        private void ResetPositions()
        {
            // The document is parked 1000 units left of its resting point: 480 - 1000 = -520, and
            // PaperInAnimation's +1000 brings it back to 480.
            m_documentContainer.Position = new Vector2(480, 290);
            m_documentContainer.X -= 1000;

            // Back papers start at the same -520; their +1020 and +1050 moves leave them at 500
            // and 530, fanned out to the right behind the document.
            m_backPaper1.Position = m_documentContainer.Position;
            m_backPaper2.Position = m_documentContainer.Position;

            // The approval bar starts with zero width and is grown to full width in
            // ApprovedForAnimation.
            m_approvedBar.ScaleX = 0;

            m_approvedForText.Opacity = 0;
            m_approvedForText.Position = new Vector2(-295, 93);
            // The text starts 50 units below its resting Y of 93 (at 143) and invisible;
            // ApprovedForAnimation lifts it by 50 while fading it in.
            m_approvedForText.Y += 50;

            // Recomputed after the Y shift so the class name starts next to the lowered text and
            // rises with it.
            m_classText.Position = new Vector2(m_approvedForText.X + m_approvedForText.Bounds.Width + 8, m_approvedForText.Y - 2);
            m_classText.Opacity = 0;

            m_stamp.Opacity = 0;
            // The stamp starts invisible at five times its size and is shrunk to 1 in
            // StampAnimation, which gives the stamping effect.
            m_stamp.Scale = new Vector2(5);
        }

        private void SwapClass()
        {
            ClassType classType;

            // The class comes from the same table that OnEnter used for the texts, chosen by which
            // type is set.
            if (m_equipmentType != EquipmentType.None)
            {
                EquipmentData equipmentData = EquipmentEV.EquipmentData[(int)m_equipmentType];
                classType = equipmentData.classType;
            }
            else
            {
                SkillData skillData = SkillEV.SkillData[(int)m_trophyType];
                classType = skillData.classType;
            }


            // ClassType.None shows the all-class portrait and group name; any class value not
            // listed leaves the previous text and portrait in place.
            switch (classType)
            {
                case ClassType.Fighter:
                    m_classText.Text = LocaleBuilder.getString("LOC_ID_TITLE_FIGHTER_1", m_classText);
                    m_portrait.ChangeSprite("GetItem_FighterPortrait");
                    break;
                case ClassType.Tank:
                    m_classText.Text = LocaleBuilder.getString("LOC_ID_TITLE_TANK_1", m_classText);
                    m_portrait.ChangeSprite("GetItem_TankPortrait");
                    break;
                case ClassType.Sniper:
                    m_classText.Text = LocaleBuilder.getString("LOC_ID_TITLE_SNIPER_1", m_classText);
                    m_portrait.ChangeSprite("GetItem_SniperPortrait");
                    break;
                case ClassType.Engineer:
                    m_classText.Text = LocaleBuilder.getString("LOC_ID_TITLE_ENGINEER_1", m_classText);
                    m_portrait.ChangeSprite("GetItem_EngineerPortrait");
                    break;
                case ClassType.None:
                    m_classText.Text = LocaleBuilder.getString("LOC_ID_NAME_FURIES_1", m_classText);
                    m_portrait.ChangeSprite("GetItem_AllPortrait");
                    break;
            }
        }

        public void PaperInAnimation()
        {
            m_isAnimating = true;
            // The document waits 0.05 s and then moves for 0.4 s, while the back papers take 0.5 s
            // and 0.6 s, so the stack settles front to back.
            Tween.By(m_documentContainer, 0.4f, Expo.EaseOut, "delay", 0.05f, "X", 1000);
            Tween.By(m_backPaper2, 0.5f, Expo.EaseOut, "X", 1020);
            Tween.By(m_backPaper1, 0.6f, Expo.EaseOut, "X", 1050);

            // ApprovedForAnimation starts 0.2 s into the slide; StampAnimation is started at once
            // but runs on its own delays.
            Tween.RunFunction(0.2f, this, "ApprovedForAnimation");
            StampAnimation();
        }

        public void ApprovedForAnimation()
        {
            // Grows the bar from width 0 to full width over 0.15 s.
            Tween.To(m_approvedBar, 0.15f, Tween.EaseNone, "ScaleX", 1);

            // Raises the text back to its resting Y while fading it in over the same duration; the
            // class name below moves in step.
            Tween.By(m_approvedForText, PAPER_DROP_DURATION, Quad.EaseOut, "Y", -50);
            Tween.To(m_approvedForText, PAPER_DROP_DURATION, Tween.EaseNone, "Opacity", 1);

            Tween.By(m_classText, PAPER_DROP_DURATION, Quad.EaseOut, "Y", -50);
            Tween.To(m_classText, PAPER_DROP_DURATION, Tween.EaseNone, "Opacity", 1);
        }

        public void StampAnimation()
        {
            // After 0.5 s the stamp shrinks from scale 5 to 1 and fades in over 0.15 s, landing at
            // about 0.65 s; the shake follows at 0.75 s for 0.2 s with an offset of 2.
            Tween.To(m_stamp, 0.15f, Tween.EaseNone, "delay", 0.5f, "ScaleX", 1, "ScaleY", 1, "Opacity", 1);
            Tween.RunFunction(0.75f, this, "ShakeScreen", 0.2f, new Vector2(2f));
            // Input is unlocked 1.5 s after the animation starts, well after the stamp and shake
            // finish.
            Tween.RunFunction(1.5f, this, "PaperInAnimationComplete");
        }

        public void PaperInAnimationComplete()
        {
            m_isAnimating = false;
        }

        public override void HandleInput()
        {
            // Blocks input during both the entry animation and the exit slide.
            if (m_isAnimating == true)
                return;

            // Only the host player can close the screen.
            PlayerObj controllingPlayer = Game.PlayerManager.hostPlayer;
            if (controllingPlayer != null)
            {
                // Menu confirm closes the screen; a left mouse click also closes it, but only for
                // a local player using the keyboard.
                if (controllingPlayer.inputMap.JustPressed(PlayerAction.Menu_Confirm, BrawlerMap.Locking.LOCK_IGNORE)
                    || ((controllingPlayer.useKeyboard == true && controllingPlayer.IsLocal()) && Game.InputManager.MouseLeftJustPressed()))
                {
                    OnExitTransition();
                }
            }
            // The base handler runs after the close check whenever the screen is not animating.
            base.HandleInput();
        }

        public void OnExitTransition()
        {
            // Called before the local exit animation starts.
            Net.Master.GetItemScreenExit();
            RunControllingPlayerAnimationOut();
            // Set again so HandleInput cannot start a second exit while the papers leave.
            m_isAnimating = true;
            // All three papers move another 1000 units right in 0.25 s (the document from 480 to
            // 1480), off the screen to the right.
            Tween.By(m_documentContainer, 0.25f, Quint.EaseIn, "X", 1000);
            Tween.By(m_backPaper1, 0.25f, Quint.EaseIn, "X", 1000);
            Tween.By(m_backPaper2, 0.25f, Quint.EaseIn, "X", 1000);

            // Attached to the last tween started, the back paper; all three tweens have the same
            // length, so removal waits until every paper has left.
            Tween.AddEndHandlerToLastTween(this, "OnExitTransition2");
            FadeScreen(0.25f, fadeOpacity, 0);
        }

        public void OnExitTransition2()
        {
            Game.ScreenManager.RemoveScreen(this, false);
        }

        public override void Draw(float elapsedSeconds)
        {
            base.Draw(elapsedSeconds);

            // The icon background is shown only for equipment and is hidden for trophies, every
            // frame.
            m_iconBG.Visible = false;
            if (m_equipmentType != EquipmentType.None)
                m_iconBG.Visible = true;

            // Back papers are drawn first so they sit behind the document, with linear sampling
            // for the rotated paper sprites.
            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null);
            m_backPaper1.Draw(Camera, elapsedSeconds);
            m_backPaper2.Draw(Camera, elapsedSeconds);
            m_documentContainer.Draw(Camera, elapsedSeconds);
            DrawControllingPlayerAnimation(elapsedSeconds);
            Camera.End();

            // The icon is drawn last in its own batch with point sampling, on top of everything in
            // the first batch.
            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null);
            m_icon.Draw(Camera, elapsedSeconds);
            Camera.End();
        }

        public override void RefreshTextObjs()
        {
            m_approvedForText.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_ITEM_POPUP_APPROVED_FOR_FONT_SIZE");
            m_classText.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_ITEM_POPUP_CLASS_FONT_SIZE");
            // The class name follows the width of the "approved for" text, so it must be
            // repositioned after that font size changes.
            m_classText.Position = new Vector2(m_approvedForText.X + m_approvedForText.Bounds.Width + 8, m_approvedForText.Y - 2);
            m_itemDescripText.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_ITEM_POPUP_DESCRIPTION_FONT_SIZE");
            m_itemTitleText.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_ITEM_POPUP_TITLE_FONT_SIZE");
            m_topSecretText.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_ITEM_POPUP_TOP_SECRET_FONT_SIZE");
            base.RefreshTextObjs();
        }
    }
}
