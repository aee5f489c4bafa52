/*
 * Hands out pooled item-drop and blueprint-drop objects, launches them from a source object with a
 * random heading, speed and jump distance, and keeps them layered, updated, paused and cleared.
 * The constructor fills two pools, and the add and drop methods take a free object, switch it on
 * and register it with the physics manager. ResetObj undoes that registration before the object
 * goes back to its pool. Update walks both active lists each frame and recounts coins, and
 * UpdateLayers sets draw order from screen Y. Pause, pickup and destroy methods act on every
 * active drop at once.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using cs.Blit;
using CDGCore;
using JalmeVik;
using Microsoft.Xna.Framework.Audio;
using FMOD.Studio;

namespace Brawler2D
{
    public class ItemDropManager : CDGPoolManager
    {
        /// <summary>
        /// Rebuilt from zero on each Update, so it only reflects the item pool as of the last
        /// frame.
        /// </summary>
        private int m_numActiveCoins;
        private GameController m_game;
        /// <summary>
        /// Holds the event from the most recent coin-type launch sound and is overwritten by each
        /// new drop.
        /// </summary>
        private EventInstance m_coinDropSFX;
        private bool m_isPaused;

        public bool isPaused
        {
            get { return m_isPaused; }
        }

        public int numActiveCoins
        {
            get { return m_numActiveCoins; }
        }

        public GameController game
        {
            get { return m_game; }
        }

        /// <summary>
        /// The item pool is filled with poolSize objects, but the blueprint pool always starts with
        /// four.
        /// </summary>
        public ItemDropManager(GameController game, int poolSize)
        {
            m_game = game;

            this.CreateNewPoolType(ItemDropEnum.Item);
            for (int i = 0; i < poolSize; i++)
            {
                ItemDropObj new_obj = CreateNewObj(ItemDropEnum.Item) as ItemDropObj;
                this.AddObjToPool(ItemDropEnum.Item, new_obj);
            }

            this.CreateNewPoolType(ItemDropEnum.Blueprint);
            for (int i = 0; i < 4; i++)
            {
                BlueprintItemDropObj new_obj = CreateNewObj(ItemDropEnum.Blueprint) as BlueprintItemDropObj;
                this.AddObjToPool(ItemDropEnum.Blueprint, new_obj);
            }
        }

        /// <summary>
        /// New pooled objects start inactive and invisible, with the pixel-sprite, shadow and
        /// white-tint settings shown. Callers switch them on when they hand them out. An unknown
        /// enum value yields null.
        /// </summary>
        protected override GameObj CreateNewObj(Enum enumType)
        {
            ItemDropEnum t = (ItemDropEnum)enumType;

            switch (t)
            {
                case ItemDropEnum.Item:
                    return new ItemDropObj(this, "")
                           {
                               AnimationSpeed = 1f / 30f,
                               isPixelSprite = true,
                               hasShadow = true,
                               Visible = false,
                               Layer = 0f,
                               Active = false,
                               TextureColor = Color.White
                           };
                case ItemDropEnum.Blueprint:
                    return new BlueprintItemDropObj(this)
                    {
                        isPixelSprite = true,
                        hasShadow = true,
                        Visible = false,
                        Layer = 0f,
                        Active = false,
                        TextureColor = Color.White
                    };
                default:
                    return null;
            }
        }

        public ItemDropObj AddItemDropObj(ItemDropType itemDropType, GameObj source, bool largeExplosion = false)
        {
            return this.AddItemDropObj(itemDropType, source, Vector2.Zero, largeExplosion);
        }

        /// <summary>
        /// A zero throwDirection from the short overload changes nothing, because the heading is
        /// always rolled at random. Only the listed drop types get a position, heading, speed and
        /// arc. Any other type is switched on, converted and layered, but keeps whatever position
        /// it already had.
        /// </summary>
        public ItemDropObj AddItemDropObj(ItemDropType itemDropType, GameObj source, Vector2 throwDirection, bool largeExplosion)
        {
            ItemDropObj new_obj = this.GetFreeObj(ItemDropEnum.Item) as ItemDropObj;
            new_obj.Active = true;
            new_obj.Visible = true;
            new_obj.Collidable = true;
            new_obj.Weighted = false;
            this.game.PhysicsManager.AddObj(new_obj);

            // ConvertDrop runs before the switch, so the object already carries the requested drop
            // type when it is set up.
            new_obj.ConvertDrop(itemDropType);
            new_obj.Layer = source.Layer;

            EnemyObj sourceAsEnemy = source as EnemyObj;

            switch (itemDropType)
            {
                case ItemDropType.Medpack:
                case ItemDropType.Potion:
                case ItemDropType.Coin:
                case ItemDropType.LargeCoin:
                case ItemDropType.GoldTablet:
                case ItemDropType.GoldBlock:
                    m_coinDropSFX = GameController.soundManager.PlayEvent("event:/SFX/Props/Other/sfx_prop_chest_launch_coin", source);

                    new_obj.Position = source.AbsPosition;

                    // The heading is drawn in degrees from -180 to 180 and turned into a unit
                    // vector. For example, 90 gives HeadingX 0 and HeadingY 1, while 0 gives
                    // HeadingX 1 and HeadingY 0.
                    float headingDirection = RNG.get(48).RandomFloat(-180f, 180f);
                    float num3 = MathHelper.ToRadians(headingDirection);
                    new_obj.HeadingX = (float)Math.Cos((double)num3);
                    new_obj.HeadingY = (float)Math.Sin((double)num3);

                    // A large explosion doubles both ends of the speed-bonus and distance ranges,
                    // and doubles the magnet timer on top of the fixed 115 base speed.
                    if (largeExplosion)
                    {
                        new_obj.CurrentSpeed = 115f + RNG.get(49).RandomFloat(GlobalEV.ITEM_DROP_SPEED_MOD.X * 2f, GlobalEV.ITEM_DROP_SPEED_MOD.Y * 2f);
                        new_obj.jumpDistance = RNG.get(50).RandomFloat(GlobalEV.ITEM_DROP_DISTANCE.X * 2f, GlobalEV.ITEM_DROP_DISTANCE.Y * 2f);
                        new_obj.magnetTimer *= 2f;

                        // Health drops from this boss get fixed distances that depend on the
                        // rolled heading.
                        if ((itemDropType == ItemDropType.Medpack || itemDropType == ItemDropType.Potion) && source as Boss_Cronus != null)
                        {
                            // Headings with a magnitude strictly between 25 and 155 degrees, where
                            // the Y component is the larger part, get a short 200 jump. For
                            // example, 90 falls in this band. Headings near 0 or ±180, such as 10,
                            // get 150 more speed and a 450 jump instead.
                            if ((headingDirection < -25f && headingDirection > -155f) || (headingDirection < 155f && headingDirection > 25f))
                            {
                                new_obj.jumpDistance = 200f;
                            }
                            else
                            {
                                new_obj.CurrentSpeed += 150f;
                                new_obj.jumpDistance = 450f;
                            }
                        }
                    }
                    else
                    {
                        new_obj.CurrentSpeed = 115f + RNG.get(51).RandomFloat(GlobalEV.ITEM_DROP_SPEED_MOD.X, GlobalEV.ITEM_DROP_SPEED_MOD.Y);
                        new_obj.jumpDistance = RNG.get(52).RandomFloat(GlobalEV.ITEM_DROP_DISTANCE.X, GlobalEV.ITEM_DROP_DISTANCE.Y);
                    }

                    // Called after speed and jump distance are final, so it must stay after every
                    // branch that changes them.
                    new_obj.CalculateFakeAccelerationY();

                    // The drop records the enemy that spawned it as its target, and non-enemy
                    // sources leave target unchanged.
                    if (sourceAsEnemy != null)
                        new_obj.target = sourceAsEnemy;

                    break;
            }
            return new_obj;
        }

        /// <summary>
        /// Blueprints are always magnetic toward the given player. They sit 0.001 above the
        /// source's layer and are drawn at 1.5 scale with a 17-unit shadow offset.
        /// </summary>
        public BlueprintItemDropObj DropBlueprint(GameObj source, PlayerObj target, EquipmentType equipmentType)
        {
            BlueprintItemDropObj new_obj = this.GetFreeObj(ItemDropEnum.Blueprint) as BlueprintItemDropObj;
            new_obj.Active = true;
            new_obj.Visible = true;
            new_obj.Collidable = true;
            new_obj.Weighted = false;
            new_obj.Scale = new Vector2(1.5f);

            new_obj.equipmentType = equipmentType;

            this.game.PhysicsManager.AddObj(new_obj);

            new_obj.Layer = source.Layer + 0.001f;
            new_obj.shadowYOffset = 17f;

            new_obj.magnetic = true;
            new_obj.magnetTarget = target;

            new_obj.Position = source.AbsPosition;

            // Here the heading is a whole number of degrees, unlike the float heading used for
            // item drops.
            float headingDirection = RNG.get(53).RandomInt(-180, 180);
            float num3 = MathHelper.ToRadians(headingDirection);
            new_obj.HeadingX = (float)Math.Cos((double)num3);
            new_obj.HeadingY = (float)Math.Sin((double)num3);
            new_obj.CurrentSpeed = 115f + RNG.get(54).RandomFloat(GlobalEV.ITEM_DROP_SPEED_MOD.X, GlobalEV.ITEM_DROP_SPEED_MOD.Y);
            new_obj.jumpDistance = RNG.get(55).RandomFloat(GlobalEV.ITEM_DROP_DISTANCE.X, GlobalEV.ITEM_DROP_DISTANCE.Y);

            new_obj.CalculateFakeAccelerationY();

            return new_obj;
        }

        /// <summary>
        /// Gives each unlocked active drop a layer from its height on screen. With top 100 and
        /// bottom 500, the span is 400. A drop at Y 500 gets layer 1, one at Y 300 gets 0.5, and
        /// one at Y 100 gets 0, so lower drops draw above higher ones.
        /// </summary>
        public void UpdateLayers(BrawlerGameScreen gameScreen)
        {
            float num = gameScreen.bottomMostYPt - gameScreen.topMostYPt;

            //drop objs
            foreach (ItemDropObj drop_obj in m_poolDict[ItemDropEnum.Item].ActiveObjList)
            {
                if (drop_obj.lockLayer || drop_obj.internalLockLayer)
                    continue;

                float yDifference = gameScreen.bottomMostYPt - drop_obj.Y; //distance of greyPt from bottom
                drop_obj.Layer = 1 - (yDifference / num); //invert this value
            }

            //blueprint drop objs
            foreach (ItemDropObj drop_obj in m_poolDict[ItemDropEnum.Blueprint].ActiveObjList)
            {
                if (drop_obj.lockLayer || drop_obj.internalLockLayer)
                    continue;

                float yDifference = gameScreen.bottomMostYPt - drop_obj.Y; //distance of greyPt from bottom
                drop_obj.Layer = 1 - (yDifference / num); //invert this value
            }
        }
        /// <summary>
        /// Coin counting depends on the enum order, because any type at or after Coin counts as a
        /// coin. Both lists are updated before base.Update runs.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            this.m_numActiveCoins = 0;

            foreach (ItemDropObj drop_obj in m_poolDict[ItemDropEnum.Item].ActiveObjList)
            {
                if (drop_obj.itemDropType >= ItemDropType.Coin)
                    m_numActiveCoins++;

                drop_obj.Update(elapsedSeconds);
            }

            foreach (ItemDropObj drop_obj in m_poolDict[ItemDropEnum.Blueprint].ActiveObjList)
            {
                drop_obj.Update(elapsedSeconds);
            }
            base.Update(elapsedSeconds);
        }

        /// <summary>
        /// Only the animation of active drops is paused. The flag is simply stored for others to
        /// read through isPaused, and Update itself keeps running.
        /// </summary>
        public void PauseAll()
        {
            m_isPaused = true;
            foreach (ItemDropObj itemDropObj in this.GetActiveObjList(ItemDropEnum.Item))
                itemDropObj.PauseAnimation();

            foreach (ItemDropObj blueprintObj in this.GetActiveObjList(ItemDropEnum.Blueprint))
                blueprintObj.PauseAnimation();
        }

        public void ResumeAll()
        {
            m_isPaused = false;
            foreach (ItemDropObj itemDropObj in this.GetActiveObjList(ItemDropEnum.Item))
                itemDropObj.ResumeAnimation();

            foreach (ItemDropObj blueprintObj in this.GetActiveObjList(ItemDropEnum.Blueprint))
                blueprintObj.ResumeAnimation();
        }

        /// <summary>
        /// A drop registered with a physics manager is removed from the game's physics manager
        /// first. After that it is reset and handed back to the base pool.
        /// </summary>
        public override void ResetObj(Enum enumType, GameObj obj)
        {
            ItemDropEnum t = (ItemDropEnum)enumType;

            switch (t)
            {
                case ItemDropEnum.Item:
                case ItemDropEnum.Blueprint:
                    ItemDropObj item_drop_obj = obj as ItemDropObj;

                    if (obj.PhysicsManager != null)
                        this.game.PhysicsManager.RemoveObj(item_drop_obj);

                    item_drop_obj.Reset();
                    base.ResetObj(enumType, item_drop_obj);
                    break;
            }
        }

        /// <summary>
        /// Each matching drop calls Collect once for every active player, in player-array order.
        /// With coinsOnly set, only types ordered at or after Coin are picked up.
        /// </summary>
        public void PickUpAllItemDrops(bool coinsOnly)
        {
            foreach (ItemDropObj drop_obj in m_poolDict[ItemDropEnum.Item].ActiveObjList)
            {
                if (coinsOnly == false || (coinsOnly == true && drop_obj.itemDropType >= ItemDropType.Coin))
                {
                    PlayerManager playerManager = m_game.PlayerManager;
                    int num = playerManager.activePlayerArray_count;
                    for (int i = 0; i < num; i++)
                    {
                        drop_obj.Collect(playerManager.activePlayerArray[i].currentPlayerClass);
                    }
                }
            }
        }

        /// <summary>
        /// Runs over every pool type in the dictionary, not just the two created in the
        /// constructor.
        /// </summary>
        public void DestroyAllItemDrops()
        {
            foreach(var drop in this.m_poolDict)
            {
                var activeObjs = this.GetActiveObjList(drop.Key);
                for(var node = activeObjs.First; node != null;)
                {
                    // The next node is read before DestroyNode, so the walk can go on once the
                    // current node has been taken out of the list.
                    var dnode = node.Next;
                    this.DestroyNode(drop.Key, node);
                    node = dnode;
                }
            }
        }
    }
}
