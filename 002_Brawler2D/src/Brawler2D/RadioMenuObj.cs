/*
 * Camp radio overlay. The player who opens it steps through a fixed list of song types; the camp
 * screen plays the chosen track, a red marker slides along a 200-unit dial and the song name types
 * out. How far the dial reaches depends on the host player's Song1_All and Song2_All skills. Each
 * step is sent over the network, and the music switch and the static channel's beep loop are
 * scheduled through Tween.RunFunction. Update feeds slow-motion and volume values to the sounds
 * each tick and manages the deaf-mode message. LoadContent must finish before activation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalmeVik;
using Microsoft.Xna.Framework;
using SpriteSystem2;
using Tweener.Ease;
using Tweener;

namespace Brawler2D
{
    class RadioMenuObj : BrawlerContainerObj
    {
        /// <summary>
        /// Dial length: station i is drawn at m_redlineStartingX + RADIO_WIDTH / lastSongIndex * i,
        /// so lastSongIndex always sits at the right end of the dial.
        /// </summary>
        const float RADIO_WIDTH = 200;

        private Camp_Base m_screen;
        private PlayerObj m_player;

        private FMOD.Studio.EventInstance m_beepsSFX;

        private SpriteObj m_redLine;
        private BrawlerTextObj m_songNameText;
        private BrawlerTextObj m_songTitleText;

        /// <summary>
        /// Index into m_songTypeList. It starts at 0, which InitializeSongTypes fills with
        /// SongType.None.
        /// </summary>
        private int m_currentSongIndex;

        private bool m_isOn;
        public bool isOn { get { return m_isOn; } }

        private float m_redlineStartingX;

        /// <summary>
        /// True while the slide-in or slide-out tween runs; HandleInput ignores all input during
        /// that time.
        /// </summary>
        private bool m_isTransitioning;

        /// <summary>
        /// True while the red line tweens to a new station, so no new step can start before
        /// RedLineAnimationComplete runs.
        /// </summary>
        private bool m_isSeeking;

        private int m_songListLength;

        /// <summary>
        /// Bank path of the song last tuned to. PlayNextSong and PlayPreviousSong compare against
        /// it to decide whether the old song must be stopped.
        /// </summary>
        private string m_currentBankPath;

        public PlayerObj player { get { return m_player; } }

        private int m_radio1_EndIndex = 13;
        private int m_radio2_EndIndex = 23;
        /// <summary>
        /// Highest reachable station, read fresh on every use. With no host or neither skill it is
        /// 13; with one of the two skills it is 23; with both it is m_songListLength - 1, which is
        /// 35 for the list that InitializeSongTypes builds.
        /// </summary>
        private int lastSongIndex
        {
            get
            {
                int lastIndex = m_radio1_EndIndex;

                // Nexus music will be credited to the host who owns.
                PlayerObj hostPlayer = m_screen.Game.PlayerManager.hostPlayer;
                if (hostPlayer != null)
                {
                    if (hostPlayer.GetSkillLevel(SkillType.Song1_All) > 0 && hostPlayer.GetSkillLevel(SkillType.Song2_All) > 0)
                        lastIndex = m_songListLength - 1;
                    else if (hostPlayer.GetSkillLevel(SkillType.Song1_All) > 0 || hostPlayer.GetSkillLevel(SkillType.Song2_All) > 0)
                        lastIndex = m_radio2_EndIndex;
                }

                return lastIndex;
            }
        }

        /// <summary>
        /// InitializeSongTypes overwrites this with 1, the RadioSecret slot. The initial 21 applies
        /// only before LoadContent runs.
        /// </summary>
        private int m_staticIndex = 21;

        private List<SongType> m_songTypeList;

        public RadioMenuObj(Camp_Base screen) : base("RadioMenu_Container")
        {
            m_screen = screen;

            this.forceDraw = true;
            this.forceWholeMovements = true;

            // Provisional value; InitializeSongTypes replaces it with the song list's own count.
            m_songListLength = SongEV.SongDict.Count;

            m_songTypeList = new List<SongType>();
        }

        public IEnumerable<Object> LoadContent()
        {
            // The container's child at index 1 must be a SpriteObj. Its X at load time becomes the
            // left end of the dial.
            m_redLine = this.GetChildAt(1) as SpriteObj;
            m_redlineStartingX = m_redLine.X;

            m_songTitleText = new BrawlerTextObj("LoveYa35");
            m_songTitleText.FontSize = 9;
            m_songTitleText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Top);
            m_songTitleText.Position = new Vector2(this.Bounds.Left + 25, 24);
            m_songTitleText.Text = LocaleBuilder.getString("LOC_ID_SONGS_SONG_HEADER", m_songTitleText);
            m_songTitleText.TextureColor = Color.Yellow;
            AddChild(m_songTitleText);
            yield return null;

            m_songNameText = new BrawlerTextObj("LoveYa35");
            m_songNameText.FontSize = 9;
            m_songNameText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Top);
            // Placed at the right edge of the header so the song name reads after it.
            m_songNameText.Position = new Vector2(m_songTitleText.AbsBounds.Right + 0, m_songTitleText.Y);
            AddChild(m_songNameText);
            yield return null;

            this.AnimationSpeed = 0.2f;

            // Runs last, so if the iterator is abandoned early the list stays empty and every
            // station lookup throws.
            InitializeSongTypes();
            yield return null;
        }

        private void InitializeSongTypes()
        {
            // The order here defines the station numbers: 0 is None, 1 is RadioSecret (the static
            // channel), 13 is World2_Boss, 23 is World4_Map and 35 is Parade. Clearing first stops
            // a repeat call from appending a second copy.
            m_songTypeList.Clear();
            m_songTypeList.Add(SongType.None);
            m_songTypeList.Add(SongType.RadioSecret);
            m_staticIndex = m_songTypeList.Count - 1;
            m_songTypeList.Add(SongType.Title);
            m_songTypeList.Add(SongType.CharSelect);
            m_songTypeList.Add(SongType.IntroCutscene);
            m_songTypeList.Add(SongType.World1_BaseCamp);
            m_songTypeList.Add(SongType.World1_Map);
            m_songTypeList.Add(SongType.World1_Main);
            m_songTypeList.Add(SongType.Night_A);
            m_songTypeList.Add(SongType.World1_Boss);
            m_songTypeList.Add(SongType.World2_BaseCamp);
            m_songTypeList.Add(SongType.World2_Map);
            m_songTypeList.Add(SongType.World2_Main);
            m_songTypeList.Add(SongType.World2_Boss);
            m_songTypeList.Add(SongType.World3_BaseCamp);
            m_songTypeList.Add(SongType.World3_Map);
            m_songTypeList.Add(SongType.World3_Main);
            m_songTypeList.Add(SongType.World3_Boss);
            m_songTypeList.Add(SongType.World1_BaseCamp_Old);
            m_songTypeList.Add(SongType.Flex_Weirdstrings);
            m_songTypeList.Add(SongType.Flex_Challenge);
            m_songTypeList.Add(SongType.Flex_Subboss);
            m_songTypeList.Add(SongType.World4_BaseCamp);
            m_songTypeList.Add(SongType.World4_Map);
            m_songTypeList.Add(SongType.World4_MainA);
            m_songTypeList.Add(SongType.World4_MainB);
            m_songTypeList.Add(SongType.World4_Boss);
            m_songTypeList.Add(SongType.World5_BaseCamp);
            m_songTypeList.Add(SongType.World5_Map);
            m_songTypeList.Add(SongType.World5_Main);
            m_songTypeList.Add(SongType.World5_Boss);
            m_songTypeList.Add(SongType.WorldNexus1_Map);
            m_songTypeList.Add(SongType.World6_Boss);
            m_songTypeList.Add(SongType.WorldNexus2_Map);
            m_songTypeList.Add(SongType.Credits);
            m_songTypeList.Add(SongType.Parade);

            m_songListLength = m_songTypeList.Count;
        }

        /// <summary>
        /// Shows the current station's name at once with typewriting stopped, and raises the panel
        /// from 400 below its rest Y using a 0.25 Back.EaseOut tween. It also freezes the player in
        /// a standing animation and places the red line directly, with no tween.
        /// </summary>
        public void ActivateRadio(PlayerObj player)
        {
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Radio/sfx_fe_radio_in");
            m_isTransitioning = true;


            m_songNameText.StopTypewriting(true);
            m_songNameText.Text = LocaleBuilder.getString(SongEV.GetSongName(m_songTypeList[m_currentSongIndex]), m_songNameText);


            this.Y += 400;
            Tween.By(this, 0.25f, Back.EaseOut, "Y", -400);
            Tween.AddEndHandlerToLastTween(this, "ActivateAnimationComplete");

            m_player = player;
            m_player.currentPlayerClass.StopAllActions();
            m_player.currentPlayerClass.CurrentSpeed = 0;
            m_player.currentPlayerClass.PlayAnimation("StandStart", "StandEnd", true, false);

            m_isOn = true;

            m_redLine.X = m_redlineStartingX + RADIO_WIDTH / (float)lastSongIndex * (float)m_currentSongIndex;
        }

        public void ActivateAnimationComplete()
        {
            m_isTransitioning = false;
        }

        /// <summary>
        /// Reads player, so it must run while m_player is still set; m_player is cleared only in
        /// DeactivateAnimationComplete.
        /// </summary>
        public void DeactivateRadio()
        {
            // Let's also cease broadcasting over the network
            Net.Master.Cast((byte)player.playerIndex, PlayerActions.RADIO_STOP);

            GameController.soundManager.PlayEvent("event:/SFX/Front End/Radio/sfx_fe_radio_out");
            m_isTransitioning = true;

            Tween.By(this, 0.25f, Back.EaseIn, "Y", 400);
            Tween.AddEndHandlerToLastTween(this, "DeactivateAnimationComplete");
        }

        public void DeactivateAnimationComplete()
        {
            if (m_player != null)
            {
                m_player.currentPlayerClass.ResetPreviousAnimationState();
            }

            m_isTransitioning = false;

            m_isOn = false;
            m_player = null;
            // Undoes the 400-unit slide-out, so the panel is back at its rest Y and the next +400
            // offset in ActivateRadio starts from there.
            this.Y -= 400;
        }

        /// <summary>
        /// Left and right step one station; up and down step five, with up going forward. Cancel
        /// closes the radio.
        /// </summary>
        public void HandleInput()
        {
            if (m_isTransitioning || m_isSeeking)
            {
                return;
            }

            if (player.inputMap.JustPressed(PlayerAction.Menu_Left, BrawlerMap.Locking.LOCK_USE) ||
                    player.inputMap.JustPressed(PlayerAction.Menu_AltLeft, BrawlerMap.Locking.LOCK_USE))
            {
                PlayPreviousSong(1);
            }
            else if (player.inputMap.JustPressed(PlayerAction.Menu_Right, BrawlerMap.Locking.LOCK_USE) ||
                    player.inputMap.JustPressed(PlayerAction.Menu_AltRight, BrawlerMap.Locking.LOCK_USE))
            {
                PlayNextSong(1);
            }

            if (player.inputMap.JustPressed(PlayerAction.Menu_Up, BrawlerMap.Locking.LOCK_USE) ||
                    player.inputMap.JustPressed(PlayerAction.Menu_AltUp, BrawlerMap.Locking.LOCK_USE))
            {
                PlayNextSong(5);
            }
            else if (player.inputMap.JustPressed(PlayerAction.Menu_Down, BrawlerMap.Locking.LOCK_USE) ||
                    player.inputMap.JustPressed(PlayerAction.Menu_AltDown, BrawlerMap.Locking.LOCK_USE))
            {
                PlayPreviousSong(5);
            }

            // Also close the radio menu for when you're done.
            if (player.inputMap.JustPressed(PlayerAction.Menu_Cancel, BrawlerMap.Locking.LOCK_USE))
                DeactivateRadio();
        }

        private bool m_hearingImpairedMessageDisplayed = false;
        public void Update(float elapsedSeconds)
        {
            float autoPause = 0.5f;
            // Turns the time scale into a parameter value. For example, timeScaleMod 1 gives 0,
            // 0.75 gives 0.5 and 0.5 gives 1.
            float paramValue = (1 - GameController.timeScaleMod) / autoPause;

            if (m_beepsSFX != null)
            {
                m_beepsSFX.setParameterValue("sniper_slow", paramValue);
                m_beepsSFX.setParameterValue("sfx_user_volume", GameController.soundManager.sfxVolume);
                m_beepsSFX.setParameterValue("music_user_volume", GameController.soundManager.musicVolume);
            }

            // Offline, only the host's deaf mode counts. Online, any active local player with deaf
            // mode sets the flag, and remote players are skipped.
            bool isImpaired = false;
            PlayerObj hostPlayer = m_screen.Game.PlayerManager.hostPlayer;
            if (!BlitNet.Online && hostPlayer != null && hostPlayer.enableDeafMode)
            {
                isImpaired = true;
            }
            else if (BlitNet.Online)
            {
                for (int i = 0; i < m_screen.Game.PlayerManager.activePlayerArray_count; i++)
                {
                    PlayerObj localPlayer = m_screen.Game.PlayerManager.activePlayerArray[i];
                    if (localPlayer.IsLocal() == false)
                    {
                        continue;
                    }

                    if (localPlayer.enableDeafMode)
                    {
                        isImpaired = true;
                        break;
                    }
                }
            }

            // On the static channel, the deaf-mode message is shown while time is slowed
            // (paramValue > 0) and no other message is up. It is hidden again once time returns to
            // normal, but only if this object showed it.
            if (m_currentSongIndex == m_staticIndex)
            {
                if (isImpaired)
                {
                    if (paramValue > 0 && m_screen.displayingMessageText == false)
                    {
                        m_screen.DisplayMessageText("LOC_ID_OPTIONS_DEAF_MODE_CODE", 0);
                        m_hearingImpairedMessageDisplayed = true;
                    }
                    else if (paramValue <= 0 && m_screen.displayingMessageText == true && m_hearingImpairedMessageDisplayed == true)
                    {
                        m_hearingImpairedMessageDisplayed = false;
                        m_screen.HideMessageText();
                    }
                }

                m_screen.SetCurrentMusicParam("sniper_slow", paramValue);
            }

            // Clears the message this object showed once the station moves off static or deaf mode
            // is off. The flag stops this code from hiding messages shown by other code.
            if (m_hearingImpairedMessageDisplayed == true && m_screen.displayingMessageText == true)
            {
                //Note:needed for situations where the radio is displayed, or deaf mode is off at the start, or the radio isn't playing static.
                if (m_currentSongIndex != m_staticIndex || isImpaired == false)
                {
                    m_hearingImpairedMessageDisplayed = false;
                    m_screen.HideMessageText();
                }
            }
        }

        /// <summary>
        /// An index of -1 means there was no previous song, so only the beep check applies. For any
        /// other index the camp music stops, and the song type is passed to SongEV.BankLoader with
        /// true through a deferred call, except for index 3 (CharSelect in this list).
        /// </summary>
        public void StopSong(int index)
        {
            if (index == m_staticIndex)
            {
                GameController.soundManager.StopEvent(m_beepsSFX);
                m_beepsSFX = null;
            }

            if (index > -1)
            {//-1 is used when there's no previous index
                m_screen.StopMusic();
                if(index != 3)
                    Tweener.Tween.RunFunction_Type(1, typeof(SongEV),"BankLoader", m_songTypeList[index], true);
            }
        }

        public void PlayNextSong(int numIncrements)
        {
            // Sends the signed step count to other peers before changing the local state.
            Net.Master.Radio((byte)player.playerIndex, (sbyte)numIncrements);
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Radio/sfx_fe_radio_tune");

            // Steps one at a time so that wrapping past lastSongIndex back to 0 works for any
            // count. Example with lastSongIndex 13: from 13, one step wraps to 0 and sets
            // atLastIndex; from 11, five steps give 12, 13, 0, 1, 2 and atLastIndex stays false.
            int oldIndex = m_currentSongIndex;
            bool atLastIndex = false;
            for (int i = 0; i < numIncrements; i++)
            {
                m_currentSongIndex++;
                if (m_currentSongIndex > lastSongIndex)
                {
                    m_currentSongIndex = 0;
                    if (numIncrements <= 1)
                        atLastIndex = true;
                }
            }

            string newBankPath = SongEV.BankLoader(m_songTypeList[m_currentSongIndex], false);
            // The old song is stopped when the new station's bank path differs from the current
            // one, or when the new station is None.
            if (m_currentBankPath != newBankPath || m_songTypeList[m_currentSongIndex] == SongType.None)
            {
                StopSong(oldIndex);
            }
            m_currentBankPath = newBankPath;

            if (m_currentSongIndex == m_staticIndex)
            {
                Tweener.Tween.RunFunction(1, this, "PlayBeep");
            }

            // The music switch is deferred through Tween.RunFunction, just like the beep loop for
            // the static channel.
            Tweener.Tween.RunFunction(1, m_screen, "PlayMusic", m_songTypeList[m_currentSongIndex]);

            DisplayNextSongName();

            m_isSeeking = true;
            // Example with lastSongIndex 13: station 2 lands at startingX + 200 / 13 * 2, about
            // 30.8 units right of the start.
            float newX = m_redlineStartingX + RADIO_WIDTH / (float)lastSongIndex * (float)m_currentSongIndex;
            // A single-step wrap makes the marker sweep the whole dial, and that case uses
            // Back.EaseOutSmall instead of Back.EaseOut.
            if (atLastIndex == false)
            {
                Tween.To(m_redLine, 1f,
                    Back.EaseOut, "X", newX);
            }
            else
            {
                Tween.To(m_redLine, 1f,
                    Back.EaseOutSmall, "X", newX);
            }
            Tween.AddEndHandlerToLastTween(this, "RedLineAnimationComplete");
        }

        /// <summary>
        /// Mirrors PlayNextSong: it steps down, wraps below 0 to lastSongIndex, and sends the
        /// negative count over the network.
        /// </summary>
        public void PlayPreviousSong(int numIncrements)
        {
            Net.Master.Radio((byte)player.playerIndex, (sbyte)-numIncrements);
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Radio/sfx_fe_radio_tune");

            bool atLastIndex = false;

            int oldIndex = m_currentSongIndex;
            for (int i = 0; i < numIncrements; i++)
            {
                m_currentSongIndex--;
                if (m_currentSongIndex < 0)
                {
                    // Example with lastSongIndex 23: from 0, one step goes to 23 and sets
                    // atLastIndex.
                    m_currentSongIndex = lastSongIndex;
                    if (numIncrements <= 1)
                        atLastIndex = true;
                }
            }

            string newBankPath = SongEV.BankLoader(m_songTypeList[m_currentSongIndex], false);
            if (m_currentBankPath != newBankPath || m_songTypeList[m_currentSongIndex] == SongType.None)
            {
                StopSong(oldIndex);
            }

            m_currentBankPath = newBankPath;

            if (m_currentSongIndex == m_staticIndex)
            {
                Tweener.Tween.RunFunction(1, this, "PlayBeep");
            }

            Tweener.Tween.RunFunction(1, m_screen, "PlayMusic", m_songTypeList[m_currentSongIndex]);

            DisplayNextSongName();

            m_isSeeking = true;
            float newX = m_redlineStartingX + RADIO_WIDTH / (float)lastSongIndex * (float)m_currentSongIndex;
            if (atLastIndex == false)
            {
                Tween.To(m_redLine, 1f,
                    Back.EaseOut, "X", newX);
            }
            else
            {
                Tween.To(m_redLine, 1f,
                    Back.EaseOutSmall, "X", newX);
            }
            Tween.AddEndHandlerToLastTween(this, "RedLineAnimationComplete");
        }

        /// <summary>
        /// Run as the deferred call after a step onto the static channel. The instance is kept so
        /// that Update can keep its parameters current and StopSong or Dispose can stop it.
        /// </summary>
        public void PlayBeep()
        {
            m_beepsSFX = GameController.soundManager.PlayEvent("event:/SFX/Front End/Radio/sfx_fe_radio_beep_loop", false, true);

            float autoPause = 0.5f;
            float paramValue = (1 - GameController.timeScaleMod) / autoPause;

            if (m_beepsSFX != null)
            {
                m_beepsSFX.setParameterValue("sniper_slow", paramValue);

                m_beepsSFX.setParameterValue("sfx_user_volume", GameController.soundManager.sfxVolume);
                m_beepsSFX.setParameterValue("music_user_volume", GameController.soundManager.musicVolume);
            }
        }

        public void DisplayNextSongName()
        {
            m_songNameText.StopTypewriting(true);
            m_songNameText.Text = LocaleBuilder.getString(SongEV.GetSongName(m_songTypeList[m_currentSongIndex]), m_songNameText);
            m_songNameText.StartTypewriting(20f);

            // Station 0 is None, so the camp screen stops its radio animation there and animates
            // it on any other station.
            if (m_currentSongIndex == 0)
            {
                m_screen.StopRadioAnimation();
            }
            else
            {
                m_screen.AnimateRadio();
            }
        }

        public void RedLineAnimationComplete()
        {
            m_isSeeking = false;
        }

        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                m_screen = null;
                m_songNameText = null;
                m_songTitleText = null;
                m_redLine = null;
                m_player = null;

                // Stops the beep loop immediately rather than letting it fade out.
                GameController.soundManager.StopEvent(m_beepsSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_beepsSFX = null;

                m_songTypeList.Clear();
                m_songTypeList = null;

                base.Dispose();
            }
        }
    }
}
