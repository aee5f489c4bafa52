using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Brawler2D;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Tests.Brawler
{
    // The player's hands on the shared game: keys through MonoGame's key list (as GameKeys), the mouse's buttons and pointer
    // through MonoGame's SDL mouse query, wrapped once so that the buttons a test holds are down and the pointer is where
    // a test aims; a new profile made as a new player makes it, and a fight played with the keys and the mouse.
    internal static class GameInput
    {
        private static readonly List<Keys> s_keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        private static int s_mouseButtons; // SDL's bits: 1 left, 4 right
        private static bool s_mouseAimed;
        private static int s_mouseX, s_mouseY; // where the pointer is on the desktop while aimed

        public const int LeftButton = 1, RightButton = 4;

        static GameInput()
        {
            FieldInfo mouseQuery = typeof(Mouse).Assembly.GetType("Sdl+Mouse").GetField("GetGlobalState");
            Delegate sdlQuery = (Delegate)mouseQuery.GetValue(null);
            Type query = mouseQuery.FieldType;
            ParameterExpression[] xy = query.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            Func<string, Expression> field = name => Expression.Field(null, typeof(GameInput).GetField(name, BindingFlags.NonPublic | BindingFlags.Static));
            ParameterExpression buttons = Expression.Variable(typeof(int));
            Expression body = Expression.Block(new[] { buttons },
                Expression.Assign(buttons, Expression.Or(Expression.Convert(Expression.Invoke(Expression.Constant(sdlQuery), xy), typeof(int)), field(nameof(s_mouseButtons)))),
                Expression.IfThen(field(nameof(s_mouseAimed)), Expression.Block(Expression.Assign(xy[0], field(nameof(s_mouseX))), Expression.Assign(xy[1], field(nameof(s_mouseY))))),
                Expression.Convert(buttons, query.GetMethod("Invoke").ReturnType));
            mouseQuery.SetValue(null, Expression.Lambda(query, body, xy).Compile());
        }

        public static void Hold(Keys key, bool down)
        {
            if (down) { if (!s_keys.Contains(key)) { s_keys.Add(key); } } else { s_keys.Remove(key); }
        }

        public static void HoldMouse(int sdlButton, bool down)
        {
            if (down) { s_mouseButtons |= sdlButton; } else { s_mouseButtons &= ~sdlButton; }
        }

        // Points the mouse from the screen's centre (where the game aims from, 480, 270 in its virtual screen) along the
        // direction.
        public static void Aim(GameController game, Vector2 direction)
        {
            if (direction != Vector2.Zero) { direction.Normalize(); }
            Rectangle window = game.Window.ClientBounds;
            s_mouseX = window.X + (int)((480 + 150 * direction.X) * game.ScreenManager.virtualScreen.physicalScaleX);
            s_mouseY = window.Y + (int)((270 + 150 * direction.Y) * game.ScreenManager.virtualScreen.physicalScaleY);
            s_mouseAimed = true;
        }

        // Lets every key and button go and the pointer be the desktop's.
        public static void Release()
        {
            s_keys.Clear();
            s_mouseButtons = 0;
            s_mouseAimed = false;
        }

        // From the title as a new player comes to it: Play > Local, the keyboard host on the first panel makes a profile on
        // the first slot (emptied first) with the name typed, picks the classes (the character select starts on the Tank,
        // Right moves to the next class) and plays alone; the new game's intro is skipped from its pause menu, which leads
        // into the first stage (or the host stays on the intro). The host, once the first stage (or the intro) has loaded.
        public static PlayerObj NewProfile(GameBoot boot, string name, ClassType first = ClassType.Tank, ClassType second = ClassType.Engineer, bool skipIntro = true)
        {
            GameController game = boot.Game;
            Release();
            boot.ToTitle();
            File.Delete(GameKeys.ProfileFile(boot, 1));
            object panel = GameKeys.OpenLoadout(boot);
            GameKeys.RunUntil(game, () => GameKeys.Menu(panel) == MenuType.SelectProfile);
            GameKeys.Press(game, Keys.Enter);
            GameKeys.RunUntil(game, () => GameKeys.Menu(panel) == MenuType.CreateProfile);
            GameKeys.Type(game, name + "\n");
            GameKeys.RunUntil(game, () => GameKeys.Menu(panel) == MenuType.CharacterSelect);
            PlayerObj host = game.PlayerManager.GetPlayerAtPlayerIndex(0);
            foreach (ClassType classType in new[] { first, second })
            {
                object select = GameKeys.Get(panel, "currentMenuObj");
                while ((ClassType)GameKeys.Get(select, "m_classTypeSelector") != classType)
                {
                    GameKeys.Press(game, Keys.Right);
                    GameKeys.RunUntil(game, () => GameKeys.Menu(panel) == MenuType.CharacterSelect);
                }
                GameKeys.Press(game, Keys.Enter);
                if (classType == first)
                {
                    GameKeys.RunUntil(game, () => GameKeys.Menu(panel) == MenuType.CharacterSelect);
                    GameKeys.Press(game, Keys.Enter); // alone
                    GameKeys.RunUntil(game, () => GameKeys.Menu(panel) == MenuType.CharacterSelect);
                }
            }
            GameKeys.RunUntil(game, () => game.ScreenManager.CurrentScreen.GetType().Name == "Cutscene_W01_GameIntro_01", 1200);
            GameKeys.RunUntil(game, () => !game.ScreenManager.IsLoading(), 600);
            if (!skipIntro) { return host; }
            for (int i = 0; i < 60; i++) { game.RunOneFrame(); }
            GameKeys.Press(game, Keys.Escape);
            GameKeys.Press(game, Keys.A);
            GameKeys.Press(game, Keys.Enter);
            GameKeys.RunUntil(game, () => game.ScreenManager.CurrentScreen.GetType().Name == "Level_W01_01" && !game.ScreenManager.IsLoading(), 1200);
            return host;
        }

        // The pause menu's Game Tweaks > Easy Mode, taken in a stage as a player takes it (Escape, Down to the fifth option,
        // Enter, Down to the second, Enter, Right to Yes, Enter, then Escape out): the fights of a test's player,
        // who is no skilled one, are then won.
        public static void TakeEasyMode(GameController game)
        {
            Rectangle window = game.Window.ClientBounds;
            (s_mouseX, s_mouseY, s_mouseAimed) = (window.X, window.Y, true); // the pointer in a corner, on no option
            GameKeys.Press(game, Keys.Escape);
            GameKeys.RunUntil(game, () => game.ScreenManager.CurrentScreenType == ScreenType.Options);
            object options = game.ScreenManager.CurrentScreen;
            for (int i = 0; i < 60 && (int)GameKeys.Get(options, "m_selectionIndex") != 4; i++) { GameKeys.Press(game, Keys.Down); }
            GameKeys.Press(game, Keys.Enter);
            object tweaks = GameKeys.Get(options, "m_selectedOption");
            GameKeys.RunUntil(game, () => !(bool)GameKeys.Get(tweaks, "isAnimating"));
            for (int i = 0; i < 60 && (int)GameKeys.Get(tweaks, "m_selectedSuboptionIndex") != 1; i++) { GameKeys.Press(game, Keys.Down); }
            foreach (Keys key in new[] { Keys.Enter, Keys.Right, Keys.Enter }) { GameKeys.Press(game, key); }
            for (int i = 0; i < 60 && game.ScreenManager.CurrentScreenType == ScreenType.Options; i++) { GameKeys.Press(game, Keys.Escape); }
            Release();
        }

        // Plays a frame as a player who fights the target: reads a dialogue on with Enter, walks the class (WASD) into reach
        // of the target, level with it, and clicks the left button aimed at it (the Engineer aims with the mouse and keeps
        // its distance; the other classes strike the way they face). No target: stands.
        public static void FightFrame(GameController game, PlayerObj player, EnemyObj target, int frame)
        {
            PlayerClassObj playerClass = player.currentPlayerClass;
            bool dialogue = game.ScreenManager.CurrentScreenType == ScreenType.Dialogue;
            Hold(Keys.Enter, dialogue && frame % 2 == 0);
            bool fighting = !dialogue && target != null && target.Active && !target.IsKilled;
            Vector2 to = fighting ? target.Position - playerClass.Position : Vector2.Zero;
            // an enemy's shot on its way to the class, or an enemy whose strike is coming (its tell): the way
            // it comes, which the class steps across
            Vector2 danger = Vector2.Zero;
            foreach (ProjectileObj shot in fighting ? game.ProjectileManager.activeObjList : Enumerable.Empty<ProjectileObj>())
            {
                Vector2 toClass = playerClass.Position - shot.Position;
                if (shot.SourceObj is EnemyObj && toClass.Length() < 300 && Vector2.Dot(Vector2.Normalize(toClass), shot.Heading) > 0.8f) { danger = shot.Heading; }
            }
            EnemyObj teller = fighting && danger == Vector2.Zero ? Enemies(game).FirstOrDefault(e => e.pulseIndicator && Vector2.Distance(e.Position, playerClass.Position) < 700) : null;
            if (teller != null) { danger = Vector2.Normalize(playerClass.Position - teller.Position); }
            Vector2 step = new Vector2(-danger.Y, danger.X);
            if (danger != Vector2.Zero && step.Y * (playerClass.Y - game.ScreenManager.arenaScreen.playerStartingPos.Y) > 0) { step = -step; } // towards the floor's middle, where the stage starts the class
            bool shield = danger != Vector2.Zero && playerClass.classType == ClassType.Tank; // raised towards it
            bool dodging = danger != Vector2.Zero && !shield;
            bool shooter = playerClass.classType == ClassType.Engineer;
            float reach = shooter ? 260 : 50;
            bool tooClose = shooter && to.Length() < 140;
            bool right = shield ? danger.X < 0 : dodging ? step.X > 0.4f : fighting && (to.X > reach || tooClose && to.X < 0);
            bool left = shield ? danger.X >= 0 : dodging ? step.X < -0.4f : fighting && (to.X < -reach || tooClose && to.X >= 0);
            bool down = !shield && (dodging ? step.Y > 0.4f : fighting && !shooter && to.Y > 12);
            bool up = !shield && (dodging ? step.Y < -0.4f : fighting && !shooter && to.Y < -12);
            Hold(Keys.D, right);
            Hold(Keys.A, left);
            Hold(Keys.S, down);
            Hold(Keys.W, up);
            if (fighting) { Aim(game, to); }
            HoldMouse(LeftButton, fighting && danger == Vector2.Zero && frame % 2 == 0);
            HoldMouse(RightButton, shield);
            game.RunOneFrame();
        }

        // Fights whichever enemy the chooser gives each frame until the condition holds, for so many frames at most;
        // whether it held. The keys and buttons are let go at the end.
        public static bool FightUntil(GameController game, PlayerObj player, Func<EnemyObj> target, Func<bool> condition, int frames)
        {
            try
            {
                for (int i = 0; i < frames && !condition(); i++) { FightFrame(game, player, target(), i); }
                return condition();
            }
            finally
            {
                Release();
            }
        }

        // Plays the fight until the condition holds, for so many frames at most; whether it held. Each frame is GameInput's
        // fight on the foe given while it can be hit, else on the nearest enemy, with the skills on their keys now and then
        // (Space, E, the right button) and Tab: to swap to the class whose colour the enemy's shield has (that class alone
        // breaks it), or held over the class that lies downed, to revive it.
        public static bool Fight(GameController game, PlayerObj player, Func<bool> condition, int frames, EnemyObj foe = null)
        {
            try
            {
                for (int i = 0; i < frames && !condition(); i++)
                {
                    PlayerClassObj playerClass = player.currentPlayerClass;
                    DoppleGangerObj downed = player.doppleGanger;
                    if (downed.Active && !playerClass.IsKilled && game.ScreenManager.CurrentScreenType == ScreenType.Arena)
                    {
                        Vector2 to = downed.Position - playerClass.Position;
                        HoldMouse(LeftButton, false);
                        Hold(Keys.D, to.X > 10);
                        Hold(Keys.A, to.X < -10);
                        Hold(Keys.S, to.Y > 10);
                        Hold(Keys.W, to.Y < -10);
                        Hold(Keys.Tab, to.Length() < 40);
                        game.RunOneFrame();
                        continue;
                    }
                    EnemyObj target = foe != null && Enemies(game).Contains(foe) ? foe : NearestEnemy(game, player);
                    ClassType other = player.firstSwappableClassType == playerClass.classType ? player.secondSwappableClassType : player.firstSwappableClassType;
                    Hold(Keys.Tab, target != null && target.hasStatusEffect(StatusEffectEV.GetClassShieldType(other)) && i % 4 == 0);
                    Hold(Keys.Space, i % 40 == 0);
                    Hold(Keys.E, i % 40 == 13);
                    HoldMouse(RightButton, i % 40 == 26);
                    FightFrame(game, player, target, i);
                }
                return condition();
            }
            finally
            {
                Release();
            }
        }

        // The living enemies of the current arena that a player can hit.
        public static IEnumerable<EnemyObj> Enemies(GameController game)
        {
            ArenaScreen arena = game.ScreenManager.arenaScreen;
            return arena == null ? Enumerable.Empty<EnemyObj>() : arena.currentAndGlobalEnemyArray.data.Take(arena.currentAndGlobalEnemyArray_count)
                .Where(e => e.Active && !e.IsKilled && !e.isNotEnemy && e.weaponCollidable);
        }

        // The nearest of them to the player's class.
        public static EnemyObj NearestEnemy(GameController game, PlayerObj player)
        {
            Vector2 position = player.currentPlayerClass.Position;
            return Enemies(game).OrderBy(e => Vector2.DistanceSquared(e.Position, position)).FirstOrDefault();
        }
    }
}
