/*
 * Plays a scripted cutscene in which four characters crawl right out of step with one another,
 * stop for a dialogue exchange, and then three of them get up and run left while the sniper stays
 * down; a fade and one closing line end it. Initialize finds the actors by name, binds their run
 * and crawl sounds, and builds a timed action script that calls this screen's public methods by
 * name. Update moves the crawlers while the flag set by that script is on, and ticks every sound
 * each frame. DrawStaticObjs draws each layer ordered before the first ground layer (layerID 2) on
 * its own into an offscreen target, then composites it through a heat-wave shader; the ground
 * layer and the layers after it draw normally. The ground index found in Initialize is shared with
 * the drawing path that receives no explicit layer array.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using Tweener;

namespace Brawler2D
{
    class Cutscene_W03_FindingLelantos_01 : CutsceneScreen
    {
        /// <summary>
        /// The four actors, filled by name lookup in Initialize; m_playerList holds the same four
        /// in the order sniper, fighter, tank, engineer for the loops that treat them alike.
        /// </summary>
        private BrawlerContainerObj m_sniper;
        private BrawlerContainerObj m_tank;
        private BrawlerContainerObj m_fighter;
        private BrawlerContainerObj m_engineer;
        List<BrawlerContainerObj> m_playerList;

        /// <summary>
        /// Set by the script through TogglePlayerCrawling; while true, Update moves every actor to
        /// the right.
        /// </summary>
        bool m_crawling;

        /// <summary>
        /// Index in m_layerArray of the first layer whose layerID is 2, searched below
        /// gameLayerIndex; it stays 0 when none matches, and only the drawing path without a layer
        /// array reads it.
        /// </summary>
        int m_groundLayerIndex;
        /// <summary>
        /// Offscreen 960 by 540 target that one layer at a time is drawn into before being
        /// composited through the heat-wave shader; created in LoadContent and disposed in Dispose.
        /// </summary>
        RenderTarget2D m_heatWaveRT;

        /// <summary>
        /// Reusable wrapper that lets the base drawing routine render one layer by itself; only
        /// slot 0 is ever written, and m_singleLayerArray_count records whether that slot currently
        /// holds a reference.
        /// </summary>
        LayerList[] m_singleLayerArray;
        int m_singleLayerArray_count;

        /// <summary>
        /// Crawl sounds keyed to each actor's CrawlStart frame.
        /// </summary>
        FrameSound m_sniperCrawl;
        FrameSound m_fighterCrawl;
        FrameSound m_tankCrawl;
        FrameSound m_engineerCrawl;

        /// <summary>
        /// Two run sounds per actor, each at a fixed frame number.
        /// </summary>
        FrameSound m_sniperWalk1;
        FrameSound m_sniperWalk2;
        FrameSound m_fighterWalk1;
        FrameSound m_fighterWalk2;
        FrameSound m_tankWalk1;
        FrameSound m_tankWalk2;
        FrameSound m_engineerWalk1;
        FrameSound m_engineerWalk2;
 
        public Cutscene_W03_FindingLelantos_01(GameController game) : base(game)
        {
            hasGlobalFade = true;
            m_ambienceEventName = "event:/SFX/Environments/Desert/sfx_env_desert_night";
            m_playerList = new List<BrawlerContainerObj>();
            // Allocated once so DrawStaticObjs can reuse it instead of creating an array for each
            // layer.
            m_singleLayerArray = new LayerList[256];
            m_singleLayerArray_count = 0;
        }

        public override IEnumerable<object> LoadContent()
        {
            GraphicsDevice device = Camera.GraphicsDevice;
            // The target copies the back buffer's surface format, depth format and multisample
            // count; PreserveContents keeps its pixels when another target is bound, although each
            // use clears it first.
            m_heatWaveRT = new RenderTarget2D(device, 960, 540, false, device.PresentationParameters.BackBufferFormat, device.PresentationParameters.DepthStencilFormat, device.PresentationParameters.MultiSampleCount, RenderTargetUsage.PreserveContents);

            // Forwards the base loader's steps one at a time so the caller can resume loading
            // incrementally; the yielded values are replaced with null.
            foreach (object obj in base.LoadContent())
                yield return null;
        }

        public override void Initialize()
        {
            // The as casts give null when a name is absent or the object is not a
            // BrawlerContainerObj, and the lines that follow use these fields directly.
            m_sniper = GetObjByName("Sniper") as BrawlerContainerObj;
            m_fighter = GetObjByName("Fighter") as BrawlerContainerObj;
            m_tank = GetObjByName("Tank") as BrawlerContainerObj;
            m_engineer = GetObjByName("Engineer") as BrawlerContainerObj;

            // Each pair sits four frames apart, and the frame numbers are per actor: 17 and 21 for
            // the engineer and fighter, 16 and 20 for the tank, 15 and 19 for the sniper.
            m_engineerWalk1 = new FrameSound(m_engineer, 17, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run", false);
            m_engineerWalk2 = new FrameSound(m_engineer, 21, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run", false);

            m_fighterWalk1 = new FrameSound(m_fighter, 17, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run", false);
            m_fighterWalk2 = new FrameSound(m_fighter, 21, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run", false);

            m_tankWalk1 = new FrameSound(m_tank, 16, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run", false);
            m_tankWalk2 = new FrameSound(m_tank, 20, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run", false);

            m_sniperWalk1 = new FrameSound(m_sniper, 15, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run", false);
            m_sniperWalk2 = new FrameSound(m_sniper, 19, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run", false);

            // Crawl sounds use the frame looked up from the CrawlStart label rather than a fixed
            // number.
            m_sniperCrawl = new FrameSound(m_sniper, m_sniper.GetFrameFromLabel("CrawlStart"), "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_crawl", false);
            m_fighterCrawl = new FrameSound(m_fighter, m_fighter.GetFrameFromLabel("CrawlStart"), "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_crawl", false);
            m_tankCrawl = new FrameSound(m_tank, m_tank.GetFrameFromLabel("CrawlStart"), "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_crawl", false);
            m_engineerCrawl = new FrameSound(m_engineer, m_engineer.GetFrameFromLabel("CrawlStart"), "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_crawl", false);

            // This order sets the order of every later loop over the actors.
            m_playerList.Add(m_sniper);
            m_playerList.Add(m_fighter);
            m_playerList.Add(m_tank);
            m_playerList.Add(m_engineer);

            foreach (BrawlerContainerObj player in m_playerList)
            {
                // Each actor gets its own speed, 1 divided by a random float from 4 to 7 (roughly
                // 0.14 to 0.25). It then jumps to a random frame inside its looping crawl range,
                // so the four crawl out of step rather than in unison.
                player.AnimationSpeed = 1f / cs.Blit.RNG.get(726).RandomFloat(4f, 7f);
                player.isPixelSprite = true;
                player.hasShadow = true;
                player.PlayAnimation("CrawlStart", "CrawlEnd", true);
                player.GoToFrame(cs.Blit.RNG.get(727).RandomInt(player.GetFrameFromLabel("CrawlStart"), player.GetFrameFromLabel("CrawlEnd")));
            }

            // Shadow width is shared; the vertical offsets differ per actor, from 20 for the
            // sniper up to 32 for the fighter.
            m_tank.shadowWidth = 50;
            m_fighter.shadowWidth = 50;
            m_engineer.shadowWidth = 50;
            m_sniper.shadowWidth = 50;

            m_tank.shadowYOffset = 28;
            m_fighter.shadowYOffset = 32;
            m_engineer.shadowYOffset = 28;
            m_sniper.shadowYOffset = 20;

            // base.Initialize runs before the script is built. The script refers to its steps by
            // method name as strings, so these strings have to stay in step with the method names
            // on this screen.
            base.Initialize();
            LogicSet.Begin(m_cutsceneLS);
            // Crawl for a delay of 4, stop and show the first exchange, and wait until it
            // completes. Then stand three actors up and send them left with short staggers, fade,
            // show the closing line, wait again and end. The sniper is never passed to a get-up or
            // run step.
            LogicSet.Add(new RunFunctionAction(this, "TogglePlayerCrawling", true));
            LogicSet.Add(new DelayAction(4));
            LogicSet.Add(new RunFunctionAction(this, "TogglePlayerCrawling", false));
            LogicSet.Add(new RunFunctionAction(this, "Dialogue1"));
            LogicSet.Add(new CheckDialogueCompleteAction(Game));
            LogicSet.Add(new DelayAction(.5f));
            LogicSet.Add(new RunFunctionAction(this, "GetUpPlayerAndIdle", m_tank));
            LogicSet.Add(new DelayAction(.1f));
            LogicSet.Add(new RunFunctionAction(this, "GetUpPlayerAndIdle", m_engineer));
            LogicSet.Add(new DelayAction(.15f));
            LogicSet.Add(new RunFunctionAction(this, "GetUpPlayerAndIdle", m_fighter));
            LogicSet.Add(new DelayAction(1f));
            LogicSet.Add(new RunFunctionAction(this, "RunPlayerLeft", m_fighter));
            LogicSet.Add(new DelayAction(.05f));
            LogicSet.Add(new RunFunctionAction(this, "RunPlayerLeft", m_tank));
            LogicSet.Add(new DelayAction(.1f));
            LogicSet.Add(new RunFunctionAction(this, "RunPlayerLeft", m_engineer));
            LogicSet.Add(new DelayAction(1));
            LogicSet.Add(new RunFunctionAction(this, "FadeScreen", 0.5f, 0, 1));
            LogicSet.Add(new DelayAction(2));
            LogicSet.Add(new RunFunctionAction(this, "Dialogue2"));
            LogicSet.Add(new CheckDialogueCompleteAction(Game));
            LogicSet.Add(new RunFunctionAction(this, "EndCutscene"));
            LogicSet.End();
            // Keeps the first match only; if no layer below gameLayerIndex has layerID 2,
            // m_groundLayerIndex keeps its default of 0.
            for (int i = 0; i < gameLayerIndex; i++)
            {
                LayerList layer = m_layerArray[i];

                if (layer.layerID == 2)
                {
                    m_groundLayerIndex = i;
                    break;
                }
            }
        }

        public void TogglePlayerCrawling(bool crawling)
        {
            // Only flips the flag; Update performs the movement.
            m_crawling = crawling;
        }

        public void GetUpPlayerAndIdle(BrawlerContainerObj player)
        {
            // The sniper is excluded here as well as in the script, so it keeps the pose Dialogue1
            // stopped it in.
            if (player != m_sniper)
            {
                player.AnimationSpeed = 0.05f;
                // Plays the get-up range at speed 0.05, then calls the actor's own PlayAnimation
                // by name with the Stand labels, so the looping idle begins only after the get-up.
                player.PlayAnimationThenFunction("KOGetUpStart", "KOGetUpEnd", player, "PlayAnimation", "StandStart", "StandEnd", true, false);
            }
        }

        public void RunPlayerLeft(BrawlerContainerObj player)
        {
            if (player != m_sniper)
            {
                // Every runner except the engineer is flipped horizontally before running; the
                // engineer keeps its current facing.
                if (player != m_engineer)
                    player.Flip = SpriteEffects.FlipHorizontally;

                player.PlayAnimation("RunStart", "RunEnd", true);
                // Tween.By moves X by -1000 relative to the actor's current position, linearly
                // over 5, which is 200 units per unit of time.
                Tween.By(player, 5f, Tween.EaseNone, "X", -1000);
            }
        }

        public void Dialogue1()
        {
            // Stopping every actor, the sniper included, halts the crawl animations during the
            // exchange; the script has already cleared the crawl flag just before this call.
            foreach (BrawlerContainerObj player in m_playerList)
                player.StopAnimation();

            // The queue is cleared first so no earlier line carries over. Before each line,
            // SetPortraits sets the left and right portraits in its first two arguments. It names
            // the speaker in the fourth argument for a left line or the fifth for a right line,
            // matching the Add call that follows. DisplayScreen then shows the queue for the host
            // controller.
            DialogueScreen dialogueScreen = Game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();
            dialogueScreen.SetPortraits("Portrait_FighterThink_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_FINDING_LELANTOS_1");
            dialogueScreen.SetPortraits("Portrait_FighterThink_Sprite", "Portrait_SniperAimFlip_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_FINDING_LELANTOS_2");
            dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_SniperAimFlip_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_FINDING_LELANTOS_3");
            dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_FINDING_LELANTOS_4");
            dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_EngineerRead_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_FINDING_LELANTOS_5");
            dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_FINDING_LELANTOS_6");
            dialogueScreen.SetPortraits("Portrait_TankSurprise_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_FINDING_LELANTOS_7");
            dialogueScreen.SetPortraits("Portrait_TankSurprise_Sprite", "Portrait_SniperTalk_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_FINDING_LELANTOS_8");
            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_FINDING_LELANTOS_10");
            dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_EngineerRead_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_FINDING_LELANTOS_11");
            dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_FighterThink_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_FINDING_LELANTOS_12");
            dialogueScreen.SetPortraits("Portrait_TankSurprise_Sprite", "Portrait_FighterThink_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_FINDING_LELANTOS_13");
            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        public void Dialogue2()
        {
            // Same pattern with a single left-side line; the script waits for it to complete
            // before ending.
            DialogueScreen dialogueScreen = Game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();
            dialogueScreen.SetPortraits("Portrait_SniperThink_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_FINDING_LELANTOS_16");
            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        public override void OnEnter()
        {
            base.OnEnter();
            // Starts a fade as the screen opens; its last two arguments are the reverse of the
            // FadeScreen step the script runs before Dialogue2.
            FadeScreen(1f, 1f, 0f);
        }

        public override void Update(float elapsedSeconds)
        {
            // Crawl speed is 15 units per second, so a crawl lasting 4 seconds moves each actor 60
            // units.
            if (m_crawling == true)
            {
                foreach (BrawlerContainerObj player in m_playerList)
                {
                    player.X += 15f * elapsedSeconds;
                }
            }

            // All twelve frame sounds are ticked every frame whether or not anyone is crawling;
            // each was bound to one actor and frame in Initialize.
            m_sniperCrawl.Update(elapsedSeconds);
            m_fighterCrawl.Update(elapsedSeconds);
            m_engineerCrawl.Update(elapsedSeconds);
            m_tankCrawl.Update(elapsedSeconds);
            m_sniperWalk1.Update(elapsedSeconds);
            m_sniperWalk2.Update(elapsedSeconds);
            m_engineerWalk1.Update(elapsedSeconds);
            m_engineerWalk2.Update(elapsedSeconds);
            m_tankWalk1.Update(elapsedSeconds);
            m_tankWalk2.Update(elapsedSeconds);
            m_fighterWalk1.Update(elapsedSeconds);
            m_fighterWalk2.Update(elapsedSeconds);
            base.Update(elapsedSeconds);
        }

        protected override void DrawStaticObjs(int startLayerIndex, int endLayerIndex, float elapsedSeconds, LayerList[] layers = null)
        {
            // Records how many slots the previous call left filled, then resets the count so the
            // loop at the end can null any slot this call did not refill.
            int arraySize = m_singleLayerArray_count;
            m_singleLayerArray_count = 0;
            // The target bound on entry is restored after each offscreen pass, so later drawing
            // returns to wherever the caller was rendering.
            RenderTarget2D prevRT = Camera.currentRenderTarget;
            // Heat-wave settings are applied once per call, before any layer is drawn.
            Game.shaderManager.SetHeatWaveProperties(200f, 10f, 0.001f, false);

            // With an explicit layer array, the ground layer is searched for within this call's
            // own range instead of using m_groundLayerIndex.
            if (layers != null)
            {
                int groundIndex = 0;
                for (int i = startLayerIndex; i < endLayerIndex; i++)
                {
                    LayerList layer = layers[i];

                    if (layer.layerID == 2)
                    {
                        groundIndex = i;
                        break;
                    }
                }

                // A ground layer at index 0 and no ground layer both leave groundIndex at 0, so
                // either way the whole range draws without the effect.
                if (groundIndex > 0)
                {
                    // Each layer before the ground goes alone into slot 0 and is rendered into the
                    // cleared offscreen target. That target is then drawn onto the restored target
                    // through the heat-wave shader, which is switched on for that one draw and off
                    // again so later layers are unaffected.
                    for (int i = startLayerIndex; i <= groundIndex - 1; i++)
                    {
                        LayerList innerLayer = layers[i];
                        m_singleLayerArray[0] = innerLayer;
                        m_singleLayerArray_count = 1;

                        float x = innerLayer.parallaxX;
                        float y = innerLayer.parallaxY;

                        // The wave offset is the camera's movement from its starting corner, times
                        // one minus the layer's parallax factor, as a fraction of the 960 by 540
                        // target. For example, a camera 480 units right with parallaxX 0.5 gives
                        // 240, and 240 / 960 = 0.25; a parallaxX of 1 gives 0. Zoom goes in the z
                        // component.
                        float parallaxCamX = Camera.RelTopLeftCorner.X - m_cameraStartingPos.X;
                        float parallaxCamY = Camera.RelTopLeftCorner.Y - m_cameraStartingPos.Y;

                        parallaxCamX *= 1f - x;
                        parallaxCamY *= 1f - y;

                        Vector3 offset = new Vector3(parallaxCamX / 960, parallaxCamY / 540, Camera.Zoom);

                        Game.shaderManager.globalShader.Parameters["waveOffset"].SetValue(offset);
                        Camera.GraphicsDevice.SetRenderTarget(m_heatWaveRT);
                        Camera.GraphicsDevice.Clear(Color.Transparent);
                        base.DrawStaticObjs(0, 0, elapsedSeconds, m_singleLayerArray);
                        Camera.GraphicsDevice.SetRenderTarget(prevRT);
                        Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, true);
                        Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, Game.shaderManager.globalShader);
                        Camera.Draw(m_heatWaveRT, Vector2.Zero, Color.White);
                        Camera.End();
                        Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, false);
                    }

                    // The ground layer and everything after it up to endLayerIndex draw normally.
                    if (groundIndex <= endLayerIndex)
                        base.DrawStaticObjs(groundIndex, endLayerIndex, elapsedSeconds, layers);
                }
                else
                {
                    base.DrawStaticObjs(startLayerIndex, endLayerIndex, elapsedSeconds, layers);
                }
            }
            else if (startLayerIndex <= m_groundLayerIndex)
            {
                int lastIndex = 0;

                if (endLayerIndex < m_groundLayerIndex)
                    lastIndex = endLayerIndex;
                else
                    lastIndex = m_groundLayerIndex - 1;

                for (int i = startLayerIndex; i <= lastIndex; i++)
                {
                    // Same per-layer offscreen pass and offset calculation as in the branch above.
                    LayerList layer = m_layerArray[i];
                    m_singleLayerArray[0] = layer;
                    m_singleLayerArray_count = 1;

                    float x = layer.parallaxX;
                    float y = layer.parallaxY;

                    float parallaxCamX = Camera.RelTopLeftCorner.X - m_cameraStartingPos.X;
                    float parallaxCamY = Camera.RelTopLeftCorner.Y - m_cameraStartingPos.Y;

                    parallaxCamX *= 1f - x;
                    parallaxCamY *= 1f - y;

                    Vector3 offset = new Vector3(parallaxCamX / 960, parallaxCamY / 540, Camera.Zoom);

                    Game.shaderManager.globalShader.Parameters["waveOffset"].SetValue(offset);
                    Camera.GraphicsDevice.SetRenderTarget(m_heatWaveRT);
                    Camera.GraphicsDevice.Clear(Color.Transparent);
                    base.DrawStaticObjs(0, 0, elapsedSeconds, m_singleLayerArray);
                    Camera.GraphicsDevice.SetRenderTarget(prevRT);
                    Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, true);
                    Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, Game.shaderManager.globalShader);
                    Camera.Draw(m_heatWaveRT, Vector2.Zero, Color.White);
                    Camera.End();
                    Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, false);
                }

                if (endLayerIndex >= m_groundLayerIndex)
                    base.DrawStaticObjs(m_groundLayerIndex, endLayerIndex, elapsedSeconds, layers);
            }
            else
            {
                // A range that starts after the ground layer draws normally.
                base.DrawStaticObjs(startLayerIndex, endLayerIndex, elapsedSeconds, layers);
            }

            // Slot 0 is nulled only when this call did not refill it, so the array never keeps a
            // layer from an earlier call that its count no longer covers.
            for (int i = m_singleLayerArray_count; i < arraySize; i++)
                m_singleLayerArray[i] = null;
        }

        public override void Dispose()
        {
            // Guarded by IsDisposed, so a second call does nothing. The actors are dereferenced
            // but not disposed, while the render target and every frame sound are disposed, and
            // base.Dispose runs last.
            if (!IsDisposed)
            {
                m_sniper = null;
                m_tank = null;
                m_fighter = null;
                m_engineer = null;
                m_playerList.Clear();
                m_playerList = null;
                m_heatWaveRT.Dispose();
                m_heatWaveRT = null;

                // Nulls the layer slot still held from the last draw before the array is dropped.
                for (int i = 0; i < m_singleLayerArray_count; i++)
                    m_singleLayerArray[i] = null;
                m_singleLayerArray_count = 0;
                m_singleLayerArray = null;

                m_sniperWalk1.Dispose();
                m_sniperWalk2.Dispose();
                m_sniperWalk1 = null;
                m_sniperWalk2 = null;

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

                m_sniperCrawl.Dispose();
                m_fighterCrawl.Dispose();
                m_engineerCrawl.Dispose();
                m_tankCrawl.Dispose();

                m_sniperCrawl = null;
                m_fighterCrawl = null;
                m_engineerCrawl = null;
                m_tankCrawl = null;

                base.Dispose();
            }
        }
    }
}
