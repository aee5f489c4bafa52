/*
 * Defines small LogicAction steps for scripting boss arena sequences. Each step stores a screen,
 * manager or zone reference given at construction and applies one change in Execute. Most steps
 * call ExecuteNext straight away, so the following step runs in the same pass.
 * WaitUntilNoItemsAction and CheckBossBarHPReachedAction do not advance from Execute; they advance
 * from Update once a polled condition holds. Clone builds a new instance from the stored fields,
 * sharing the same referenced objects, and Dispose nulls those references once, guarded by
 * IsDisposed, before calling the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalmeVik;

namespace Brawler2D
{
    /// <summary>
    /// Plays one song type on the screen, optionally recording it first as the screen's default,
    /// then continues the chain immediately.
    /// </summary>
    public class PlaySongAction : LogicAction
    {
        BrawlerScreen m_screen;
        SongType m_songType;
        bool m_setDefaultSong;

        public PlaySongAction(BrawlerScreen screen, SongType songType, bool setDefaultSong)
            : base("Play Song Action")
        {
            m_screen = screen;
            m_songType = songType;
            m_setDefaultSong = setDefaultSong;
        }

        protected override void Execute()
        {
            // When m_setDefaultSong is false, only playback changes and the screen's default song
            // type is left as it was.
            if (m_setDefaultSong)
            {
                m_screen.SetDefaultSongType(m_songType);
            }

            m_screen.PlayMusic(m_songType);

            ExecuteNext();
        }

        public override object Clone()
        {
            return new PlaySongAction(m_screen, m_songType, m_setDefaultSong);
        }

        public override void Dispose()
        {
            if (this.IsDisposed == false)
            {
                m_screen = null;

                base.Dispose();
            }
        }
    }

    /// <summary>
    /// Copies a stored bool onto the arena's makePlayersInvincible flag. The constructor parameter
    /// is called levelBeaten, but whatever value is passed is applied as-is, so false turns the
    /// flag off.
    /// </summary>
    public class MakePlayersInvincibleAction : LogicAction
    {
        ArenaScreen m_arena;
        bool m_playersInvincible;

        public MakePlayersInvincibleAction(ArenaScreen arenaScreen, bool levelBeaten)
            : base("Make Players Invincible Action")
        {
            m_arena = arenaScreen;
            m_playersInvincible = levelBeaten;
        }

        protected override void Execute()
        {
            m_arena.makePlayersInvincible = m_playersInvincible;

            ExecuteNext();
        }

        public override object Clone()
        {
            return new MakePlayersInvincibleAction(m_arena, m_playersInvincible);
        }

        public override void Dispose()
        {
            if (this.IsDisposed == false)
            {
                m_arena = null;

                base.Dispose();
            }
        }
    }

    /// <summary>
    /// Turns off three hazard effects on every zone in the arena's global zone list and then
    /// continues the chain.
    /// </summary>
    public class DisableAllZoneHazards : LogicAction
    {
        ArenaScreen m_arenaScreen;
        
        public DisableAllZoneHazards(ArenaScreen arenaScreen)
            : base("Disable All Zone Hazards Action")
        {
            m_arenaScreen = arenaScreen;
        }

        protected override void Execute()
        {
            // Only ArtilleryStrike, Laser and LaserSpam are disabled; this step touches no other
            // zone effect type. An empty zone list simply continues.
            foreach (ArenaZone obj in m_arenaScreen.globalZoneList)
            {
                obj.DisableZoneEffect(ZoneEffectType.ArtilleryStrike);
                obj.DisableZoneEffect(ZoneEffectType.Laser);
                obj.DisableZoneEffect(ZoneEffectType.LaserSpam);
            }

            ExecuteNext();
        }

        public override object Clone()
        {
            return new DisableAllZoneHazards(m_arenaScreen);
        }

        public override void Dispose()
        {
            if (this.IsDisposed == false)
            {
                m_arenaScreen = null;

                base.Dispose();
            }
        }
    }

    /// <summary>
    /// Holds the chain until dropped items are gone. Execute only arms the wait, and Update checks
    /// the ItemDropManager on every call and advances once the relevant count is zero or below.
    /// </summary>
    public class WaitUntilNoItemsAction : LogicAction
    {
        GameController m_game;
        /// <summary>
        /// Stops Update from checking or advancing before Execute has run; Reset clears it so a
        /// reused action waits again.
        /// </summary>
        bool m_isActive = false;
        bool m_coinsOnly;

        public WaitUntilNoItemsAction(GameController game, bool coinsOnly)
            : base("Wait Until No Items Action")
        {
            m_game = game;
            m_coinsOnly = coinsOnly;
        }

        protected override void Execute()
        {
            m_isActive = true;
        }

        public override void Update(float elapsedSeconds)
        {
            if (m_isActive)
            {
                // With coinsOnly set, only numActiveCoins matters: 3 coins left keeps the chain
                // waiting even after every other item is gone. Otherwise the count of
                // ItemDropEnum.Item objects is used and coins are not part of the check.
                if (m_coinsOnly)
                {
                    if (m_game.ItemDropManager.numActiveCoins <= 0)
                    {
                        ExecuteNext();
                    }
                }
                else if (m_game.ItemDropManager.GetNumActiveObjs(ItemDropEnum.Item) <= 0)
                {
                    ExecuteNext();
                }

                base.Update(elapsedSeconds);
            }
        }

        /// <summary>
        /// Disarms the wait before the base reset, so the action stays idle until Execute runs
        /// again.
        /// </summary>
        public override void Reset()
        {
            m_isActive = false;
            base.Reset();
        }

        public override object Clone()
        {
            return new WaitUntilNoItemsAction(m_game, m_coinsOnly);
        }

        public override void Dispose()
        {
            if (this.IsDisposed == false)
            {
                m_game = null;

                base.Dispose();
            }
        }
    }

    /// <summary>
    /// Writes a fixed spawn limit onto one arena zone and continues. The limit is stored as a float
    /// on the zone.
    /// </summary>
    public class SetArenaEnemySpawnLimitAction : LogicAction
    {
        ArenaZone m_arenaZone;
        float m_spawnLimit;

        public SetArenaEnemySpawnLimitAction(ArenaZone arenaZone, float spawnLimit)
            : base("Anchor Action")
        {
            m_arenaZone = arenaZone;
            m_spawnLimit = spawnLimit;
        }

        protected override void Execute()
        {
            m_arenaZone.arenaEnemySpawnLimit = m_spawnLimit;

            ExecuteNext();
        }

        public override object Clone()
        {
            return new SetArenaEnemySpawnLimitAction(m_arenaZone, m_spawnLimit);
        }

        public override void Dispose()
        {
            if (this.IsDisposed == false)
            {
                m_arenaZone = null;

                base.Dispose();
            }
        }
    }

    /// <summary>
    /// Asks the enemy manager to advance its shield rotation indices, then continues the chain.
    /// </summary>
    public class IncrementShieldRotationIndexAction : LogicAction
    {
        EnemyManager m_enemyManager;

        public IncrementShieldRotationIndexAction(EnemyManager enemyManager)
            : base("Increment ShieldRotationIndex Action")
        {
            m_enemyManager = enemyManager;
        }

        protected override void Execute()
        {
            m_enemyManager.IncrementShieldRotationIndices();
            ExecuteNext();
        }

        public override object Clone()
        {
            return new IncrementShieldRotationIndexAction(m_enemyManager);
        }

        public override void Dispose()
        {
            if (this.IsDisposed == false)
            {
                m_enemyManager = null;

                base.Dispose();
            }
        }
    }

    /// <summary>
    /// Replaces the enemy manager's shieldRotationType with the type given at construction, then
    /// continues.
    /// </summary>
    public class SetShieldRotationAction : LogicAction
    {
        EnemyManager m_enemyManager;
        ShieldRotationType m_shieldType;

        public SetShieldRotationAction(EnemyManager enemyManager, ShieldRotationType shieldType)
            : base("Set Shield Rotation Action")
        {
            m_enemyManager = enemyManager;
            m_shieldType = shieldType;
        }

        protected override void Execute()
        {
            m_enemyManager.shieldRotationType = m_shieldType;
            ExecuteNext();
        }

        public override object Clone()
        {
            return new SetShieldRotationAction(m_enemyManager, m_shieldType);
        }

        public override void Dispose()
        {
            if (this.IsDisposed == false)
            {
                m_enemyManager = null;

                base.Dispose();
            }
        }
    }

    /// <summary>
    /// Waits until the boss HP bar has dropped to a given fraction of its maximum, then advances
    /// its parent logic set.
    /// </summary>
    public class CheckBossBarHPReachedAction : LogicAction, MNetUpdateMaster
    {
        float m_bossBarPercentHPValue;
        ArenaScreen m_arenaScreen;

        public CheckBossBarHPReachedAction(ArenaScreen arenaScreen, float percentHPValue)
            : base("Check Boss Bar HP Reached Action")
        {
            // Values of 1 or more are read as percentages and divided by 100, so 50 becomes 0.5
            // and 0.25 is kept. An input of exactly 1 therefore becomes 0.01, so a full bar must
            // be given as 100.
            if (percentHPValue >= 1)
            {
                percentHPValue = percentHPValue / 100;
            }

            m_bossBarPercentHPValue = percentHPValue;
            m_arenaScreen = arenaScreen;
        }

        /// <summary>
        /// Execute does nothing; the check is done in Update, which does not test whether Execute
        /// has run.
        /// </summary>
        protected override void Execute()
        {
        }

        public override void Update(float elapsedSeconds)
        {
            // Threshold is max health times the stored fraction: a max of 2000 with 0.25 gives
            // 500, and the chain moves on once current health is 500 or less.
            float hpBarHealthValue = (m_arenaScreen.bossHPBarMaxHealth * m_bossBarPercentHPValue);

            if (m_arenaScreen.bossHPBarCurrentHealth <= hpBarHealthValue)
            {
                // No need to sync, as everyone should be doing the same thing.
                ParentLogicSet.ExecuteNext(this, false);
            }
        }

        public override object Clone()
        {
            return new CheckBossBarHPReachedAction(m_arenaScreen, m_bossBarPercentHPValue);
        }

        public override void Dispose()
        {
            if (this.IsDisposed == false)
            {
                m_arenaScreen = null;

                base.Dispose();
            }
        }
    }

    /// <summary>
    /// Hides the arena's message text and continues the chain.
    /// </summary>
    public class HideMessageAction : LogicAction
    {
        ArenaScreen m_arenaScreen;

        public HideMessageAction(ArenaScreen arenaScreen)
            : base("Hide Message Action")
        {
            m_arenaScreen = arenaScreen;
        }

        protected override void Execute()
        {
            m_arenaScreen.HideMessageText();
            ExecuteNext();
        }

        public override object Clone()
        {
            return new HideMessageAction(m_arenaScreen);
        }

        public override void Dispose()
        {
            if (this.IsDisposed == false)
            {
                m_arenaScreen = null;

                base.Dispose();
            }
        }
    }

    /// <summary>
    /// Shows a message chosen by localisation id for a set duration.
    /// </summary>
    public class DisplayMessageAction : LogicAction
    {
        ArenaScreen m_arenaScreen;
        float m_duration;
        string m_locID;

        public DisplayMessageAction(ArenaScreen arenaScreen, string locID, float duration)
            : base("Display Message Action")
        {
            m_arenaScreen = arenaScreen;
            m_locID = locID;
            m_duration = duration;
        }

        protected override void Execute()
        {
            // ExecuteNext follows at once, so the step does not wait out m_duration, and the next
            // step runs while the message is still up.
            m_arenaScreen.DisplayMessageText(m_locID, m_duration);
            ExecuteNext();
        }

        public override object Clone()
        {
            return new DisplayMessageAction(m_arenaScreen, m_locID, m_duration);
        }

        public override void Dispose()
        {
            if (this.IsDisposed == false)
            {
                m_arenaScreen = null;

                base.Dispose();
            }
        }
    }

    /// <summary>
    /// Adds one to the host player's mapObjectiveTextIndex. If there is no host player, nothing
    /// changes, but the chain still continues.
    /// </summary>
    public class IncrementMapObjectiveTextAction : LogicAction
    {
        GameController m_game;

        public IncrementMapObjectiveTextAction(GameController game)
            : base("Increment Map Objective Text Action")
        {
            m_game = game;
        }

        protected override void Execute()
        {
            PlayerObj player = m_game.PlayerManager.hostPlayer;
            if (player != null)
            {
                player.mapObjectiveTextIndex += 1;
            }
            ExecuteNext();
        }

        public override object Clone()
        {
            return new IncrementMapObjectiveTextAction(m_game);
        }

        public override void Dispose()
        {
            if (this.IsDisposed == false)
            {
                m_game = null;

                base.Dispose();
            }
        }
    }

    /// <summary>
    /// Sets the screen's global fade colour. The colour can be built from a colour name, from RGB
    /// bytes or from a Color value.
    /// </summary>
    public class SetFadeColourAction : LogicAction
    {
        BrawlerScreen m_brawlerScreen;
        Microsoft.Xna.Framework.Color m_fadeColour;

        public SetFadeColourAction(BrawlerScreen brawlerScreen, string colour)
            : base("Set Fade Colour")
        {
            m_brawlerScreen = brawlerScreen;
            // Looks up a public static property of the Color type by name, ignoring case, so "red"
            // resolves to Color.Red once, at construction. A name that matches no property leaves
            // colourProperty null, and the GetValue call on the next line then throws.
            System.Reflection.PropertyInfo colourProperty = typeof(Microsoft.Xna.Framework.Color).GetProperty(colour, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.IgnoreCase);
            m_fadeColour = (Microsoft.Xna.Framework.Color)colourProperty.GetValue(null, null);
        }

        public SetFadeColourAction(BrawlerScreen brawlerScreen, byte r, byte g, byte b)
            : base("Set Fade Colour")
        {
            m_brawlerScreen = brawlerScreen;
            // This three-byte Color constructor sets alpha to fully opaque.
            m_fadeColour = new Microsoft.Xna.Framework.Color(r, g, b);
        }

        public SetFadeColourAction(BrawlerScreen brawlerScreen, Microsoft.Xna.Framework.Color colour)
            : base("Set Fade Colour")
        {
            m_brawlerScreen = brawlerScreen;
            m_fadeColour = colour;
        }

        protected override void Execute()
        {
            m_brawlerScreen.globalFadeColour = m_fadeColour;

            ExecuteNext();
        }

        /// <summary>
        /// Clone uses the Color overload, so the copy keeps the resolved colour and does not repeat
        /// the name lookup.
        /// </summary>
        public override object Clone()
        {
            return new SetFadeColourAction(m_brawlerScreen, m_fadeColour);
        }

        public override void Dispose()
        {
            if (this.IsDisposed == false)
            {
                m_brawlerScreen = null;

                base.Dispose();
            }
        }
    }

    /// <summary>
    /// Starts a screen fade from a starting opacity to a target opacity over a duration.
    /// </summary>
    public class SetFadeOpacityAction : LogicAction
    {
        float m_startingOpacity;
        float m_fadeOpacity;
        float m_duration;
        BrawlerScreen m_brawlerScreen;

        public SetFadeOpacityAction(BrawlerScreen brawlerScreen, float startingFade, float fadeOpacity, float duration)
            : base("Set Fade Opacity Action")
        {
            m_brawlerScreen = brawlerScreen;
            m_startingOpacity = startingFade;
            m_fadeOpacity = fadeOpacity;
            m_duration = duration;
        }

        protected override void Execute()
        {
            // FadeScreen takes the duration first, then the start and target opacities.
            // ExecuteNext follows at once, so the chain does not wait for the fade to finish.
            m_brawlerScreen.FadeScreen(m_duration, m_startingOpacity, m_fadeOpacity);

            ExecuteNext();
        }

        public override object Clone()
        {
            return new SetFadeOpacityAction(m_brawlerScreen, m_startingOpacity, m_fadeOpacity, m_duration);
        }

        public override void Dispose()
        {
            if (this.IsDisposed == false)
            {
                m_brawlerScreen = null;

                base.Dispose();
            }
        }
    }

    /// <summary>
    /// Passes a stored intensity to the arena's SetMusicIntensity and continues.
    /// </summary>
    public class SetMusicIntensityAction : LogicAction
    {
        ArenaScreen m_arenaScreen;
        float m_intensity;

        public SetMusicIntensityAction(ArenaScreen arenaScreen, float intensity)
            : base("Set Music Intensity Action")
        {
            m_arenaScreen = arenaScreen;
            m_intensity = intensity;
        }

        protected override void Execute()
        {
            m_arenaScreen.SetMusicIntensity(m_intensity);

            ExecuteNext();
        }

        public override object Clone()
        {
            return new SetMusicIntensityAction(m_arenaScreen, m_intensity);
        }

        public override void Dispose()
        {
            if (this.IsDisposed == false)
            {
                m_arenaScreen = null;

                base.Dispose();
            }
        }
    }

    /// <summary>
    /// Shows the boss HP bar with a title, tracking the enemies collected through the Add methods,
    /// and then adds the stored line percentages. Both lists must be filled before Execute, because
    /// later changes do not reach a bar that is already shown.
    /// </summary>
    public class DisplayHPBarAction : LogicAction
    {
        string m_hpBarTitle;
        ArenaScreen m_arenaScreen;

        List<EnemyObj> m_charObjList;
        List<float> m_hpBarLines;

        public DisplayHPBarAction(string hpBarTitle, ArenaScreen arenaScreen)
            : base("Display HP Bar Action")
        {
            m_hpBarTitle = hpBarTitle;
            m_arenaScreen = arenaScreen;

            m_charObjList = new List<EnemyObj>();
            m_hpBarLines = new List<float>();
        }

        protected override void Execute()
        {
            // ToArray hands the screen a snapshot of the enemy list, so editing m_charObjList
            // afterwards does not change the displayed bar.
            m_arenaScreen.DisplayBossHPBar(m_hpBarTitle, true, m_charObjList.ToArray());

            // Lines are added only after the bar is displayed, in insertion order, and a duplicate
            // percentage is added again.
            foreach (float percent in m_hpBarLines)
            {
                m_arenaScreen.AddHPBarLine(percent);
            }

            ExecuteNext();
        }

        public void AddHPBarLine(float percent)
        {
            m_hpBarLines.Add(percent);
        }

        public void AddHPBarLines(List<float> hpBarLines)
        {
            m_hpBarLines.AddRange(hpBarLines);
        }

        public void AddObjToList(EnemyObj charObj)
        {
            m_charObjList.Add(charObj);
        }

        public void AddObjsToList(List<EnemyObj> charObjs)
        {
            m_charObjList.AddRange(charObjs);
        }

        /// <summary>
        /// Clears only the enemy list; stored HP bar line percentages are kept.
        /// </summary>
        public void ClearObjsList()
        {
            m_charObjList.Clear();
        }

        /// <summary>
        /// The clone gets its own lists holding the same entries, so adding to one action's lists
        /// does not affect the other. The EnemyObj references themselves are shared.
        /// </summary>
        public override object Clone()
        {
            DisplayHPBarAction obj = new DisplayHPBarAction(m_hpBarTitle, m_arenaScreen);
            obj.AddObjsToList(m_charObjList);
            obj.AddHPBarLines(m_hpBarLines);
            return obj;
        }

        /// <summary>
        /// Both lists are cleared and set to null, so calling any Add method after Dispose throws.
        /// </summary>
        public override void Dispose()
        {
            if (this.IsDisposed == false)
            {
                m_arenaScreen = null;
                m_charObjList.Clear();
                m_charObjList = null;
                m_hpBarLines.Clear();
                m_hpBarLines = null;

                base.Dispose();
            }
        }
    }
}
