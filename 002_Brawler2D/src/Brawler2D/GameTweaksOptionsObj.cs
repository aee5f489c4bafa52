/*
 * Builds and runs the gameplay-tweaks options page: a shared description box, a save disclaimer,
 * and six suboptions, three of which are shown only to the host or when same-class choice is
 * visible. OnEnter rebuilds the suboption order before the base class enters. Each time the
 * highlight moves, the description box is moved next to the highlighted suboption, and the swipe
 * methods slide every extra sprite by 1000 pixels in step with the base animation. While online,
 * Update sends the host player's tweak flags every frame, and the static ApplyState writes the
 * same six flags back onto the host player.
 */
using System.Collections.Generic;
using SpriteSystem2;
using Microsoft.Xna.Framework.Input;
using InputSystem2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using JalmeVik;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    class GameTweaksOptionsObj : OptionsObj
    {
        private BrawlerTextObj m_saveDisclaimer;
        private BrawlerTextObj m_descriptionText;
        private SpriteObj m_descriptionBG;
        private SpriteObj m_descriptionBGShadow;
        private AllowSameClassSuboption m_sameClassSuboption;
        private SkipAllDialogueSuboptionObj m_skipDialogueSuboption;
        private EasyModeSuboptionObj m_easyModeSuboption;

        public GameTweaksOptionsObj(OptionsScreen parentScreen) :
            base(parentScreen, "LOC_ID_OPTIONS_GAMEPLAY_TWEAKS")
        {
        }

        /// <summary>
        /// Creates the extra sprites and suboptions before the base loader runs. AddSuboption order
        /// fixes the default list order, which InitializeSuboptions later rearranges.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            m_descriptionBG = new SpriteObj("Dialogue_TextBox_Sprite");
            m_descriptionBG.forceDraw = true;
            m_descriptionBG.Scale = new Vector2(0.6f, 0.7f);

            m_descriptionBGShadow = new SpriteObj("Dialogue_TextBox_Sprite");
            m_descriptionBGShadow.forceDraw = true;
            // Shares the background's scale so the shadow matches its size exactly.
            m_descriptionBGShadow.Scale = m_descriptionBG.Scale;
            m_descriptionBGShadow.TextureColor = Color.Black;
            m_descriptionBGShadow.Opacity = 0.25f;

            m_descriptionText = new BrawlerTextObj("LoveYa15");
            m_descriptionText.FontSize = 8;
            m_descriptionText.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.Top);
            m_descriptionText.Text = "test text";
            m_descriptionText.TextureColor = new Color(51, 51, 51);
            m_descriptionText.WordWrap = 480;

            m_skipDialogueSuboption = new SkipAllDialogueSuboptionObj(this);
            AddSuboption(m_skipDialogueSuboption);

            m_easyModeSuboption = new EasyModeSuboptionObj(this);
            AddSuboption(m_easyModeSuboption);

            m_sameClassSuboption = new AllowSameClassSuboption(this);
            AddSuboption(m_sameClassSuboption);

            DisableIndicatorsSuboptionObj disableIndicatorsSuboption = new DisableIndicatorsSuboptionObj(this);
            AddSuboption(disableIndicatorsSuboption);

            ColourBlindModeSuboptionObj enableColorBlindModeSuboption = new ColourBlindModeSuboptionObj(this);
            AddSuboption(enableColorBlindModeSuboption);

            HearingImpairedModeSuboption hearingImpairedModeSuboption = new HearingImpairedModeSuboption(this);
            AddSuboption(hearingImpairedModeSuboption);

            m_saveDisclaimer = new BrawlerTextObj("LoveYa15");
            m_saveDisclaimer.FontSize = 8;
            m_saveDisclaimer.TextureColor = new Color(51, 51, 51);
            m_saveDisclaimer.WordWrap = 580;
            m_saveDisclaimer.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.Bottom);
            m_saveDisclaimer.Text = LocaleBuilder.getString("LOC_ID_OPTIONS_GAMEPLAY_TWEAKS_WARNING", m_saveDisclaimer);
            m_saveDisclaimer.Position = new Vector2(330, 440);

            // Passes through the base loader's steps one by one, yielding null for each, so
            // loading stays incremental.
            foreach (object item in base.LoadContent())
                yield return null;
        }

        /// <summary>
        /// Removes the three conditional suboptions and then reinserts only those that apply, so
        /// calling this on every entry never adds a duplicate. For a host with same-class visible,
        /// the final order is skip-dialogue, easy-mode, same-class, then the three fixed
        /// suboptions. A non-host with same-class visible gets same-class first. A null player gets
        /// only the fixed three.
        /// </summary>
        private void InitializeSuboptions()
        {
            m_subOptionList.Remove(m_sameClassSuboption);
            m_subOptionList.Remove(m_skipDialogueSuboption);
            m_subOptionList.Remove(m_easyModeSuboption);

            PlayerObj player = optionsScreen.Game.PlayerManager.GetPlayerAtControllerIndex(optionsScreen.hostControllerIndex);
            // Inserted before the host pair, so the two host inserts at 0 and 1 push it down to
            // third place.
            if (player != null && player.sameClassVisible)
                m_subOptionList.Insert(0, m_sameClassSuboption);

            if (player != null && player.isHost)
            {
                m_subOptionList.Insert(0, m_skipDialogueSuboption);
                m_subOptionList.Insert(1, m_easyModeSuboption);
            }
        }

        public override void OnEnter()
        {
            // The list must be settled before base.OnEnter works with it.
            InitializeSuboptions();
            base.OnEnter();
        }

        /// <summary>
        /// Places the description box relative to the highlighted suboption, which must not be
        /// null. For a suboption at (400, 300), the box goes to (480, 220), the shadow to (485,
        /// 225) and the text to (243, 172).
        /// </summary>
        private void UpdateDescriptionPos()
        {
            Vector2 descriptionPos = highlightedSuboption.AbsPosition;

            m_descriptionBG .Position = (descriptionPos + new Vector2(80, -80));
            m_descriptionBGShadow.Position = m_descriptionBG.Position + new Vector2(5, 5);
            m_descriptionText.Position = m_descriptionBG.Position + new Vector2(-237, -48);
        }

        public void SetDescriptionText(string locString)
        {
            m_descriptionText.Text = LocaleBuilder.getString(locString, m_descriptionText);
        }

        /// <summary>
        /// Repositions the description only when something is highlighted, which keeps
        /// UpdateDescriptionPos off a null suboption.
        /// </summary>
        protected override void HighlightSelectedSuboption(bool playSound)
        {
            base.HighlightSelectedSuboption(playSound);

            if (highlightedSuboption != null)
            {
                UpdateDescriptionPos();
            }
        }

        /// <summary>
        /// Parks the disclaimer 1000 pixels to the right, so SwipeAnimation's -1000 tween brings it
        /// back to x 330. The description box is placed after the base reset, so it follows the
        /// suboption's reset position.
        /// </summary>
        public override void ResetSwipeAnimation()
        {
            m_saveDisclaimer.Position = new Vector2(330, 435);
            m_saveDisclaimer.X += 1000;
            base.ResetSwipeAnimation();
            UpdateDescriptionPos();
        }

        public override void SwipeAnimation()
        {
            // Only the description pieces wait 0.1 s. The disclaimer starts at once.
            float delay = 0.1f;
            Tween.By(m_descriptionBG, 0.55f, Expo.EaseOut, "delay", delay, "X", -1000);
            Tween.By(m_descriptionBGShadow, 0.55f, Expo.EaseOut, "delay", delay, "X", -1000);
            Tween.By(m_descriptionText, 0.55f, Expo.EaseOut, "delay", delay, "X", -1000);
            Tween.By(m_saveDisclaimer, 0.55f, Expo.EaseOut, "X", -1000);
            base.SwipeAnimation();
        }

        /// <summary>
        /// Moves everything 1000 pixels right in 0.15 s, which is faster than the 0.55 s swipe in.
        /// </summary>
        public override void SwipeAnimationOut()
        {
            Tween.By(m_descriptionBG, 0.15f, Quad.EaseIn, "X", 1000);
            Tween.By(m_descriptionBGShadow, 0.15f, Quad.EaseIn, "X", 1000);
            Tween.By(m_descriptionText, 0.15f, Quad.EaseIn, "X", 1000);
            Tween.By(m_saveDisclaimer, 0.15f, Quad.EaseIn, "X", 1000);
            base.SwipeAnimationOut();
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            base.Draw(camera, elapsedSeconds);

            // The disclaimer shows only while this page is the selected one.
            if (isSelected == true)
                m_saveDisclaimer.Draw(camera, elapsedSeconds);
        }

        public override void DrawSuboptions(Camera2D camera, float elapsedSeconds)
        {
            base.DrawSuboptions(camera, elapsedSeconds);

            if (isSelected == true)
            {
                // The shadow is drawn first so the background, offset by (-5, -5), sits over it.
                m_descriptionBGShadow.Draw(camera, elapsedSeconds);
                m_descriptionBG.Draw(camera, elapsedSeconds);
                m_descriptionText.Draw(camera, elapsedSeconds);
            }
        }

        public override void Update(float elapsedSeconds)
        {
            // Sends the state every frame while online, before the base update runs.
            if(BlitNet.Online == true)
            {
                SyncGameTweaks();
            }

            base.Update(elapsedSeconds);
        }

        /// <summary>
        /// Left empty, and base.Reset is not called, so a reset leaves this page's state unchanged.
        /// </summary>
        public override void Reset()
        {
        }

        /// <summary>
        /// Builds a packet with a one-byte header followed by eight flags and sends it. The
        /// dialogue type is split into two flags, PlayAlways and NeverPlay, so PlayOnce is sent as
        /// both false. The last two flags are always false.
        /// </summary>
        protected void SyncGameTweaks()
        {
            PlayerObj hostPlayer = Net.pm.hostPlayer;

            var packetW = BlitNet.Sequential.Make().Put(new byte[] { 64 });

            CustomTypes.Put(packetW, hostPlayer.enableEasyMode, hostPlayer.enablePromNoteHints, hostPlayer.allowSameClass, hostPlayer.sameClassVisible,
            hostPlayer.dialogueDisplayType == DialogueDisplayType.PlayAlways, hostPlayer.dialogueDisplayType == DialogueDisplayType.NeverPlay, false, false).Send();
        }

        /// <summary>
        /// Applies six flags to the host player. The dialogue type falls back to PlayOnce.
        /// NeverPlay is checked last, so if both dialogue flags are true, the result is NeverPlay.
        /// </summary>
        public static void ApplyState(bool enableEasyMode, bool enablePromNoteHints, bool allowSameClass, bool sameClassVisible,
            bool playAlwaysDialogue, bool playNeverDialogue)
        {
            PlayerObj hostPlayer = Net.pm.hostPlayer;

            hostPlayer.enableEasyMode = enableEasyMode;
            hostPlayer.enablePromNoteHints = enablePromNoteHints;
            hostPlayer.allowSameClass = allowSameClass;
            hostPlayer.sameClassVisible = sameClassVisible;
            hostPlayer.dialogueDisplayType = DialogueDisplayType.PlayOnce;
            if(playAlwaysDialogue == true)
                hostPlayer.dialogueDisplayType = DialogueDisplayType.PlayAlways;
            if (playNeverDialogue == true)
                hostPlayer.dialogueDisplayType = DialogueDisplayType.NeverPlay;
        }

    }
}
