using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brawler2D;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests.Brawler
{
    // A keyboard player (a profile made as a new player makes it) in an arena with dummies, played with GameInput's keys
    // and mouse.
    [Collection("Game")]
    public class PlayerPlayTests : IClassFixture<PlayerPlayTests.Profile>, IDisposable
    {
        // The profile the tests play: made for the first test and played on while the host still has the class wanted
        // (the tank with the engineer, the fighter with the sniper); the title and an empty slot once the tests are done.
        public class Profile : IDisposable
        {
            public GameBoot Boot;
            public PlayerObj Host;

            public Profile(GameBoot boot)
            {
                Boot = boot;
            }

            public void Dispose()
            {
                Boot.ToTitle();
                File.Delete(GameKeys.ProfileFile(Boot, 1));
            }
        }

        private Profile m_profile;
        private GameController m_game;
        private PlayerObj m_player;
        private ClassType m_classType;
        private string m_dir = Directory.CreateTempSubdirectory().FullName;

        public PlayerPlayTests(Profile profile)
        {
            m_profile = profile;
            m_game = profile.Boot.Game;
        }

        public void Dispose()
        {
            GameInput.Release();
            Directory.Delete(m_dir, true);
        }

        // Loads a level into an arena as the loading screen does, the host starting at (800, 400), and the given enemies;
        // the host swaps (Tab) to the class played once it stands.
        private ArenaScreen LoadArena(string name, string enemies)
        {
            string file = Path.Combine(m_dir, name + ".xml");
            File.WriteAllText(file, @"<Level>
  <Start X='800' Y='400'/>
  <Layer layerName='Game' gameLayer='true'/>
  <GlobalZone X='0' Y='0' Width='1920' Height='1080'></GlobalZone>
" + enemies + @"
</Level>");
            m_game.ScreenManager.LoadScreen(ScreenType.Arena, file);
            Assert.True(Within(() => m_game.ScreenManager.CurrentScreen is ArenaScreen arena && arena.stageName == file, 3000));
            if (m_player.currentClassType != m_classType)
            {
                Assert.True(Within(() => m_player.currentPlayerClass.State == CharacterState.Idle && !m_player.inputMap.GetLock(PlayerAction.SwapPlayerClass)));
                Press(Keys.Tab);
            }
            Assert.Equal(m_classType, m_player.currentClassType);
            return (ArenaScreen)m_game.ScreenManager.CurrentScreen;
        }

        private bool Within(Func<bool> condition, int frames = 600)
        {
            for (int i = 0; i < frames && !condition(); i++) { m_game.RunOneFrame(); }
            return condition();
        }

        private void Frames(int count)
        {
            for (int i = 0; i < count; i++) { m_game.RunOneFrame(); }
        }

        // Holds a key for a few frames, then lets it go.
        private void Press(Keys key, int frames = 3)
        {
            GameInput.Hold(key, true);
            Frames(frames);
            GameInput.Hold(key, false);
            Frames(1);
        }

        private EnemyObj[] Enemies()
        {
            ArenaScreen arena = m_game.ScreenManager.arenaScreen;
            return arena.currentAndGlobalEnemyArray.data.Take(arena.currentAndGlobalEnemyArray_count).ToArray();
        }

        // The class the player plays next, of the profile's two.
        private PlayerClassObj PlayAs(ClassType classType)
        {
            ClassType first = classType == ClassType.Tank || classType == ClassType.Engineer ? ClassType.Tank : ClassType.Fighter;
            PlayerObj host = m_profile.Host;
            if (host == null || !host.active || host.firstSwappableClassType != first || !(m_game.ScreenManager.CurrentScreen is ArenaScreen))
            {
                m_profile.Host = GameInput.NewProfile(m_profile.Boot, "PLAYER", first, first == ClassType.Tank ? ClassType.Engineer : ClassType.Sniper);
            }
            m_player = m_profile.Host;
            m_classType = classType;
            return m_player.GetClass(classType);
        }

        // What a skill changes in its class: its state, its cooldowns, its attack, and the flags of the skills that
        // keep no state (the tank's raised shield, the sniper's mine and empowered round, the engineer's reload).
        private static string Signature(PlayerClassObj c)
        {
            return c.State + " " + (c.spellACDCounter > 0) + " " + (c.spellBCDCounter > 0) + " " + c.currentAttack?.GetType().Name + " " +
                   ((c as PlayerClassObj_Tank)?.shieldIsOut) + ((c as PlayerClassObj_Sniper)?.mineDropped) + ((c as PlayerClassObj_Sniper)?.isEmpowered) +
                   ((c as PlayerClassObj_Engineer)?.isReloading);
        }

        // Puts the dummy back in front of the player once both stand, then holds the input for ten frames: whether the
        // class changed within a second, whether it began anything (left its idle state or took another attack), and
        // whether the dummy was hurt meanwhile.
        private (bool acted, bool started, bool hurt) UseSkill(PlayerClassObj playerClass, EnemyObj dummy, Action<bool> hold, float distance)
        {
            Within(() => playerClass.State == CharacterState.Idle && dummy.State == CharacterState.Idle, 600);
            dummy.Position = playerClass.Position + new Vector2(distance, 0);
            playerClass.Flip = Microsoft.Xna.Framework.Graphics.SpriteEffects.None;
            Frames(5);
            string before = Signature(playerClass);
            BaseAttack attack = playerClass.currentAttack;
            float health = dummy.CurrentHealth;
            bool acted = false, started = false;
            hold(true);
            for (int i = 0; i < 70; i++)
            {
                if (i == 10) { hold(false); }
                m_game.RunOneFrame();
                acted |= Signature(playerClass) != before;
                started |= playerClass.State != CharacterState.Idle || playerClass.currentAttack != attack;
            }
            Frames(60);
            return (acted, started, dummy.CurrentHealth < health);
        }

        // The left mouse button attacks; Space, E, the right mouse button and R are the keyboard's SpellA, SpellB, SpellY
        // and SpecialR; Q (SpecialL) and LeftShift (TriggerL) are mapped but no class reads them. Which skills hurt a
        // dummy in front:
        [Theory]
        [InlineData(ClassType.Fighter, "Space E Right", "Space E")]   // leap (its landing shockwave), spin; the counter waits for a hit; no R
        [InlineData(ClassType.Tank, "Space E Right", "Space E")]      // shield run, shout; the shield is raised while held; no R
        [InlineData(ClassType.Sniper, "Space E Right", "Space")]      // grapnel; the empowered round and the mine wait for the next shot or trigger; no R
        [InlineData(ClassType.Engineer, "Space E Right R", "Right")]  // roll, turret, big shot, reload
        public void EachClassMovesAttacksAndCastsItsSkills_AndTheDummyIsHurt(ClassType classType, string acting, string hurting)
        {
            PlayerClassObj playerClass = PlayAs(classType);
            LoadArena("Level_PlayerPlay_" + classType, "<Enemy type='Enemy_Dummy_Basic' X='870' Y='400'/>");
            EnemyObj dummy = Enemies().OfType<Enemy_Dummy_Basic>().Single();
            Assert.True(Within(() => dummy.Active && playerClass.Active));
            Frames(30);

            float x = playerClass.X;
            Press(Keys.A, 20);
            Assert.True(playerClass.X < x);
            x = playerClass.X;
            Press(Keys.D, 20);
            Assert.True(playerClass.X > x);

            GameInput.Aim(m_game, Vector2.UnitX);
            Func<Keys, Action<bool>> key = k => down => GameInput.Hold(k, down);
            Func<int, Action<bool>> mouse = button => down => GameInput.HoldMouse(button, down);
            var inputs = new Dictionary<string, Action<bool>> { ["Left"] = mouse(GameInput.LeftButton), ["Space"] = key(Keys.Space), ["E"] = key(Keys.E), ["Right"] = mouse(GameInput.RightButton), ["R"] = key(Keys.R), ["Q"] = key(Keys.Q), ["LeftShift"] = key(Keys.LeftShift) };
            foreach (KeyValuePair<string, Action<bool>> input in inputs)
            {
                // the fighter's leap lands 255 px ahead (FighterJumpAttack)
                float distance = classType == ClassType.Fighter && input.Key == "Space" ? 255 : 70;
                (bool acted, bool started, bool hurt) = UseSkill(playerClass, dummy, input.Value, distance);
                if (input.Key == "Left" || acting.Split(' ').Contains(input.Key)) { Assert.True(acted, classType + " " + input.Key + " did nothing"); }
                else { Assert.False(started, classType + " " + input.Key + " started something"); }
                if (input.Key == "Left" || hurting.Split(' ').Contains(input.Key)) { Assert.True(hurt, classType + " " + input.Key + " did not hurt the dummy"); }
            }
        }

        // The dummies' strength is 0 in EnemyEV, so their hits land (the player is stunned) and take nothing; given some,
        // as stronger enemies have, the same hit takes the player's health.
        [Fact]
        public void TheAdvancedDummysAttackHurtsThePlayer()
        {
            PlayerClassObj playerClass = PlayAs(ClassType.Tank);
            LoadArena("Level_PlayerPlay_Advanced", "<Enemy type='Enemy_Dummy_Advanced' X='600' Y='400'/>");
            EnemyObj dummy = Enemies().OfType<Enemy_Dummy_Advanced>().Single();
            Assert.True(Within(() => dummy.Active && playerClass.Active));
            float health = playerClass.CurrentHealth;

            Assert.True(Within(() => playerClass.State == CharacterState.Stunned, 1200));
            Assert.Equal(health, playerClass.CurrentHealth);

            dummy.Strength = 10;
            Assert.True(Within(() => playerClass.CurrentHealth < health, 1200));
        }

        [Fact]
        public void AKnockedDownPlayerGetsUp()
        {
            PlayerClassObj playerClass = PlayAs(ClassType.Tank);
            LoadArena("Level_PlayerPlay_Knockdown", "<Enemy type='Enemy_Dummy_Basic' X='700' Y='400'/>");
            EnemyObj dummy = Enemies().OfType<Enemy_Dummy_Basic>().Single();
            Assert.True(Within(() => dummy.Active && playerClass.Active && playerClass.State == CharacterState.Idle));

            playerClass.KnockdownPlayer(dummy);

            Assert.True(Within(() => playerClass.State == CharacterState.KnockedDown, 30));
            Assert.True(Within(() => playerClass.State == CharacterState.Idle));
            Press(Keys.D, 10);
            Assert.Equal(CharacterState.Idle, playerClass.State);
        }

        // A solo player's class that dies lies as a doppleganger while the other class jumps in where it fell (a first
        // death shows the revive tutorial, read with Enter); standing on it, the other class holds the swap key (Tab),
        // which revives the downed class rather than swapping to it, and once it stands Tab swaps back to it.
        [Fact]
        public void ASoloPlayersClassThatDies_LiesDownAndTheOtherClassJumpsInAndRevivesIt()
        {
            PlayerClassObj tank = PlayAs(ClassType.Tank);
            LoadArena("Level_PlayerPlay_Death", "<Enemy type='Enemy_Dummy_Basic' X='500' Y='400'/>");
            EnemyObj dummy = Enemies().OfType<Enemy_Dummy_Basic>().Single();
            // the arena keeps its players from harm for its first three seconds
            Assert.True(Within(() => dummy.Active && tank.Active && !m_game.ScreenManager.arenaScreen.makePlayersInvincible && tank.State == CharacterState.Idle));

            tank.HitCharacter(dummy, tank.Position, tank.CurrentHealth);

            Assert.True(tank.IsKilled);
            PlayerClassObj engineer = m_player.GetClass(ClassType.Engineer);
            Assert.True(GameInput.FightUntil(m_game, m_player, () => null, () => m_player.currentPlayerClass == engineer && m_player.doppleGanger.Active
                && engineer.Visible && m_game.ScreenManager.CurrentScreenType == ScreenType.Arena, 600));
            Assert.Same(tank, m_player.doppleGanger.doppledClass);
            Assert.Equal(CharacterState.Dying, tank.State);

            GameInput.Hold(Keys.Tab, true);
            Assert.True(Within(() => engineer.State == CharacterState.Reviving, 10));
            Assert.Same(engineer, m_player.currentPlayerClass);
            Assert.True(Within(() => !tank.IsKilled));
            GameInput.Hold(Keys.Tab, false);
            Assert.Equal(CharacterState.Idle, tank.State);
            Assert.False(m_player.doppleGanger.Active);

            Frames(5);
            Press(Keys.Tab);
            Assert.Same(tank, m_player.currentPlayerClass);
        }
    }
}
