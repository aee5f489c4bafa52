/*
 * A treasury version of the skill-tree shop. It keeps SkillTreeObj's upgrade-grid logic but swaps
 * in a treasury background, four shelf sprites, the treasury upgrade grid and a trophy-style
 * purchase animation. LoadContent has to run before the transitions, because it builds the shelves
 * that OnEnterTransition fades in and OnExitTransition fades out. Draw puts a bobbing level-up
 * marker on every affordable upgrade. It then draws each upgrade icon at an opacity taken from
 * HeadingX, which SetUpgradeSprite sets as a per-state opacity factor. Dispose frees the shelves
 * before handing off to the base.
 */
using static BlitNet;
using JalmeVik;
using cs;
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using Tweener;
using Ease = Tweener.Ease;

namespace Brawler2D
{
    class TreasuryShopObj : SkillTreeObj
    {
        /// <summary>
        /// Shelf sprites created in LoadContent and added as children of this object. The
        /// transitions fade them, and Dispose disposes and drops them.
        /// </summary>
        private List<SpriteObj> m_shelfList;

        /// <summary>
        /// Box spacing is set here, before Initialize or LoadContent run, so the base grid layout
        /// uses the treasury spacing. m_isTreasury is only set here; its effect lives in
        /// SkillTreeObj.
        /// </summary>
        public TreasuryShopObj()
        {
            //override abilities
            BOX_DISTANCE_Y = 23;
            BOX_DISTANCE_X = 22;
            m_shelfList = new List<SpriteObj>();
            m_isTreasury = true;
        }

        public override IEnumerable<object> LoadContent()
        {
            // The container sprite is changed before the base loader runs, so the base loader
            // works against the treasury background.
            ChangeSprite("TreasuryBG_Container");
            // Each base step is forwarded as a yield, so loading can still be spread across
            // frames. The text adjustments below need the base to have created those text objects
            // first.
            foreach (object obj in base.LoadContent())
                yield return null;

            this.m_skillNameText.Y += 8;
            this.m_skillFlavourText.Y += 8;
            this.m_skillDescripText.Y += 8;
            // The gold title moves down 7, and the gold value is then given the same Y so the two
            // stay on one line.
            this.m_goldTitleText.Y += 7;
            this.m_goldText.Y = this.m_goldTitleText.Y;
            this.m_shopTitleText.Text = LocaleBuilder.getString("LOC_ID_CAMP_TITLE_TREASURY", this.m_shopTitleText);
            this.m_shopTitleText.Position = new Vector2(0, -5);

            // Four shelves stacked 45 units apart, at Y = -155, -110, -65 and -20 relative to the
            // shop.
            const float shelfStartY = -155;
            Vector2 shelfStartingPos = new Vector2(0, shelfStartY);
            float boxYDiff = 45;

            for (int i = 0; i < 4; i++)
            {
                SpriteObj sprite = new SpriteObj("Treasury_Shelf_Sprite");
                // forceDraw is set on every shelf.
                sprite.forceDraw = true;
                sprite.Position = shelfStartingPos;
                sprite.Y += i * boxYDiff;
                m_shelfList.Add(sprite);
                this.AddChild(sprite);
            }
        }

        public override void Initialize()
        {
            base.Initialize();

            // Sets the top-left position of the first upgrade icon, turns off the base's linker
            // drawing, points the grid at the treasury tree and sets HP_All as the starting
            // upgrade type.
            m_startingIconPos = new Vector2(-70, -177);
            m_drawLinkers = false;
            m_selectedUpgradeTree = SkillEV.TreasuryUpgradeTree;
            m_startingUpgradeType = SkillType.HP_All;
        }

        /// <summary>
        /// Does not call the base version. It only stores the player and class and swaps the name,
        /// avatar and nameplate art. Any class type outside the four listed cases keeps the
        /// Engineer default.
        /// </summary>
        public override void SetPlayer(PlayerObj player, ClassType classType)
        {
            m_player = player;
            m_classType = classType;

            string classString = "Engineer";
            switch (classType)
            {
                case ClassType.Engineer:
                    classString = "Engineer";
                    break;
                case ClassType.Fighter:
                    classString = "Fighter";
                    break;
                case ClassType.Sniper:
                    classString = "Sniper";
                    break;
                case ClassType.Tank:
                    classString = "Tank";
                    break;
            }
            this.m_playerNameText.Text = player.playerName;
            // Sprite names are built from the class, e.g. Fighter gives "SkillTree_Fighter_Avatar"
            // and "SkillTree_Fighter_NamePlate".
            this.m_avatarSprite.ChangeSprite("SkillTree_" + classString + "_Avatar");
            this.m_headerSprite.ChangeSprite("SkillTree_" + classString + "_NamePlate");
        }

        protected override void OnEnterTransition()
        {
            base.OnEnterTransition();

            // These fixed Y values run after the base transition, so they replace whatever header
            // layout the base set.
            this.m_playerNameText.Y = -235;
            this.m_hpTitleText.Y = -215;
            this.m_hpText.Y = this.m_hpTitleText.Y;
            this.m_strTitleText.Y = this.m_hpTitleText.Y;
            this.m_strText.Y = this.m_hpTitleText.Y;
            this.m_techTitleText.Y = this.m_hpTitleText.Y;
            this.m_techText.Y = this.m_hpTitleText.Y;
            this.m_lvlTitleText.Y = -233;
            this.m_lvlText.Y = this.m_lvlTitleText.Y + 12;
            // i starts at Count - 1 = 3, so the top shelf (Y -155) waits 0.15 s and the bottom
            // shelf waits 0. The shelves therefore appear from the bottom up.
            int i = 0 + m_shelfList.Count - 1;
            foreach (SpriteObj spriteObj in m_shelfList)
            {
                // Opacity is forced to 0 first, so the fade always starts from invisible even if
                // an exit fade was cut short.
                spriteObj.Opacity = 0;
                Tween.To(spriteObj, .2f, Tween.EaseNone, "delay", i * .05f, "Opacity", 1);
                i--;
            }
        }

        public override void OnExitTransition()
        {
            base.OnExitTransition();
            // Delays run 0, 0.05, 0.1, 0.15 s in list order, so the shelves vanish from the top
            // down, the reverse of the enter order.
            int i = 0;
            foreach (SpriteObj spriteObj in m_shelfList)
            {
                spriteObj.Opacity = 1;
                Tween.To(spriteObj, .2f, Tween.EaseNone, "delay", i * .05f, "Opacity", 0);
                i++;
            }
        }

        /// <summary>
        /// Plays the purchase celebration for the currently selected grid cell. Beam and coins
        /// remove themselves through tween end handlers. Every other piece goes into
        /// m_animationSpriteList so DestroyAllAnimationSprites can clear it.
        /// SkillBoughtAnimationInComplete is scheduled 0.5 s after the start.
        /// </summary>
        public override void RunSkillBoughtAnimationIn()
        {
            // The selected grid coordinates pick the skill id out of the treasury tree; that id
            // indexes SkillEV.SkillData.
            int upgradeIndex = m_selectedUpgradeTree[(int)m_selectedUpgradeIndex.X, (int)m_selectedUpgradeIndex.Y];
            SkillData skillData = SkillEV.SkillData[upgradeIndex];

            // Leftovers from an earlier run are cleared first, so a second call does not stack two
            // sets of sprites.
            DestroyAllAnimationSprites(); //Just in case this function got checked again
            m_levelUpAnimPlaying = true;
            m_levelUpWaitingInput = false;

            // The shop expects the current arena screen to be a Camp_Base, since the sprite and
            // text managers come from it.
            Camp_Base campScreen = (m_player.game.ScreenManager.arenaScreen as Camp_Base);
            SpriteObjManager spriteManager = campScreen.spriteManager;
            TextObjManager textManager = campScreen.textManager;

            Vector2 topRightPos = this.Position;

            BrawlerSpriteObj beam = spriteManager.GetFGSprite("LevelUp_Beam");
            beam.Position = topRightPos + new Vector2(0, 150);
            beam.disableAutoKill = true;
            beam.Opacity = 1;
            beam.forceDraw = true;
            // The beam rises 330 units over 0.2 s and fades during the last 0.05 s (delay 0.15).
            Tween.By(beam, .2f, Tween.EaseNone, "Y", -330);
            Tween.To(beam, 0.05f, Tween.EaseNone, "delay", 0.15f, "Opacity", 0);
            // The destroy handler attaches to the opacity tween, the last one created, so the beam
            // is removed right after it fades. That is why it is not added to the animation list.
            Tween.AddEndHandlerToLastTween(spriteManager, "DestroyObj", SpriteEnum.SpriteFG, beam);

            BrawlerSpriteObj shadow = spriteManager.GetFGSprite("TreasuryShop_Shadow");
            shadow.Position = topRightPos + new Vector2(0, -20);
            shadow.disableAutoKill = true;
            shadow.Opacity = 0;
            shadow.forceDraw = true;
            Tween.To(shadow, .15f, Tween.EaseNone, "Opacity", .9f);
            m_animationSpriteList.Add(shadow);

            BrawlerSpriteObj rectangle = spriteManager.GetFGSprite("SkillTree_LevelUp_BG");
            rectangle.Position = topRightPos + new Vector2(0, -147);
            rectangle.disableAutoKill = true;
            // With ScaleX starting at 0 and a back ease-out to 1, the banner pops open sideways
            // with a slight overshoot.
            rectangle.ScaleX = 0;
            rectangle.forceDraw = true;
            m_animationSpriteList.Add(rectangle);

            Tween.To(rectangle, .25f, Ease.Back.EaseOut, "ScaleX", 1);

            // The "new item" label sits at the banner's center and scales open with the same
            // timing as the banner.
            BrawlerTextObj newItemText = textManager.DrawText(rectangle.Position, "LOC_ID_CAMP_NEW_ITEM", 0);
            newItemText.Tag = "new item";
            newItemText.ChangeFont("LoveYa35");
            // The font size comes from a locale resource rather than a fixed number, so each
            // language can size this label.
            newItemText.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_CAMP_NEW_ITEM_FONT_SIZE");
            newItemText.forceDraw = true;
            newItemText.TextureColor = new Color(84, 79, 66);
            newItemText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            newItemText.ScaleX = 0;
            m_animationSpriteList.Add(newItemText);

            Tween.To(newItemText, .25f, Ease.Back.EaseOut, "ScaleX", 1);
            // The halo is kept in a field as well as in the list, so code outside this method can
            // reach it after the animation starts.
            m_rotationHalo = spriteManager.GetFGSprite("SkillTree_LevelUp_Halo");

            m_rotationHalo.disableAutoKill = true;
            m_rotationHalo.forceDraw = true;
            m_rotationHalo.Opacity = 0;
            m_rotationHalo.Position = topRightPos + new Vector2(0, -70);
            Tween.To(m_rotationHalo, .25f, Tween.EaseNone, "Opacity", .3f);
            m_animationSpriteList.Add(m_rotationHalo);

            string iconString = skillData.iconName;
            // The trophy is the bought skill's icon. It starts at scale 1.5, grows to 3 after a
            // 0.25 s delay and tweens Rotation to 720 over 0.8 s.
            BrawlerSpriteObj trophySprite = spriteManager.GetFGSprite(iconString);
            trophySprite.Position = topRightPos + new Vector2(0, -75);
            trophySprite.Scale = new Vector2(1.5f);
            trophySprite.disableAutoKill = true;
            trophySprite.forceDraw = true;

            Tween.To(trophySprite, .4f, Ease.Back.EaseOut, "delay", .25f, "ScaleX", 3, "ScaleY", 3);
            Tween.To(trophySprite, .8f, Ease.Quad.EaseOut, "Rotation", 720);
            m_animationSpriteList.Add(trophySprite);

            // The title sits 40 units below the trophy center. It starts another 20 lower, then
            // slides up 20 while fading in after 0.1 s.
            BrawlerTextObj titleText = textManager.DrawText(trophySprite.Position + new Vector2(0, 40), skillData.titleLocID, 0);
            titleText.ChangeFont("LoveYa35");
            titleText.FontSize = 12;
            titleText.TextureColor = new Color(208, 87, 32);
            titleText.WordWrap = 170;
            titleText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Top);
            titleText.Opacity = 0;
            titleText.forceDraw = true;
            titleText.Y += 20;
            Tween.By(titleText, .25f, Ease.Quad.EaseInOut, "delay", .1f, "Y", -20);
            Tween.To(titleText, .25f, Ease.Quad.EaseInOut, "delay", .1f, "Opacity", 1);
            m_animationSpriteList.Add(titleText);

            // titleText.Position here still includes its temporary +20 offset. The description
            // therefore settles at the title's final Y + height + 10, and 80 units to the left.
            BrawlerTextObj descripText = textManager.DrawText(titleText.Position + new Vector2(-80, titleText.Bounds.Height - 10), skillData.descripLocID, 0);
            descripText.ChangeFont("LoveYa15");
            descripText.FontSize = 7;
            // French descriptions are narrowed to 90% width, matching the scale RefreshTextObjs
            // applies to the shop's own description text.
            if (LocaleBuilder.languageType == LanguageType.French)
            {
                descripText.ScaleX = 0.9f;
            }
            descripText.WordWrap = 170;
            descripText.TextureColor = new Color(200, 187, 167);
            descripText.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.Top);
            descripText.Opacity = 0;
            descripText.forceDraw = true;
            descripText.Y += 20;
            Tween.By(descripText, .25f, Ease.Quad.EaseInOut, "delay", .2f, "Y", -20);
            Tween.To(descripText, .25f, Ease.Quad.EaseInOut, "delay", .2f, "Opacity", 1);

            m_animationSpriteList.Add(descripText);

            // Twenty coins come from the game's sprite manager rather than the camp's, and each
            // one's destroy handler targets that same manager.
            for (int i = 0; i < 20; i++)
            {
                BrawlerSpriteObj trophyCoin = m_player.game.SpriteManager.GetFGSprite("Prop_Coin_Anim_Sprite");
                trophyCoin.isPixelSprite = true;
                trophyCoin.Scale = new Vector2(1.5f);
                trophyCoin.PlayAnimation(true, false);
                trophyCoin.forceDraw = true;
                // Xval is a random sign times 10–80, so coins spread to both sides. Yval is -30 to
                // -80, so they end above the start.
                float Xval = cs.Blit.RNG.get(527).RandomPlusMinus() * cs.Blit.RNG.get(528).RandomFloat(10, 80);
                float Yval = cs.Blit.RNG.get(529).RandomFloat(-30, -80);
                // Unlike the camp-manager sprites, which use this.Position directly, the coins add
                // the camera's RelTopLeftCorner to it.
                trophyCoin.Position = this.Position + m_player.game.Camera.RelTopLeftCorner + new Vector2(0, -90);
                // The control point is (X/2, 2Y), so the arc peaks above the end point. E.g. Xval
                // 40 and Yval -50 give control (20, -100) and end (40, -50).
                Tween.BezierBy(trophyCoin, .75f, false, "delay", cs.Blit.RNG.get(530).RandomFloat(0, .15f), new Vector2(Xval / 2, Yval * 2), new Vector2(Xval, Yval));
                // Each coin fades over 0.2 s, starting 0.35–0.55 s in. Its destroy handler then
                // removes it.
                Tween.To(trophyCoin, .2f, Tween.EaseNone, "delay", cs.Blit.RNG.get(531).RandomFloat(.35f, .55f), "Opacity", 0);
                Tween.AddEndHandlerToLastTween(m_player.game.SpriteManager, "DestroyObj", SpriteEnum.SpriteFG, trophyCoin);
            }
            // Completion fires at 0.5 s whether or not the coins have finished; they clean
            // themselves up.
            Tween.RunFunction(.5f, this, "SkillBoughtAnimationInComplete");
        }

        /// <summary>
        /// HeadingX is used as an opacity factor that Draw multiplies in: 0.25 for hidden or
        /// unfound trophies, 1 for shown states. Visible and the white tint are reset on every call
        /// because the same icon sprites are reused between states.
        /// </summary>
        protected override void SetUpgradeSprite(SpriteObj upgradeSprite, SkillUpgradeState upgradeState, SkillType skillType)
        {
            SkillData skillData = SkillEV.SkillData[(int)skillType];

            upgradeSprite.Visible = true;
            upgradeSprite.TextureColor = Color.White;

            switch (upgradeState)
            {
                case SkillUpgradeState.Invisible:
                    // The Invisible state shows the real icon tinted black as a dim silhouette.
                    // TrophyNotFound and any unlisted state show a black question mark instead.
                    upgradeSprite.ChangeSprite(skillData.iconName);
                    upgradeSprite.TextureColor = Color.Black;
                    upgradeSprite.HeadingX = .25f;
                    break;
                case SkillUpgradeState.Locked:
                case SkillUpgradeState.UnlockedNoPts:
                case SkillUpgradeState.Unlocked:
                case SkillUpgradeState.Maxxed:
                    upgradeSprite.ChangeSprite(skillData.iconName);
                    upgradeSprite.HeadingX = 1;
                    break;
                case SkillUpgradeState.TrophyNotFound:
                    upgradeSprite.ChangeSprite("Trophy_QuestionMark_Sprite");
                    upgradeSprite.TextureColor = Color.Black;
                    upgradeSprite.HeadingX = .25f;
                    break;
                default:
                    upgradeSprite.ChangeSprite("Trophy_QuestionMark_Sprite");
                    upgradeSprite.TextureColor = Color.Black;
                    upgradeSprite.HeadingX = .25f;
                    break;
            }
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            base.Draw(camera, elapsedSeconds);

            // The first fade-in object's absolute opacity is the transition fade that markers and
            // icons follow.
            float parentOpacity = m_fadeInObjs[0].AbsOpacity;

            m_exclamationElapsedTime += elapsedSeconds;
            // |sin(5t)| gives sinMod between 0.5 and 0.7, so the marker's Y offset -5 - 10*sinMod
            // bobs between -10 and -12.
            float sinMod = .5f + .2f * (float)Math.Abs(Math.Sin(m_exclamationElapsedTime * 5));

            int[,] upgradeTree = m_selectedUpgradeTree;

            for (int i = 0; i < m_stateArray.GetLength(0); i++)
            {
                for (int j = 0; j < m_stateArray.GetLength(1); j++)
                {
                    SkillUpgradeState upgradeState = m_stateArray[i, j];
                    // Only cells whose state has an integer value from 0 to 3 and that have a
                    // sprite get a marker; every other cell is skipped.
                    if ((int)upgradeState > -1 && (int)upgradeState < 4
                        && m_spriteArray[i, j] != null)
                    {
                        int skillType = upgradeTree[i, j];
                        SkillData skillData = SkillEV.SkillData[skillType];
                        int currentLvl = m_player.GetSkillLevel((SkillType)skillType);

                        int goldCollected = m_player.goldCollected;
                        int totalPoints = m_player.GetTotalSkillLevel();
                        int descendValue = -120;
                        if (totalPoints < 0)
                        {
                            descendValue = 0;
                            totalPoints = 0;
                        }
                        int trophyCostDescension = (-15) * totalPoints + descendValue;
                        int classLvl = m_player.GetClassLevel(m_player.currentClassType);
                        int costAppreciation = skillData.costAppreciation * currentLvl;

                        if (trophyCostDescension < -4000)
                        {
                            trophyCostDescension = -4000;
                        }

                        int scalingAppreciation = skillData.scalingAppreciation * currentLvl * currentLvl;
                        // Price = base cost + costAppreciation*level + scalingAppreciation*level².
                        // E.g. cost 100, appreciation 50, scaling 10 at level 2 gives 100 + 100 +
                        // 40 = 240.
                        int trophyCost = skillData.cost + costAppreciation + scalingAppreciation;
                        // The marker shows when the player's gold covers the price, or at any
                        // price when GlobalEV.INFINITE_PURCHASE_POWER is set.
                        if (goldCollected >= trophyCost || GlobalEV.INFINITE_PURCHASE_POWER)
                        {
                            m_levelUpIcon.Position = m_spriteArray[i, j].AbsPosition + new Vector2(14, -5 - 10 * sinMod);
                            if (isTransitioning)
                                m_levelUpIcon.Opacity = parentOpacity;
                            else
                                m_levelUpIcon.Opacity = 1;
                            m_levelUpIcon.Draw(camera,elapsedSeconds);
                        }
                    }
                }
            }

            // PointClamp is set on the device just before the icons are drawn, so scaled icons
            // keep hard pixel edges.
            camera.GraphicsDevice.SamplerStates[0] = Microsoft.Xna.Framework.Graphics.SamplerState.PointClamp;
            ClickableSpriteObj[,] drawArray = m_spriteArray;

            SpriteObj spriteObj;
            for (int i = drawArray.GetLowerBound(0); i <= drawArray.GetUpperBound(0); i++)
            {
                for (int j = drawArray.GetLowerBound(1); j <= drawArray.GetUpperBound(1); j++)
                {
                    spriteObj = drawArray[i, j];
                    if (spriteObj != null)
                    {
                        // Each icon's opacity is its HeadingX factor, further scaled by the parent
                        // fade while transitioning.
                        if (m_isTransitioning)
                            spriteObj.Opacity = parentOpacity * spriteObj.HeadingX;
                        else
                            spriteObj.Opacity = spriteObj.HeadingX;
                        spriteObj.Draw(camera, elapsedSeconds);
                    }
                }
            }
            // The selection box is drawn last, so it sits on top of the markers and icons.
            m_selectedBoxSprite.Draw(camera, elapsedSeconds);
        }


        public override void RefreshTextObjs()
        {
            LanguageType reference = LocaleBuilder.languageType;
            // The French scale is chosen before the base refresh runs, so the base refreshes the
            // description text at its final width.
            if (reference == LanguageType.French)
            {
                m_skillDescripText.ScaleX = 0.9f;
            }
            else
            {
                m_skillDescripText.ScaleX = 1f;
            }
            base.RefreshTextObjs();
        }

        public override void Dispose()
        {
            // The IsDisposed guard makes repeat calls do nothing. The shelves are disposed and the
            // list is dropped before the base disposes the rest.
            if (IsDisposed == false)
            {
                for (int i = 0; i < m_shelfList.Count; i++)
                {
                    m_shelfList[i].Dispose();
                    m_shelfList[i] = null;
                }
                m_shelfList.Clear();
                m_shelfList = null;

                base.Dispose();
            }
        }
    }
}
