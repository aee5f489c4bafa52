using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Brawler2D;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests.Brawler
{
    // Keys put in as the game reads them (MonoGame's key list, as BootTests does), a frame at a time, and the members of
    // the game's internal screens and menus read by name.
    internal static class GameKeys
    {
        private static List<Keys> KeysDown
        {
            get { return (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }
        }

        // Presses the keys together for a frame, then lets them go for a frame.
        public static void Press(GameController game, params Keys[] keys)
        {
            KeysDown.AddRange(keys);
            game.RunOneFrame();
            foreach (Keys key in keys) { KeysDown.Remove(key); }
            game.RunOneFrame();
        }

        public static void Hold(Keys key, bool down)
        {
            if (down) { KeysDown.Add(key); } else { KeysDown.Remove(key); }
        }

        // Types the text a key at a time: letters, '_' (shift and minus), '\b' (Backspace) and '\n' (Enter).
        public static void Type(GameController game, string text)
        {
            foreach (char c in text)
            {
                switch (c)
                {
                    case '_': Press(game, Keys.LeftShift, Keys.OemMinus); break;
                    case '\b': Press(game, Keys.Back); break;
                    case '\n': Press(game, Keys.Enter); break;
                    default: Press(game, Keys.A + (char.ToUpper(c) - 'A')); break;
                }
            }
        }

        // Runs the game until the condition holds, for so many frames at most (ten seconds of play by default).
        public static void RunUntil(GameController game, Func<bool> condition, int frames = 600)
        {
            for (int i = 0; i < frames && !condition(); i++) { game.RunOneFrame(); }
            Assert.True(condition());
        }

        // A member of an object by name: a method called with args, a property or a field.
        public static object Get(object obj, string name, params object[] args)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            for (Type type = obj.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(name, flags);
                if (method != null) { return method.Invoke(obj, args); }
                PropertyInfo property = type.GetProperty(name, flags);
                if (property != null) { return property.GetValue(obj); }
                FieldInfo field = type.GetField(name, flags);
                if (field != null) { return field.GetValue(obj); }
            }
            throw new MissingMemberException(obj.GetType().Name, name);
        }

        // From the title, whose menu has swept in: to the option at index (Play 0, Extras 1), Enter, then the first or
        // second suboption and Enter.
        public static void ChooseOnTitle(GameBoot boot, int index, bool firstSuboption)
        {
            boot.ToTitle();
            object title = boot.Game.ScreenManager.CurrentScreen;
            boot.RunUntil(() => !(bool)Get(title, "m_isAnimating"));
            while ((int)Get(title, "m_currentSelectionIndex") != index) { Press(boot.Game, Keys.Right); }
            Press(boot.Game, Keys.Enter);
            if (!firstSuboption) { Press(boot.Game, Keys.Down); }
            Press(boot.Game, Keys.Enter);
        }

        // Title > Play > Local: the loadout screen's first panel, once the loadout is up.
        public static object OpenLoadout(GameBoot boot)
        {
            ChooseOnTitle(boot, 0, true);
            RunUntil(boot.Game, () => boot.Game.ScreenManager.CurrentScreenType == ScreenType.Loadout);
            return Get(boot.Game.ScreenManager.CurrentScreen, "GetMenuSubscreen", 0);
        }

        // The menu of a loadout panel once it has come in (None while it moves).
        public static MenuType Menu(object panel)
        {
            return (bool)Get(panel, "transitioning") ? MenuType.None : (MenuType)Get(panel, "currentMenuType");
        }

        // Loads the title again (which lets every player go) and waits until it is up.
        public static void BackToTitle(GameBoot boot)
        {
            GameController game = boot.Game;
            game.ScreenManager.LoadScreen(ScreenType.Title);
            game.RunOneFrame();
            RunUntil(game, () => !game.ScreenManager.IsLoading() && game.ScreenManager.CurrentScreenType == ScreenType.Title, 3000);
        }

        public static string ProfileFile(GameBoot boot, int profileIndex)
        {
            return Path.Combine(boot.Home, "Documents", "BraroFen", "Full Metal Furies", "Saves", "profileData" + profileIndex + ".brdat");
        }
    }

    [Collection("Game")]
    public class ProfileTests
    {
        private GameBoot m_boot;
        private GameController m_game;

        public ProfileTests(GameBoot boot)
        {
            m_boot = boot;
            m_game = boot.Game;
        }

        private void RunUntil(Func<bool> condition)
        {
            GameKeys.RunUntil(m_game, condition);
        }

        private void Type(string text)
        {
            GameKeys.Type(m_game, text);
        }

        // Title > Play > Local: the loadout takes a gamepad slot for the keyboard host, whom the lobby's answer joins on the
        // first panel; Escape on the profiles lets the player go and Enter on the join panel takes the slot again. A
        // second key (a gamepad's Start) is given the next free slot, and so the second panel; dropping that slot (as
        // the character select's Leave does) lets that player go when the lobby answers.
        [Fact]
        public void AKeyboardPlayerJoinsTheLoadout_AndAGamepadJoinsTheNextPanel()
        {
            object panel = GameKeys.OpenLoadout(m_boot);
            try
            {
                RunUntil(() => GameKeys.Menu(panel) == MenuType.SelectProfile);
                PlayerObj host = m_game.PlayerManager.GetPlayerAtPlayerIndex(0);
                Assert.True(host.active && host.isHost && host.useKeyboard);
                Assert.Equal(0, host.controllerIndex);

                GameKeys.Press(m_game, Keys.Escape);
                RunUntil(() => GameKeys.Menu(panel) == MenuType.Join);
                Assert.Equal(0, m_game.PlayerManager.numActivePlayers);
                GameKeys.Press(m_game, Keys.Enter);
                RunUntil(() => GameKeys.Menu(panel) == MenuType.SelectProfile);
                Assert.Same(host, m_game.PlayerManager.GetPlayerAtControllerIndex(0));

                BlitNet.Lobby.RequestGamepad(1);
                RunUntil(() => m_game.PlayerManager.numActivePlayers == 2);
                PlayerObj second = m_game.PlayerManager.GetPlayerAtPlayerIndex(1);
                Assert.Equal(1, second.controllerIndex);
                BlitNet.Lobby.DropGamepad(1);
                RunUntil(() => !second.active);
                Assert.True(host.active);
            }
            finally
            {
                GameKeys.BackToTitle(m_boot);
            }
        }

        // On an empty slot the host makes a profile: Enter with no name is refused; letters typed, rubbed out with
        // Backspace and typed again give the name that is saved. Back on the profiles (Escape on the character select),
        // Delete on it asks: No keeps it, Yes erases the file and empties the slot.
        [Fact]
        public void TheHostNamesAProfile_ThenDeletesIt()
        {
            string profileFile = GameKeys.ProfileFile(m_boot, 1);
            File.Delete(profileFile); // an empty slot
            object panel = GameKeys.OpenLoadout(m_boot);
            try
            {
                RunUntil(() => GameKeys.Menu(panel) == MenuType.SelectProfile);
                GameKeys.Press(m_game, Keys.Enter);
                RunUntil(() => GameKeys.Menu(panel) == MenuType.CreateProfile);
                BrawlerTextObj name = (BrawlerTextObj)GameKeys.Get(GameKeys.Get(panel, "currentMenuObj"), "m_nameText");

                GameKeys.Press(m_game, Keys.Enter);
                Assert.Equal(MenuType.CreateProfile, GameKeys.Menu(panel));
                Type("ABC");
                Assert.Equal("ABC", name.Text);
                Type("\b\b\bZOE");
                Assert.Equal("ZOE", name.Text);
                GameKeys.Press(m_game, Keys.Enter);
                RunUntil(() => GameKeys.Menu(panel) == MenuType.CharacterSelect);
                Assert.Equal("ZOE", m_game.PlayerManager.GetPlayerAtPlayerIndex(0).playerName);
                Assert.True(File.Exists(profileFile));

                GameKeys.Press(m_game, Keys.Escape);
                RunUntil(() => GameKeys.Menu(panel) == MenuType.SelectProfile);
                BrawlerTextObj slotName = ((BrawlerTextObj[])GameKeys.Get(GameKeys.Get(panel, "currentMenuObj"), "m_nameTextArray"))[0];
                Assert.Equal("ZOE", slotName.Text);
                GameKeys.Press(m_game, Keys.Delete);
                GameKeys.Press(m_game, Keys.Enter);
                Assert.True(File.Exists(profileFile));
                GameKeys.Press(m_game, Keys.Delete);
                GameKeys.Press(m_game, Keys.Left);
                GameKeys.Press(m_game, Keys.Enter);
                Assert.False(File.Exists(profileFile));
                Assert.Equal("LOC_ID_SELECTPROFILE_EMPTYSLOT", slotName.Text);
            }
            finally
            {
                GameKeys.BackToTitle(m_boot);
                File.Delete(profileFile);
            }
        }
    }
}
