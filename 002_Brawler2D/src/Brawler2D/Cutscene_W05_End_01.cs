/*
 * A night-time cutscene screen that plays a scripted two-part scene and then opens the credits.
 * Initialize builds a field of rain particles and collects two groups of characters from tagged
 * layers. The first group stands and is later dropped off-screen. The second group lies knocked
 * down and later gets up and leaves. Initialize then queues a timed logic set whose steps call the
 * public methods below by name: dialogue, rumble and shake, the drop, fades, a camera jump to the
 * second scene, the get-up and the walk-away. Update advances the footstep and crawl sounds, and
 * DrawStaticObjs draws the rain in the WorldFX layer's position.
 */
using System.Collections.Generic;
using InputSystem2;
using JalmeVik;
using Tweener;
using Tweener.Ease;
using Ease = Tweener.Ease;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using cs.Blit;

namespace Brawler2D
{
    class Cutscene_W05_End_01 : CutsceneScreen
    {
        /// <summary>
        /// The four characters found by name in Initialize; they serve only as the owners of the
        /// FrameSound objects.
        /// </summary>
        private BrawlerContainerObj m_sniper;
        private BrawlerContainerObj m_tank;
        private BrawlerContainerObj m_fighter;
        private BrawlerContainerObj m_engineer;
        private List<EnemyObj> m_enemyList;
        /// <summary>
        /// Objects from the TankCutsceneFX layer: the first scene's characters, named without a
        /// suffix ("Fighter", "Tank", …), which DropPlayer matches on.
        /// </summary>
        private List<BrawlerContainerObj> m_playerList;
        /// <summary>
        /// Objects from the TankCutscene layer: the second scene's characters, named with a "2"
        /// suffix, which StartScene2 and WalkAway match on.
        /// </summary>
        private List<BrawlerContainerObj> m_playerList2;

        /// <summary>
        /// Each is built from a character, a frame number and an event path, and is advanced in
        /// Update; all seven must exist before the first Update, so Initialize must run first.
        /// </summary>
        private FrameSound m_sniperCrawl, m_fighterWalk1, m_fighterWalk2, m_tankWalk1, m_tankWalk2, m_engineerWalk1, m_engineerWalk2;

        /// <summary>
        /// Rain drops created in Initialize, drawn in DrawStaticObjs and paused and resumed
        /// together with the screen.
        /// </summary>
        private List<RainDrop_ParticleObj> m_rainList;
        public Cutscene_W05_End_01(GameController game)
            : base(game)
        {
            m_defaultSongType = SongType.World5_BaseCamp;

            m_enemyList = new List<EnemyObj>();
            m_playerList = new List<BrawlerContainerObj>();
            m_playerList2 = new List<BrawlerContainerObj>();

            // Scene one's ambience; PlayForestAmbience replaces this name before calling
            // PlayAmbience again.
            m_ambienceEventName = "event:/SFX/Environments/Space/sfx_env_space";

            m_rainList = new List<RainDrop_ParticleObj>();

            hasGlobalFade = true;

            timeOfDay = TimeOfDay.Night;
        }
        public override void Initialize()
        {
            ArenaZone zone = m_globalZones[0];
            float zoneLeft = zone.zoneRect.X;
            // The rain area starts at the zone's left edge, is 100 wider than the zone, and spans
            // from 1100 to 100 above the zone bottom; with a bottom of 2000 it covers Y 900 to
            // 1900.
            CDGRect rain_rect = new CDGRect(zoneLeft, zone.zoneRect.Bottom - 1100, zone.zoneRect.Width + 100, 1000);
            // One drop per 15 units of width; the count stays fractional and the loop runs while i
            // is below it, so a zone width of 1500 gives 1600 / 15 ≈ 106.7 and 107 drops.
            float rainCount = rain_rect.Width / 15;
            for (int i = 0; i < rainCount; i++)
            {
                RainDrop_ParticleObj rainObj = new RainDrop_ParticleObj();
                rainObj.Initialize(rain_rect, 1000);
                m_rainList.Add(rainObj);
            }

            // Sorts layer contents into the two character groups; the cast through object throws
            // InvalidCastException if one of these layers holds anything other than a
            // BrawlerContainerObj.
            for (int layerIndex = 0; layerIndex < m_layerArray_count; layerIndex++)
            {
                var layer = m_layerArray[layerIndex];
                if (layer.layerID == (int)WorldLayer.TankCutsceneFX)
                {
                    for (int x = 0; x < layer.count; x++)
                        m_playerList.Add((BrawlerContainerObj)(object)layer.values[x]);
                }
                else if (layer.layerID == (int)WorldLayer.TankCutscene)
                {
                    for (int x = 0; x < layer.count; x++)
                        m_playerList2.Add((BrawlerContainerObj)(object)layer.values[x]);
                }
            }
            foreach (var player in m_playerList)
            {
                // The first group loops its standing animation until DropPlayers changes it.
                player.isPixelSprite = true;
                player.AnimationSpeed = 0.1f;
                player.PlayAnimation("StandStart", "StandEnd", true, false);
            }
            foreach (var player in m_playerList2)
            {
                player.isPixelSprite = true;
                player.hasShadow = true;
                // The shadow is as wide as the sprite and sits at the distance from Y to the
                // bottom of the absolute bounds, e.g. Y 400 and bottom 460 give an offset of 60.
                player.shadowWidth = player.SpriteBounds.Width;
                BrawlerContainerObj c = player;
                player.shadowYOffset = (c.AbsBounds.Bottom - c.Y);
                player.AnimationSpeed = 0.1f;
                // Start and end labels are the same, so the character holds the single
                // knocked-down pose until PlayGetUp.
                player.PlayAnimation("KODownStart", "KODownStart", true, false);
            }
            m_sniper = GetObjByName("Sniper2") as BrawlerContainerObj;
            m_fighter = GetObjByName("Fighter2") as BrawlerContainerObj;
            m_tank = GetObjByName("Tank2") as BrawlerContainerObj;
            m_engineer = GetObjByName("Engineer2") as BrawlerContainerObj;

            m_engineerWalk1 = new FrameSound(m_engineer, 17, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run", false);
            m_engineerWalk2 = new FrameSound(m_engineer, 21, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run", false);
            m_fighterWalk1 = new FrameSound(m_fighter, 17, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run", false);
            m_fighterWalk2 = new FrameSound(m_fighter, 21, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run", false);
            m_tankWalk1 = new FrameSound(m_tank, 16, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run", false);
            m_tankWalk2 = new FrameSound(m_tank, 20, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run", false);

            // The crawl sound's frame is read from the sniper's "CrawlStart" label rather than
            // given as a number.
            m_sniperCrawl = new FrameSound(m_sniper, m_sniper.GetFrameFromLabel("CrawlStart"), "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_crawl", false);

            base.Initialize();

            // Counting only the delays, the steps fire at: 3 s Dialogue1, 5 s Dialogue1a, 6 s
            // rumble and shake, 8 s Dialogue2, 9 s rumble stop and drop, 10 s fade out, 11.5 s
            // landing sound, 13 s camera jump, fade in and ambience, 14.5 s get-up, 17.5 s
            // Dialogue3, 18 s walk-away, 20 s fade out, 22 s credits. Steps name methods by
            // string, so a renamed method must also be renamed here.
            LogicSet.Begin(m_cutsceneLS);
            LogicSet.Add(new DelayAction(3f));
            LogicSet.Add(new RunFunctionAction(this, "Dialogue1", null));
            LogicSet.Add(new DelayAction(2f));
            LogicSet.Add(new RunFunctionAction(this, "Dialogue1a", null));
            LogicSet.Add(new DelayAction(1f));
            LogicSet.Add(new RunFunctionAction(this, "PlayRumble", null));
            LogicSet.Add(new RunFunctionAction(this, "ShakeScreen", new object[] { 5f, new Vector2(2,2) }));
            LogicSet.Add(new DelayAction(2f));
            LogicSet.Add(new RunFunctionAction(this, "Dialogue2", null));
            LogicSet.Add(new DelayAction(1f));
            // Passes ALLOWFADEOUT explicitly, overriding StopRumble's IMMEDIATE default.
            LogicSet.Add(new RunFunctionAction(this, "StopRumble", new object[] { FMOD.Studio.STOP_MODE.ALLOWFADEOUT }));
            LogicSet.Add(new RunFunctionAction(this, "DropPlayers", null));
            LogicSet.Add(new DelayAction(1f));
            LogicSet.Add(new RunFunctionAction(this, "FadeScreen", new object[] { 0.25f, 0, 1 }));
            LogicSet.Add(new DelayAction(1.5f));
            LogicSet.Add(new RunFunctionAction(this, "PlayLandSFX", null));
            LogicSet.Add(new DelayAction(1.5f));
            LogicSet.Add(new RunFunctionAction(this, "SetScene2", null));
            LogicSet.Add(new RunFunctionAction(this, "FadeScreen", new object[] { 0.25f, 1, 0 }));
            LogicSet.Add(new RunFunctionAction(this, "PlayForestAmbience", null));
            LogicSet.Add(new DelayAction(1.5f));
            LogicSet.Add(new RunFunctionAction(this, "StartScene2", null));
            LogicSet.Add(new DelayAction(3f));
            LogicSet.Add(new RunFunctionAction(this, "Dialogue3", null));
            LogicSet.Add(new DelayAction(0.5f));
            LogicSet.Add(new RunFunctionAction(this, "WalkAway", null));
            LogicSet.Add(new DelayAction(2f));
            LogicSet.Add(new RunFunctionAction(this, "FadeScreen", new object[] { 0.25f, 0, 1 }));
            LogicSet.Add(new DelayAction(2f));
            LogicSet.Add(new RunFunctionAction(this, "EndCutscene", null));
            LogicSet.End();
        }
        /// <summary>
        /// Clears earlier queued lines, then queues each line after a SetPortraits call that sets
        /// the portraits and speaker name for it; DisplayScreen shows the queue to the host
        /// controller.
        /// </summary>
        public void Dialogue1()
        {
            DialogueScreen dScreen = Game.ScreenManager.getDialogueScreen();
            dScreen.ClearAllDialogue();
            dScreen.SetPortraits("", "Portrait_FighterThink_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1");
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_END_FALSE_FALL_1", 0f, true);
            dScreen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_FighterThink_Sprite", "", "LOC_ID_NAME_TANK_1", "");
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_END_FALSE_FALL_2", 0f, true);
            dScreen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_FighterShock_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1");
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_END_FALSE_FALL_3", 0f, true);
            dScreen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_FighterNice_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1");
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_END_FALSE_FALL_4", 0f, true);
            dScreen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_EngineerRepair_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1");
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_END_FALSE_FALL_5", 0f, true);
            dScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_EngineerRepair_Sprite", "", "LOC_ID_NAME_TANK_1", "");
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_END_FALSE_FALL_6", 0f, true);
            dScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1");
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_END_FALSE_FALL_7", 0f, true);
            dScreen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_EngineerRead_Sprite", "", "LOC_ID_NAME_TANK_1", "");
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_END_FALSE_FALL_8", 0f, true);
            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
        public void Dialogue1a()
        {
            DialogueScreen dScreen = Game.ScreenManager.getDialogueScreen();
            dScreen.ClearAllDialogue();
            dScreen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_SniperTalk_Sprite", "", "", "LOC_ID_NAME_SNIPER_1");
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_END_FALSE_FALL_9", 0f, true);
            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
        public void Dialogue2()
        {
            DialogueScreen dScreen = Game.ScreenManager.getDialogueScreen();
            dScreen.ClearAllDialogue();
            dScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_SniperShock_Sprite", "", "LOC_ID_NAME_TANK_1", "");
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_END_FALSE_FALL_11", 0f, true);
            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
        public void Dialogue3()
        {
            DialogueScreen dScreen = Game.ScreenManager.getDialogueScreen();
            dScreen.ClearAllDialogue();
            dScreen.SetPortraits("", "Portrait_FighterNice_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1");
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_END_FALSE_FALL_12", 0f, true);
            dScreen.SetPortraits("", "Portrait_EngineerRepair_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1");
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_END_FALSE_FALL_13", 0f, true);
            dScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_EngineerRepair_Sprite", "", "LOC_ID_NAME_TANK_1", "");
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_END_FALSE_FALL_14", 0f, true);
            dScreen.SetPortraits("Portrait_TankWorry_Sprite", "", "", "LOC_ID_NAME_TANK_1", "");
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_END_FALSE_FALL_15", 0f, true);
            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
        /// <summary>
        /// The current rumble instance, stopped by StopRumble and again in Dispose.
        /// </summary>
        private FMOD.Studio.EventInstance m_rumbleSFX;
        public void PlayRumble()
        {
            // Stops any earlier rumble first, so a repeat call replaces the stored instance
            // instead of starting a second rumble.
            StopRumble();
            m_rumbleSFX = GameController.soundManager.PlayEvent("event:/SFX/Front End/Cut Scenes/End/sfx_cutscene_end_falling_start");
        }
        public void StopRumble(FMOD.Studio.STOP_MODE stopMode = FMOD.Studio.STOP_MODE.IMMEDIATE)
        {
            GameController.soundManager.StopEvent(m_rumbleSFX, stopMode);
        }
        public void DropPlayers()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Cut Scenes/End/sfx_cutscene_end_falling_final_whoosh");
            foreach (var player in m_playerList)
            {
                // Each first-group character falls after its own random delay of 0 to 0.25
                // seconds, so they do not drop in unison.
                Tween.RunFunction(RNG.get(729).RandomFloat(0, .25f), this, "DropPlayer", player);
            }
            // The camera moves down 600 over 2.25 s, slower than the characters' 1500 over 2 s, so
            // they fall out of view below it.
            Tween.By(Camera, 2.25f, Ease.Quad.EaseIn, "Y", 600);
        }

        public void DropPlayer(BrawlerContainerObj player)
        {
            // Only "Fighter" uses a different falling pose; every other name uses the KO falling
            // frame.
            if (player.Name == "Fighter")
                player.PlayAnimation("Spell1TellEnd", "Spell1TellEnd", true, false);
            else
                player.PlayAnimation("KOFallingEnd", "KOFallingEnd", true, false);

            // Names outside these four cases play no voice but still fall.
            switch(player.Name)
            {
                case "Fighter":
                    GameController.soundManager.PlayEvent("event:/Vocalizations/Characters/Fighter/Efforts/vox_char_ftr_effort", player);
                    break;
                case "Sniper":
                    GameController.soundManager.PlayEvent("event:/Vocalizations/Characters/Sniper/Efforts/vox_char_sni_hit", player);
                    break;
                case "Tank":
                    GameController.soundManager.PlayEvent("event:/Vocalizations/Characters/Tank/Efforts/vox_char_tank_hit", player);
                    break;
                case "Engineer":
                    GameController.soundManager.PlayEvent("event:/Vocalizations/Characters/Engineer/Efforts/vox_char_eng_hit", player);
                    break;
            }

            Tween.By(player, 2f, Ease.Quad.EaseIn, "Y", 1500);
        }
        public void PlayLandSFX()
        {
            // Played at the camera's position, with the event's "Size" parameter set to 2.
            var sound = GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/Hits/sfx_char_gen_hit_knockup_land", Camera);
            sound.setParameterValue("Size", 2);
        }
        /// <summary>
        /// Jumps straight to the second scene's area; the logic set runs this while the screen is
        /// faded out (faded at 10 s, restored from 13 s).
        /// </summary>
        public void SetScene2()
        {
            Camera.Y = 5000;
        }
        public void PlayForestAmbience()
        {
            // Changes the ambience name first, because PlayAmbience plays whatever
            // m_ambienceEventName holds.
            m_ambienceEventName = "event:/SFX/Environments/Grasslands/sfx_env_grasslands_night";
            // Kept in m_rainSFX so OnExit and Dispose can stop the rain loop.
            m_rainSFX = GameController.soundManager.PlayEvent("event:/SFX/Environments/Rain/sfx_env_rain");
            PlayAmbience();
            StopMusic(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        }
        public void StartScene2()
        {
            foreach(var player in m_playerList2)
            {
                // "Sniper2" is left lying down; it only crawls away later in WalkAway.
                if(player.Name != "Sniper2")
                    Tween.RunFunction(RNG.get(730).RandomFloat(.15f, .5f), this, "PlayGetUp", player);
            }
        }
        public void PlayGetUp(BrawlerContainerObj sprite)
        {
            // Plays the get-up once, then calls PlayAnimation on the sprite to loop the standing
            // animation.
            sprite.PlayAnimationThenFunction("KOGetUpStart", "KOGetUpEnd", sprite, "PlayAnimation", new object[] { "StandStart", "StandEnd", true, false});
        }
        /// <summary>
        /// Every character in the second group faces the other way and moves 1000 units left; names
        /// outside the switch stay put.
        /// </summary>
        public void WalkAway()
        {
            foreach (var player in m_playerList2)
            {
                switch (player.Name)
                {
                    case "Fighter2":
                        player.Flip = SpriteEffects.FlipHorizontally;
                        player.PlayAnimation("RunStart", "RunEnd", true, false);
                        // Halves the 0.1 speed set in Initialize for the run cycle; the runners
                        // cover 1000 in 5 s (200 units/s).
                        player.AnimationSpeed = .05f;
                        Tween.By(player, 5f, Tween.EaseNone, "X", -1000);
                        break;
                    case "Sniper2":
                        player.Flip = SpriteEffects.FlipHorizontally;
                        player.PlayAnimation("CrawlStart", "CrawlEnd", true, false);
                        // The sniper keeps its 0.1 animation speed and takes 20 s for the same
                        // distance (50 units/s), so it is still on screen when the last fade
                        // begins 2 s later.
                        Tween.By(player, 20f, Tween.EaseNone, "X", -1000);
                        break;
                    case "Tank2":
                        player.Flip = SpriteEffects.FlipHorizontally;
                        player.PlayAnimation("RunStart", "RunEnd", true, false);
                        player.AnimationSpeed = .05f;
                        Tween.By(player, 5f, Tween.EaseNone, "X", -1000);
                        break;
                    case "Engineer2":
                        player.Flip = SpriteEffects.FlipHorizontally;
                        player.PlayAnimation("RunStart", "RunEnd", true, false);
                        player.AnimationSpeed = .05f;
                        Tween.By(player, 5f, Tween.EaseNone, "X", -1000);
                        break;
                }
            }
        }
        public override void OnExit()
        {
            // Lets the rain loop fade out when the screen closes, before the base class exits.
            GameController.soundManager.StopEvent(m_rainSFX, FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            base.OnExit();
        }
        public override void EndCutscene()
        {
            // Loads the credits screen for the host controller; it does not call the base
            // EndCutscene.
            Game.ScreenManager.LoadScreen(ScreenType.Credits, "", this.hostControllerIndex);
        }
        #region PauseCode
        public override void PauseScreen()
        {
            // Rain particles have their own pause state, so they are paused alongside the base
            // screen's objects.
            foreach (var rain in m_rainList)
                rain.Pause();
            base.PauseScreen();
        }
        public override void UnpauseScreen()
        {
            foreach (var rain in m_rainList)
                rain.Resume();
            base.UnpauseScreen();
        }
        #endregion
        public override void Update(float elapsedSeconds)
        {
            // Advances every frame sound each frame before the base update; all seven are built in
            // Initialize.
            m_sniperCrawl.Update(elapsedSeconds);
            m_engineerWalk1.Update(elapsedSeconds);
            m_engineerWalk2.Update(elapsedSeconds);
            m_tankWalk1.Update(elapsedSeconds);
            m_tankWalk2.Update(elapsedSeconds);
            m_fighterWalk1.Update(elapsedSeconds);
            m_fighterWalk2.Update(elapsedSeconds);
            base.Update(elapsedSeconds);
        }
        private FMOD.Studio.EventInstance m_rainSFX;
        protected override void DrawStaticObjs(int startLayerIndex, int endLayerIndex, float elapsedSeconds, LayerList[] layers = null)
        {
            // With supplied layers, only indices below endLayerIndex are searched; with none, the
            // screen's own layers are searched in full.
            int count = endLayerIndex;
            if (layers == null)
            {
                layers = m_layerArray;
                count = m_layerArray_count;
            }
            int rainLayer = -1;
            for (int i = 0; i < count; i++)
            {
                var layer = layers[i];
                if(layer.layerID == (int)WorldLayer.WorldFX)
                {
                    rainLayer = i;
                    break;
                }
            }

            // Splits drawing only when a WorldFX layer exists and the pass starts at or after the
            // game layer; every other pass is drawn unchanged by the base class.
            if(rainLayer != -1 && startLayerIndex >= gameLayerIndex)
            { 
                // Example: with WorldFX at index 6, start 4 and end 9, the base draws 4–5, then
                // the rain, then 7–9, so the rain takes index 6's place.
                base.DrawStaticObjs(startLayerIndex, rainLayer - 1, elapsedSeconds, layers);

                // The rain gets its own batch with point sampling and the camera transform, closed
                // before the base class draws the remaining layers.
                Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, null, Camera.TransformMatrix);
                foreach (var rain in m_rainList)
                    rain.Draw(Camera, elapsedSeconds);
                Camera.End();

                base.DrawStaticObjs(rainLayer + 1, endLayerIndex, elapsedSeconds, layers);
                return;
            }

            base.DrawStaticObjs(startLayerIndex, endLayerIndex, elapsedSeconds, layers);
        }
        public override void Dispose()
        {
            // The IsDisposed guard means a second call does nothing.
            if (IsDisposed == false)
            {
                m_sniper = null;
                m_tank = null;
                m_fighter = null;
                m_engineer = null;
                
                m_enemyList.Clear();
                m_enemyList = null;
                m_playerList.Clear();
                m_playerList = null;
                m_playerList2.Clear();
                m_playerList2 = null;
                m_sniperCrawl.Dispose();
                m_sniperCrawl = null;
                m_tankWalk1.Dispose();
                m_tankWalk2.Dispose();
                m_tankWalk1 = null;
                m_tankWalk2 = null;
                m_engineerWalk1.Dispose();
                m_engineerWalk2.Dispose();
                m_engineerWalk1 = null;
                m_engineerWalk2 = null;
                m_fighterWalk1.Dispose();
                m_fighterWalk2.Dispose();
                m_fighterWalk1 = null;
                m_fighterWalk2 = null;

                for (int i = 0; i < m_rainList.Count; i++)
                {
                    var obj = m_rainList[i];
                    obj.Dispose();
                    obj = null;
                }
                m_rainList.Clear();
                m_rainList = null;

                // Both sound instances are stopped immediately, even if OnExit already began
                // fading the rain, and the references are then cleared.
                GameController.soundManager.StopEvent(m_rumbleSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_rumbleSFX = null;
                GameController.soundManager.StopEvent(m_rainSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_rainSFX = null;

                base.Dispose();
            }
        }
    }
}
