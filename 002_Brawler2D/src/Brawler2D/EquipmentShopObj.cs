/*
 * Shows one player's equipment shop for one class. The shop has four rows of four icons for the X,
 * Y, A and B button slots, plus a description panel, gold and cost readouts, a mastery stats view
 * and a purchase celebration. LoadContent builds the UI over several frames and Initialize picks
 * up the container's first four sprites. SetPlayer chooses the class, and OnEnter rebuilds the
 * lists from EquipmentEV.EquipmentData and refreshes the panels. HandleInput moves a
 * category/equipment index pair, and the selection-based update methods read that pair through
 * m_categoryList and m_categoryListIcons. Most of these changes are also passed to Net.Master with
 * the player index, and tweens drive the opening, closing and class-swap transitions.
 */
using System.Collections.Generic;
using JalmeVik;
using Microsoft.Xna.Framework;
using Tweener;
using Tweener.Ease;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;
using InputSystem2;
using static BlitNet;
using System.Linq.Expressions;
using System.Globalization;
using cs.Blit;

namespace Brawler2D
{
    public class EquipmentShopObj : BrawlerContainerObj
    {
        /// <summary>
        /// Filled by Initialize from the container's first four children rather than created in
        /// LoadContent. The header, avatar and footer are scaled and shown or hidden by the open,
        /// close and slide transitions.
        /// </summary>
        SpriteObj m_bgSprite;
        SpriteObj m_headerSprite;
        SpriteObj m_avatarSprite;
        SpriteObj m_footerSprite;

        /// <summary>
        /// Created and faded in with the rest of the UI. The star rows themselves are written as
        /// sprite tokens inside m_starText.
        /// </summary>
        SpriteObj m_fullStarSprite;
        SpriteObj m_halfStarSprite;
        /// <summary>
        /// Holds one row of star tokens per parsable entry in the selected item's comma-separated
        /// starValues. UpdateEquipmentDescription rebuilds it on every selection change.
        /// </summary>
        SpriteTextObj m_starText;

        /// <summary>
        /// Set by SetPlayer. Almost every method dereferences it, including Draw on every frame, so
        /// SetPlayer must run before OnEnter, HandleInput or Draw.
        /// </summary>
        public PlayerObj m_player;
        BrawlerTextObj m_playerNameText;
        BrawlerTextObj m_goldTitleText;
        BrawlerTextObj m_goldText;
        
        BrawlerTextObj m_attackTitleText;
        BrawlerTextObj m_spellBTitleText;
        BrawlerTextObj m_spellYTitleText;
        BrawlerTextObj m_spellATitleText;
        /// <summary>
        /// These action labels sit 20 units above their row titles. OnEnter binds each one to the
        /// player and gives it a bracketed action token.
        /// </summary>
        PlayerActionTextObj m_attackTitleIconText;
        PlayerActionTextObj m_spellBTitleIconText;
        PlayerActionTextObj m_spellYTitleIconText;
        PlayerActionTextObj m_spellATitleIconText;

        BrawlerTextObj m_shopTitleText;

        BrawlerTextObj m_lvlText;
        BrawlerTextObj m_lvlTitleText;

        BrawlerTextObj m_hpTitleText;
        BrawlerTextObj m_hpText;
        BrawlerTextObj m_strTitleText;
        BrawlerTextObj m_strText;
        BrawlerTextObj m_techTitleText;
        BrawlerTextObj m_techText;

        /// <summary>
        /// Visible only while the selected item is in the BlueprintOwned state;
        /// UpdateEquipmentDescription toggles them.
        /// </summary>
        protected BrawlerTextObj m_costText;
        protected BrawlerTextObj m_costAmountText;

        BrawlerTextObj m_equipmentNameText;
        /// <summary>
        /// Both receive the player in SetPlayer, alongside the action labels that get it in
        /// OnEnter.
        /// </summary>
        PlayerActionTextObj m_equipmentDescripText;
        PlayerActionTextObj m_equipmentDetailsText;

        /// <summary>
        /// The shop class's equipment, split by slot in the order it appears in
        /// EquipmentEV.EquipmentData. CreateEquipmentList rebuilds these lists on every entry and
        /// class swap.
        /// </summary>
        List<EquipmentData> m_equipListButtonX;
        List<EquipmentData> m_equipListButtonY;
        List<EquipmentData> m_equipListButtonA;
        List<EquipmentData> m_equipListButtonB;
        /// <summary>
        /// Rows in the order X, Y, A, B. The selected category index picks a row here, and Draw
        /// casts that same index to EquipmentSlotType when asking which item is equipped.
        /// </summary>
        List<List<EquipmentData>> m_categoryList;

        /// <summary>
        /// Four icon sprites per slot, created once in LoadContent and reused afterwards. They are
        /// never added as children, so Draw renders them together with their background and lock
        /// overlays.
        /// </summary>
        List<ClickableSpriteObj> m_equipListButtonXIcons;
        List<ClickableSpriteObj> m_equipListButtonYIcons;
        List<ClickableSpriteObj> m_equipListButtonAIcons;
        List<ClickableSpriteObj> m_equipListButtonBIcons;
        /// <summary>
        /// Built in the same row order as m_categoryList, so [category][index] in both lists refers
        /// to the same item and its icon.
        /// </summary>
        List<List<ClickableSpriteObj>> m_categoryListIcons;

        /// <summary>
        /// Only one instance of each of these exists. Draw moves it to every icon position that
        /// needs it and draws it again there.
        /// </summary>
        SpriteObj m_selectedBoxSprite;
        SpriteObj m_iconBG;
        SpriteObj m_equipIcon;
        SpriteObj m_lockedOverlaySprite;
        SpriteObj m_lockedIconSprite;

        /// <summary>
        /// Badges drawn at the top right of icons whose blueprint is unseen, or owned and
        /// affordable. Their scale pulses in Draw.
        /// </summary>
        SpriteObj m_unseenIcon;
        SpriteObj m_purchasableIcon;

        /// <summary>
        /// The selection as row 0–3 and column 0–3. Both wrap around in HandleInput and are reset
        /// to 0 by OnEnter and SwapMenu.
        /// </summary>
        int m_selectedCategoryIndex = 0;
        int m_selectedEquipmentIndex = 0;

        /// <summary>
        /// Every object that OnEnterTransition fades in and OnExitTransition fades out. The bars
        /// are kept apart in m_barList so they can fade with staggered delays.
        /// </summary>
        List<GameObj> m_fadeInObjs;
        List<SpriteObj> m_barList;
        /// <summary>
        /// While this is true, HandleInput ignores all input. The exit and swap transitions set it;
        /// SlideInTransition, TransitionComplete and CloseShop clear it.
        /// </summary>
        bool m_isTransitioning;

        /// <summary>
        /// Accumulated in Draw since OnEnter reset it. It drives the sine pulses of the masteries
        /// prompt and the two badges.
        /// </summary>
        float m_totalElapsedSeconds;

        /// <summary>
        /// Objects spawned by RunEquipmentBoughtAnimationIn, kept so they can be faded and
        /// destroyed later. The beam and coins are not listed because they destroy themselves. The
        /// shadow is always the first entry.
        /// </summary>
        List<GameObj> m_boughtSpriteAnimationList;
        /// <summary>
        /// Playing blocks all input while the celebration animates in or out. Displayed means the
        /// celebration is on screen and waiting to be dismissed.
        /// </summary>
        bool m_boughtAnimationPlaying = false;
        bool m_boughtAnimationDisplayed = false;
        /// <summary>
        /// Rotated a little in Draw on every frame until its Active flag turns false, after which
        /// the reference is dropped.
        /// </summary>
        BrawlerSpriteObj m_rotationHalo;

        PlayerActionTextObj m_masteriesButton;
        /// <summary>
        /// The base sprite scale captured at load time. Draw adds its pulse to this value, so the
        /// scale never builds on itself.
        /// </summary>
        float m_storedMasteryButtonScale;
        BrawlerTextObj m_masteryButtonText;

        BrawlerTextObj m_masteryStatsTitleText;
        BrawlerTextObj m_masteryStatsText1;
        BrawlerTextObj m_masteryStatsText2;
        BrawlerTextObj m_masteryStatsText3;
        BrawlerTextObj m_masteryStatsText4;

        /// <summary>
        /// Whether the mastery stats replace the description. The SpellY action toggles it, and
        /// OnEnter resets it to false.
        /// </summary>
        bool m_displayingMastery;

        /// <summary>
        /// Only allocates the lists. The UI objects come from LoadContent, which must be enumerated
        /// to the end before Initialize and OnEnter run.
        /// </summary>
        public EquipmentShopObj()
            : base("EquipmentShop_Container")
        {
            m_equipListButtonA = new List<EquipmentData>();
            m_equipListButtonB = new List<EquipmentData>();
            m_equipListButtonX = new List<EquipmentData>();
            m_equipListButtonY = new List<EquipmentData>();
            m_categoryList = new List<List<EquipmentData>>();

            m_equipListButtonAIcons = new List<ClickableSpriteObj>();
            m_equipListButtonBIcons = new List<ClickableSpriteObj>();
            m_equipListButtonXIcons = new List<ClickableSpriteObj>();
            m_equipListButtonYIcons = new List<ClickableSpriteObj>();
            m_categoryListIcons = new List<List<ClickableSpriteObj>>();

            m_barList = new List<SpriteObj>();
            m_fadeInObjs = new List<GameObj>();

            m_boughtSpriteAnimationList = new List<GameObj>();

            AnimationSpeed = 1 / 24f;
        }

        /// <summary>
        /// Builds every text and sprite, yielding null after each so the caller can spread loading
        /// over several frames. Objects passed to AddChild are drawn by the container. The icon
        /// sprites, shared overlays, badges and star sprites stay out of the child list, and Draw
        /// handles the icons, overlays and badges itself. Nearly everything also goes into
        /// m_fadeInObjs so the open and close transitions can fade it.
        /// </summary>
        public IEnumerable<Object> LoadContent()
        {
            m_playerNameText = new BrawlerTextObj("LoveYa15");
            m_playerNameText.TextAlign = TextAlign.Left;
            m_playerNameText.WidthAnchorAlign = WidthAlign.Left;
            m_playerNameText.HeightAnchorAlign = HeightAlign.Center;
            m_playerNameText.dropShadowOffset = new Vector2(1, 2);
            m_playerNameText.dropShadowColour = Color.Black * 0.35f;
            // Replaced with the player's name in SetPlayer.
            m_playerNameText.Text = "MARSHA-MELLOW";
            m_playerNameText.FontSize = 9;
            AddChild(m_playerNameText);
            m_fadeInObjs.Add(m_playerNameText);
            yield return null;


            m_attackTitleText = new BrawlerTextObj("LoveYa15");
            m_attackTitleText.TextAlign = TextAlign.Center;
            m_attackTitleText.WidthAnchorAlign = WidthAlign.Center;
            m_attackTitleText.HeightAnchorAlign = HeightAlign.Center;
            m_attackTitleText.TextureColor = new Color(153, 143, 133);
            m_attackTitleText.dropShadowOffset = new Vector2(1, 1);
            m_attackTitleText.dropShadowColour = Color.Black * 0.35f;
            m_attackTitleText.Text = LocaleBuilder.getString("LOC_ID_CAMP_EQUIP_X", m_attackTitleText);
            // Row titles start at y -170 and step 54 per row: -170, -116, -62 and -8. There is one
            // row per slot, in X, Y, A, B order.
            m_attackTitleText.Position = new Vector2(-65, -170);
            m_attackTitleText.FontSize = 8;
            AddChild(m_attackTitleText);
            m_fadeInObjs.Add(m_attackTitleText);
            yield return null;

            m_attackTitleIconText = new PlayerActionTextObj("LoveYa15");
            m_attackTitleIconText.TextAlign = TextAlign.Center;
            m_attackTitleIconText.WidthAnchorAlign = WidthAlign.Center;
            m_attackTitleIconText.HeightAnchorAlign = HeightAlign.Center;
            m_attackTitleIconText.Text = LocaleBuilder.getString("LOC_ID_CAMP_EQUIP_X", m_attackTitleIconText);
            m_attackTitleIconText.Position = m_attackTitleText.Position;
            // OnEnter replaces this text with the player's action token; this step only places the
            // label 20 units above its title.
            m_attackTitleIconText.Y -= 20;
            m_attackTitleIconText.FontSize = 8;
            AddChild(m_attackTitleIconText);
            m_fadeInObjs.Add(m_attackTitleIconText);
            yield return null;
            

            m_spellYTitleText = new BrawlerTextObj("LoveYa15");
            m_spellYTitleText.TextAlign = TextAlign.Center;
            m_spellYTitleText.WidthAnchorAlign = WidthAlign.Center;
            m_spellYTitleText.HeightAnchorAlign = HeightAlign.Center;
            m_spellYTitleText.TextureColor = new Color(153, 143, 133);
            m_spellYTitleText.dropShadowOffset = new Vector2(1, 1);
            m_spellYTitleText.dropShadowColour = Color.Black * 0.35f;
            m_spellYTitleText.Text = LocaleBuilder.getString("LOC_ID_CAMP_EQUIP_Y", m_spellYTitleText);
            // The Y row sits one 54-unit step below the X row and copies its font size, so
            // changing the X title's size resizes all four row titles.
            m_spellYTitleText.Position = m_attackTitleText.Position + new Vector2(0, 54);
            m_spellYTitleText.FontSize = m_attackTitleText.FontSize;
            AddChild(m_spellYTitleText);
            m_fadeInObjs.Add(m_spellYTitleText);
            yield return null;

            m_spellYTitleIconText = new PlayerActionTextObj("LoveYa15");
            m_spellYTitleIconText.TextAlign = TextAlign.Center;
            m_spellYTitleIconText.WidthAnchorAlign = WidthAlign.Center;
            m_spellYTitleIconText.HeightAnchorAlign = HeightAlign.Center;
            m_spellYTitleIconText.Text = LocaleBuilder.getString("LOC_ID_CAMP_EQUIP_X", m_spellYTitleIconText);
            m_spellYTitleIconText.Position = m_spellYTitleText.Position;
            m_spellYTitleIconText.Y -= 20;
            m_spellYTitleIconText.FontSize = 8;
            AddChild(m_spellYTitleIconText);
            m_fadeInObjs.Add(m_spellYTitleIconText);
            yield return null;
            

            m_spellATitleText = new BrawlerTextObj("LoveYa15");
            m_spellATitleText.TextAlign = TextAlign.Center;
            m_spellATitleText.WidthAnchorAlign = WidthAlign.Center;
            m_spellATitleText.HeightAnchorAlign = HeightAlign.Center;
            m_spellATitleText.TextureColor = new Color(153, 143, 133);
            m_spellATitleText.dropShadowOffset = new Vector2(1, 1);
            m_spellATitleText.dropShadowColour = Color.Black * 0.35f;
            m_spellATitleText.Text = LocaleBuilder.getString("LOC_ID_CAMP_EQUIP_A", m_spellATitleText);
            // The A row is two steps (108) below the X row.
            m_spellATitleText.Position = m_attackTitleText.Position + new Vector2(0, 108);
            m_spellATitleText.FontSize = m_attackTitleText.FontSize;
            AddChild(m_spellATitleText);
            m_fadeInObjs.Add(m_spellATitleText);
            yield return null;

            m_spellATitleIconText = new PlayerActionTextObj("LoveYa15");
            m_spellATitleIconText.TextAlign = TextAlign.Center;
            m_spellATitleIconText.WidthAnchorAlign = WidthAlign.Center;
            m_spellATitleIconText.HeightAnchorAlign = HeightAlign.Center;
            m_spellATitleIconText.Text = LocaleBuilder.getString("LOC_ID_CAMP_EQUIP_X", m_spellATitleIconText);
            m_spellATitleIconText.Position = m_spellATitleText.Position;
            m_spellATitleIconText.Y -= 20;
            m_spellATitleIconText.FontSize = 8;
            AddChild(m_spellATitleIconText);
            m_fadeInObjs.Add(m_spellATitleIconText);
            yield return null;

            m_spellBTitleText = new BrawlerTextObj("LoveYa15");
            m_spellBTitleText.TextAlign = TextAlign.Center;
            m_spellBTitleText.WidthAnchorAlign = WidthAlign.Center;
            m_spellBTitleText.HeightAnchorAlign = HeightAlign.Center;
            m_spellBTitleText.TextureColor = new Color(153, 143, 133);
            m_spellBTitleText.dropShadowOffset = new Vector2(1, 1);
            m_spellBTitleText.dropShadowColour = Color.Black * 0.35f;
            m_spellBTitleText.Text = LocaleBuilder.getString("LOC_ID_CAMP_EQUIP_B", m_spellBTitleText);
            // The B row is three steps (162) below the X row.
            m_spellBTitleText.Position = m_attackTitleText.Position + new Vector2(0, 162);
            m_spellBTitleText.FontSize = m_attackTitleText.FontSize;
            AddChild(m_spellBTitleText);
            m_fadeInObjs.Add(m_spellBTitleText);
            yield return null;

            m_spellBTitleIconText = new PlayerActionTextObj("LoveYa15");
            m_spellBTitleIconText.TextAlign = TextAlign.Center;
            m_spellBTitleIconText.WidthAnchorAlign = WidthAlign.Center;
            m_spellBTitleIconText.HeightAnchorAlign = HeightAlign.Center;
            m_spellBTitleIconText.Text = LocaleBuilder.getString("LOC_ID_CAMP_EQUIP_X", m_spellBTitleIconText);
            m_spellBTitleIconText.Position = m_spellBTitleText.Position;
            m_spellBTitleIconText.Y -= 20;
            m_spellBTitleIconText.FontSize = 8;
            AddChild(m_spellBTitleIconText);
            m_fadeInObjs.Add(m_spellBTitleIconText);
            yield return null;


            m_goldTitleText = new BrawlerTextObj("Allerta15");
            // Right-aligned and bottom-anchored at (-20, 223), so the gold amount can start just
            // to its right on the same baseline.
            m_goldTitleText.AlignText(TextAlign.Right, WidthAlign.Right, HeightAlign.Bottom);
            m_goldTitleText.FontSize = 8;
            m_goldTitleText.TextureColor = new Color(236, 199, 6);
            m_goldTitleText.dropShadowColour = Color.Black * 0.35f;
            m_goldTitleText.dropShadowOffset = new Vector2(1, 2);
            m_goldTitleText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_GOLD", m_goldTitleText);
            m_goldTitleText.Position = new Vector2(-20, 223);
            AddChild(m_goldTitleText);
            m_fadeInObjs.Add(m_goldTitleText);
            yield return null;

            m_goldText = new BrawlerTextObj("Banger35");
            m_goldText.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.Bottom);
            m_goldText.FontSize = 7;
            m_goldText.dropShadowColour = Color.Black * 0.35f;
            m_goldText.dropShadowOffset = new Vector2(1, 2);
            m_goldText.Text = "9999999k";
            // The amount sits 2 units right of and 2 below the right-aligned gold title, so longer
            // numbers grow rightward.
            m_goldText.Position = new Vector2(m_goldTitleText.X + 2, m_goldTitleText.Y + 2);
            AddChild(m_goldText);
            m_fadeInObjs.Add(m_goldText);
            yield return null;

            // Not a child. Draw moves it 13 units below whichever icon is currently equipped in
            // each row.
            m_equipIcon = new SpriteObj("EquipmentShop_EquippedIcon_Sprite");
            m_equipIcon.forceDraw = true;
            m_fadeInObjs.Add(m_equipIcon);
            yield return null;

            m_lvlTitleText = new BrawlerTextObj("Allerta15");
            m_lvlTitleText.TextAlign = TextAlign.Left;
            m_lvlTitleText.WidthAnchorAlign = WidthAlign.Left;
            m_lvlTitleText.HeightAnchorAlign = HeightAlign.Center;
            m_lvlTitleText.FontSize = 6;
            m_lvlTitleText.TextureColor = m_goldTitleText.TextureColor;
            m_lvlTitleText.dropShadowColour = Color.Black * 0.35f;
            m_lvlTitleText.dropShadowOffset = new Vector2(1, 2);
            m_lvlTitleText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_LEVEL", m_lvlTitleText);
            m_lvlTitleText.Position = new Vector2(78, -239);
            m_lvlTitleText.overrideForceWholeMovements = true;
            m_lvlTitleText.forceWholeMovements = true;
            // Registers a (0, -1) locale offset for each of these five languages.
            m_lvlTitleText.AddLocaleOffset(new Vector2(0, -1), 1, LanguageType.French);
            m_lvlTitleText.AddLocaleOffset(new Vector2(0, -1), 1, LanguageType.German);
            m_lvlTitleText.AddLocaleOffset(new Vector2(0, -1), 1, LanguageType.Portuguese_Brazil);
            m_lvlTitleText.AddLocaleOffset(new Vector2(0, -1), 1, LanguageType.Russian);
            m_lvlTitleText.AddLocaleOffset(new Vector2(0, -1), 1, LanguageType.Spanish_Spain);
            AddChild(m_lvlTitleText);
            m_fadeInObjs.Add(m_lvlTitleText);
            yield return null;

            m_lvlText = new BrawlerTextObj("Banger35");
            m_lvlText.TextAlign = TextAlign.Center;
            m_lvlText.WidthAnchorAlign = WidthAlign.Center;
            m_lvlText.HeightAnchorAlign = HeightAlign.Center;
            m_lvlText.FontSize = 6;
            m_lvlText.Text = "1";
            // The level number is centered 5 units right of the label's left edge and 12 below it.
            m_lvlText.Position = new Vector2(m_lvlTitleText.X + 5, m_lvlTitleText.Y + 12);
            AddChild(m_lvlText);
            m_fadeInObjs.Add(m_lvlText);
            yield return null;

            m_equipmentNameText = new BrawlerTextObj("LoveYa15");
            m_equipmentNameText.FontSize = 9;
            m_equipmentNameText.TextureColor = new Color(255, 105, 38);
            m_equipmentNameText.Text = LocaleBuilder.getString("LOC_ID_CAMP_EQUIPMENT_NAME", m_equipmentNameText);
            m_equipmentNameText.Position = new Vector2(-90, 33);
            AddChild(m_equipmentNameText);
            m_fadeInObjs.Add(m_equipmentNameText);
            yield return null;

            m_equipmentDescripText = new PlayerActionTextObj("LoveYa15");
            m_equipmentDescripText.FontSize = 7;
            m_equipmentDescripText.WordWrap = 180;
            // Overwritten by UpdateEquipmentDescription whenever the selection changes, including
            // the first refresh in OnEnter.
            m_equipmentDescripText.Text = "(Insert description)\nLine 2\nLine 3\nLine 4\nLine 5\nLine 6\nLine 7";
            m_equipmentDescripText.TextureColor = new Color(248, 233, 216);
            m_equipmentDescripText.Position = new Vector2(m_equipmentNameText.X, m_equipmentNameText.Y + 20);
            AddChild(m_equipmentDescripText);
            m_fadeInObjs.Add(m_equipmentDescripText);
            yield return null;

            m_equipmentDetailsText = new PlayerActionTextObj("LoveYa15");
            m_equipmentDetailsText.FontSize = m_equipmentDescripText.FontSize;
            m_equipmentDetailsText.WordWrap = m_equipmentDescripText.WordWrap;
            m_equipmentDetailsText.Text = "";
            m_equipmentDetailsText.TextureColor = m_equipmentDescripText.TextureColor;
            // UpdateEquipmentDescription later pins this to y 86, and the star rows are aligned to
            // that same y.
            m_equipmentDetailsText.Position = new Vector2(m_equipmentDescripText.X, m_equipmentDescripText.Y + 16);
            AddChild(m_equipmentDetailsText);
            m_fadeInObjs.Add(m_equipmentDetailsText);
            yield return null;

            m_costText = new BrawlerTextObj("LoveYa15");
            m_costText.FontSize = 8;
            m_costText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_COST", m_costText);
            // The cost row sits at fixed y 155, with its amount 40 units right and 1 up.
            m_costText.Position = new Vector2(m_equipmentDescripText.X, 155);
            m_costText.TextureColor = Color.Yellow;
            AddChild(m_costText);
            m_fadeInObjs.Add(m_costText);
            yield return null;

            m_costAmountText = new BrawlerTextObj("Banger35");
            m_costAmountText.forceDraw = true;
            m_costAmountText.FontSize = 7;
            m_costAmountText.Text = "9999";
            m_costAmountText.TextureColor = new Color(248, 233, 216);
            m_costAmountText.Position = new Vector2(m_costText.X + 40, m_costText.Y - 1);
            AddChild(m_costAmountText);
            m_fadeInObjs.Add(m_costAmountText);
            yield return null;

            m_masteryButtonText = new BrawlerTextObj("Allerta15");
            m_masteryButtonText.TextureColor = new Color(236, 199, 6);
            m_masteryButtonText.FontSize = 8;
            m_masteryButtonText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            m_masteryButtonText.WordWrap = m_equipmentDetailsText.WordWrap;
            m_masteryButtonText.Text = LocaleBuilder.getString("LOC_ID_CAMP_TO_MASTERIES", m_masteryButtonText);
            // The masteries prompt sits 9 units above the gold title line, and its button icon
            // sits 75 units left on the same line.
            m_masteryButtonText.Position = new Vector2(0, m_goldTitleText.Y - 9);
            AddChild(m_masteryButtonText);
            m_fadeInObjs.Add(m_masteryButtonText);
            yield return null;

            m_masteriesButton = new PlayerActionTextObj("Banger35");
            m_masteriesButton.FontSize = 8;
            m_masteriesButton.Text = "[ButtonY_X1]";
            m_masteriesButton.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            m_masteriesButton.Position = new Vector2(-75, m_masteryButtonText.Y);
            // Captured once so Draw's pulse always starts from the button's loaded scale.
            m_storedMasteryButtonScale = m_masteriesButton.spriteScale.X;
            AddChild(m_masteriesButton);
            m_fadeInObjs.Add(m_masteriesButton);
            yield return null;
            
            m_shopTitleText = new BrawlerTextObj("Allerta15");
            m_shopTitleText.TextAlign = TextAlign.Center;
            m_shopTitleText.WidthAnchorAlign = WidthAlign.Center;
            m_shopTitleText.HeightAnchorAlign = HeightAlign.Center;
            m_shopTitleText.FontSize = 8;
            m_shopTitleText.TextureColor = m_goldTitleText.TextureColor;
            m_shopTitleText.dropShadowColour = Color.Black * 0.35f;
            m_shopTitleText.dropShadowOffset = new Vector2(1, 2);
            m_shopTitleText.Text = LocaleBuilder.getString("LOC_ID_CAMP_SHORT_EQUIPMENT", m_shopTitleText);
            m_shopTitleText.Position = new Vector2(0, 19);
            AddChild(m_shopTitleText);
            m_fadeInObjs.Add(m_shopTitleText);
            yield return null;


            //Ready Icons
            for (int i = 0; i < 4; i++)
            {
                // Each pass creates one icon per slot, hidden at scale 2. CreateEquipmentList
                // later sets their sprite, scale, visibility and grid position.
                ClickableSpriteObj spellASprite = new ClickableSpriteObj(null, "Equipment_Blueprint_Sprite");
                spellASprite.Scale = new Vector2(2);
                spellASprite.forceDraw = true;
                spellASprite.Visible = false;
                m_equipListButtonAIcons.Add(spellASprite);
                m_fadeInObjs.Add(spellASprite);
                yield return null;

                ClickableSpriteObj spellBSprite = new ClickableSpriteObj(null, "Equipment_Blueprint_Sprite");
                spellBSprite.Scale = new Vector2(2);
                spellBSprite.forceDraw = true;
                spellBSprite.Visible = false;
                m_equipListButtonBIcons.Add(spellBSprite);
                m_fadeInObjs.Add(spellBSprite);
                yield return null;

                ClickableSpriteObj spellXSprite = new ClickableSpriteObj(null, "Equipment_Blueprint_Sprite");
                spellXSprite.Scale = new Vector2(2);
                spellXSprite.forceDraw = true;
                spellXSprite.Visible = false;
                m_equipListButtonXIcons.Add(spellXSprite);
                m_fadeInObjs.Add(spellXSprite);
                yield return null;

                ClickableSpriteObj spellYSprite = new ClickableSpriteObj(null, "Equipment_Blueprint_Sprite");
                spellYSprite.Scale = new Vector2(2);
                spellYSprite.forceDraw = true;
                spellYSprite.Visible = false;
                m_equipListButtonYIcons.Add(spellYSprite);
                m_fadeInObjs.Add(spellYSprite);
                yield return null;
            }

            //Selected Box
            m_selectedBoxSprite = new SpriteObj("SkillTree_IconSelected_Sprite");
            // One selection box, background, lock overlay and lock icon are shared by all sixteen
            // icons and drawn per icon in Draw.
            m_selectedBoxSprite.forceDraw = true;
            m_fadeInObjs.Add(m_selectedBoxSprite);
            yield return null;

            m_iconBG = new SpriteObj("SkillTree_IconBG_Sprite");
            m_iconBG.forceDraw = true;
            m_fadeInObjs.Add(m_iconBG);
            yield return null;

            //Locked
            m_lockedOverlaySprite = new SpriteObj("SkillTree_LockedOverlay_Sprite");
            m_lockedOverlaySprite.forceDraw = true;
            m_lockedOverlaySprite.TextureColor = Color.Black;
            m_fadeInObjs.Add(m_lockedOverlaySprite);
            yield return null;

            m_lockedIconSprite = new SpriteObj("SkillTree_LockIcon_Sprite");
            m_lockedIconSprite.forceDraw = true;
            m_fadeInObjs.Add(m_lockedIconSprite);
            yield return null;

            //Bars
            Vector2 barStartingPos = new Vector2(0, -153);
            // Three bars at y -153, -100 and -47, spaced by the same 53 units used between icon
            // rows.
            float boxYDiff = 53;
            for (int i = 0; i < 3; i++)
            {
                SpriteObj bar = new SpriteObj("EquipmentBar_Sprite");
                bar.overrideForceWholeMovements = true;
                bar.forceWholeMovements = true;
                bar.forceDraw = true;
                bar.Position = barStartingPos;
                bar.Y += i * boxYDiff;
                m_barList.Add(bar);
                AddChild(bar);
                yield return null;
            }

            // The HP, STR and tech titles are right-aligned and faded in but never passed to
            // AddChild. Their value texts sit 1 unit to the right and are children.
            m_hpTitleText = new BrawlerTextObj("Allerta15");
            m_hpTitleText.FontSize = 7;
            m_hpTitleText.Text = LocaleBuilder.getString("LOC_ID_SKILLSCREEN_SHORT_HP", m_hpTitleText);
            m_hpTitleText.TextAlign = TextAlign.Right;
            m_hpTitleText.WidthAnchorAlign = WidthAlign.Right;
            m_hpTitleText.HeightAnchorAlign = HeightAlign.Center;
            m_hpTitleText.dropShadowColour = new Color(51, 51, 51); 
            m_hpTitleText.dropShadowOffset = Vector2.One;
            m_hpTitleText.Position = new Vector2(-37, -221);
            m_hpTitleText.TextureColor = m_goldTitleText.TextureColor;
            m_fadeInObjs.Add(m_hpTitleText);
            yield return null;

            m_hpText = new BrawlerTextObj("Banger35");
            m_hpText.FontSize = 5;
            m_hpText.Text = "1234";
            m_hpText.HeightAnchorAlign = HeightAlign.Center;
            m_hpText.dropShadowColour = new Color(51, 51, 51);
            m_hpText.dropShadowOffset = Vector2.One;
            m_hpText.Position = new Vector2(m_hpTitleText.X + 1, m_hpTitleText.Y);
            AddChild(m_hpText);
            m_fadeInObjs.Add(m_hpText);
            yield return null;

            m_strTitleText = new BrawlerTextObj("Allerta15");
            m_strTitleText.FontSize = m_hpTitleText.FontSize;
            m_strTitleText.Text = LocaleBuilder.getString("LOC_ID_SKILLSCREEN_SHORT_STR", m_strTitleText);
            m_strTitleText.TextAlign = TextAlign.Right;
            m_strTitleText.WidthAnchorAlign = WidthAlign.Right;
            m_strTitleText.HeightAnchorAlign = HeightAlign.Center;
            m_strTitleText.dropShadowColour = new Color(51, 51, 51);
            m_strTitleText.dropShadowOffset = Vector2.One;
            // STR sits 44 units right of HP and tech 38 right of STR, all on the HP title's y.
            m_strTitleText.Position = new Vector2(m_hpTitleText.X + 44, m_hpTitleText.Y);
            m_strTitleText.TextureColor = m_goldTitleText.TextureColor;
            m_fadeInObjs.Add(m_strTitleText);
            yield return null;

            m_strText = new BrawlerTextObj("Banger35");
            m_strText.FontSize = m_hpText.FontSize;
            m_strText.Text = "124";
            m_strText.HeightAnchorAlign = HeightAlign.Center;
            m_strText.dropShadowColour = new Color(51, 51, 51);
            m_strText.dropShadowOffset = Vector2.One;
            m_strText.Position = new Vector2(m_strTitleText.X + 1, m_strTitleText.Y);
            AddChild(m_strText);
            m_fadeInObjs.Add(m_strText);
            yield return null;

            m_techTitleText = new BrawlerTextObj("Allerta15");
            m_techTitleText.FontSize = m_hpTitleText.FontSize;
            m_techTitleText.Text = LocaleBuilder.getString("LOC_ID_SKILLSCREEN_SHORT_INT", m_techTitleText);
            m_techTitleText.TextAlign = TextAlign.Right;
            m_techTitleText.WidthAnchorAlign = WidthAlign.Right;
            m_techTitleText.HeightAnchorAlign = HeightAlign.Center;
            m_techTitleText.dropShadowColour = new Color(51, 51, 51);
            m_techTitleText.dropShadowOffset = Vector2.One;
            m_techTitleText.Position = new Vector2(m_strTitleText.X + 38, m_hpTitleText.Y);
            m_techTitleText.TextureColor = m_goldTitleText.TextureColor;
            m_fadeInObjs.Add(m_techTitleText);
            yield return null;

            m_techText = new BrawlerTextObj("Banger35");
            m_techText.FontSize = m_hpText.FontSize;
            m_techText.Text = "134";
            m_techText.HeightAnchorAlign = HeightAlign.Center;
            m_techText.dropShadowColour = new Color(51, 51, 51);
            m_techText.dropShadowOffset = Vector2.One;
            m_techText.Position = new Vector2(m_techTitleText.X + 1, m_techTitleText.Y);
            AddChild(m_techText);
            m_fadeInObjs.Add(m_techText);
            yield return null;

            m_masteryStatsTitleText = new BrawlerTextObj("LoveYa15");
            m_masteryStatsTitleText.FontSize = m_equipmentDescripText.FontSize;
            m_masteryStatsTitleText.TextureColor = m_equipmentDescripText.TextureColor;
            m_masteryStatsTitleText.Position = m_equipmentDescripText.Position;
            // UpdateMasteryText replaces this with localized lines when the mastery view opens.
            m_masteryStatsTitleText.Text = "Current Level:\nNext Level:\nBonus:\n\n*Bonus is applied even if item is not equipped.";
            m_masteryStatsTitleText.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.None);
            m_masteryStatsTitleText.WordWrap = 180;
            AddChild(m_masteryStatsTitleText);
            m_fadeInObjs.Add(m_masteryStatsTitleText);
            yield return null;

            m_masteryStatsText1 = new BrawlerTextObj("Banger35");
            m_masteryStatsText1.FontSize = 6;
            m_masteryStatsText1.TextureColor = Color.White;
            m_masteryStatsText1.dropShadowOffset = Vector2.One;
            m_masteryStatsText1.AlignText(TextAlign.Right, WidthAlign.Right, HeightAlign.None);
            // The four value lines are right-aligned 175 units right of the title block, start 2
            // lower, and step 16 apart.
            m_masteryStatsText1.Position = new Vector2(m_masteryStatsTitleText.X + 175, m_masteryStatsTitleText.Y + 2);
            m_masteryStatsText1.Text = "2/5\n90%\n2.5% Gold Gain";
            AddChild(m_masteryStatsText1);
            m_fadeInObjs.Add(m_masteryStatsText1);
            yield return null;

            m_masteryStatsText2 = new BrawlerTextObj("Banger35");
            m_masteryStatsText2.FontSize = m_masteryStatsText1.FontSize;
            m_masteryStatsText2.TextureColor = Color.White;
            m_masteryStatsText2.dropShadowOffset = Vector2.One;
            m_masteryStatsText2.AlignText(TextAlign.Right, WidthAlign.Right, HeightAlign.None);
            m_masteryStatsText2.Position = new Vector2(m_masteryStatsText1.X, m_masteryStatsText1.Y + 16);
            m_masteryStatsText2.Text = "2/5\n90%\n2.5% Gold Gain";
            AddChild(m_masteryStatsText2);
            m_fadeInObjs.Add(m_masteryStatsText2);
            yield return null;

            m_masteryStatsText3 = new BrawlerTextObj("Banger35");
            m_masteryStatsText3.FontSize = m_masteryStatsText1.FontSize;
            m_masteryStatsText3.TextureColor = Color.White;
            m_masteryStatsText3.dropShadowOffset = Vector2.One;
            m_masteryStatsText3.AlignText(TextAlign.Right, WidthAlign.Right, HeightAlign.None);
            m_masteryStatsText3.Position = new Vector2(m_masteryStatsText2.X, m_masteryStatsText2.Y + 16);
            m_masteryStatsText3.Text = "2/5\n90%\n2.5% Gold Gain";
            AddChild(m_masteryStatsText3);
            m_fadeInObjs.Add(m_masteryStatsText3);
            yield return null;

            m_masteryStatsText4 = new BrawlerTextObj("Banger35");
            m_masteryStatsText4.FontSize = m_masteryStatsText1.FontSize;
            m_masteryStatsText4.TextureColor = Color.White;
            m_masteryStatsText4.dropShadowOffset = Vector2.One;
            m_masteryStatsText4.AlignText(TextAlign.Right, WidthAlign.Right, HeightAlign.None);
            m_masteryStatsText4.Position = new Vector2(m_masteryStatsText3.X, m_masteryStatsText3.Y + 16);
            m_masteryStatsText4.Text = "2/5\n90%\n2.5% Gold Gain";
            AddChild(m_masteryStatsText4);
            m_fadeInObjs.Add(m_masteryStatsText4);
            yield return null;

            //Unseen Icon
            m_unseenIcon = new SpriteObj("SkillTree_NewIcon_Sprite");
            // Both badges are drawn per icon in Draw at offset (10, -12), so they are not
            // children.
            m_unseenIcon.forceDraw = true;
            m_fadeInObjs.Add(m_unseenIcon);
            yield return null;

            m_purchasableIcon = new SpriteObj("SkillTree_LevelUp_Sprite");
            m_purchasableIcon.forceDraw = true;
            m_fadeInObjs.Add(m_purchasableIcon);
            yield return null;

            m_starText = new SpriteTextObj("LoveYa15");
            m_starText.FontSize = 7;
            m_starText.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.Top);
            AddChild(m_starText);
            m_fadeInObjs.Add(m_starText);
            yield return null;

            m_fullStarSprite = new SpriteObj("GameIcon_FullStar_Sprite");
            m_fullStarSprite.forceDraw = true;
            m_fadeInObjs.Add(m_fullStarSprite);
            yield return null;

            m_halfStarSprite = new SpriteObj("GameIcon_HalfStar_Sprite");
            m_halfStarSprite.forceDraw = true;
            m_fadeInObjs.Add(m_halfStarSprite);
            yield return null;

            // This row order defines the category index used everywhere: 0 = X, 1 = Y, 2 = A, 3 =
            // B. The icon rows below must follow the same order.
            m_categoryList.Add(m_equipListButtonX);
            m_categoryList.Add(m_equipListButtonY);
            m_categoryList.Add(m_equipListButtonA);
            m_categoryList.Add(m_equipListButtonB);
            yield return null;

            m_categoryListIcons.Add(m_equipListButtonXIcons);
            m_categoryListIcons.Add(m_equipListButtonYIcons);
            m_categoryListIcons.Add(m_equipListButtonAIcons);
            m_categoryListIcons.Add(m_equipListButtonBIcons);
            yield return null;


            // Narrows selected texts horizontally for the current language. RefreshTextObjs has a
            // switch of the same kind for later calls.
            switch (LocaleBuilder.languageType)
            {
                case LanguageType.French:
                    m_equipmentNameText.ScaleX = 0.93f;
                    m_equipmentDescripText.ScaleX = 0.9f;
                    m_masteryStatsText1.ScaleX = 0.95f;
                    m_masteryStatsText2.ScaleX = 0.95f;
                    m_masteryStatsText3.ScaleX = 0.95f;
                    m_masteryStatsText4.ScaleX = 0.95f;
                    break;
                case LanguageType.Portuguese_Brazil:
                    m_equipmentDescripText.ScaleX = 0.93f;
                    break;
                case LanguageType.Spanish_Spain:
                    m_equipmentNameText.ScaleX = 1f;
                    m_equipmentDescripText.ScaleX = 1f;
                    m_masteryStatsText1.ScaleX = 0.95f;
                    m_masteryStatsText2.ScaleX = 1f;
                    m_masteryStatsText3.ScaleX = 1f;
                    m_masteryStatsText4.ScaleX = 1f;
                    break;
                default:
                    m_equipmentNameText.ScaleX = 1f;
                    m_equipmentDescripText.ScaleX = 1f;
                    m_masteryStatsText1.ScaleX = 0.95f;
                    m_masteryStatsText2.ScaleX = 1f;
                    m_masteryStatsText3.ScaleX = 1f;
                    m_masteryStatsText4.ScaleX = 1f;
                    break;
            }
            yield return null;
        }

        /// <summary>
        /// Takes children 0–3 as the background, header, avatar and footer sprites, so it must run
        /// once those children exist. A child that is not a SpriteObj becomes null through the as
        /// cast, and the next property assignment then throws. Whole-pixel movement is forced on
        /// the three sprites that the transitions scale.
        /// </summary>
        public void Initialize()
        {
            m_bgSprite = GetChildAt(0) as SpriteObj;
            m_headerSprite = GetChildAt(1) as SpriteObj;
            m_headerSprite.overrideForceWholeMovements = true;
            m_headerSprite.forceWholeMovements = true;

            m_avatarSprite = GetChildAt(2) as SpriteObj;
            m_avatarSprite.overrideForceWholeMovements = true;
            m_avatarSprite.forceWholeMovements = true;

            m_footerSprite = GetChildAt(3) as SpriteObj;
            m_footerSprite.overrideForceWholeMovements = true;
            m_footerSprite.forceWholeMovements = true;
        }

        /// <summary>
        /// The class whose equipment the shop shows. It can differ from the player's current class,
        /// because SwapEquipmentShop switches it.
        /// </summary>
        ClassType m_classType;

        /// <summary>
        /// Stores the player and class and rebinds the avatar and nameplate, whose sprite names
        /// embed the class; for example, Tank gives SkillTree_Tank_Avatar. Any class value outside
        /// the four cases falls back to Engineer. Only display state changes here; lists and panels
        /// are rebuilt by OnEnter or SwapMenu.
        /// </summary>
        public void SetPlayer(PlayerObj player, ClassType classType)
        {
            m_player = player;
            m_classType = classType;

            string classTypeText = "Engineer";
            switch (m_classType)
            {
                case ClassType.Engineer:
                    classTypeText = "Engineer";
                    break;
                case ClassType.Fighter:
                    classTypeText = "Fighter";
                    break;
                case ClassType.Sniper:
                    classTypeText = "Sniper";
                    break;
                case ClassType.Tank:
                    classTypeText = "Tank";
                    break;
            }
            m_avatarSprite.ChangeSprite("SkillTree_" + classTypeText + "_Avatar");
            m_headerSprite.ChangeSprite("SkillTree_" + classTypeText + "_NamePlate");
            
            m_playerNameText.Text = player.playerName;

            m_equipmentDescripText.player = m_player;
            m_equipmentDetailsText.player = m_player;
        }

        public virtual void OnEnter()
        {
            // For a Sniper, the class object's TriggerMine runs before the shop opens.
            if (m_player.currentClassType == ClassType.Sniper)
            {
                (m_player.currentPlayerClass as PlayerClassObj_Sniper).TriggerMine();
            }

            m_boughtAnimationPlaying = false;
            m_boughtAnimationDisplayed = false;

            m_spellATitleIconText.player = m_player;
            m_spellATitleIconText.Text = "[SpellA]";

            m_spellBTitleIconText.player = m_player;
            m_spellBTitleIconText.Text = "[SpellB]";

            m_attackTitleIconText.player = m_player;
            m_attackTitleIconText.Text = "[Attack]";

            m_spellYTitleIconText.player = m_player;
            m_spellYTitleIconText.Text = "[SpellY]";

            m_masteriesButton.player = m_player;
            // The masteries prompt shows the same SpellY action that HandleInput uses to toggle
            // the mastery view.
            m_masteriesButton.Text = "[SpellY]";

            m_totalElapsedSeconds = 0;

            m_selectedCategoryIndex = 0;
            m_selectedEquipmentIndex = 0;

            // Order matters here. CreateEquipmentList must fill the lists before
            // UpdateSelectedEquipment indexes them with the freshly reset 0,0 selection.
            OnEnterTransition();
            CreateEquipmentList();
            UpdateSelectedEquipment(m_selectedEquipmentIndex, m_selectedCategoryIndex, false);
            UpdateGold();
            UpdateStats();

            // UpdateSelectedEquipment already applied the mastery view with the previous flag, so
            // the flag is cleared and applied again to always open on the description.
            m_displayingMastery = false;
            UpdateMasteryText(m_displayingMastery);

            // For keyboard players, the mouse is moved onto the shop by scaling the container's
            // absolute position with the virtual screen's physical scale factors. This happens
            // only while the game window is active and the player is local or the session is
            // offline. Each icon then gets the GameController so its click checks can run.
            if (m_player.useKeyboard == true)
            {
                float physicalScaleX = m_player.game.ScreenManager.virtualScreen.physicalScaleX;
                float physicalScaleY = m_player.game.ScreenManager.virtualScreen.physicalScaleY;

                if (m_player.game.IsActive == true)
                {
                    if ((m_player.IsLocal() == true) || (BlitNet.Online == false))
                    {
                        m_player.inputMap.SetMousePos(new Vector2(AbsX * physicalScaleX, AbsY * physicalScaleY));
                    }
                }

                GameController gameRef = m_player.game;
                
                foreach (var list in m_categoryListIcons)
                {
                    foreach (ClickableSpriteObj sprite in list)
                    {
                        sprite.SetGameController(gameRef);
                    }
                }
            }
        }

        /// <summary>
        /// Every fade-in object starts transparent and fades to full over 0.2 s after a 0.1 s
        /// delay. Each bar i gets a delay of (count-1-i)*0.05; with three bars that is 0.1, 0.05
        /// and 0, so the lowest bar appears first.
        /// </summary>
        protected virtual void OnEnterTransition()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Character Select/sfx_fe_char_equip_open", null, false, false);

            float DELAY = 0.1f;
            foreach (GameObj obj in m_fadeInObjs)
            {
                obj.Opacity = 0;
                Tween.To(obj, 0.2f, Tween.EaseNone, "delay", DELAY, "Opacity", 1);
            }

            int barDelay = m_barList.Count - 1;
            foreach (SpriteObj barSprite in m_barList)
            {
                barSprite.Opacity = 0;
                Tween.To(barSprite, 0.2f, Tween.EaseNone, "delay", barDelay * 0.05f, "Opacity", 1);
                barDelay -= 1;
            }

            // The name starts 20 units left of its resting x of -40 and slides back in with the
            // fade.
            m_playerNameText.Position = new Vector2(-40, -241);
            m_playerNameText.X -= 20;
            Tween.By(m_playerNameText, 0.2f, Tween.EaseNone, "delay", DELAY, "X", 20);

            m_avatarSprite.Scale = Vector2.Zero;
            Tween.To(m_avatarSprite, 0.2f, Cubic.EaseIn, "delay", 0.1f, "ScaleX", 1, "ScaleY", 1);

            // The header and footer stay hidden until SlideInTransition runs 0.1 s later. That
            // call also clears m_isTransitioning.
            m_headerSprite.Visible = false;
            m_footerSprite.Visible = false;
            Tween.RunFunction(DELAY, this, "SlideInTransition");
                        
            PlayAnimation(false, false); //This must single frame an End frame the equipment blueprint!
        }

        /// <summary>
        /// Called by name through Tween.RunFunction, so the name and public access must stay. The
        /// header and footer grow from a quarter of their width to full over 0.125 s.
        /// </summary>
        public void SlideInTransition()
        {
            m_headerSprite.Visible = true;
            m_headerSprite.Scale = new Vector2(0.25f, 1);
            Tween.To(m_headerSprite, 0.125f, Tween.EaseNone, "ScaleX", 1);

            m_footerSprite.Visible = true;
            m_footerSprite.Scale = new Vector2(0.25f, 1);
            Tween.To(m_footerSprite, 0.125f, Tween.EaseNone, "ScaleX", 1);
            m_isTransitioning = false;
        }

        /// <summary>
        /// Dismisses a shown purchase celebration first, blocks input, and reverses the opening
        /// sequence. The bars fade with delays 0, 0.05 and 0.1, so the top one goes first.
        /// Everything else fades at once, the name slides 20 left, the avatar shrinks to zero, and
        /// the header and footer narrow to a quarter. SlideOutTransition follows after 0.1 s.
        /// </summary>
        public virtual void OnExitTransition()
        {
            if (m_boughtAnimationDisplayed == true)
            {
                RunEquipmentBoughtAnimationOut();
            }

            m_isTransitioning = true;
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Character Select/sfx_fe_char_equip_close", null, false, false);
            int barDelay = 0;
            foreach (SpriteObj barSprite in m_barList)
            {
                // Opacity is forced to 1 first so each fade starts from fully visible, even when
                // the shop closes during its opening fade.
                barSprite.Opacity = 1;
                Tween.To(barSprite, 0.2f, Tween.EaseNone, "delay", barDelay * 0.05f, "Opacity", 0);
                barDelay += 1;
            }

            float DELAY = 0.1f;
            foreach (GameObj obj in m_fadeInObjs)
            {
                obj.Opacity = 1;
                Tween.To(obj, 0.2f, Tween.EaseNone, "Opacity", 0);
            }
            Tween.By(m_playerNameText, 0.2f, Tween.EaseNone, "X", -20);

            m_avatarSprite.Scale = Vector2.One;
            Tween.To(m_avatarSprite, 0.2f, Cubic.EaseIn, "ScaleX", 0, "ScaleY", 0);

            m_headerSprite.Visible = true;
            Tween.To(m_headerSprite, 0.125f, Tween.EaseNone, "ScaleX", 0.25f);

            m_footerSprite.Visible = true;
            Tween.To(m_footerSprite, 0.125f, Tween.EaseNone, "ScaleX", 0.25f);

            Tween.RunFunction(DELAY, this, "SlideOutTransition");
        }

        /// <summary>
        /// Called by name after the exit fades. It hides the header and footer, then runs the
        /// container animation through PlayAnimationThenFunction, which calls CloseShop by name
        /// when it ends.
        /// </summary>
        public void SlideOutTransition()
        {
            m_headerSprite.Visible = false;
            m_footerSprite.Visible = false;
            PlayAnimationThenFunction(TotalFrames, 1, this, "CloseShop");
        }

        /// <summary>
        /// Filters EquipmentEV.EquipmentData to the shop's class and splits it by slot, dropping
        /// data with any other slot type. It then refreshes four icons per row and lays out the
        /// grid from TL = Position + (-21, -180). Column j adds 32 and row i adds 53, so row 2,
        /// column 3 lands at (TL.X + 96, TL.Y + 106).
        /// </summary>
        void CreateEquipmentList()
        {
            m_equipListButtonA.Clear();
            m_equipListButtonB.Clear();
            m_equipListButtonX.Clear();
            m_equipListButtonY.Clear();

            foreach (EquipmentData data in EquipmentEV.EquipmentData)
            {
                if (data.classType == m_classType)
                {
                    switch (data.equipmentSlotType)
                    {
                        case EquipmentSlotType.ButtonA:
                            m_equipListButtonA.Add(data);
                            break;
                        case EquipmentSlotType.ButtonB:
                            m_equipListButtonB.Add(data);
                            break;
                        case EquipmentSlotType.ButtonX:
                            m_equipListButtonX.Add(data);
                            break;
                        case EquipmentSlotType.ButtonY:
                            m_equipListButtonY.Add(data);
                            break;

                    }
                }
            }

            // Always refreshes four icons per row. UpdateIcon changes sprite and visibility only
            // for indexes that have data.
            for (int i = 0; i < 4; i++)
            {
                UpdateIcon(m_equipListButtonA, m_equipListButtonAIcons, i);
                UpdateIcon(m_equipListButtonB, m_equipListButtonBIcons, i);
                UpdateIcon(m_equipListButtonX, m_equipListButtonXIcons, i);
                UpdateIcon(m_equipListButtonY, m_equipListButtonYIcons, i);
            }

            Vector2 TL = Position + new Vector2(-21, -180);
            //Set Equipment Icon Position
            for (int i = 0; i < m_categoryListIcons.Count; i++)
            {
                List<ClickableSpriteObj> icons = m_categoryListIcons[i];
                for (int j = 0; j < icons.Count; j++)
                {
                    ClickableSpriteObj sprite = icons[j];
                    sprite.Position = new Vector2(TL.X + j * 32, TL.Y + i * 53);
                }
            }
        }

        /// <summary>
        /// Resets the icon to white, unrotated, visible and scale 1.5, then styles it by the
        /// player's state for that item. The EquipmentType is the item's index in the global
        /// EquipmentEV.EquipmentData list, found with IndexOf. NotOwned hides the icon, and Draw
        /// then covers that spot with the lock overlay and lock icon. Either blueprint state shows
        /// a light-blue blueprint at scale 1. Owned and mastered states show the item's icon at
        /// 1.5. An index without data keeps the reset look and its current sprite.
        /// </summary>
        void UpdateIcon(List<EquipmentData> equipDataList, List<ClickableSpriteObj> equipIconList, int index)
        {
            SpriteObj spriteObj = equipIconList[index];
            spriteObj.TextureColor = Color.White;
            spriteObj.Rotation = 0;
            spriteObj.Visible = true;
            spriteObj.Scale = new Vector2(1.5f);
            
            if (equipDataList.Count > index)
            {
                EquipmentData data = equipDataList[index];
                EquipmentType type = (EquipmentType)EquipmentEV.EquipmentData.IndexOf(data);
                EquipmentState state = m_player.GetEquipmentState(type);

                switch (state)
                {
                    case EquipmentState.NotOwned:
                        spriteObj.Visible = false;
                        break;
                    case EquipmentState.BlueprintOwnedButNotSeen:
                        spriteObj.ChangeSprite("Prop_Blueprint_Small_Sprite");
                        spriteObj.TextureColor = Color.LightBlue;
                        spriteObj.Scale = new Vector2(1);
                        spriteObj.Rotation = 0;
                        break;
                    case EquipmentState.BlueprintOwned:
                        spriteObj.ChangeSprite("Prop_Blueprint_Small_Sprite");
                        spriteObj.TextureColor = Color.LightBlue;
                        spriteObj.Scale = new Vector2(1);
                        spriteObj.Rotation = 0;
                        break;
                    case EquipmentState.OwnedButNotMastered:
                    case EquipmentState.Mastered:
                        spriteObj.Scale = new Vector2(1.5f);
                        spriteObj.ChangeSprite(data.iconSpriteName);
                        break;
                }
            }
        }

        /// <summary>
        /// Called by name at the end of the closing animation. It deactivates the shop, clears the
        /// transition block and releases every lock on the player's input map.
        /// </summary>
        public void CloseShop()
        {
            m_isTransitioning = false;
            Active = false;
            m_player.inputMap.SetAllLocks(false);
        }

        /// <summary>
        /// Checks run in a fixed order on each call. Nothing happens while a purchase animation
        /// plays or a transition runs. While the celebration is shown, only a local confirm, cancel
        /// or left click does anything, and it dismisses the celebration. Otherwise cancel closes
        /// the shop, mouse hover may move the selection, and directional actions move it with
        /// wrap-around. Any change refreshes the panels with a sound.
        /// </summary>
        public virtual void HandleInput()
        {
            if (m_boughtAnimationPlaying == true)
            {
                return;
            }

            if (m_isTransitioning == true)
            {
                return;
            }

            if (m_boughtAnimationDisplayed == true)
            {
                if (((m_player.inputMap.JustPressed(PlayerAction.Menu_Cancel, BrawlerMap.Locking.LOCK_IGNORE)
                    || m_player.inputMap.JustPressed(PlayerAction.Menu_Confirm, BrawlerMap.Locking.LOCK_IGNORE)
                    || (m_player.useKeyboard == true) && (m_player.game.InputManager.MouseLeftJustPressed() == true)) == true) && (m_player.IsLocal() == true))
                {
                    RunEquipmentBoughtAnimationOut();
                }
                
                return;
            }

            // These snapshots let mouse hover and key presses be compared together, so a single
            // UpdateSelectedEquipment call covers both.
            int selectedIndexBeforeInput = m_selectedEquipmentIndex;
            int categoryIndexBeforeInput = m_selectedCategoryIndex;

            if (m_player.inputMap.JustPressed(PlayerAction.Menu_Cancel, BrawlerMap.Locking.LOCK_IGNORE) == true)
            {
                CloseEquipmentShop();
                return;
            }

            if (m_player.useKeyboard == true)
            {
                HandleMouseInput();
            }

            //Handle Selection
            if (m_player.inputMap.JustPressed(PlayerAction.Menu_Left, BrawlerMap.Locking.LOCK_IGNORE) == true 
                || m_player.inputMap.JustPressed(PlayerAction.Menu_AltLeft, BrawlerMap.Locking.LOCK_IGNORE) == true)
            {
                // Left and right actions move the column. Left takes priority when both are
                // pressed in the same frame.
                m_selectedEquipmentIndex -= 1;
            }
            else if (m_player.inputMap.JustPressed(PlayerAction.Menu_Right, BrawlerMap.Locking.LOCK_IGNORE) == true
                || m_player.inputMap.JustPressed(PlayerAction.Menu_AltRight, BrawlerMap.Locking.LOCK_IGNORE) == true)
            {
                m_selectedEquipmentIndex += 1;
            }

            // The column wraps around: 3 + 1 gives 4, which becomes 0, and 0 - 1 gives -1, which
            // becomes 3. The grid is fixed at four columns.
            if (m_selectedEquipmentIndex > 3)
            {
                m_selectedEquipmentIndex = 0;
            }
            if (m_selectedEquipmentIndex < 0)
            {
                m_selectedEquipmentIndex = 3;
            }

            if (m_player.inputMap.JustPressed(PlayerAction.Menu_Up, BrawlerMap.Locking.LOCK_IGNORE) == true
                || m_player.inputMap.JustPressed(PlayerAction.Menu_AltUp, BrawlerMap.Locking.LOCK_IGNORE) == true)
            {
                // Up and down actions move the row with the same four-step wrap around the X, Y,
                // A, B order.
                m_selectedCategoryIndex -= 1;
            }
            else if (m_player.inputMap.JustPressed(PlayerAction.Menu_Down, BrawlerMap.Locking.LOCK_IGNORE) == true
                ||  m_player.inputMap.JustPressed(PlayerAction.Menu_AltDown, BrawlerMap.Locking.LOCK_IGNORE) == true)
            {
                m_selectedCategoryIndex += 1;
            }

            if (m_selectedCategoryIndex > 3)
            {
                m_selectedCategoryIndex = 0;
            }
            if (m_selectedCategoryIndex < 0)
            {
                m_selectedCategoryIndex = 3;
            }

            // Refreshes only on a real change, so holding still plays no sound and sends no update
            // to Net.Master.
            if ((m_selectedCategoryIndex != categoryIndexBeforeInput) || (m_selectedEquipmentIndex != selectedIndexBeforeInput))
            {
                UpdateSelectedEquipment(m_selectedEquipmentIndex, m_selectedCategoryIndex, true);
            }

            // The mastery toggle is ignored while gold is visible. UpdateEquipmentDescription
            // leaves gold hidden only when the host is missing or has Mastery_All above 0, and the
            // item is not NotOwned or BlueprintOwned.
            if (m_player.inputMap.JustPressed(PlayerAction.SpellY, BrawlerMap.Locking.LOCK_IGNORE) == true &&
                m_goldText.Visible == false)
            {
                UpdateMasteryText(!m_displayingMastery);
            }

            // Class swapping from inside the shop is offered only in single-player.
            if (m_player.game.PlayerManager.isSinglePlayer == true)
            {
                if (m_player.inputMap.JustPressed(PlayerAction.SwapPlayerClass, BrawlerMap.Locking.LOCK_IGNORE) == true)
                {
                    SwapEquipmentShop();
                }
            }

            // The icon under the current selection. A mouse click counts as confirm only when it
            // lands while this icon is highlighted.
            ClickableSpriteObj hoverOverSprite = m_categoryListIcons[m_selectedCategoryIndex][m_selectedEquipmentIndex];
            if (m_player.inputMap.JustPressed(PlayerAction.Menu_Cancel, BrawlerMap.Locking.LOCK_IGNORE) == true)
            {
                OnExitTransition();
            }
            else if ((m_player.inputMap.JustPressed(PlayerAction.Menu_Confirm, BrawlerMap.Locking.LOCK_IGNORE) == true) 
                || ((m_player.inputMap.useKeyboard == true) && (m_player.game.InputManager.MouseLeftJustPressed() == true) && (hoverOverSprite != null)) && (hoverOverSprite.highlighted == true))
            {
                // Only the local player's own input can equip or buy from this path.
                if (m_player.IsLocal() == true)
                {
                    EquipOrPurchaseItem();
                }
            }
        }

        /// <summary>
        /// Picks the class to show next: the player's other class, or the current class when the
        /// other one is already on display. Net.Master is told first with the player index, then
        /// the slide-out starts in the rightward direction.
        /// </summary>
        public void SwapEquipmentShop()
        {
            Net.Master.SwapEquipmentShop((byte)m_player.playerIndex);
            ClassType otherClass = m_player.GetOtherClassType();
            if (otherClass == m_classType)
            {
                otherClass = m_player.currentClassType;
            }
             
            RunSwapMenuTransitionOut(otherClass, false);
        }

        public void CloseEquipmentShop()
        {
            Net.Master.CloseEquipmentShop((byte)m_player.playerIndex);
            OnExitTransition();
        }

        /// <summary>
        /// Handles mouse input for local players only. It turns on the arena cursor and runs each
        /// icon's click check in row order. The first highlighted icon becomes the selection and
        /// the scan stops, so later icons are not checked in that call. HandleInput compares the
        /// indexes afterwards and refreshes on a change.
        /// </summary>
        public void HandleMouseInput()
        {
            if (!m_player.IsLocal())
            {
                return;
            }

            m_player.game.ScreenManager.arenaScreen.displayCursor = true;

            //Update Current Hover
            int list = 0;
            int current;
            foreach (var icons in m_categoryListIcons)
            {
                current = 0;
                foreach (ClickableSpriteObj sprite in icons)
                {
                    sprite.HandleInputClickCheck();
                    if (sprite.highlighted == true)
                    {
                        m_selectedCategoryIndex = list;
                        m_selectedEquipmentIndex = current;
                        return;
                    }
                    current++;
                }
                list++;
            }
        }

        /// <summary>
        /// Plays the purchase celebration using the camp screen's sprite and text managers, so the
        /// arena screen must be a Camp_Base. Leftover celebration objects are destroyed first. Both
        /// flags are set to true. Input stays blocked until BoughtAnimationComplete runs 0.5 s
        /// later, and after that the next confirm, cancel or click dismisses the celebration.
        /// </summary>
        public void RunEquipmentBoughtAnimationIn()
        {
            DestroyAllAnimationSprites();

            m_boughtAnimationPlaying = true;
            m_boughtAnimationDisplayed = true;

            // Reads the currently selected item, which EquipOrPurchaseItem has just bought and
            // equipped.
            EquipmentData data = m_categoryList[m_selectedCategoryIndex][m_selectedEquipmentIndex];

            Camp_Base campRef = m_player.game.ScreenManager.arenaScreen as Camp_Base;
            SpriteObjManager spriteMgr = campRef.spriteManager;
            TextObjManager textMgr = campRef.textManager;
            Vector2 pos = Position;

            //Beam Of Light
            var beamOfLight = spriteMgr.GetFGSprite("LevelUp_Beam");
            // The beam rises 380 units over 0.2 s and fades in its last 0.05 s. It destroys itself
            // through an end handler, so it is not listed.
            beamOfLight.Position = pos + new Vector2(0, 160);
            beamOfLight.disableAutoKill = true;
            beamOfLight.Opacity = 1;
            beamOfLight.forceDraw = true;
            Tween.By(beamOfLight, 0.2f, Tween.EaseNone, "Y", -380);
            Tween.To(beamOfLight, 0.05f, Tween.EaseNone, "delay", 0.15f, "Opacity", 0);
            Tween.AddEndHandlerToLastTween(spriteMgr, "DestroyObj", SpriteEnum.SpriteFG, beamOfLight);

            //ShadowBox
            var shadow = spriteMgr.GetFGSprite("EquipmentShop_Shadow");
            // The shadow is the first list entry. RunEquipmentBoughtAnimationOut treats index 0 as
            // the shadow and only fades it.
            shadow.Position = pos + new Vector2(0, -7);
            shadow.disableAutoKill = true;
            shadow.Opacity = 0;
            shadow.forceDraw = true;

            Tween.To(shadow, 0.15f, Tween.EaseNone, "Opacity", 0.9f);
            m_boughtSpriteAnimationList.Add(shadow);

            //Sun Burst
            var sunBurstSprite = spriteMgr.GetFGSprite("SkillTree_LevelUp_BG");
            // The sun burst and NEW text grow horizontally from 0 with a Back overshoot over 0.25
            // s.
            sunBurstSprite.Position = pos + new Vector2(0, -150);
            sunBurstSprite.disableAutoKill = true;
            sunBurstSprite.ScaleX = 0;
            sunBurstSprite.forceDraw = true;
            m_boughtSpriteAnimationList.Add(sunBurstSprite);
            Tween.To(sunBurstSprite, 0.25f, Back.EaseOut, "ScaleX", 1);

            //NEW
            var newText = textMgr.DrawText(sunBurstSprite.Position, "LOC_ID_CAMP_SHORT_NEW_EQUIPMENT", 0, 1);
            // These tags let RefreshTextObjs find the texts and reapply the locale's font size.
            newText.Tag = "new equipment";
            newText.ChangeFont("LoveYa35");
            newText.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_CAMP_SHORT_NEW_EQUIPMENT_FONT_SIZE");
            newText.forceDraw = true;
            newText.TextureColor = new Color(84, 79, 66);
            newText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            newText.ScaleX = 0;
            m_boughtSpriteAnimationList.Add(newText);
            Tween.To(newText, 0.25f, Back.EaseOut, "ScaleX", 1);

            //Rotation
            m_rotationHalo = spriteMgr.GetFGSprite("SkillTree_LevelUp_Halo");
            // The halo fades to 0.3 and keeps rotating in Draw for as long as it stays active.
            m_rotationHalo.disableAutoKill = true;
            m_rotationHalo.forceDraw = true;
            m_rotationHalo.Opacity = 0;
            m_rotationHalo.Position = pos + new Vector2(0, -75);
            Tween.To(m_rotationHalo, 0.25f, Tween.EaseNone, "Opacity", 0.3f);
            m_boughtSpriteAnimationList.Add(m_rotationHalo);

            //Equipment BG Box
            var itemBG = spriteMgr.GetFGSprite("SkillTree_IconBG_Sprite");
            // The item background and icon sit together 75 units above the container and fade in
            // over 0.15 s. The sheen on top loops its animation at 1/45.
            itemBG.Position = pos + new Vector2(0, -75);
            itemBG.Scale = new Vector2(2);
            itemBG.disableAutoKill = true;
            itemBG.Opacity = 0;
            itemBG.forceDraw = true;
            Tween.To(itemBG, 0.15f, Tween.EaseNone, "Opacity", 1);
            m_boughtSpriteAnimationList.Add(itemBG);
            
            var itemSprite = spriteMgr.GetFGSprite(data.iconSpriteName);
            itemSprite.Position = itemBG.Position;
            itemSprite.Scale = new Vector2(3);
            itemSprite.disableAutoKill = true;
            itemSprite.forceDraw = true;
            itemSprite.Opacity = 0;
            Tween.To(itemSprite, 0.15f, Tween.EaseNone, "Opacity", 1);
            m_boughtSpriteAnimationList.Add(itemSprite);

            var sheenSprite = spriteMgr.GetFGSprite("Icon_Sheen");
            sheenSprite.AnimationSpeed = 1 / 45f;
            sheenSprite.Position = itemSprite.Position;
            sheenSprite.Scale = new Vector2(3);
            sheenSprite.forceDraw = true;
            sheenSprite.PlayAnimation(true, false);
            m_boughtSpriteAnimationList.Add(sheenSprite);

            //Item Title
            var titleText = textMgr.DrawText(itemSprite.Position + new Vector2(0, 40), data.titleLocID, 0, 1);
            // The title starts 20 units low and transparent, then rises and fades in over 0.25 s
            // after 0.1 s. Details and stats follow the same motion 0.1 s later.
            titleText.Tag = "equipment title";
            titleText.ChangeFont("LoveYa35");
            titleText.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_CAMP_EQUIPMENT_TITLE_FONT_SIZE");
            titleText.TextureColor = new Color(208, 87, 32);
            titleText.WordWrap = 180;
            titleText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Top);
            titleText.Opacity = 0;
            titleText.forceDraw = true;
            titleText.Y += 20;
            Tween.By(titleText, 0.25f, Quad.EaseInOut, "delay", 0.1f, "Y", -20);
            Tween.To(titleText, 0.25f, Quad.EaseInOut, "delay", 0.1f, "Opacity", 1);
            m_boughtSpriteAnimationList.Add(titleText);

            //Details
            int fontSize = 7;
            // Details and stats use font size 8 in English and 7 in every other language.
            switch (LocaleBuilder.languageType)
            {
                case LanguageType.English:
                    fontSize = 8;
                    break;
                default:
                    fontSize = 7;
                    break;
            }

            // Details start 90 units left of the centered title, just under it at the title height
            // minus 10, and wrap at 170.
            var detailsText = textMgr.DrawText(titleText.Position + new Vector2(-90, titleText.Bounds.Height - 10), data.detailsLocID, 0, 1);
            detailsText.ChangeFont("LoveYa15");
            detailsText.FontSize = fontSize;
            detailsText.WordWrap = 170;
            detailsText.TextureColor = new Color(200, 187, 167);
            detailsText.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.Top);
            detailsText.Opacity = 0;
            detailsText.forceDraw = true;
            detailsText.Y += 20;
            Tween.By(detailsText, 0.25f, Quad.EaseInOut, "delay", 0.2f, "Y", -20);
            Tween.To(detailsText, 0.25f, Quad.EaseInOut, "delay", 0.2f, "Opacity", 1);
            m_boughtSpriteAnimationList.Add(detailsText);

            //Stats
            var statsText = textMgr.DrawNonLocText(new Vector2(X - 5, detailsText.Y), "", 0, 1);
            // Stats sit at the container's x minus 5 and at the details' already lowered y, so
            // they rise 20 in step with the details.
            statsText.ChangeFont("LoveYa15");
            statsText.FontSize = fontSize;
            statsText.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.Top);
            statsText.Opacity = 0;
            statsText.forceDraw = true;
            Tween.By(statsText, 0.25f, Quad.EaseInOut, "delay", 0.2f, "Y", -20);
            Tween.To(statsText, 0.25f, Quad.EaseInOut, "delay", 0.2f, "Opacity", 1);
            m_boughtSpriteAnimationList.Add(statsText);

            // Builds one line per parsable value, following the same rules as
            // UpdateEquipmentDescription. French and Brazilian Portuguese use four star slots and
            // shift the block 15 units right.
            string[] values = data.starValues.Split(',');
            int maxStarCount = 5;
            switch (LocaleBuilder.languageType)
            {
                case LanguageType.French:
                case LanguageType.Portuguese_Brazil:
                    {
                        maxStarCount = 4;
                        statsText.X += 15;
                        break;
                    }
            }


            // A value of -1 gives N/A. A value above the slot count gives one full star, then x
            // and the value formatted with #.#. Otherwise a half star is added for any fraction,
            // full stars are put in front, and empty stars fill the rest. For 2.5 with five slots
            // that is two full, one half and two empty. Unparsable entries add no line.
            foreach (string s in values)
            {
                string starsText = "";
                int starStatValue = 0;
                float value;
                if (float.TryParse(s, NumberStyles.Any, m_player.game.cultureInfo, out value) == true)
                {
                    if (value == -1)
                    {
                        starsText = "N/A\n";
                        statsText.Text += starsText;
                        continue;
                    }
                    else if (value > maxStarCount)
                    {
                        starsText = "[GameIcon_FullStar_Sprite]" + "x" + BrawlerHelper.BlitSingleFormatHelper(value, "#.#") + "\n";
                        statsText.Text += starsText;
                        continue;
                    }
                    if ((value % 1) != 0)
                    {
                        starsText += "[GameIcon_HalfStar_Sprite]";
                        starStatValue += 1;
                    }
                    for (int i = 0; i < (int)value; i++)
                    {
                        starsText = "[GameIcon_FullStar_Sprite]" + starsText;
                        starStatValue += 1;
                    }
                    for (int i = starStatValue; i < maxStarCount; i++)
                    {
                        starsText += "[GameIcon_NoStar_Sprite]";
                    }
                    starsText += "\n";
                    statsText.Text += starsText;
                }
            }


            //Coins
            for (int i = 0; i < 20; i++)
            {
                // Twenty coins from the game's own sprite manager, placed 90 units above the
                // container plus the camera's RelTopLeftCorner. Each follows a bezier to a random
                // end offset, x ±10–80 and y between -30 and -80, with its control point at half
                // the x and double the y. Each starts within 0.15 s, fades after 0.35–0.55 s, and
                // is destroyed by its end handler.
                BrawlerSpriteObj coinSprite = m_player.game.SpriteManager.GetFGSprite("Prop_Coin_Anim_Sprite");
                coinSprite.isPixelSprite = true;
                coinSprite.Scale = new Vector2(1.5f, 1.5f);
                coinSprite.PlayAnimation(true, false);
                coinSprite.forceDraw = true;

                float xVal = RNG.@get(516).RandomPlusMinus() * (RNG.@get(517).RandomFloat(10, 80));
                float yVal = RNG.@get(518).RandomFloat(-30, -80);
                coinSprite.Position = Position + m_player.game.Camera.RelTopLeftCorner + new Vector2(0, -90);
                Tween.BezierBy(coinSprite, 0.75f, false, "delay", RNG.@get(519).RandomFloat(0, 0.15f), new Vector2(xVal / 2, yVal * 2), new Vector2(xVal, yVal));
                Tween.To(coinSprite, 0.2f, Tween.EaseNone, "delay", RNG.@get(520).RandomFloat(0.35f, 0.55f), "Opacity", 0);
                Tween.AddEndHandlerToLastTween(m_player.game.SpriteManager, "DestroyObj", SpriteEnum.SpriteFG, coinSprite);
            }

            // Input is released 0.5 s after the celebration starts; the celebration then waits on
            // screen for dismissal.
            Tween.RunFunction(0.5f, this, "BoughtAnimationComplete");
        }

        /// <summary>
        /// Forwards to Net.Master, blocks input for 0.15 s and marks the celebration as no longer
        /// shown. Each listed object fades over 0.15 s, and all but the shadow also drop 20 units.
        /// Each is destroyed by the manager matching its type: a BrawlerSpriteObj goes to the
        /// sprite manager and anything else to the text manager.
        /// </summary>
        public void RunEquipmentBoughtAnimationOut()
        {
            Net.Master.RunEquipmentBoughtAnimationOut((byte)m_player.playerIndex);

            m_boughtAnimationPlaying = true;
            m_boughtAnimationDisplayed = false;

            Camp_Base campRef = m_player.game.ScreenManager.arenaScreen as Camp_Base;
            SpriteObjManager spriteMgr = campRef.spriteManager;
            TextObjManager textMgr = campRef.textManager;

            for (int i = 0; i < m_boughtSpriteAnimationList.Count; i++)
            {
                var displayObj = m_boughtSpriteAnimationList[i];
                if (i == 0)
                {
                    //Shadows
                    Tween.By(displayObj, 0.15f, Tween.EaseNone, "Opacity", -1);
                }
                else
                {
                    Tween.By(displayObj, 0.15f, Tween.EaseNone, "Y", 20, "Opacity", -1);
                }
                if (displayObj is BrawlerSpriteObj)
                {
                    Tween.AddEndHandlerToLastTween(spriteMgr, "DestroyObj", SpriteEnum.SpriteFG, displayObj);
                }
                else
                {
                    Tween.AddEndHandlerToLastTween(textMgr, "DestroyObj", TextEnum.Text, displayObj);
                }
            }

            Tween.RunFunction(0.15f, this, "BoughtAnimationComplete");
            // The list is cleared at once; the end handlers were given each object directly, so
            // destruction still happens when the tweens end.
            m_boughtSpriteAnimationList.Clear();
        }

        /// <summary>
        /// Called by name from the tween timers. It lifts the input block set while the celebration
        /// animates in or out.
        /// </summary>
        public void BoughtAnimationComplete()
        {
            m_boughtAnimationPlaying = false;
        }

        /// <summary>
        /// Destroys the listed celebration objects at once, without tweens, and clears the list.
        /// Called before a new celebration starts so two can never overlap.
        /// </summary>
        void DestroyAllAnimationSprites()
        {
            m_boughtAnimationDisplayed = false;

            Camp_Base campRef = m_player.game.ScreenManager.arenaScreen as Camp_Base;
            SpriteObjManager spriteMgr = campRef.spriteManager;
            TextObjManager textMgr = campRef.textManager;

            foreach (var displayObj in m_boughtSpriteAnimationList)
            {
                if (displayObj is BrawlerSpriteObj)
                {
                    spriteMgr.DestroyObj(SpriteEnum.SpriteFG, displayObj);
                }
                else
                {
                    textMgr.DestroyObj(TextEnum.Text, displayObj);
                }
            }
            m_boughtSpriteAnimationList.Clear();
        }

        /// <summary>
        /// Slides the container, icons and selection box 40 units right (or 40 left when swapLeft
        /// is set) over 0.1 s. At the same time it fades them and the shared overlay sprites out.
        /// It then calls SwapMenu by name with the class and direction. Input stays blocked until
        /// TransitionComplete.
        /// </summary>
        public void RunSwapMenuTransitionOut(ClassType classType, bool swapLeft)
        {
            m_isTransitioning = true;

            float delayTime = 0.1f;
            int swapTime = 40;

            if (swapLeft == true)
            {
                swapTime = -40;
            }

            Tween.By(this, delayTime, Quad.EaseIn, "X", swapTime);
            Tween.To(this, delayTime, Tween.EaseNone, "Opacity", 0);

            foreach (List<ClickableSpriteObj> spriteList in m_categoryListIcons)
            {
                foreach (ClickableSpriteObj sprite in spriteList)
                {
                    Tween.By(sprite, delayTime, Quad.EaseIn, "X", swapTime);
                    Tween.To(sprite, delayTime, Tween.EaseNone, "Opacity", 0);
                }
            }

            Tween.By(m_selectedBoxSprite, delayTime, Quad.EaseIn, "X", swapTime);
            Tween.To(m_selectedBoxSprite, delayTime, Tween.EaseNone, "Opacity", 0);
            Tween.To(m_lockedIconSprite, delayTime, Tween.EaseNone, "Opacity", 0);
            Tween.To(m_lockedOverlaySprite, delayTime, Tween.EaseNone, "Opacity", 0);
            Tween.To(m_equipIcon, delayTime, Tween.EaseNone, "Opacity", 0);
            Tween.To(m_iconBG, delayTime, Tween.EaseNone, "Opacity", 0);

            Tween.RunFunction(delayTime, this, "SwapMenu", classType, swapLeft);
        }

        /// <summary>
        /// Undoes the slide-out offset so the rebuild uses the container's resting position, and
        /// resets the selection to 0,0. It switches the shop class, swaps the player's class with
        /// the instant spawn type, and rebuilds lists, panels, gold and stats. CreateEquipmentList
        /// places the icons from the resting Position, and UpdateSelectedEquipment snaps the
        /// selection box onto them before the slide-in offsets everything again.
        /// </summary>
        public void SwapMenu(ClassType classType, bool swapLeft)
        {
            int swapTime = -40;
            if (swapLeft == true)
            {
                swapTime = 40;
            }

            this.X = this.X + swapTime;

            m_selectedCategoryIndex = 0;
            m_selectedEquipmentIndex = 0;

            SetPlayer(m_player, classType);
            m_player.SwapClass(PlayerSpawnAnimType.Instant, ClassType.None);
            CreateEquipmentList();
            UpdateSelectedEquipment(m_selectedEquipmentIndex, m_selectedCategoryIndex, false);
            UpdateGold();
            UpdateStats();

            RunSwapMenuTransitionIn(swapLeft);
        }

        /// <summary>
        /// Moves the container, icons and selection box 40 units to the side opposite the
        /// slide-out, then tweens them back to rest. With swapLeft false, the menu leaves to the
        /// right and enters from the left. TransitionComplete is attached to the last tween, the
        /// m_iconBG fade, and clears the input block after 0.1 s.
        /// </summary>
        public void RunSwapMenuTransitionIn(bool swapLeft)
        {
            float delayTime = 0.1f;
            int swapTime = 40;

            if (swapLeft == true)
            {
                swapTime = -40;
            }
            this.X -= swapTime;
            Tween.By(this, delayTime, Quad.EaseOut, "X", swapTime);
            Tween.To(this, delayTime, Tween.EaseNone, "Opacity", 1);

            foreach (List<ClickableSpriteObj> spriteList in m_categoryListIcons)
            {
                foreach (ClickableSpriteObj sprite in spriteList)
                {
                    sprite.X -= swapTime;
                    Tween.By(sprite, delayTime, Quad.EaseOut, "X", swapTime);
                    Tween.To(sprite, delayTime, Tween.EaseNone, "Opacity", 1);
                }
            }

            m_selectedBoxSprite.X -= swapTime;
            Tween.By(m_selectedBoxSprite, delayTime, Quad.EaseOut, "X", swapTime);
            Tween.To(m_selectedBoxSprite, delayTime, Tween.EaseNone, "Opacity", 1);

            Tween.To(m_lockedIconSprite, delayTime, Tween.EaseNone, "Opacity", 1);
            Tween.To(m_lockedOverlaySprite, delayTime, Tween.EaseNone, "Opacity", 1);
            Tween.To(m_equipIcon, delayTime, Tween.EaseNone, "Opacity", 1);
            Tween.To(m_iconBG, delayTime, Tween.EaseNone, "Opacity", 1);

            Tween.AddEndHandlerToLastTween(this, "TransitionComplete");
        }

        public void TransitionComplete()
        {
            m_isTransitioning = false;
        }

        /// <summary>
        /// Shows the stats of the shop's class rather than the player's current class, truncated to
        /// whole numbers (123.9 shows as 123). Does nothing without a player.
        /// </summary>
        public void UpdateStats()
        {
            if (m_player != null)
            {
                PlayerClassObj pc = m_player.GetClass(m_classType);
                m_techText.Text = ((int)pc.Intelligence).ToString();
                m_strText.Text = ((int)pc.Strength).ToString();
                m_hpText.Text = ((int)pc.MaxHealth).ToString();

                int playerLevel = m_player.GetClassLevel(m_classType);

                m_lvlText.Text = playerLevel.ToString();
            }
        }

        /// <summary>
        /// Acts on the selected item according to the numeric value of its state. Above 2 it equips
        /// the item and refreshes stats. From 1 to 2 it tries to buy the item. At 0 or below it
        /// does nothing. Net.Master is told first, whatever the outcome.
        /// </summary>
        public void EquipOrPurchaseItem()
        {
            Net.Master.EquipOrPurchaseItem((byte)m_player.playerIndex);

            EquipmentData data = m_categoryList[m_selectedCategoryIndex][m_selectedEquipmentIndex];
            EquipmentType type = (EquipmentType)EquipmentEV.EquipmentData.IndexOf(data);
            EquipmentState state = m_player.GetEquipmentState(type);

            if ((int)state > 2)
            {
                //Try to equip
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Character Select/Equiptment/sfx_fe_char_equip_select", null, false, false);
                // Equips for the shop's class, which may differ from the class the player is
                // currently playing.
                m_player.EquipEquipment(m_classType, type);
                UpdateStats();
            }
            else if ((int)state > 0)
            {
                int classTypePurchasedCount = m_player.GetClassEquipmentPurchased(m_classType);
                int totalPurchasedCount = m_player.GetTotalEquipmentPurchased();

                // The price is 125 plus 125 for each item bought across all classes; the per-class
                // count is multiplied by 0 and has no effect. After 3 purchases, 125 + 375 = 500.
                // UpdateEquipmentDescription and Draw repeat this formula, so a change must be
                // made in all three places.
                float equipmentCost = (classTypePurchasedCount * 0f) + (totalPurchasedCount * 125f);
                float cost = 125f + equipmentCost;
                cost = (int)cost;

                //Try to purchase
                if (m_player.goldCollected >= cost || GlobalEV.INFINITE_PURCHASE_POWER == true)
                {
                    // INFINITE_PURCHASE_POWER skips the gold comparison, but the cost is still
                    // subtracted.
                    m_player.goldCollected -= (int)cost;
                    // The state moves to OwnedButNotMastered before the description refresh, so
                    // the panel shows the owned layout straight away.
                    m_player.SetEquipmentState(type, EquipmentState.OwnedButNotMastered, false);
                    UpdateEquipmentDescription();
                    UpdateStats();
                    UpdateGold();

                    // Achievements fire only for the host when that host is local.
                    if ((m_player.isHost == true) && (m_player.IsLocal() == true))
                    {
                        AchievementHelper.TriggerAchievement(AchievementType.EQUIPMENT_ONE);
                    }

                    if (m_player.isHost == true && m_player.IsLocal() == true && AchievementHelper.IsAchievementComplete(m_player, AchievementType.EQUIPMENT_ALL) == true)
                    {
                        AchievementHelper.TriggerAchievement(AchievementType.EQUIPMENT_ALL);
                    }

                    // Camp icons refresh only when the arena screen is a Camp_Base, and only the
                    // host updates the equipment rack.
                    Camp_Base campRef = m_player.game.ScreenManager.arenaScreen as Camp_Base;
                    if (campRef != null)
                    {
                        campRef.RefreshAllPlayerIcons();
                        if (m_player.isHost == true)
                        {
                            campRef.UpdateEquipmentRack(true);
                        }
                    }

                    GameController.soundManager.PlayEvent("event:/SFX/Front End/Character Select/Equiptment/sfx_fe_char_equip_upgrade", null, false, false);                    

                    m_player.EquipEquipment(m_classType, type);
                    // Only the bought item's row is refreshed, so its blueprint icon becomes the
                    // item icon at scale 1.5.
                    switch (data.equipmentSlotType)
                    {
                        case EquipmentSlotType.ButtonA:
                            for (int i = 0; i < 4; i++)
                            {
                                UpdateIcon(m_equipListButtonA, m_equipListButtonAIcons, i);
                            }
                            break;
                        case EquipmentSlotType.ButtonB:
                            for (int i = 0; i < 4; i++)
                            {
                                UpdateIcon(m_equipListButtonB, m_equipListButtonBIcons, i);
                            }
                            break;
                        case EquipmentSlotType.ButtonX:
                            for (int i = 0; i < 4; i++)
                            {
                                UpdateIcon(m_equipListButtonX, m_equipListButtonXIcons, i);
                            }
                            break;
                        case EquipmentSlotType.ButtonY:
                            for (int i = 0; i < 4; i++)
                            {
                                UpdateIcon(m_equipListButtonY, m_equipListButtonYIcons, i);
                            }
                            break;
                    }
                    
                    RunEquipmentBoughtAnimationIn();
                }
                else
                {
                    //Cant purchase
                    PlayCannotBuyAnimation();
                }
            }
        }

        /// <summary>
        /// Stops any running tweens on the gold text and resets its scale to 1. It then pops the
        /// text to 1.4 and shrinks it back over 0.1 s. The reset keeps repeated presses from
        /// stacking the pop on an unfinished scale.
        /// </summary>
        public void PlayCannotBuyAnimation()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/sfx_char_gen_spell_cast_cd", this, false, false);
            Tween.StopAllContaining(m_goldText, false);
            m_goldText.Scale = Vector2.One;
            float scaleVal = 0.4f;
            m_goldText.Scale = new Vector2(m_goldText.ScaleX + scaleVal);
            Tween.By(m_goldText, 0.1f, Tween.EaseNone, "ScaleX", -scaleVal, "ScaleY", -scaleVal);
        }

        /// <summary>
        /// Sets the mastery flag, forwards it to Net.Master and lays out the panel. The masteries
        /// prompt appears only when the item's state value is above 2 and the host player has
        /// Mastery_All above 0. Only then can the flag swap the description, details and stars for
        /// the four stat lines. For lower states the stat lines and prompt are hidden, and details
        /// show only for state values above 0.
        /// </summary>
        public void UpdateMasteryText(bool displayingMastery)
        {
            
            m_displayingMastery = displayingMastery;
            Net.Master.UpdateMasteryText((byte)m_player.playerIndex, m_displayingMastery);

            m_masteryButtonText.Visible = false;
            m_masteriesButton.Visible = false;

            PlayerObj companionPlayer = m_player.game.PlayerManager.hostPlayer;

            EquipmentData data = m_categoryList[m_selectedCategoryIndex][m_selectedEquipmentIndex];
            EquipmentType type = (EquipmentType)EquipmentEV.EquipmentData.IndexOf(data);
            EquipmentState state = m_player.GetEquipmentState(type);

            if ((int)state > 2)
            {
                if (companionPlayer != null)
                {
                    if (companionPlayer.GetSkillLevel(SkillType.Mastery_All) > 0)
                    {
                        m_masteryButtonText.Visible = true;
                        m_masteriesButton.Visible = true;
                    }
                }

                if (m_displayingMastery == true && companionPlayer != null && companionPlayer.GetSkillLevel(SkillType.Mastery_All) > 0)
                {
                    m_masteryStatsTitleText.Visible = true;
                    m_masteryStatsText1.Visible = true;
                    m_masteryStatsText2.Visible = true;
                    m_masteryStatsText3.Visible = true;
                    m_masteryStatsText4.Visible = true;

                    string statsText = LocaleBuilder.getString("LOC_ID_CAMP_MASTERY_STATS_CURRENT_LEVEL", m_masteryStatsTitleText);
                    statsText += LocaleBuilder.getString("LOC_ID_CAMP_MASTERY_STATS_NEXT_LEVEL", m_masteryStatsTitleText);
                    statsText += LocaleBuilder.getString("LOC_ID_CAMP_MASTERY_STATS_BONUS", m_masteryStatsTitleText);
                    statsText += LocaleBuilder.getString("LOC_ID_CAMP_MASTERY_TOTAL", m_masteryStatsTitleText);
                    statsText += LocaleBuilder.getString("LOC_ID_CAMP_MASTERY_STATS_BONUS_DETAILS", m_masteryStatsTitleText);
                    m_masteryStatsTitleText.Text = statsText;
                    // The level cap is the length of MASTERY_PERCENT_LEVELS, or
                    // EQUIPMENT_MAX_MASTERY_BEFORE_UNLOCK while the host has no Base_Skills_All
                    // levels.
                    int maxMasteryLevel = EquipmentEV.MASTERY_PERCENT_LEVELS.Length;

                    m_masteryStatsText1.TextureColor = Color.White;
                    m_masteryStatsText2.TextureColor = Color.White;
                    m_masteryStatsText3.TextureColor = Color.White;
                    m_masteryStatsText4.TextureColor = Color.White;

                    if ((companionPlayer != null) && (companionPlayer.GetSkillLevel(SkillType.Base_Skills_All) <= 0))
                    {
                        maxMasteryLevel = EquipmentEV.EQUIPMENT_MAX_MASTERY_BEFORE_UNLOCK;
                    }

                    int currentLevel = 0;
                    if (m_player.IsMastered(type) == false)
                    {
                        int maxMasteryPoints = m_player.GetMaxMasteryPoints(type);
                        int currentMasteryLevel = m_player.GetCurrentMasteryLevel(type) ;
                        int currentMasteryPoints = m_player.GetCurrentMasteryPoints(type);
                        int currentLevelMasteryPoints = m_player.GetMasteryPointsNeededAtLevel(type, currentMasteryLevel);
                        int nextLevelMasteryPoints = m_player.GetMasteryPointsNeededAtLevel(type, currentMasteryLevel + 1);
                        // Shows progress inside the current level. With 30 points, 20 needed for
                        // this level and 60 for the next, (30-20)/(60-20) = 0.25, shown as
                        // 25/100%. If the next threshold is not positive or not above the current
                        // one, progress stays 0.
                        float percent = 0;
                        if ((nextLevelMasteryPoints > 0) && (nextLevelMasteryPoints > currentLevelMasteryPoints))
                        {
                            percent = (float)(currentMasteryPoints - currentLevelMasteryPoints) / (float)(nextLevelMasteryPoints - currentLevelMasteryPoints);
                        }

                        currentLevel = currentMasteryLevel;
                        m_masteryStatsText1.Text = currentLevel + "/" + maxMasteryLevel;
                        m_masteryStatsText2.Text = ((int)(percent * 100)) + "/100%";
                    }
                    else
                    {
                        // A mastered item shows MAX in gold on the first two lines and counts as
                        // the cap level for the bonus below.
                        m_masteryStatsText1.TextureColor = Color.Gold;
                        m_masteryStatsText2.TextureColor = Color.Gold;
                        m_masteryStatsText3.TextureColor = Color.Gold;

                        m_masteryStatsText1.Text = LocaleBuilder.getString("LOC_ID_CAMP_MASTERY_MAX", m_masteryStatsText1);
                        m_masteryStatsText2.Text = LocaleBuilder.getString("LOC_ID_CAMP_MASTERY_MAX", m_masteryStatsText2);
                        currentLevel = maxMasteryLevel;
                    }

                    m_equipmentDescripText.Visible = false;
                    m_equipmentDetailsText.Visible = false;
                    m_starText.Visible = false;

                    m_masteryButtonText.Text = LocaleBuilder.getString("LOC_ID_CAMP_MASTERY_VIEW_STATS", m_masteryButtonText);

                    float currentBonus = 0;
                    float maxBonus = 0;

                    // A host newGamePlusCount above 0 adds 0.0075 to the per-level bonus rate of
                    // 0.0175.
                    float masteryOffset = 0;
                    if (companionPlayer != null)
                    {
                        if (companionPlayer.newGamePlusCount > 0)
                        {
                            masteryOffset = 0.0075f;
                        }
                    }

                    switch (data.equipmentSlotType)
                    {
                        case EquipmentSlotType.ButtonX:
                            maxBonus = (0.0175f + masteryOffset) * m_player.GetTotalMasteryLevel(data.equipmentSlotType);
                            currentBonus = (0.0175f + masteryOffset) * currentLevel;

                            m_masteryStatsText3.Text = "+" + BrawlerHelper.BlitSingleFormatHelper(currentBonus * 100, "0.##") + LocaleBuilder.getString("LOC_ID_CAMP_MASTERY_APPEND_X", m_masteryStatsText3);
                            m_masteryStatsText4.Text = "+" + BrawlerHelper.BlitSingleFormatHelper(maxBonus * 100, "0.##") + LocaleBuilder.getString("LOC_ID_CAMP_MASTERY_APPEND_X", m_masteryStatsText4);
                            break;
                        case EquipmentSlotType.ButtonY:
                            maxBonus = (0.0175f + masteryOffset) * m_player.GetTotalMasteryLevel(data.equipmentSlotType);
                            currentBonus = (0.0175f + masteryOffset) * currentLevel;

                            m_masteryStatsText3.Text = "+" + BrawlerHelper.BlitSingleFormatHelper(currentBonus * 100, "0.##") + LocaleBuilder.getString("LOC_ID_CAMP_MASTERY_APPEND_Y", m_masteryStatsText3);
                            m_masteryStatsText4.Text = "+" + BrawlerHelper.BlitSingleFormatHelper(maxBonus * 100, "0.##") + LocaleBuilder.getString("LOC_ID_CAMP_MASTERY_APPEND_Y", m_masteryStatsText4);
                            break;
                        case EquipmentSlotType.ButtonA:
                            maxBonus = (0.0175f + masteryOffset) * m_player.GetTotalMasteryLevel(data.equipmentSlotType);
                            currentBonus = (0.0175f + masteryOffset) * currentLevel;

                            m_masteryStatsText3.Text = "+" + BrawlerHelper.BlitSingleFormatHelper(currentBonus * 100, "0.##") + LocaleBuilder.getString("LOC_ID_CAMP_MASTERY_APPEND_A", m_masteryStatsText3);
                            m_masteryStatsText4.Text = "+" + BrawlerHelper.BlitSingleFormatHelper(maxBonus * 100, "0.##") + LocaleBuilder.getString("LOC_ID_CAMP_MASTERY_APPEND_A", m_masteryStatsText4);
                            break;
                        case EquipmentSlotType.ButtonB:
                            maxBonus = (0.0175f + masteryOffset) * m_player.GetTotalMasteryLevel(data.equipmentSlotType);
                            currentBonus = (0.0175f + masteryOffset) * currentLevel;

                            m_masteryStatsText3.Text = "+" + BrawlerHelper.BlitSingleFormatHelper(currentBonus * 100, "0.##") + LocaleBuilder.getString("LOC_ID_CAMP_MASTERY_APPEND_B", m_masteryStatsText3);
                            m_masteryStatsText4.Text = "+" + BrawlerHelper.BlitSingleFormatHelper(maxBonus * 100, "0.##") + LocaleBuilder.getString("LOC_ID_CAMP_MASTERY_APPEND_B", m_masteryStatsText4);
                            break;
                    }
                }
                else
                {
                    m_masteryStatsTitleText.Visible = false;
                    m_masteryStatsText1.Visible = false;
                    m_masteryStatsText2.Visible = false;
                    m_masteryStatsText3.Visible = false;
                    m_masteryStatsText4.Visible = false;

                    m_equipmentDescripText.Visible = true;
                    m_equipmentDetailsText.Visible = true;
                    m_starText.Visible = true;
                    m_masteryButtonText.Text = LocaleBuilder.getString("LOC_ID_CAMP_MASTERY_VIEW_MASTERY", m_masteryButtonText);
                }
            }
            else
            {
                m_masteryStatsTitleText.Visible = false;
                m_masteryStatsText1.Visible = false;
                m_masteryStatsText2.Visible = false;
                m_masteryStatsText3.Visible = false;
                m_masteryStatsText4.Visible = false;

                m_equipmentDescripText.Visible = true;
                if ((int)state > 0)
                {
                    m_equipmentDetailsText.Visible = true;
                }
                
                m_starText.Visible = false;
                m_masteryButtonText.Visible = false;
                m_masteriesButton.Visible = false;
            }
        }

        /// <summary>
        /// Throws when there is no player. Otherwise it forwards the indexes (as shorts) and the
        /// sound flag to Net.Master, stores them and refreshes the panels. UpdateEquipmentState
        /// runs first because it turns a BlueprintOwnedButNotSeen item into BlueprintOwned, so the
        /// description that follows already shows its cost block.
        /// </summary>
        public void UpdateSelectedEquipment(int selectedEquipmentIndex, int selectedCategoryIndex, bool playSound)
        {
            if (m_player == null)
            {
                throw new Exception();
            }

            Net.Master.UpdateSelectedEquipment((byte)m_player.playerIndex, (short)selectedEquipmentIndex, (short)selectedCategoryIndex, playSound);
            
            m_selectedCategoryIndex = selectedCategoryIndex;
            m_selectedEquipmentIndex = selectedEquipmentIndex;
            if (playSound == true)
            {
                GameController.soundManager.PlayEvent("event:/SFX/Front End/General/sfx_fe_gen_change_select", null, false, false);
            }
            UpdateEquipmentState();
            UpdateSelectedEquipmentIcon();
            UpdateEquipmentDescription();
        }

        public void UpdateGold()
        {
            // Appends a g suffix to the raw amount; for example, 1500 becomes "1500 g".
            m_goldText.Text = m_player.goldCollected.ToString() + " g";
        }

        /// <summary>
        /// Marks an unseen blueprint as seen once it is selected, which also stops Draw's new badge
        /// on that icon. It then asks the camp screen, when the arena is one, to refresh its
        /// equipment-shop player icons.
        /// </summary>
        public void UpdateEquipmentState()
        {
            EquipmentData data = m_categoryList[m_selectedCategoryIndex][m_selectedEquipmentIndex];
            EquipmentType type = (EquipmentType)EquipmentEV.EquipmentData.IndexOf(data);
            EquipmentState state = m_player.GetEquipmentState(type);

            if (state == EquipmentState.BlueprintOwnedButNotSeen)
            {
                m_player.SetEquipmentState(type, EquipmentState.BlueprintOwned, false);

                Camp_Base campRef = m_player.game.ScreenManager.arenaScreen as Camp_Base;
                if (campRef != null)
                {
                    campRef.RefreshEquipmentShopPlayerIcons();
                }
            }
        }

        /// <summary>
        /// Resets the panel on every call and then enables its parts by state. Gold shows when the
        /// host lacks Mastery_All, and always for NotOwned and BlueprintOwned. NotOwned hides the
        /// name behind a missing-blueprint text. BlueprintOwned adds the cost block and a yellow
        /// purchase warning in the details. Every other state shows the description, details and
        /// star rows. The method ends by reapplying the mastery view and pinning the details and
        /// stars to y 86.
        /// </summary>
        public void UpdateEquipmentDescription()
        {
            EquipmentData data = m_categoryList[m_selectedCategoryIndex][m_selectedEquipmentIndex];
            EquipmentType type = (EquipmentType)EquipmentEV.EquipmentData.IndexOf(data);
            EquipmentState state = m_player.GetEquipmentState(type);

            m_goldText.Visible = false;
            m_goldTitleText.Visible = false;

            PlayerObj companionPlayer =  m_player.game.PlayerManager.hostPlayer;
            if (companionPlayer != null)
            {
                if (companionPlayer.GetSkillLevel(SkillType.Mastery_All) <= 0)
                {
                    m_goldText.Visible = true;
                    m_goldTitleText.Visible = true;
                }
            }

            m_costAmountText.Visible = false;
            m_costText.Visible = false;

            m_equipmentDetailsText.Visible = false;
            m_starText.Visible = false;
            m_equipmentDetailsText.TextureColor = m_equipmentDescripText.TextureColor;

            m_equipmentNameText.Text = LocaleBuilder.getString(data.titleLocID, m_equipmentNameText);

            switch (state)
            {
                case EquipmentState.NotOwned:
                    m_equipmentDescripText.Text = LocaleBuilder.getString("LOC_ID_CAMP_MISSING_BLUEPRINT", m_equipmentDescripText);
                    m_equipmentNameText.Text = LocaleBuilder.getString("LOC_ID_CAMP_MISSING_BLUEPRINT_HIDER", m_equipmentNameText);
                    m_goldText.Visible = true;
                    m_goldTitleText.Visible = true;
                    m_masteriesButton.Visible = false;
                    break;
                case EquipmentState.BlueprintOwned:
                    m_equipmentDescripText.Text = LocaleBuilder.getString(data.descripLocID, m_equipmentDescripText);

                    m_goldText.Visible = true;
                    m_goldTitleText.Visible = true;
                    m_costAmountText.Visible = true;
                    m_costText.Visible = true;
                    m_equipmentDetailsText.Visible = true;
                    m_equipmentDetailsText.TextureColor = new Color(255, 255, 0);
                    m_equipmentDetailsText.Text = LocaleBuilder.getString("LOC_ID_CAMP_BLUEPRINT_PURCHASE_WARNING", m_equipmentDetailsText);

                    int totalEquipmentPurchased = m_player.GetTotalEquipmentPurchased();
                    int classTypeEquipmentPurchased = m_player.GetClassEquipmentPurchased(m_classType);
                    float equipmentCost = 0;
                    // Same price formula as EquipOrPurchaseItem; after 2 purchases the cost shows
                    // as 375 G.
                    equipmentCost = (classTypeEquipmentPurchased * 0f) + (totalEquipmentPurchased * 125f);
                    float cost = 125f + equipmentCost;
                    m_costAmountText.Text = ((int)cost) + " G";
                    break;
                default:
                    m_equipmentDetailsText.Visible = true;
                    m_equipmentDescripText.Text = LocaleBuilder.getString(data.descripLocID, m_equipmentDescripText);
                    m_equipmentDetailsText.Text = LocaleBuilder.getString(data.detailsLocID, m_equipmentDetailsText);

                    string[] values = data.starValues.Split(',');
                    m_starText.Text = "";
                    // Five star slots are used here for every language, while the purchase
                    // celebration uses four for French and Brazilian Portuguese.
                    int maxStarCount = 5;
                    foreach (string s in values)
                    {
                        string starsText = "";
                        int starStatValue = 0;
                        float value;
                        if (float.TryParse(s, NumberStyles.Any, m_player.game.cultureInfo, out value) == true)
                        {
                            // The star text becomes visible as soon as any single value parses; if
                            // none parse, it stays hidden from the reset above.
                            m_starText.Visible = true;
                            if (value == -1)
                            {
                                starsText = "N/A\n";
                                m_starText.Text += starsText;
                                continue;
                            }
                            else if (value > maxStarCount)
                            {
                                starsText = "[GameIcon_FullStar_Sprite]" + "x" + BrawlerHelper.BlitSingleFormatHelper(value, "#.#") + "\n";
                                m_starText.Text += starsText;
                                continue;
                            }
                                        
                            if ((value % 1) != 0)
                            {
                                starsText += "[GameIcon_HalfStar_Sprite]";
                                starStatValue += 1;
                            }
                            for (int i = 0; i < (int)value; i++)
                            {
                                starsText = "[GameIcon_FullStar_Sprite]" + starsText;
                                starStatValue += 1;
                            }
                            for (int i = starStatValue; i < maxStarCount; i++)
                            {
                                starsText += "[GameIcon_NoStar_Sprite]";
                            }
                            starsText += "\n";
                            m_starText.Text += starsText;
                        }
                    }
                    break;
            }

            UpdateMasteryText(m_displayingMastery);

            m_equipmentDetailsText.Position = new Vector2(m_equipmentDescripText.X, 86);
            m_starText.Position = new Vector2(10, m_equipmentDetailsText.Y);
        }

        /// <summary>
        /// Snaps the selection box onto the selected icon, so the grid must already be laid out by
        /// CreateEquipmentList.
        /// </summary>
        public void UpdateSelectedEquipmentIcon()
        {
            m_selectedBoxSprite.Position = m_categoryListIcons[m_selectedCategoryIndex][m_selectedEquipmentIndex].Position;
        }

        /// <summary>
        /// Besides the container's children, this draws the icon grid and every shared overlay by
        /// moving one instance to each position and drawing it again. Per icon it draws the
        /// background, the icon, and a lock overlay when the icon is hidden. It then draws the
        /// selection box, equipped markers, pulsing badges and lock icons. m_player must be set
        /// because cost and states are read on every frame.
        /// </summary>
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            if (m_rotationHalo != null)
            {
                if (m_rotationHalo.Active == false)
                {
                    m_rotationHalo = null;
                }
                else
                {
                    // The halo turns at 10 radians per second of elapsed time.
                    m_rotationHalo.Rotation += 10 * elapsedSeconds;
                }
            }

            base.Draw(camera, elapsedSeconds);

            // Point sampling during the icon pass keeps scaled icons from blurring; linear
            // sampling is restored afterwards for the remaining draws.
            camera.GraphicsDevice.SamplerStates[0] = SamplerState.PointClamp;
            
            //Draw Background
            foreach (var categoryIconList in m_categoryListIcons)
            {
                foreach (ClickableSpriteObj iconSprite in categoryIconList)
                {
                    m_iconBG.Position = iconSprite.Position;
                    m_iconBG.Draw(camera, elapsedSeconds);

                    iconSprite.Draw(camera, elapsedSeconds);

                    if (iconSprite.Visible == false)
                    {
                        m_lockedOverlaySprite.Position = iconSprite.Position;
                        m_lockedOverlaySprite.Draw(camera, elapsedSeconds);
                    }
                }
            }
            camera.GraphicsDevice.SamplerStates[0] = SamplerState.LinearClamp;

            m_selectedBoxSprite.Draw(camera, elapsedSeconds);

            // The masteries prompt adds |sin(5t)| × 0.25 to its stored scale, repeating every π/5
            // s (about 0.63 s). The new badge swings between 0.6 and 0.7, and the purchasable
            // badge between 1.0 and 1.1, at |sin(4t)|.
            m_totalElapsedSeconds += elapsedSeconds;

            //Mastery button pulse
            m_masteriesButton.spriteScale = new Vector2(m_storedMasteryButtonScale + ((float)Math.Abs(Math.Sin(m_totalElapsedSeconds * 5)) * 0.25f));

            //New equipment
            m_unseenIcon.Scale = new Vector2(0.6f + (0.1f * (float)Math.Abs(Math.Sin(m_totalElapsedSeconds * 4))));
            m_purchasableIcon.Scale = new Vector2(1.0f + (0.1f * (float)Math.Abs(Math.Sin(m_totalElapsedSeconds * 4))));

            //Calculate cost
            int totalEquipmentPurchased = m_player.GetTotalEquipmentPurchased();
            // Same price formula as the purchase path; it decides whether the purchasable badge
            // appears.
            int classTypeEquipmentPurchased = m_player.GetClassEquipmentPurchased(m_classType);
            float equipmentCost = 0;
            equipmentCost = (classTypeEquipmentPurchased * 0f) + (totalEquipmentPurchased * 125f);
            float cost = 125f + equipmentCost;
            
            //Draw equipped
            for (int i = 0; i < m_categoryList.Count; i++)
            {
                // The category index is cast straight to EquipmentSlotType to ask which item is
                // equipped in that row.
                List<ClickableSpriteObj> icons = m_categoryListIcons[i];
                List<EquipmentData> data = m_categoryList[i];

                EquipmentType equippedType = m_player.GetEquippedEquipment(m_classType, (EquipmentSlotType)i);

                // Loops only over the row's data entries, so icons without data never get a marker
                // or badge.
                for (int j = 0; j < data.Count; j++)
                {
                    SpriteObj sprite = icons[j];
                    EquipmentData equipData = data[j];

                    EquipmentType type = (EquipmentType)EquipmentEV.EquipmentData.IndexOf(equipData);
                    EquipmentState state = m_player.GetEquipmentState(type);

                    if (type == equippedType)
                    {
                        m_equipIcon.Position = sprite.Position + new Vector2(0, 13);
                        m_equipIcon.Draw(camera, elapsedSeconds);
                    }
                    
                    // Unseen blueprints get the new badge. Seen blueprints get the purchasable
                    // badge only when the same check used for buying passes.
                    if (state == EquipmentState.BlueprintOwnedButNotSeen)
                    {
                        m_unseenIcon.Position = sprite.Position + new Vector2(10, -12);
                        m_unseenIcon.Draw(camera, elapsedSeconds);
                    }
                    else if (state == EquipmentState.BlueprintOwned)
                    {
                        if (m_player.goldCollected >= cost || GlobalEV.INFINITE_PURCHASE_POWER == true)
                        {
                            m_purchasableIcon.Position = sprite.Position + new Vector2(10, -12);
                            m_purchasableIcon.Draw(camera, elapsedSeconds);
                        }
                    }

                }
            }

            //Draw Locks
            foreach (var iconList in m_categoryListIcons)
            {
                // Lock icons sit 12 units below each hidden icon and are drawn last, so they
                // appear above the overlays and badges.
                foreach (ClickableSpriteObj iconSprite in iconList)
                {
                    if (iconSprite.Visible == false)
                    {
                        m_lockedIconSprite.Position = iconSprite.Position + new Vector2(0, 12);
                        m_lockedIconSprite.Draw(camera, elapsedSeconds);
                    }
                }
            }
        }

        /// <summary>
        /// Runs only once, guarded by IsDisposed. The sprites drawn by Draw but never added as
        /// children, along with the HP, STR and tech titles, are disposed one by one. The remaining
        /// references are only cleared before base.Dispose.
        /// </summary>
        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_bgSprite = null;
                m_headerSprite = null;
                m_avatarSprite = null;
                m_footerSprite = null;
                m_player = null;

                m_playerNameText = null;

                m_goldTitleText = null;
                m_goldText = null;
                m_attackTitleText = null;
                m_spellBTitleText = null;
                m_spellYTitleText = null;
                m_spellATitleText = null;
                m_spellBTitleIconText = null;
                m_spellYTitleIconText = null;
                m_spellATitleIconText = null;
                m_shopTitleText = null;

                m_lvlText = null;
                m_lvlTitleText = null;

                m_hpTitleText.Dispose();
                m_hpTitleText = null;
                m_hpText = null;
                m_strTitleText.Dispose();
                m_strTitleText = null;
                m_strText = null;
                m_techTitleText.Dispose();
                m_techTitleText = null;
                m_techText = null;
                m_costText = null;
                m_costAmountText = null;

                m_equipmentNameText = null;
                m_equipmentDescripText = null;
                m_equipmentDetailsText = null;

                for (int i = 0; i < m_categoryList.Count; i++)
                {
                    m_categoryList[i].Clear();
                    m_categoryList[i] = null;
                }
                m_categoryList.Clear();
                m_categoryList = null;

                for (int i = 0; i < m_categoryListIcons.Count; i++)
                {
                    List<ClickableSpriteObj> icons = m_categoryListIcons[i];
                    for (int j = 0; j < icons.Count; j++)
                    {
                        icons[j].Dispose();
                        icons[j] = null;
                    }
                    icons.Clear();
                    icons = null;
                }
                m_categoryListIcons.Clear();
                m_categoryListIcons = null;

                m_selectedBoxSprite.Dispose();
                m_selectedBoxSprite = null;
                m_iconBG.Dispose();
                m_iconBG = null;
                m_equipIcon.Dispose();
                m_equipIcon = null;
                m_lockedOverlaySprite.Dispose();
                m_lockedOverlaySprite = null;
                m_lockedIconSprite.Dispose();
                m_lockedIconSprite = null;
                m_unseenIcon.Dispose();
                m_unseenIcon = null;
                m_purchasableIcon.Dispose();
                m_purchasableIcon = null;

                m_fadeInObjs.Clear();
                m_fadeInObjs = null;

                for (int i = 0; i < m_barList.Count; i++)
                {
                    m_barList[i].Dispose();
                    m_barList[i] = null;
                }
                m_barList.Clear();
                m_barList = null;

                m_boughtSpriteAnimationList.Clear();
                m_boughtSpriteAnimationList = null;

                m_rotationHalo = null;

                m_masteriesButton = null;
                m_masteryButtonText = null;

                m_masteryStatsTitleText = null;
                m_masteryStatsText1 = null;
                m_masteryStatsText2 = null;
                m_masteryStatsText3 = null;
                m_masteryStatsText4 = null;

                base.Dispose();
            }
        }

        /// <summary>
        /// Reapplies locale-dependent values: the star text position, the font sizes of tagged
        /// celebration texts still on screen, and the horizontal squeezes for the language current
        /// at call time.
        /// </summary>
        public void RefreshTextObjs()
        {
            m_starText.Position = new Vector2(10, m_equipmentDetailsText.Y);

            foreach (GameObj obj in m_boughtSpriteAnimationList)
            {
                // Only text objects carry the tags set in RunEquipmentBoughtAnimationIn; other
                // listed objects and untagged texts are skipped.
                if (obj is BrawlerTextObj)
                {
                    BrawlerTextObj text = obj as BrawlerTextObj;
                    switch (text.Tag)
                    {
                        case "new equipment":
                            text.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_CAMP_SHORT_NEW_EQUIPMENT_FONT_SIZE");
                            break;
                        case "equipment title":
                            text.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_CAMP_EQUIPMENT_TITLE_FONT_SIZE");
                            break;
                    }
                }
            }

            switch (LocaleBuilder.languageType)
            {
                case LanguageType.French:
                    m_equipmentNameText.ScaleX = 0.93f;
                    m_equipmentDescripText.ScaleX = 0.9f;
                    m_masteryStatsText1.ScaleX = 0.95f;
                    m_masteryStatsText2.ScaleX = 0.95f;
                    m_masteryStatsText3.ScaleX = 0.95f;
                    m_masteryStatsText4.ScaleX = 0.95f;
                    break;
                case LanguageType.Portuguese_Brazil:
                    m_equipmentDescripText.ScaleX = 0.93f;
                    break;
                case LanguageType.Spanish_Spain:
                    m_masteryStatsText1.ScaleX = 0.95f;
                    m_masteryStatsText2.ScaleX = 0.95f;
                    m_masteryStatsText3.ScaleX = 0.95f;
                    m_masteryStatsText4.ScaleX = 0.95f;
                    break;
                default:
                    m_equipmentNameText.ScaleX = 1f;
                    m_equipmentDescripText.ScaleX = 1f;
                    m_masteryStatsText1.ScaleX = 0.95f;
                    m_masteryStatsText2.ScaleX = 1f;
                    m_masteryStatsText3.ScaleX = 1f;
                    m_masteryStatsText4.ScaleX = 1f;
                    break;
            }
        }
    }
}
