/*
 * A chest enemy opened by being knocked down or by OpenChest, both of which go to
 * NotifyRunDeathAnimation. The death-animation logic block built here plays the open sound and
 * animation, calls DropItems, waits until expelledCoins becomes true, blinks, and then has the
 * enemy manager kill the chest. DropItems sets the chest tier from the concrete subclass, grants
 * any blueprint or trophy named in Tag to active players who lack it, and drops gold, which is
 * boosted for the last arena chest. Blueprint and trophy drops pop up a sprite, show the get-item
 * screen, and hold arena transitions off until that sequence is over.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using System;
using Tweener;
using Ease = Tweener.Ease;
using cs.Blit;

namespace Brawler2D
{
    public class Chest_Basic : EnemyObj
    {
        /// <summary>
        /// When true, CalculateGoldDropAmount records the gold in
        /// arenaScreen.goldGainedFromLastChest, and it multiplies the gold by 1.75 if the host
        /// player has not beaten the stage.
        /// </summary>
        public bool isLastArenaChest
        {
            get;
            set;
        }

        //This object is the Basic Chest
        public Chest_Basic(GameController game)
            : base(game, "Chest_Basic_Container")
        {
            Name = "Chest_Basic"; m_objType = 119;

            ellipseCollidable = true;

            jumpable = true;

            // Counts as a kill but not toward the spawn limit; it shows no health bar or arrow
            // indicator and takes no status effects.
            killCountable = true;
            isNotEnemy = false;
            spawnAnimType = EnemySpawnAnimType.TeleportWithPillar;
            showHealthBar = false;
            spawnLimitCountable = false;

            collidesWithCharacterTerrainBox = true;

            disableStatusEffects = true;

            displayArrowIndicator = false;

            armorSFXStrength = 2;
        }

        public void RunChestOpenAnim()
        {
            // Waits a quarter second before playing the hit animation.
            Tween.RunFunction(0.25f, this, "RunChestOpenAnim2");
        }

        public void RunChestOpenAnim2()
        {
            // Plays the HitStart to HitEnd frames once, and when they finish calls PlayAnimation
            // on this chest with the same frame labels.
            PlayAnimationThenFunction("HitStart", "HitEnd", this, "PlayAnimation", "HitStart", "HitEnd", false, false);
        }

        protected override void InitializeData()
        {
            base.InitializeData(); //NOTE: ALWAYS call the base's last code.
            shadowWidth = 60f;
            collisionEllipseWidth = 60f;
            shadowYOffset = 8f;

            AnimationSpeed = 0.05f;

            // Called after the base setup so the chest rests on its current frame until a logic
            // action plays an animation.
            StopAnimation();
        }

        protected override void InitializeLogic()
        {
            // Logic used for the animation when the chest is opened.
            LogicSet ls = new LogicSet(GetType().ToString() + ":deathAnimationLS");
            LogicSet.Begin(ls);
            // The sound step is Serial and the OpenStart to OpenEnd animation step is Parallel, so
            // the animation is queued alongside the sound instead of after it.
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Props/Other/sfx_prop_chest_open", this, false, false), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "OpenStart", "OpenEnd", false, false, false), SequenceType.Parallel);
            LogicSet.Add(new RunFunctionAction(this, "DropItems", false), SequenceType.Serial);
            // Holds the sequence until expelledCoins reaches Convert.ToSingle(true), which is 1,
            // so the blink and the removal cannot start before the coins are out.
            LogicSet.Add(new PropertyValueReachedAction(this, "expelledCoins", Convert.ToSingle(true)), SequenceType.Serial);
            LogicSet.Add(new DelayAction(1.0f), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "Blink", 0.2f, 1.5f, 0.05f), SequenceType.Serial);
            LogicSet.Add(new DelayAction(0.65f), SequenceType.Serial);
            // Last step: the chest is removed through the enemy manager after a 1.0 s delay, the
            // blink call and a further 0.65 s delay.
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillEnemy", this), SequenceType.Serial);
            LogicSet.End();

            // The block is seeded with this object's m_rng and holds just this one logic set.
            m_deathAnimationLB = new LogicBlock(m_rng);
            m_deathAnimationLB.AddLogicSet(ls);
        }

        public override void Update(float elapsedSeconds)
        {
            // Only the blink, colour, shake and hit-list timers and the active logic block run;
            // base.Update is not called, so none of the base per-frame work happens for a chest.
            UpdateBlink(elapsedSeconds);
            UpdateColour(elapsedSeconds);
            UpdateShake(elapsedSeconds);
            UpdateHitList(elapsedSeconds);

            if (m_currentLB != null && m_currentLB.IsActive == true)
            {
                m_currentLB.Update(elapsedSeconds);
            }
        }


        public void OpenChest()
        {
            // Once the chest is Dying, further calls are ignored, so the open sequence is not
            // started twice.
            if (State != CharacterState.Dying)
            {
                NotifyRunDeathAnimation(null);
            }
        }
        /// <summary>
        /// displayDeathEffect is ignored. Rewards are worked out against the host player, and
        /// nothing at all is dropped when there is no host player.
        /// </summary>
        public override void DropItems(bool displayDeathEffect)
        {
            PlayerObj player = Game.PlayerManager.hostPlayer;

            if (player != null)
            {
                CalculateChestReward(player);
            }
        }

        public override void Knockdown(IDamageObj attacker)
        {
            // Any knockdown opens the chest. The 'as' cast passes null when the attacker is not a
            // GameObj.
            NotifyRunDeathAnimation(attacker as GameObj);
        }

        private void CalculateChestReward(PlayerObj player)
        {
            // The tier comes from the runtime subclass, checked in this order, and defaults to
            // Basic. For example, a Chest_ExpertDud matches none of the first three checks and
            // gets BossDud, which then indexes the GlobalEV chest tables.
            ChestType type = ChestType.Basic;
            if (this is Chest_Advanced)
            {
                type = ChestType.Rare;
            }
            else if (this is Chest_Expert)
            {
                type = ChestType.Boss;
            }
            else if (this is Chest_Special)
            {
                type = ChestType.Special;
            }
            else if (this is Chest_ExpertDud)
            {
                type = ChestType.BossDud;
            }
            int chestIndex = (int)type;

            int totalEquipmentPurchased = player.GetTotalEquipmentPurchased();
            float chestRarityLVLMod = GlobalEV.CHEST_RARITYLVL_MOD[chestIndex];
            float summonValueMax = GlobalEV.CHEST_SUMMONVALUE[chestIndex];

            // Parse the special equipment that this chest comes with.
            EquipmentType equipmentHoldingState;
            SkillType itemHoldingState;
            // Tag is tried first as an EquipmentType and then as a SkillType. A name that parses
            // as equipment never reaches the skill branch, and since Enum.TryParse also accepts
            // numeric strings, a number in Tag takes the equipment branch.
            if (Tag != "" && Tag != null)
            {
                if (Enum.TryParse(Tag, out equipmentHoldingState) == true)  // REWARD: Equipment
                {
                    bool playersAlreadyOwnEquipment = true;
                    PlayerManager pm = Game.PlayerManager;
                    for (int i = 0; i < pm.activePlayerArray_count; i++)
                    {
                        PlayerObj p = pm.activePlayerArray[i];
                        // NotOwned or any lower state counts as missing. Every active player
                        // lacking the item is set to BlueprintOwnedButNotSeen, and the blueprint
                        // drops once if at least one player lacked it.
                        if (p.GetEquipmentState(equipmentHoldingState) <= EquipmentState.NotOwned)
                        {
                            playersAlreadyOwnEquipment = false;
                            p.SetEquipmentState(equipmentHoldingState, EquipmentState.BlueprintOwnedButNotSeen);
                        }
                    }
                    if (playersAlreadyOwnEquipment == false)
                    {
                        Console.WriteLine("Got equipment: " + equipmentHoldingState);
                        DropBlueprint(equipmentHoldingState);
                    }
                    else
                    {
                        Console.WriteLine("Did not give equipment: " + equipmentHoldingState + ".  All players already have it.");
                    }
                }
                else if (Enum.TryParse(Tag, out itemHoldingState) == true)  // REWARD: Skill/trophy
                {
                    bool playersAlreadyOwnItem = true;
                    PlayerManager pm = Game.PlayerManager;
                    for (int i = 0; i < pm.activePlayerArray_count; i++)
                    {
                        PlayerObj p = pm.activePlayerArray[i];
                        // A skill level of -1 or lower counts as not owned; such players are
                        // raised to level 0, and one trophy drop covers them all.
                        if (p.GetSkillLevel(itemHoldingState) <= -1)
                        {
                            playersAlreadyOwnItem = false;
                            p.SetSkillLevel(itemHoldingState, 0);
                        }
                    }
                    if (playersAlreadyOwnItem == false)
                    {
                        Console.WriteLine("Got Trophy: " + itemHoldingState);
                        DropItem(itemHoldingState);
                    }
                    else
                    {
                        Console.WriteLine("Did not give item: " + itemHoldingState + ".  All players already have it.");
                    }
                }
            }

            // Gold is dropped whether or not an item was granted, using the tier's summon value as
            // the override for the base calculation.
            int goldAmount = CalculateGoldDropAmount(true, summonValueMax);
            RunGoldDropAnimation(goldAmount, false, false);
            Console.WriteLine("Got gold: " + goldAmount);

            Console.WriteLine("Chest Level: " + (level + 1));
            Console.WriteLine("Chest Summon Value: " + summonValueMax);

            if (type == ChestType.BossDud)
            {
                // A dud chest also plays its dud sound a quarter second after the reward.
                Tween.RunFunction(0.25f, GameController.soundManager, "PlayEvent", "event:/SFX/Props/Other/sfx_prop_chest_dud", this, false, false);
            }
        }

        protected override int CalculateGoldDropAmount(bool applyMods, float sumValOverride = 0)
        {
            // For example, if the base returns 100 and this is the last chest of a stage the host
            // player has not beaten, the result is (int)(100 * 1.75) = 175, and 175 is recorded on
            // the arena screen. If the stage is already beaten, 100 is returned and recorded.
            // Chests that are not the last one are returned unchanged and nothing is recorded.
            int goldAmount = base.CalculateGoldDropAmount(applyMods, sumValOverride);

            if (isLastArenaChest == true && Game.PlayerManager.hostPlayer.GetStageState(Game.ScreenManager.arenaScreen.stageName) != StageState.Beaten)
            {
                goldAmount = (int)(goldAmount * 1.75f);
                m_game.ScreenManager.arenaScreen.goldGainedFromLastChest = goldAmount;
            }
            else if (isLastArenaChest == true)
            {
                m_game.ScreenManager.arenaScreen.goldGainedFromLastChest = goldAmount;
            }

            return goldAmount;
        }

        /// <summary>
        /// Uses the same tier lookup as the reward path, but adds gold straight to the player's
        /// totals and the arena level count with no drop animation. When calculateDropChance is
        /// false the chance roll is skipped.
        /// </summary>
        public override void GiveGoldDebug(PlayerObj player, bool calculateDropChance, bool applyMods)
        {
            ChestType type = ChestType.Basic;
            if (this is Chest_Advanced)
            {
                type = ChestType.Rare;
            }
            else if (this is Chest_Expert)
            {
                type = ChestType.Boss;
            }
            else if (this is Chest_Special)
            {
                type = ChestType.Special;
            }
            else if (this is Chest_ExpertDud)
            {
                type = ChestType.BossDud;
            }
            int chestIndex = (int)type;
            int totalEquipmentPurchased = player.GetTotalEquipmentPurchased();
            float chestRarityLVLMod = GlobalEV.CHEST_RARITYLVL_MOD[chestIndex];
            float summonValueMax = GlobalEV.CHEST_SUMMONVALUE[chestIndex];

            if (calculateDropChance == false || CalculateGoldDropChance() == true)
            {
                int goldAmount = CalculateGoldDropAmount(applyMods, summonValueMax);
                player.goldCollected += goldAmount;
                player.totalGoldCollected += goldAmount;
                Game.ScreenManager.arenaScreen.goldGainedInLevel += goldAmount;
            }
        }

        public void DropBlueprint(EquipmentType chosenEquipment)
        {
            ArenaScreen arenaScreen = Game.ScreenManager.arenaScreen;
            if (arenaScreen != null)
            {
                // Arena transitions stay off until 2.25 s, after the get-item screen opens at 1.7
                // s and the sprite is destroyed at 2.0 s.
                arenaScreen.SetDisableTransition(true);
            }

            for (int i = 0; i < 20; i++)
            {
                // Twenty sparkles, each started at a random moment within the first quarter
                // second.
                Tween.RunFunction(RNG.get(1050).RandomFloat(0, .25f), this, "CastSparkle");
            }

            BrawlerSpriteObj blueprint = Game.SpriteManager.GetFGSprite("Prop_Blueprint_Sprite");
            // Starts invisible at scale zero. Over 0.25 s it grows to 1; it rises 100 units over
            // 0.5 s and spins to 880 over 0.8 s. After a 0.8 s delay it grows to 2 over 0.3 s,
            // finishing at 1.1 s.
            blueprint.Scale = Vector2.Zero;
            blueprint.isPixelSprite = true;
            blueprint.disableAutoKill = true;
            blueprint.Position = Position;

            Tween.To(blueprint, 0.8f, Tween.EaseNone, "Rotation", 880);
            Tween.By(blueprint, 0.5f, Ease.Back.EaseOut, "Y", -100);
            Tween.To(blueprint, 0.25f, Ease.Quad.EaseOut, "ScaleX", 1, "ScaleY", 1);
            Tween.To(blueprint, 0.3f, Ease.Back.EaseInOutLarge, "delay", 0.8f, "ScaleX", 2, "ScaleY", 2);

            GetItemScreen getItemScreen = Game.ScreenManager.GetScreenFromType(ScreenType.GetItem, false) as GetItemScreen;
            // The equipment is set on the get-item screen before the screen is shown at 1.7 s for
            // the host player's controller.
            getItemScreen.equipmentType = chosenEquipment;
            Tween.RunFunction(1.7f, Game.ScreenManager, "DisplayScreen", ScreenType.GetItem, Game.PlayerManager.hostPlayer.controllerIndex);
            Tween.RunFunction(2.0f, Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteFG, blueprint);

            if (arenaScreen != null)
            {
                Tween.RunFunction(2.25f, arenaScreen, "SetDisableTransition", false);
            }
        }

        public void DropItem(SkillType chosenItem)
        {
            ArenaScreen arenaScreen = Game.ScreenManager.arenaScreen;
            if (arenaScreen != null)
            {
                arenaScreen.SetDisableTransition(true);
            }

            for (int i = 0; i < 20; i++)
            {
                Tween.RunFunction(RNG.get(1051).RandomFloat(0, .25f), this, "CastSparkle");
            }

            BrawlerSpriteObj trophy = Game.SpriteManager.GetFGSprite("Prop_Trophy_Sprite");
            // Promotion clues 01 to 04, from any of W01 to W05 or W99, swap in the stone sprite
            // with the matching number; every other skill keeps the trophy sprite.
            switch (chosenItem)
            {
                case SkillType.W01_PromClue_01:
                case SkillType.W02_PromClue_01:
                case SkillType.W03_PromClue_01:
                case SkillType.W04_PromClue_01:
                case SkillType.W05_PromClue_01:
                case SkillType.W99_PromClue_01:
                    trophy.ChangeSprite("Prop_Stone1_Sprite");
                    break;
                case SkillType.W01_PromClue_02:
                case SkillType.W02_PromClue_02:
                case SkillType.W03_PromClue_02:
                case SkillType.W04_PromClue_02:
                case SkillType.W05_PromClue_02:
                case SkillType.W99_PromClue_02:
                    trophy.ChangeSprite("Prop_Stone2_Sprite");
                    break;
                case SkillType.W01_PromClue_03:
                case SkillType.W02_PromClue_03:
                case SkillType.W03_PromClue_03:
                case SkillType.W04_PromClue_03:
                case SkillType.W05_PromClue_03:
                case SkillType.W99_PromClue_03:
                    trophy.ChangeSprite("Prop_Stone3_Sprite");
                    break;
                case SkillType.W01_PromClue_04:
                case SkillType.W02_PromClue_04:
                case SkillType.W03_PromClue_04:
                case SkillType.W04_PromClue_04:
                case SkillType.W05_PromClue_04:
                case SkillType.W99_PromClue_04:
                    trophy.ChangeSprite("Prop_Stone4_Sprite");
                    break;
            }

            trophy.Scale = Vector2.Zero;
            trophy.isPixelSprite = true;
            trophy.disableAutoKill = true;
            trophy.Position = Position;
            // Unlike the blueprint, the trophy does not spin; it holds a fixed tilt and follows
            // the same rise, grow and screen timeline.
            trophy.Rotation = -10;

            Tween.By(trophy, 0.5f, Ease.Back.EaseOut, "Y", -100);
            Tween.To(trophy, 0.25f, Ease.Quad.EaseOut, "ScaleX", 1, "ScaleY", 1);
            Tween.To(trophy, 0.3f, Ease.Back.EaseInOutLarge, "delay", 0.8f, "ScaleX", 2, "ScaleY", 2);

            GetItemScreen getItemScreen = Game.ScreenManager.GetScreenFromType(ScreenType.GetItem, false) as GetItemScreen;
            getItemScreen.trophyType = chosenItem;
            Tween.RunFunction(1.7f, Game.ScreenManager, "DisplayScreen", ScreenType.GetItem, Game.PlayerManager.hostPlayer.controllerIndex);
            Tween.RunFunction(2.0f, Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteFG, trophy);

            if (arenaScreen != null)
            {
                Tween.RunFunction(2.25f, arenaScreen, "SetDisableTransition", false);
            }
        }

        public void CastSparkle()
        {
            BrawlerSpriteObj sparkle = Game.SpriteManager.GetFGSprite("SFX_EnergyGain_Sprite");
            sparkle.Scale = new Vector2(RNG.get(1052).RandomFloat(1, 2));
            // Each call makes one sparkle within 30 units to either side. The vertical start
            // offset (-20 to -20) and the tween length (0.5 to 0.5) have equal bounds.
            sparkle.Position = Position + new Vector2(RNG.get(1053).RandomFloat(-30, 30), RNG.get(1054).RandomFloat(-20, -20));
            sparkle.AnimationSpeed = 0.05f;
            sparkle.Rotation = RNG.get(1055).RandomFloat(-180, 180);
            sparkle.PlayAnimation();

            Tween.By(sparkle, RNG.get(1056).RandomFloat(0.5f, 0.5f), Ease.Quad.EaseOut, "X", RNG.get(1057).RandomFloat(-30, 30), "Y", RNG.get(1058).RandomFloat(-20, -40), "Rotation", RNG.get(1059).RandomFloat(-180, 180));
        }

        public void RunGetEquipmentAnimation(EquipmentType chosenEquipment, PlayerObj player)
        {
            EquipmentData eData = EquipmentEV.EquipmentData[(int)chosenEquipment];

            float length = 4.0f;
            float maxWidth = 0;

            // The title is drawn first so its width can size the ribbon behind it.
            BrawlerTextObj name = Game.TextManager.DrawText(Position, eData.titleLocID, length);
            name.ChangeFont("LoveYa35");
            name.TextAlign = TextAlign.Center;
            name.WidthAnchorAlign = WidthAlign.Left;
            name.HeightAnchorAlign = HeightAlign.Bottom;
            name.FontSize = 12f;

            if (name.Bounds.Width > maxWidth)
            {
                maxWidth = name.Bounds.Width;
            }

            // The width has a floor of 135. For example, a 100-wide title gives 135, so the ribbon
            // scale is (135 + 80) / ribbon width; a 200-wide title gives 280 / ribbon width.
            if (maxWidth < 135)
            {
                maxWidth = 135;
            }

            BrawlerSpriteObj bgRibbon = Game.SpriteManager.GetFGSprite("Equipment_Get_BG");
            bgRibbon.Scale = Vector2.One;
            // The ribbon is measured with Scale at one, so this ratio is taken against its
            // unscaled width; the scale is then set to zero so the grow tween starts from nothing.
            float finalScaleX = (maxWidth + 80) / bgRibbon.Bounds.Width;
            bgRibbon.target = player.currentPlayerClass;
            bgRibbon.targetOffset = new Vector2(0, -80);
            bgRibbon.matchOffsetFlip = false;
            bgRibbon.matchTargetFlip = false;
            bgRibbon.Scale = Vector2.Zero;
            bgRibbon.disableAutoKill = true;

            Tween.To(bgRibbon, 0.25f, Ease.Back.EaseOut, "ScaleX", finalScaleX, "ScaleY", 1.4f);
            // Every banner part grows in 0.25 s, starts shrinking at length - 1 = 3 s, and is
            // destroyed at 4 s.
            Tween.To(bgRibbon, 0.25f, Ease.Back.EaseIn, "delay", length - 1, "ScaleX", 0, "ScaleY", 0);
            Tween.RunFunction(length, Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteFG, bgRibbon);


            BrawlerSpriteObj iconBGSprite = Game.SpriteManager.GetFGSprite("SkillTree_IconBG_Sprite");
            iconBGSprite.target = player.currentPlayerClass;
            // The ribbon is briefly set to its final scale so its left edge can place the icon
            // background 30 units inside it, and then it goes back to zero.
            bgRibbon.Scale = new Vector2(finalScaleX);
            iconBGSprite.targetOffset = new Vector2(bgRibbon.Bounds.Left + 30, bgRibbon.targetOffsetY - 2);
            bgRibbon.Scale = Vector2.Zero;
            iconBGSprite.Scale = Vector2.Zero;
            iconBGSprite.matchOffsetFlip = false;
            iconBGSprite.matchTargetFlip = false;
            iconBGSprite.forceWholeMovements = true;
            iconBGSprite.isPixelSprite = true;
            iconBGSprite.disableAutoKill = true;

            Tween.To(iconBGSprite, 0.25f, Ease.Back.EaseOut, "ScaleX", 1.5f, "ScaleY", 1.5f);
            Tween.To(iconBGSprite, 0.25f, Ease.Back.EaseIn, "delay", length - 1, "ScaleX", 0, "ScaleY", 0);
            Tween.RunFunction(length, Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteFG, iconBGSprite);

            BrawlerSpriteObj eIcon = Game.SpriteManager.GetFGSprite("Equipment_TankShieldBlood_Sprite");
            eIcon.target = player.currentPlayerClass;
            eIcon.forceWholeMovements = true;
            // The icon uses the icon background's offset so the two stay stacked while following
            // the player.
            eIcon.targetOffset = iconBGSprite.targetOffset;
            eIcon.Scale = Vector2.Zero;
            eIcon.matchOffsetFlip = false;
            eIcon.matchTargetFlip = false;
            eIcon.isPixelSprite = true;
            eIcon.disableAutoKill = true;

            Tween.To(eIcon, 0.25f, Ease.Back.EaseOut, "ScaleX", 2, "ScaleY", 2);
            Tween.To(eIcon, 0.25f, Ease.Back.EaseIn, "delay", length - 1, "ScaleX", 0, "ScaleY", 0);
            Tween.RunFunction(length, Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteFG, eIcon);

            // The subtitle sits 30 units right of and 10 units above the icon background, and the
            // name sits 10 units below it. Both fade in over 0.25 s, the name 0.1 s later, and
            // both fade out from 3 s.
            BrawlerTextObj subTitle = Game.TextManager.DrawText(Position, "Blueprint Found!", 5.0f);
            subTitle.TextAlign = TextAlign.Center;
            subTitle.WidthAnchorAlign = WidthAlign.Left;
            subTitle.HeightAnchorAlign = HeightAlign.Bottom;
            subTitle.target = player.currentPlayerClass;
            subTitle.targetOffset = new Vector2(iconBGSprite.targetOffsetX + 30, iconBGSprite.targetOffsetY - 10);
            subTitle.ChangeFont("LoveYa35");
            subTitle.TextureColor = new Color(50, 50, 50);
            subTitle.FontSize = 10f;
            subTitle.forceWholeMovements = true;
            subTitle.Opacity = 0;
            Tween.To(subTitle, 0.25f, Tween.EaseNone, "Opacity", 1);
            Tween.To(subTitle, 0.25f, Tween.EaseNone, "delay", length - 1, "Opacity", 0);

            name.target = player.currentPlayerClass;
            name.targetOffset = new Vector2(iconBGSprite.targetOffsetX + 30, iconBGSprite.targetOffsetY + 10);
            name.TextureColor = new Color(50, 50, 50);
            name.forceWholeMovements = true;
            name.Opacity = 0;
            Tween.To(name, 0.25f, Tween.EaseNone, "delay", 0.1f, "Opacity", 1);
            Tween.To(name, 0.25f, Tween.EaseNone, "delay", length - 1, "Opacity", 0);
        }

        public override bool AcceptHit(IDamageObj damageObj, bool forceHit)
        {
            // A chest whose position is outside the camera's view rejects every hit, so it cannot
            // be knocked down off screen.
            if (Game.Camera.RelBounds.Contains(Position) == false)
            {
                return false;
            }
            else
            {
                return base.AcceptHit(damageObj, forceHit);
            }
        }

        public override void Dispose()
        {
            // Guarded so that repeated Dispose calls run the base disposal only once.
            if (IsDisposed == false)
            {
                base.Dispose();
            }
        }
    }
}
