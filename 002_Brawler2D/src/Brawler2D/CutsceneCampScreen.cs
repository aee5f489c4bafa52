/*
 * Stages a night camp cutscene: it finds the campfire, four brawler characters, the radio, the
 * equipment rack and the skill corkboard among the loaded scene objects by name, sets their
 * animation and lighting, and hides some props and enemies. On entry it starts the campfire sound,
 * picks the corkboard and rack frames from the host player's progress, and centers the camera on
 * the fire. Public methods let callers type out the intro text, run the radio talk animation and
 * its static loop, and fade out a black overlay. Draw paints that overlay and the text over the
 * base scene. Exit, EndCutscene and Dispose stop the sounds the screen started.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SpriteSystem2;
using System;
using System.Collections.Generic;
using Tweener;
using Tweener.Ease;
using Ease = Tweener.Ease;
using FMOD;
using FMOD.Studio;

namespace Brawler2D
{
    class CutsceneCampScreen : CutsceneScreen
    {
        protected BrawlerContainerObj m_sniper;
        protected BrawlerContainerObj m_tank;
        protected BrawlerContainerObj m_fighter;
        protected BrawlerContainerObj m_engineer;
        protected Outline_ContainerObj m_campFire;
        protected Outline_ContainerObj m_radio;
        private Outline_ContainerObj m_equipmentSprite;
        private Outline_ContainerObj m_skillsSprite;
        /// <summary>
        /// Handle of the campfire sound, kept so OnEnter can stop an earlier instance and OnExit
        /// and Dispose can stop the current one.
        /// </summary>
        private EventInstance m_campfireEvent;
        private Enemy_Cat_Basic m_goCat;
        private Enemy_Dog_Basic m_cerbyDog;
        protected String m_campFireEventName = "event:/SFX/Props/FirePit/sfx_prop_campfire";
        /// <summary>
        /// Only one static loop is tracked; PlayRadioLoop stops the old one before this field is
        /// overwritten.
        /// </summary>
        protected EventInstance m_radioSFXLoop;
        
        private BrawlerTextObj m_introText;
        /// <summary>
        /// Alpha multiplier for the black overlay in Draw: OnEnter sets it to 1 (opaque) and
        /// StartIntroText tweens it to 0. The tween names it by the string "introFadeOpacity", so a
        /// rename must update that string.
        /// </summary>
        public float introFadeOpacity { get; set; }
        
        public CutsceneCampScreen(GameController game) : base(game)
        {
            // Replaces the ambience event name inherited from the base screen.
            m_ambienceEventName = "event:/SFX/Environments/City/sfx_env_coldcity_night";
        }

        public override IEnumerable<object> LoadContent()
        {
            // The text object exists before the base content loads and starts empty. Its position
            // of 480,260 sits near the middle of the 960 by 540 overlay drawn in Draw.
            m_introText = new BrawlerTextObj("LoveYa35");
            m_introText.forceDraw = true;
            m_introText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            m_introText.Text = "";
            m_introText.Position = new Vector2(480, 260);
            m_introText.FontSize = 25;
            m_introText.TextureColor = new Color(255, 241, 203);

            // Passes through the base loading steps, yielding once per step so loading stays
            // incremental.
            foreach (object item in base.LoadContent())
            {
                yield return null;
            }
        }

        public void SetIntroText(string locString)
        {
            // The key is resolved through LocaleBuilder, not shown as is.
            m_introText.Text = LocaleBuilder.getString(locString, m_introText);
        }

        /// <summary>
        /// Every lookup here is cast with "as" and then used without a null check, so the scene
        /// must contain each named object with the expected type.
        /// </summary>
        public override void Initialize()
        {
            m_equipmentSprite = GetObjByName("Equipment") as Outline_ContainerObj;
            m_equipmentSprite.AnimationSpeed = 0.05f;
            m_equipmentSprite.isPixelSprite = true;
            m_equipmentSprite.disableOutline = true;
            m_skillsSprite = GetObjByName("Skills") as Outline_ContainerObj;
            m_skillsSprite.AnimationSpeed = 0.05f;
            m_skillsSprite.isPixelSprite = true;
            m_skillsSprite.disableOutline = true;


            m_campFire = GetObjByName("Campfire") as Outline_ContainerObj;
            m_campFire.PlayAnimation("OnStart", "OnEnd", true);
            m_campFire.AnimationSpeed = 0.1f;
            m_campFire.disableOutline = true;

            m_sniper = GetObjByName("Sniper") as BrawlerContainerObj;
            m_fighter = GetObjByName("Fighter") as BrawlerContainerObj;
            m_tank = GetObjByName("Tank") as BrawlerContainerObj;
            m_engineer = GetObjByName("Engineer") as BrawlerContainerObj;
            m_radio = GetObjByName("Radio") as Outline_ContainerObj;
            m_radio.AnimationSpeed = 0.05f;
            m_radio.disableOutline = true;

            BrawlerContainerObj instruments = GetObjByName("Instruments") as BrawlerContainerObj;
            instruments.Visible = false;

            GameObj portal = GetObjByName("Portal");
            portal.Visible = false;

            // 0.142857… equals 1/7; all four characters share this speed.
            m_sniper.AnimationSpeed = 0.14285714285714285714285714285714f;
            m_fighter.AnimationSpeed = 0.14285714285714285714285714285714f;
            m_tank.AnimationSpeed = 0.14285714285714285714285714285714f;
            m_engineer.AnimationSpeed = 0.14285714285714285714285714285714f;
            m_radio.AnimationSpeed = 0.05f;

            m_tank.isPixelSprite = true;
            m_engineer.isPixelSprite = true;
            m_fighter.isPixelSprite = true;
            m_sniper.isPixelSprite = true;
            m_campFire.isPixelSprite = true;
            m_radio.isPixelSprite = true;
            // Only the first global zone receives these light sources.
            m_globalZones[0].AddLightSource(m_campFire);
            m_globalZones[0].AddLightSource(m_fighter);
            m_globalZones[0].AddLightSource(m_tank);
            m_globalZones[0].AddLightSource(m_sniper);
            m_globalZones[0].AddLightSource(m_engineer);

            // At night a Darkness effect is added with parameters "" and "0.7". The empty foreach
            // drains the returned sequence so any lazily produced setup work runs now.
            if (timeOfDay == TimeOfDay.Night)
            {
                List<String> nightParams = new List<string>();

                nightParams.Add("");
                nightParams.Add("0.7");
                foreach (object obj in m_globalZones[0].AddZoneEffect(ZoneEffectType.Darkness, true, nightParams))
                {

                }

            }


            // Scans every object in every layer: cats and dogs are initialized, then hidden and
            // deactivated, while dummies are only hidden. The two fields are reused for each
            // object, so after the loop they hold whatever the final object's cast produced.
            for (int i = 0; i < m_layerArray_count; ++i)
            {
                LayerList layer = m_layerArray[i];

                for (int j = 0; j < layer.count; ++j)
                {
                    m_goCat = layer.values[j] as Enemy_Cat_Basic;
                    if (m_goCat != null)
                    {
                        m_goCat.Initialize();
                        m_goCat.Visible = false;
                        m_goCat.Active = false;
                    }
                    m_cerbyDog = layer.values[j] as Enemy_Dog_Basic;
                    if (m_cerbyDog != null)
                    {
                        m_cerbyDog.Initialize();
                        m_cerbyDog.Visible = false;
                        m_cerbyDog.Active = false;

                    }

                    Enemy_Dummy_Basic dummy = layer.values[j] as Enemy_Dummy_Basic;
                    if (dummy != null)
                    {
                        dummy.Visible = false;
                    }
                }
            }
            // Runs after the objects are configured and registered as lights.
            base.Initialize();
        }
        
        public override void OnEnter()
        {
            // Stopping first keeps a re-entered screen from stacking two campfire loops.
            GameController.soundManager.StopEvent(m_campfireEvent);
            m_campfireEvent = GameController.soundManager.PlayEvent(m_campFireEventName, m_campFire);

            // The text stays hidden and the screen fully black until StartIntroText is called.
            m_introText.Visible = false;
            introFadeOpacity = 1;

            //Start of Cutscene
            UpdateSkillTreeCorkboard();
            UpdateEquipmentRack();
            
            base.OnEnter();

            // Centers on the fire, then moves the view 50 units up.
            Camera.Position = m_campFire.Position;
            Camera.Y -= 50;
        }
        
        public override void OnExit()
        {
            GameController.soundManager.StopEvent(m_campfireEvent);
            // Uses the default fade-out stop.
            StopRadioLoop();

            base.OnExit();
        }

        /// <summary>
        /// Text types out at 15. After 3 seconds it fades to 0 opacity and rises 20 units over 0.5
        /// s. The overlay starts fading at 3.25 s and is clear by 3.75 s.
        /// </summary>
        public void StartIntroText()
        {
            m_introText.Visible = true;
            m_introText.StartTypewriting(15);
            float textDelay = 3f;
            Tween.To(m_introText, 0.5f, Ease.Quad.EaseIn, "delay", textDelay, "Opacity", 0);
            Tween.By(m_introText, 0.5f, Ease.Quad.EaseIn, "delay", textDelay, "Y", -20);

            Tween.To(this, 0.5f, Ease.Quad.EaseIn, "delay", textDelay + 0.25f, "introFadeOpacity", 0);
        }
        

        /// <summary>
        /// Picks a frame by walking percentage thresholds until one exceeds the player's
        /// percentage. With thresholds 10, 50, 90 and 40 percent: frame 1 reads 10 (at most 40),
        /// frame 2 reads 50 (above 40), so frame 2 is shown. At 100 percent frame 3 hits the array
        /// length and stops, so the last entry is never read and the frame ranges from 1 to the
        /// length. If the total is 0, 0/0 gives NaN and frame 0, and a positive count gives
        /// infinity and the last frame.
        /// </summary>
        public void UpdateSkillTreeCorkboard()
        {
            PlayerObj player = Game.PlayerManager.hostPlayer;
            if (player != null)
            {
                int totalSkillLevel = SkillEV.GetTotalSkillLevels();
                int currentSkillLevel = player.GetTotalSkillLevel();

                float totalPercent = ((float)currentSkillLevel / (float)totalSkillLevel) * 100;
                int skillArraryCount = SkillEV.SkillSpriteArray.Length;
                int frameToUse = 0;
                float percentageCompare = 0;

                while (percentageCompare <= totalPercent)
                {
                    frameToUse++;

                    if (frameToUse >= skillArraryCount)
                    {
                        percentageCompare = 999;
                    }
                    else
                    {
                        percentageCompare = SkillEV.SkillSpriteArray[frameToUse - 1];
                    }

                }

                m_skillsSprite.GoToFrame(frameToUse);
            }
        }

        /// <summary>
        /// Uses the same threshold walk as the corkboard, with the equipment array and purchase
        /// counts.
        /// </summary>
        public void UpdateEquipmentRack()
        {
            //UpdateRackTexture
            PlayerObj player = Game.PlayerManager.hostPlayer;
            if (player != null)
            {
                int totalEquipment = EquipmentEV.TotalEntries();
                int currentEquipment = player.GetTotalEquipmentPurchased();

                float totalPercent = ((float)currentEquipment / (float)totalEquipment) * 100;
                int arrayCount = EquipmentEV.EquipmentSpriteArray.Length;
                int frameToUse = 0;
                float percentageCompare = 0;

                while (percentageCompare <= totalPercent)
                {
                    frameToUse++;

                    if (frameToUse >= arrayCount)
                    {
                        percentageCompare = 999;
                    }
                    else
                    {
                        percentageCompare = EquipmentEV.EquipmentSpriteArray[frameToUse - 1];
                    }
                }
                m_equipmentSprite.GoToFrame(frameToUse);
                // Logs the percentage, the last compared value and the chosen frame to the
                // console.
                Console.WriteLine("current equip percent: " + totalPercent + ". arracout: " + percentageCompare + ". Frame to use is: " + frameToUse);
            }
        }


        /// <summary>
        /// Plays a one-shot tuning sound, starts the static loop and loops the talk animation.
        /// </summary>
        public void AnimateRadio()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Radio/sfx_fe_radio_tune");

            PlayRadioLoop();
            m_radio.PlayAnimation("TalkStart", "TalkEnd", true);
        }

        /// <summary>
        /// The loop fades out rather than cutting off, and the radio returns to its idle animation.
        /// </summary>
        public void StopRadioAnimation()
        {
            StopRadioLoop();
            m_radio.PlayAnimation("IdleStart", "IdleEnd", false);
        }

        public void PlayRadioLoop()
        {
            // The earlier instance is cut off immediately so its handle is not lost when the field
            // is reassigned.
            StopRadioLoop(STOP_MODE.IMMEDIATE);
            m_radioSFXLoop = GameController.soundManager.PlayEvent("event:/SFX/Front End/Radio/sfx_fe_radio_static_loop");
        }

        public void StopRadioLoop(STOP_MODE stopMode = STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(m_radioSFXLoop, stopMode);
        }
        
        /// <summary>
        /// The base scene draws first, then a separate batch goes on top. Deferred sorting draws in
        /// call order, so the overlay sits under the intro text.
        /// </summary>
        public override void Draw(float elapsedSeconds)
        {
            base.Draw(elapsedSeconds);

            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null);
            // The black rectangle is 960 by 540 at the origin; its alpha comes from
            // introFadeOpacity, so 1 hides the scene and 0 shows it.
            Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, 960, 540), Color.Black * this.introFadeOpacity);
            m_introText.Draw(Camera, elapsedSeconds);
            Camera.End();
        }
        
        public override void EndCutscene()
        {
            // Stops the radio static before the base cutscene end logic runs.
            StopRadioLoop();
            base.EndCutscene();
        }
        
        public override void Dispose()
        {
            // The IsDisposed check makes a second Dispose call do nothing.
            if (IsDisposed == false)
            {
                m_sniper = null;
                m_tank = null;
                m_fighter = null;
                m_engineer = null;
                m_campFire = null;
                m_radio = null;
                m_equipmentSprite = null;
                m_skillsSprite = null;

                m_goCat = null;
                m_cerbyDog = null;
                m_introText.Dispose();
                m_introText = null;


                // Sounds are stopped immediately here, unlike the fade-out used on exit.
                GameController.soundManager.StopEvent(m_campfireEvent, STOP_MODE.IMMEDIATE);
                m_campfireEvent = null;
                GameController.soundManager.StopEvent(m_radioSFXLoop, STOP_MODE.IMMEDIATE);
                m_radioSFXLoop = null;

                base.Dispose();
            }
        }
    }
}
