using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Brawler2D;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests.Brawler
{
    // A keyboard player (controller 0, as the game activates one on Enter) in an arena with dummies: keys reach the game
    // through MonoGame's key list, the mouse buttons through MonoGame's SDL mouse query (its delegate wrapped so that the
    // buttons a test holds are down).
    [Collection("Game")]
    public class PlayerPlayTests : IDisposable
    {
        private static readonly List<Keys> s_keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        private static readonly FieldInfo s_mouseQuery = typeof(Mouse).Assembly.GetType("Sdl+Mouse").GetField("GetGlobalState");
        private static int s_mouseButtons; // SDL's bits: 1 left, 4 right
        private static bool s_mouseAimed;
        private static int s_mouseX, s_mouseY; // where the pointer is on the desktop while aimed

        private GameController m_game;
        private PlayerObj m_player;
        private Delegate m_sdlMouseQuery;
        private string m_dir = Directory.CreateTempSubdirectory().FullName;

        public PlayerPlayTests(GameBoot boot)
        {
            m_game = boot.Game;
            boot.ToTitle();
            m_player = m_game.PlayerManager.ActivatePlayer(0);
            m_player.isHost = true;
            m_player.useKeyboard = true;
            m_player.reviveTutorialComplete = true;
            m_player.secondSwappableClassType = ClassType.Tank;

            m_sdlMouseQuery = (Delegate)s_mouseQuery.GetValue(null);
            Type query = s_mouseQuery.FieldType;
            ParameterExpression[] xy = query.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            Func<string, Expression> field = name => Expression.Field(null, typeof(PlayerPlayTests).GetField(name, BindingFlags.NonPublic | BindingFlags.Static));
            ParameterExpression buttons = Expression.Variable(typeof(int));
            Expression body = Expression.Block(new[] { buttons },
                Expression.Assign(buttons, Expression.Or(Expression.Convert(Expression.Invoke(Expression.Constant(m_sdlMouseQuery), xy), typeof(int)), field(nameof(s_mouseButtons)))),
                Expression.IfThen(field(nameof(s_mouseAimed)), Expression.Block(Expression.Assign(xy[0], field(nameof(s_mouseX))), Expression.Assign(xy[1], field(nameof(s_mouseY))))),
                Expression.Convert(buttons, query.GetMethod("Invoke").ReturnType));
            s_mouseQuery.SetValue(null, Expression.Lambda(query, body, xy).Compile());
        }

        public void Dispose()
        {
            s_keys.Clear();
            s_mouseButtons = 0;
            s_mouseAimed = false;
            s_mouseQuery.SetValue(null, m_sdlMouseQuery);
            m_game.ScreenManager.LoadScreen(ScreenType.Title);
            Assert.True(Within(() => m_game.ScreenManager.CurrentScreenType == ScreenType.Title, 3000));
            Directory.Delete(m_dir, true);
        }

        // Loads a level into an arena as the loading screen does, the host starting at (800, 400), and the given enemies.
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
            s_keys.Add(key);
            Frames(frames);
            s_keys.Remove(key);
            Frames(1);
        }

        // Points the mouse from the screen's centre (where the game aims from, 480, 270 in its virtual screen) towards the right.
        private void AimRight()
        {
            Rectangle window = m_game.Window.ClientBounds;
            s_mouseX = window.X + (int)((480 + 150) * m_game.ScreenManager.virtualScreen.physicalScaleX);
            s_mouseY = window.Y + (int)(270 * m_game.ScreenManager.virtualScreen.physicalScaleY);
            s_mouseAimed = true;
        }

        private EnemyObj[] Enemies()
        {
            ArenaScreen arena = m_game.ScreenManager.arenaScreen;
            return arena.currentAndGlobalEnemyArray.data.Take(arena.currentAndGlobalEnemyArray_count).ToArray();
        }

        // The class the player plays, its skills bought (a new game has them at level 0, and the classes check them).
        private PlayerClassObj PlayAs(ClassType classType)
        {
            m_player.firstSwappableClassType = classType;
            m_player.secondSwappableClassType = classType == ClassType.Tank ? ClassType.Fighter : ClassType.Tank;
            string prefix = classType == ClassType.Engineer ? "Eng" : classType == ClassType.Sniper ? "Snp" : classType == ClassType.Tank ? "Tank" : "Fight";
            foreach (string button in new[] { "A", "B", "X", "Y" })
            {
                m_player.SetSkillLevel(Enum.Parse<SkillType>(prefix + "_Skill_" + button), 1);
            }
            if (m_player.currentClassType != classType) { m_player.SwapClass(PlayerSpawnAnimType.None, classType); }
            return m_player.currentPlayerClass;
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

        private Action<bool> Key(Keys key)
        {
            return down => { if (down) { s_keys.Add(key); } else { s_keys.Remove(key); } };
        }

        private Action<bool> Mouse(int sdlButton)
        {
            return down => { if (down) { s_mouseButtons |= sdlButton; } else { s_mouseButtons &= ~sdlButton; } };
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

            AimRight();
            var inputs = new Dictionary<string, Action<bool>> { ["Left"] = Mouse(1), ["Space"] = Key(Keys.Space), ["E"] = Key(Keys.E), ["Right"] = Mouse(4), ["R"] = Key(Keys.R), ["Q"] = Key(Keys.Q), ["LeftShift"] = Key(Keys.LeftShift) };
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
            PlayerClassObj playerClass = PlayAs(ClassType.Fighter);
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

        // A solo player's class that dies lies as a doppleganger while the other class jumps in where it fell; standing
        // on it, the other class holds the swap key (Tab), which revives the downed class rather than swapping to it,
        // and once it stands Tab swaps back to it.
        [Fact]
        public void ASoloPlayersClassThatDies_LiesDownAndTheOtherClassJumpsInAndRevivesIt()
        {
            PlayerClassObj fighter = PlayAs(ClassType.Fighter);
            LoadArena("Level_PlayerPlay_Death", "<Enemy type='Enemy_Dummy_Basic' X='500' Y='400'/>");
            EnemyObj dummy = Enemies().OfType<Enemy_Dummy_Basic>().Single();
            // the arena keeps its players from harm for its first three seconds
            Assert.True(Within(() => dummy.Active && fighter.Active && !m_game.ScreenManager.arenaScreen.makePlayersInvincible && fighter.State == CharacterState.Idle));

            fighter.HitCharacter(dummy, fighter.Position, fighter.CurrentHealth);

            Assert.True(fighter.IsKilled);
            PlayerClassObj tank = m_player.GetClass(ClassType.Tank);
            Assert.True(Within(() => m_player.currentPlayerClass == tank && m_player.doppleGanger.Active && tank.Visible));
            Assert.Same(fighter, m_player.doppleGanger.doppledClass);
            Assert.Equal(CharacterState.Dying, fighter.State);

            s_keys.Add(Keys.Tab);
            Assert.True(Within(() => tank.State == CharacterState.Reviving, 10));
            Assert.Same(tank, m_player.currentPlayerClass);
            Assert.True(Within(() => !fighter.IsKilled));
            s_keys.Remove(Keys.Tab);
            Assert.Equal(CharacterState.Idle, fighter.State);
            Assert.False(m_player.doppleGanger.Active);

            Frames(5);
            Press(Keys.Tab);
            Assert.Same(fighter, m_player.currentPlayerClass);
        }

        // A coin flies to the nearest player (its magnet turns it with CDGMath.TurnToFace) and is collected where their
        // terrain boxes meet.
        [Fact]
        public void AnItemDropIsPickedUpByThePlayer()
        {
            PlayerClassObj playerClass = PlayAs(ClassType.Engineer);
            LoadArena("Level_PlayerPlay_Item", "<Enemy type='Enemy_Dummy_Basic' X='700' Y='400'/>");
            EnemyObj dummy = Enemies().OfType<Enemy_Dummy_Basic>().Single();
            Assert.True(Within(() => dummy.Active && playerClass.Active));
            int gold = m_player.goldCollected;

            ItemDropObj coin = m_game.ItemDropManager.AddItemDropObj(ItemDropType.Coin, dummy);

            Assert.True(Within(() => !coin.Active, 1200));
            Assert.True(m_player.goldCollected > gold);
        }
    }
}
