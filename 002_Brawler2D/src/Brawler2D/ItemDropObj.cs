/*
 * Models a dropped pickup (a medpack, a potion or one of several gold kinds) that is thrown along
 * a faked arc, can home in on a player, and applies its effect when a player touches it.
 * ConvertDrop sets the look and pickup rules for a drop type. UpdatePhysics lowers a hidden height
 * offset along a gravity arc until the horizontal jumpDistance is used up, then either bounces or
 * settles. After landing, and once its magnet delay has run out, Update steers the item toward a
 * target chosen in UpdateItemCollectRadius; before that it drifts along its heading.
 * CollisionResponse decides when contact counts as a pickup and calls Collect, which spreads the
 * effect across the active players and then hides and deactivates the item.
 */
using System;
using System.Linq;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SpriteSystem2;
using Tweener;
using Ease = Tweener.Ease;
using CDGMath = JalmeVik.CDGMath;


namespace Brawler2D
{
    /// <summary>
    /// Implements both the jumpable and jump-anchor interfaces, so the same object carries its own
    /// arc height in jumpAnchorOffset and reports inAir to collision checks such as the one in
    /// CollisionResponse.
    /// </summary>
    public class ItemDropObj : BrawlerSpriteObj, IJumpableObj, IJumpAnchorObj
    {
        /// <summary>
        /// Used only to reach the game's PlayerManager when searching for a magnet target.
        /// </summary>
        protected ItemDropManager m_itemDropManager;
        private ItemDropType m_itemDropType;
        private bool m_collectableByPlayers;
        private bool m_collectableByEnemies;
        private bool m_magnetic;
        /// <summary>
        /// Y acts as the vertical speed of the fake arc: gravity adds to it each physics step, and
        /// positive values lower jumpAnchorOffsetY. X shifts the anchor sideways.
        /// </summary>
        private Vector2 m_fakeAcceleration;
        /// <summary>
        /// Horizontal distance left before landing. Any value above zero means inAir, and it can go
        /// slightly negative on the step that lands.
        /// </summary>
        private float m_jumpDistance;
        /// <summary>
        /// Ground speed along Heading, exposed as CurrentSpeed. It is zeroed when the item settles
        /// or loses its magnet target.
        /// </summary>
        private float m_jumpSpeed;
        /// <summary>
        /// When true, UpdatePhysics runs the fake arc; the constructor and Reset both leave the
        /// base Weighted gravity off.
        /// </summary>
        private bool m_fakeWeighted;

        private int m_level;

        /// <summary>
        /// Pickup radius, recentred on the item's shadow point on each magnet update. Only non-coin
        /// drops test it against a player's collision ellipse.
        /// </summary>
        protected CDGEllipse m_magnetEllipse;
        protected PlayerObj m_magnetTarget;
        /// <summary>
        /// Homing speed in units per second, raised by 30 on each Update call while chasing and
        /// reset to zero when a new target is picked.
        /// </summary>
        protected float m_magnetSpeed;
        /// <summary>
        /// Counts down in seconds. Magnet search and pull wait until it reaches zero, and Reset
        /// sets it to one second.
        /// </summary>
        protected float m_magnetTimer;

        // for locking layering on
        protected float m_lockLayerCounter;
        /// <summary>
        /// Set by Reset and cleared by Update once m_lockLayerCounter, which starts at 0.1 seconds,
        /// runs out while the base lockLayer is off.
        /// </summary>
        protected bool m_internalLockLayer;

        /// <summary>
        /// Static, so it is shared by every drop and holds the event instance of the most recent
        /// coin pickup sound.
        /// </summary>
        private static FMOD.Studio.EventInstance m_coinCollectSFX; 

        public bool isCoin
        {
            // GoldTablet is left out, so it finds targets through the ellipse test like medpacks
            // and potions rather than by nearest distance.
            get { return itemDropType == ItemDropType.Coin || itemDropType == ItemDropType.GoldBlock || itemDropType == ItemDropType.LargeCoin; }
        }
        public float magnetTimer
        {
            get { return m_magnetTimer; }
            set { m_magnetTimer = value; }
        }
        public bool internalLockLayer { get { return m_internalLockLayer; } }

        public PlayerObj magnetTarget
        {
            get { return m_magnetTarget; }
            set 
            { 
                // Clearing the target also zeroes CurrentSpeed, so Update's drift branch leaves
                // the item still instead of carrying it along its last heading.
                m_magnetTarget = value;
                if (m_magnetTarget == null)
                    CurrentSpeed = 0;
            }
        }
        public CDGEllipse magnetEllipse
        {
            get { return m_magnetEllipse; }
            set { m_magnetEllipse = value; }
        }
        public bool magnetic
        {
            get { return m_magnetic; }
            set { m_magnetic = value; }
        }
        public int level
        {
            get { return m_level; }
            set { m_level = value; }
        }
        public bool fakeWeighted
        {
            get { return m_fakeWeighted; }
            set { m_fakeWeighted = value; }
        }
		public float CurrentSpeed
		{
			get { return m_jumpSpeed; }
			set { m_jumpSpeed = value; }
		}
		public float jumpDistance
		{
			get { return m_jumpDistance; }
			set { m_jumpDistance = value; }
		}
		public Vector2 fakeAcceleration
		{
			get { return m_fakeAcceleration; }
			set { m_fakeAcceleration = value; }
		}
		public float fakeAccelerationX
		{
			get { return m_fakeAcceleration.X; }
			set { m_fakeAcceleration.X = value; }
		}
		public float fakeAccelerationY
		{
			get { return m_fakeAcceleration.Y; }
			set { m_fakeAcceleration.Y = value; }
		}
		public bool inAir
		{
			// Depends only on the remaining horizontal distance; the visual height in
			// jumpAnchorOffsetY plays no part.
			get { return m_jumpDistance > 0; }
		}
		public bool collectableByPlayers
		{
			get { return m_collectableByPlayers; }
			set { m_collectableByPlayers = value; }
		}
		public bool collectableByEnemies
		{
			get { return m_collectableByEnemies; }
			set { m_collectableByEnemies = value; }
		}
		public ItemDropType itemDropType
		{
			get { return m_itemDropType; }
			set { m_itemDropType = value; }
		}
		/// <summary>
		/// Starts as a collidable pixel sprite with the fake arc on, rigid body and base gravity
		/// off, a very large TurnSpeed for the turn-to-face step, and type None until ConvertDrop
		/// gives it a look.
		/// </summary>
		public ItemDropObj(ItemDropManager manager, string spriteName = "")
            : base(spriteName)
		{
			m_itemDropManager = manager;
            itemDropType = ItemDropType.None;
			Collidable = true;
			Weighted = false;
			isPixelSprite = true;
			fakeWeighted = true;
			jumpable = true;
    
			rigidBody = false;
			CollisionID = 1;
			TurnSpeed = 10000f;

            magnetEllipse = new CDGEllipse(0, 0, 775, 775);
		}

        /// <summary>
        /// Sets the sprite, scale, animation, shadow size, pickup rules and magnet radius for the
        /// given type. A type with no case here, such as None, only changes itemDropType and keeps
        /// every earlier setting. Medpack and potion get a small 65-unit ellipse and start their
        /// thrown frames, which ThrowComplete replaces on landing; the gold kinds use 775.
        /// </summary>
        public void ConvertDrop(ItemDropType itemDropType)
        {
            this.itemDropType = itemDropType;

            switch (itemDropType)
            {
                case ItemDropType.Medpack:
                    ChangeSprite("PlayerMedic_Medkit");
                    AnimationSpeed = 1f / 15f;
					Scale = new Vector2(4f, 4f);
					collectableByEnemies = false;
					collectableByPlayers = true;
                    PlayAnimation("MedkitThrownStart", "MedkitThrownEnd", true, false);
                    shadowYOffset = 12f;
                    shadowWidth = 38f;
                    magnetic = true;
                    magnetEllipse = new CDGEllipse(0, 0, 65, 65);
                    break;
                case ItemDropType.Potion:
					ChangeSprite("Prop_Potion_Sprite");
					AnimationSpeed = 1f / 15f;
					Scale = new Vector2(2f);
					collectableByEnemies = false;
					collectableByPlayers = true;
                    PlayAnimation("ThrownStart", "ThrownEnd", true, false);
                    shadowYOffset = 12f;
                    shadowWidth = 15f;
                    magnetic = true;
                    magnetEllipse = new CDGEllipse(0, 0, 65, 65);
                    break;
                case ItemDropType.Coin:
					ChangeSprite("Prop_GoldDrop_Coin");
					AnimationSpeed = 1f / 12f;
					Scale = new Vector2(2.5f, 2.5f);
					collectableByPlayers = true;
					collectableByEnemies = false;
					PlayAnimation(true, false);
					magnetic = true;
					shadowWidth = 20f;
                    shadowYOffset = 3f;
                    magnetEllipse = new CDGEllipse(0, 0, 775, 775);
                    break;
                case ItemDropType.LargeCoin:
					ChangeSprite("Prop_GoldDrop_Tablet");
					AnimationSpeed = 1f / 12f;
					Scale = new Vector2(2.5f, 2.5f);
					collectableByPlayers = true;
					collectableByEnemies = false;
					PlayAnimation(true, false);
					magnetic = true;
					shadowWidth = 30f;
					shadowYOffset = 8f;
					magnetEllipse = new CDGEllipse(0, 0, 775, 775);
					break;
                case ItemDropType.GoldTablet:
					ChangeSprite("Prop_GoldDrop_Tablet2");
					Scale = new Vector2(2.5f, 2.5f);
					AnimationSpeed = 1f / 12f;
					collectableByPlayers = true;
					collectableByEnemies = false;
					PlayAnimation(true, false);
					magnetic = true;
					shadowYOffset = 13f;
					shadowWidth = 17f;
					magnetEllipse = new CDGEllipse(0, 0, 775, 775);
					break;
                case ItemDropType.GoldBlock:
					ChangeSprite("Prop_GoldDrop_Bar");
					Scale = new Vector2(2.5f, 2.5f);
					AnimationSpeed = 1f / 12f;
					collectableByPlayers = true;
					collectableByEnemies = false;
					PlayAnimation(true, false);
					magnetic = true;
					shadowYOffset = 13f;
					shadowWidth = 17f;
					magnetEllipse = new CDGEllipse(0, 0, 775, 775);
					break;
            }
        }

        public void PlayMagnetSFXEvent()
        {
            switch (itemDropType)
            {
                case ItemDropType.Potion:
                case ItemDropType.Medpack:
                case ItemDropType.Coin:
                case ItemDropType.LargeCoin:
                case ItemDropType.GoldTablet:
                  break;
            }
        }

        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox)
		{
            // Ignore Doppleganger
            if (otherObj is DoppleGangerObj) { return; }
            // Ignore other pickup items
            if (otherObj is ItemDropObj) { return; }
            // Ignore projectiles
            if (otherObj is ProjectileObj) { return; }

			// Another jumpable object still in its arc is ignored, so a thrown item passes through
			// airborne objects.
			IJumpableObj dropObj = otherObj as IJumpableObj;
			if (dropObj != null)
			{
				if (dropObj.inAir)
				{ return; }
			}
			// While this item flies, characters neither collect it nor push it.
			if (inAir && otherObj is CharacterObj)
			{ return; }

            PlayerClassObj playerObj = otherObj as PlayerClassObj;
            EnemyObj enemyObj = otherObj as EnemyObj;
            // A grounded item reacts only to players and enemies. Walls and props are skipped, so
            // the mtd push below never applies once the item has landed.
            if (!inAir && playerObj == null && enemyObj == null) { return; }
            
            // Only the character's Terrain-type box counts; other hitbox types of the same
            // character fall through without collecting. Any grounded contact through that box
            // returns here, whether or not it collected.
            if (!inAir && otherBox.Type == HitboxType.Terrain) // Collidable Hitbox required (player)
            {
                if (playerObj != null || enemyObj != null)
                {
                    // A knocked-down player still collects gold but cannot take a medpack or
                    // potion.
                    if (playerObj != null && playerObj.State == CharacterState.KnockedDown)
                    {
                        if (itemDropType == ItemDropType.Potion || itemDropType == ItemDropType.Medpack)
                            return;
                    }
                    
                    // Because && binds tighter than ||, this reads as (a living player, with the
                    // item collectable by players) or (an enemy that is alive and not knocked
                    // down, with the item collectable by enemies).
                    if (playerObj != null && collectableByPlayers && !playerObj.IsKilled || enemyObj != null && collectableByEnemies && enemyObj.State != CharacterState.KnockedDown && !enemyObj.IsKilled)
                        Collect(otherObj as CharacterObj);
                    return;
                }
            }

            // A Terrain box reaches this point only while the item is airborne, because the
            // grounded case returned above. Adding the minimum translation distance pushes the
            // flying item out of the solid object.
            if (otherBox.Type == HitboxType.Terrain)
                Position += mtd;
		}
        /// <summary>
        /// The Active check means that once the item has been collected, any later touch does
        /// nothing. Every path through the switch ends by hiding and deactivating the item,
        /// including enemy collectors and types with no case, so an enemy touching it consumes it
        /// without effect.
        /// </summary>
        public virtual void Collect(CharacterObj collector)
        {
            if (!Active) { return; }

            switch (itemDropType)
            {
                case ItemDropType.Medpack:
                    {
                        PlayerClassObj player = collector as PlayerClassObj;
                        if (player != null)
                        {
                            // In single player the heal also reaches the class returned by
                            // GetOtherClass. Each class gets 0.25 plus the collector's
                            // Medpack_Health_All skill amount, times its own MaxHealth; for
                            // example, a 0.05 bonus and MaxHealth 200 restore 60.
                            if (player.Game.PlayerManager.isSinglePlayer)
                            {
                                float otherBonus = 0;
                                otherBonus = (float)player.player.GetSkillAmount(SkillType.Medpack_Health_All);

                                PlayerClassObj otherPlayer = player.player.GetOtherClass();
                                float captainMultiplier = 0.25f + otherBonus;
                                float restoreamount = player.MaxHealth * captainMultiplier;
                                float restoreamountOther = otherPlayer.MaxHealth * captainMultiplier;
                                player.CurrentHealth = player.CurrentHealth + restoreamount;
                                // A killed second class is not healed.
                                if (!otherPlayer.IsKilled)
                                {
                                    otherPlayer.CurrentHealth += restoreamountOther;
                                    RunHealthCollectAnimation((int)restoreamount, player);
                                }
                            }
                            else
                            {
                                PlayerManager pm = player.Game.PlayerManager;
                                // The count is read once into i before the loop starts. Each
                                // active player's current class is healed using that player's own
                                // skill bonus, and killed classes are skipped.
                                for (int i = pm.activePlayerArray_count, j = 0; j < i; j++)
                                {
                                    PlayerObj playerEntry = pm.activePlayerArray[j];

                                    float otherBonus = 0;
                                    PlayerClassObj otherPlayer = playerEntry.currentPlayerClass;
                                    otherBonus = (float)playerEntry.GetSkillAmount(SkillType.Medpack_Health_All);

                                    float captainMultiplier = 0.25f + otherBonus;
                                    // From here on the variable holds the health amount, not the
                                    // multiplier.
                                    captainMultiplier *= otherPlayer.MaxHealth;

                                    if (!otherPlayer.IsKilled)
                                    {
                                        otherPlayer.CurrentHealth += captainMultiplier;
                                        RunHealthCollectAnimation((int)captainMultiplier, otherPlayer);
                                    }
                                }
                            }
                            GameController.soundManager.PlayEvent("event:/SFX/Props/Pickups/Health/sfx_item_pickup_health", this, false, false);
                        }
                        break;
                    }
                // Resets cooldowns on every active player's current class no matter who collects
                // it, and in single player also on the class that is not in play.
                case ItemDropType.Potion:
                    {
                        PlayerClassObj classObj = collector as PlayerClassObj;
                        if (classObj != null)
                        {
                            PlayerManager pm = classObj.Game.PlayerManager;
                            for (int i = pm.activePlayerArray_count, j = 0; j < i; j++)
                            {
                                PlayerObj playerEntry = pm.activePlayerArray[j];
                                playerEntry.currentPlayerClass.ResetCooldowns();
                                RunPotionCollectAnimation(playerEntry.currentPlayerClass);
                            }
                            if (classObj.Game.PlayerManager.isSinglePlayer)
                                classObj.player.GetOtherClass().ResetCooldowns();

                            GameController.soundManager.PlayEvent("event:/SFX/Props/Pickups/Flask/sfx_item_pickup_flask", this, false, false);
                        }
                        break;
                    }
                case ItemDropType.Coin:
                case ItemDropType.LargeCoin:
                case ItemDropType.GoldTablet:
                case ItemDropType.GoldBlock:
                    {
                        PlayerClassObj classObj = collector as PlayerClassObj;
                        if (classObj != null)
                        {
                            PlayerManager pm = classObj.Game.PlayerManager;

                            // The host's Gold_Gain_All skill and new game plus state apply to
                            // every player's share, while each player adds 0.0175 per mastery
                            // level of their ButtonB equipment.
                            int activePlayers = pm.forcedNumActivePlayers;
                            float captainBonus = 0;
                            float newGamePlusBonus = 1;

                            PlayerObj host = pm.hostPlayer;
                            if (host != null)
                            {
                                captainBonus = (float)host.GetSkillAmount(SkillType.Gold_Gain_All);

                                if (host.newGamePlusCount > 0)
                                {
                                    newGamePlusBonus = 1.25f;
                                }
                            }

                            for (int i = pm.activePlayerArray_count, j = 0; j < i; j++)
                            {
                                PlayerObj playerEntry = pm.activePlayerArray[j];

                                float goldGainMulti = playerEntry.GetTotalMasteryLevel(EquipmentSlotType.ButtonB) * 0.0175f;

                                // The enum's integer value is the base gold amount. For a base of
                                // 10, a captain bonus of 0.1, mastery 4 (0.07) and new game plus
                                // (1.25), the result is 10 × 1.17 × 1.25 = 14.625, rounded away
                                // from zero to 15. Each active player receives the full amount;
                                // nothing is split.
                                int amount = (int)Math.Round(((int)itemDropType * ((1 + captainBonus + goldGainMulti) * newGamePlusBonus)), MidpointRounding.AwayFromZero);
                                RunCoinCollectAnimation(amount, playerEntry.currentPlayerClass);
                                playerEntry.goldCollected += amount;
                                playerEntry.totalGoldCollected += amount;

                                // Stats are recorded only for entries that StatsHelper.HeroPlayer
                                // returns.
                                if (StatsHelper.HeroPlayer().Contains(playerEntry))
                                {
                                    StatsHelper.GotGold(amount);
                                }
                            }
                        }

                        // Plays even when the collector is not a player class, because it sits
                        // outside the player check.
                        m_coinCollectSFX = GameController.soundManager.PlayEvent("event:/SFX/Props/Pickups/Coins/sfx_item_pickup_coin", this, false, false);
                        break;
                    }
                default:
                    break;
            }

			// Hiding and deactivating is the only consumption step, and Active set to false blocks
			// any later Collect calls.
			Visible = false;
			Active = false;
        }
        /// <summary>
        /// The target must be a PlayerClassObj, because the cast result is used directly; Collect
        /// passes only current player classes.
        /// </summary>
        private void RunCoinCollectAnimation(int amount, CharacterObj target)
        {
            (target as PlayerClassObj).RunCoinCollectAnimation(amount);
        }
        /// <summary>
        /// Plays a light pillar that follows the target at its shadow height plus 15, and a
        /// cooldowns-reset text that grows from zero scale.
        /// </summary>
        private void RunPotionCollectAnimation(CharacterObj target)
        {
            BrawlerSpriteObj obj = target.Game.SpriteManager.GetLayeredSprite("Effect_LightPillarHealth_Sprite");
            obj.TextureColor = Color.White;
            obj.isPixelSprite = true;
            obj.target = target;
            obj.targetOffsetY = target.shadowYOffset + 15f;
            obj.AnimationSpeed = 1f / 35f;
            obj.Scale = new Vector2(4);
            obj.Opacity = 0.75f;
            obj.PlayAnimation(false, false);

            int offsetPos = 20;
            BrawlerTextObj textObj = target.Game.TextManager.DrawText(target.Position, "LOC_ID_STATUS_TEXTS_COOLDOWNS_RESET", 2f, 1f);
            textObj.targetOffset = target.shadowOffset;
            textObj.target = target;
            textObj.Opacity = 1;
            textObj.FontSize = 9;
            textObj.ChangeFont("Banger35");
            textObj.outlineColour = new Color(59, 57, 50);
            textObj.outlineWidth = 1;
            textObj.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            textObj.TextureColor = Color.PowderBlue;
            textObj.Scale = Vector2.Zero;
                       
            // The text rises 20 units over 0.25 s, rises 20 more starting at 0.5 s, and fades over
            // 0.1 s starting at 0.65 s, so it is gone about 0.75 s after pickup.
            Tween.By(textObj, 0.25f, Ease.Expo.EaseOut, "targetOffsetY", offsetPos);
            Tween.By(textObj, 0.25f, Ease.Expo.EaseIn, "delay", 0.5f, "targetOffsetY", offsetPos);
            Tween.To(textObj, 0.25f, Ease.Expo.EaseOut, "ScaleX", 1, "ScaleY", 1);
            Tween.To(textObj, 0.1f, Ease.Expo.EaseIn, "delay", 0.65f, "Opacity", 0);
        }
        /// <summary>
        /// Calls the class's own health animation with the heal amount truncated to an int, then
        /// adds the same light pillar as the potion effect and a heal sound on the target.
        /// </summary>
        private void RunHealthCollectAnimation(int amount, CharacterObj target)
        {
            (target as PlayerClassObj).RunHealthCollectAnimation(amount);
            BrawlerSpriteObj obj = target.Game.SpriteManager.GetLayeredSprite("Effect_LightPillarHealth_Sprite");
            obj.TextureColor = Color.White;
            obj.isPixelSprite = true;
            obj.target = target;
            obj.targetOffsetY = target.shadowYOffset + 15f;
            obj.AnimationSpeed = 1f / 35f;
            obj.Scale = new Vector2(4);
            obj.Opacity = 0.75f;
            obj.PlayAnimation(false, false);

            GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/sfx_char_gen_heal", target, false, false);
        }

        /// <summary>
        /// Called from UpdatePhysics when a throw settles. It swaps the thrown frames of the
        /// medpack and potion for idle frames and leaves gold animations untouched.
        /// </summary>
        public void ThrowComplete()
        {
            switch (itemDropType)
            {
                case ItemDropType.Medpack:
                    PlayAnimation("MedkitIdleStart", "MedkitIdleEnd", false, false);
                    break;
                case ItemDropType.Potion:
                    PlayAnimation("IdleStart", "IdleEnd", false, false);
                    break;
            }
        }
        public virtual void Update(float elapsedSeconds)
        {
            // reset item collection target in case player has been knocked down since last time
            if (magnetTarget != null && magnetTarget.currentPlayerClass.State == CharacterState.KnockedDown)
            {
                // Only healing items drop a knocked-down target here; gold keeps its target.
                if (itemDropType == ItemDropType.Medpack || itemDropType == ItemDropType.Potion)
                    magnetTarget = null;
            }
            // reduce drop timer
            if (m_magnetTimer > 0f)
                m_magnetTimer -= elapsedSeconds;

            // update layering lock
            if (!lockLayer && m_lockLayerCounter > 0)
            {
                // Counts down only while the base lockLayer is off.
                m_lockLayerCounter -= elapsedSeconds;
                if (m_lockLayerCounter <= 0)
                {
                    m_internalLockLayer = false;
                }
            }

            // Homing needs all three conditions: magnetic (set by ConvertDrop, cleared by Reset),
            // landed, and the magnet delay spent. Otherwise the item drifts by CurrentSpeed, which
            // is zero once it has settled.
            if (magnetic && !inAir && m_magnetTimer <= 0f)
            {
                UpdateItemCollectRadius(elapsedSeconds);
                
                if (magnetTarget != null)
                {
                    // A target whose current class has no health left is dropped, and a new search
                    // runs on a later update.
                    if (magnetTarget.currentPlayerClass.CurrentHealth <= 0f)
                    {
                        m_magnetSpeed = 0f;
                        magnetTarget = null;
                    }
                    else
                    {
                        // Speed grows by 30 per call, not per second. The cap is applied after the
                        // move, so once capped each step moves at 530 before the speed falls back
                        // to 500.
                        m_magnetSpeed += 30f;
                        Position += Heading * m_magnetSpeed * elapsedSeconds;
                        if (m_magnetSpeed > 500f)
                        {
                            m_magnetSpeed = 500f;
                        }
                    }
                }
            }
            else
            {
                // While the item is airborne this is the horizontal part of the throw, which
                // UpdatePhysics subtracts from jumpDistance.
                Position += Heading * CurrentSpeed * elapsedSeconds;
            }
        }
        /// <summary>
        /// Recentres the ellipse on the shadow point, then either picks a target or turns toward
        /// the current one.
        /// </summary>
        public virtual void UpdateItemCollectRadius(float elapsedSeconds)
        {            
            m_magnetEllipse.x = X;
            m_magnetEllipse.y = Y + shadowYOffset;
            // if item isnt already in magnetTarget, try to find a target from active players
            if (magnetTarget == null && !m_itemDropManager.game.PlayerManager.allPlayersDown)
            {
                PlayerObj playerObj = null;

                // Closest distance so far, measured from the item's shadow point to each living
                // player's shadow position.
                float num = float.MaxValue;
                PlayerManager pm = m_itemDropManager.game.PlayerManager;
                for (int i = pm.activePlayerArray_count, j = 0; j < i; j++)
                {
                    PlayerObj playerEntry = pm.activePlayerArray[j];
                    PlayerClassObj player = playerEntry.currentPlayerClass;
                    if (player != null && !player.IsKilled)
                    {
                        // Coins take the nearest living player anywhere, without the ellipse test,
                        // so the 775 radius plays no part in their search.
                        if (isCoin)
                        {
                            float distFromPlayer = CDGMath.DistanceBetweenPts((Position + shadowOffset), player.shadowPosition);
                            if (distFromPlayer < num)
                            {
                                num = distFromPlayer;
                                playerObj = playerEntry;
                            }
                        }
                        else
                        {
                            if (magnetEllipse.Intersects(player.collisionEllipse))
                            {
                                float distFromPlayer = CDGMath.DistanceBetweenPts((Position + shadowOffset), player.shadowPosition);
                                if (distFromPlayer < num)
                                {
                                    num = distFromPlayer;
                                    playerObj = playerEntry;
                                }
                            }
                        }
                    }
                }

                // On a new target the item faces it at once and restarts homing from zero speed;
                // later calls steer it through TurnToFace.
                if (playerObj != null)
                {
                    magnetTarget = playerObj;
                    PlayMagnetSFXEvent();
                    // AngleBetweenPts returns degrees here, which are converted to the radians
                    // that Orientation takes.
                    Orientation = MathHelper.ToRadians(CDGMath.AngleBetweenPts(Position + shadowOffset, magnetTarget.currentPlayerClass.shadowPosition));
                    m_magnetSpeed = 0f;
                }
            }
            // else if the itemobj already has a target, turn to face them
            else if (magnetTarget != null)
            {
                CDGMath.TurnToFace(this, magnetTarget.currentPlayerClass.shadowPosition, elapsedSeconds);
            }
        }
        /// <summary>
        /// Moves a virtual height on the jump anchor along a gravity arc while horizontal distance
        /// remains, and on landing either bounces or settles. The base physics still runs
        /// afterwards.
        /// </summary>
        public override void UpdatePhysics(float elapsedSeconds)
        {
            if (fakeWeighted)
            {
                if (inAir)
                {
                    // fakeAccelerationY works as the vertical velocity: gravity increases it and
                    // the anchor height drops by it. The height is clamped at zero so the sprite
                    // never sinks below its shadow.
                    fakeAccelerationY += PhysicsManager.Gravity.Y * elapsedSeconds;
                    jumpAnchorOffsetX += fakeAccelerationX * elapsedSeconds;
                    jumpAnchorOffsetY -= fakeAccelerationY * elapsedSeconds;
                    Vector2 moveamount = Heading * CurrentSpeed * elapsedSeconds;
                    float amount = Math.Abs(moveamount.Length());
                    // The remaining distance shrinks by the same step that Update moves along
                    // Heading, so the arc ends where the horizontal travel does.
                    jumpDistance -= amount;
					jumpAnchorOffsetY = MathHelper.Clamp(jumpAnchorOffsetY, 0, float.MaxValue);
                }
                // Runs in the same call in which jumpDistance drops to zero or below, and also on
                // the ground while CurrentSpeed is still set.
                if (!inAir && CurrentSpeed != 0)
                {
                    // A landing vertical speed above 200 causes a bounce. The new hop covers a
                    // tenth of that speed as distance, so 400 gives 40 units, and
                    // CalculateFakeAccelerationY sets its launch speed from the zeroed height.
                    // CurrentSpeed is non-zero here, so the division inside that method is
                    // defined.
                    if (fakeAccelerationY > 200f)
                    {
                        AccelerationX = 0f;
                        AccelerationY = 0f;
                        Rotation = 0f;
                        jumpDistance = 0;
                        jumpAnchorOffset = Vector2.Zero;

                        jumpDistance = fakeAccelerationY * 0.1f;
                        CalculateFakeAccelerationY();
                    }
                    else
                    {
                        // Pulls the item back by one movement step plus the overshoot held in the
                        // non-positive jumpDistance. With speed 200, 0.016 s and jumpDistance
                        // -1.8, that is 3.2 + 1.8 = 5 units. All motion is then zeroed and the
                        // idle animation is set.
                        float amount = (CurrentSpeed * elapsedSeconds) - jumpDistance;
                        Position -= amount * Heading;
                        fakeAccelerationY = 0f;
                        AccelerationX = 0f;
                        AccelerationY = 0f;
                        Rotation = 0f;
                        CurrentSpeed = 0f;
                        jumpDistance = 0;
                        jumpAnchorOffset = Vector2.Zero;

                        ThrowComplete();
                    }
                }
            }
            base.UpdatePhysics(elapsedSeconds);
        }
        /// <summary>
        /// Solves for the starting vertical speed that brings the current anchor height h to zero
        /// exactly when the remaining distance is covered. With flight time t = jumpDistance /
        /// CurrentSpeed and gravity g, the speed is v = h / t - g·t / 2. Starting from h = 0 with t
        /// = 0.5 s gives v = -g/4, an upward start that returns to the ground at 0.5 s. Without a
        /// PhysicsManager nothing changes.
        /// </summary>
        public void CalculateFakeAccelerationY()
        {
            if (PhysicsManager != null)
            {
                float numerator = jumpAnchorOffsetY;
                float denominator = PhysicsManager.Gravity.Y * 0.5f;
                float denominator2 = jumpDistance / CurrentSpeed;

                fakeAccelerationY = (numerator / denominator2) - (denominator * denominator2);
            }
        }
        /// <summary>
        /// Zeroes movement, arc and magnet state, disables collision and magnetism, and starts a
        /// one-second magnet delay plus a 0.1-second internal layer lock. It does not touch
        /// itemDropType, Visible or Active, and ConvertDrop turns magnetism back on but not
        /// Collidable.
        /// </summary>
        public virtual void Reset()
        {
            m_magnetTimer = 1f;
            Collidable = false;
            Weighted = false;
            Layer = 0;
            CurrentSpeed = 0;
            magnetic = false;
            shadowOffset = Vector2.Zero;
            // Goes through the property setter, so CurrentSpeed is zeroed a second time.
            magnetTarget = null;
            fakeAccelerationY = 0f;
            AccelerationX = 0f;
            AccelerationY = 0f;
            Rotation = 0f;
            jumpAnchorOffset = Vector2.Zero;
            jumpDistance = 0;
            level = 0;

            m_lockLayerCounter = 1f / 10f; // 0.1 second lock
            m_internalLockLayer = true;
        }

    }
}
