/*
 * Builds a moving base camp backdrop. Chain containers from layer 3 scroll at speeds read from
 * their Tag text. Tinted layer-4 background sprites scroll upward. Both wrap back below the zone's
 * top edge when they pass it. Each of the two boats has child 1 replaced by a rotating-sway
 * sprite, and a glowing flag is built from child 2. Update copies child 1's rotation onto child 2
 * every frame, and a timer triggers rumble-free screen shakes at random intervals while this
 * screen is current.
 */
using System.Collections.Generic;
using JalmeVik;
using cs.Blit;
using Microsoft.Xna.Framework;
using System.Globalization;

namespace Brawler2D
{
    class Camp_W04 : Camp_Base
    {
        /// <summary>
        /// Chain containers from layer 3. Their AccelerationY holds a per-second vertical speed
        /// parsed from the Tag text.
        /// </summary>
        private List<ContainerObj> m_chainList;
        private List<SpriteObj> m_bgList;
        /// <summary>
        /// Seconds until the next screen shake. It starts at 0, so the first Update triggers a
        /// shake.
        /// </summary>
        private float m_shakeTimer;

        private BrawlerContainerObj m_boat1;
        private BrawlerContainerObj m_boat2;

        public Camp_W04(GameController game) : base(game)
        {
            m_chainList = new List<ContainerObj>();
            m_bgList = new List<SpriteObj>();

            m_defaultSongType = SongType.World4_BaseCamp;
        }

        public override IEnumerable<object> LoadContent()
        {
            foreach (var item in base.LoadContent())
            {
                yield return null;
            }

            m_warmongerGenericDialogue = new Dialogue_HintAllCampsNoClue_01();
            // Set again after base loading finishes, so this song type is the one in place once
            // loading ends.
            m_defaultSongType = SongType.World4_BaseCamp;
        }

        public override void Initialize()
        {
            for (int i = 0; i < m_layerArray_count; i++)
            {
                LayerList layerList = m_layerArray[i];

                if (layerList.layerID == 3)
                {
                    for (int j = 0; j < layerList.count; j++)
                    {
                        // The 'as' cast adds null for any non-container in this layer, and the
                        // Update loop would then fail on it.
                        m_chainList.Add(layerList.values[j] as ContainerObj);
                    }
                }

                if (layerList.layerID == 4)
                {
                    for (int j = 0; j < layerList.count; j++)
                    {
                        SpriteObj spriteObj = (SpriteObj)layerList.values[j];
                        spriteObj.TextureColor = new Color(150, 150, 100);
                        m_bgList.Add(spriteObj);
                    }
                }

                for (int j = 0; j < layerList.count; j++)
                {
                    GameObj gObj = layerList.values[j];
                    Glow_SpriteObj glowObj = gObj as Glow_SpriteObj;
                    if (glowObj != null)
                    {
                        // Every glow sprite in every layer gets speed 0.4. The boat flags built
                        // below are created after this loop and keep their own random speeds.
                        glowObj.glowSpeed = 0.4f;
                    }
                }
            }

            foreach (ContainerObj containerObj in m_chainList)
            {
                // The Tag text is parsed with the game's culture, so decimal separators follow
                // Game.cultureInfo. A missing or non-numeric tag makes float.Parse throw.
                containerObj.AccelerationY = float.Parse(containerObj.Tag, NumberStyles.Any, Game.cultureInfo);
            }

            m_boat1 = GetObjByName("Boat1") as BrawlerContainerObj;
            m_boat1.forceDraw = true;

            // The mast base is swapped for a swaying sprite at the same position and the same
            // child index 1.
            SpriteObj boat1MastBase = m_boat1.GetChildAt(1) as SpriteObj;
            m_boat1.RemoveChild(boat1MastBase);
            RotateSway_SpriteObj rotateSwayObj1 = new RotateSway_SpriteObj(boat1MastBase.spriteName);
            rotateSwayObj1.Position = boat1MastBase.Position;
            rotateSwayObj1.swayAmount = RNG.get(1102).RandomFloat(8, 12);
            rotateSwayObj1.swaySpeed = RNG.get(1103).RandomFloat(1, 2);
            m_boat1.AddChildAt(1, rotateSwayObj1);

            // The flag is rebuilt as a glow sprite raised 8 units, and it is appended rather than
            // inserted at index 2.
            SpriteObj boat1Flag = m_boat1.GetChildAt(2) as SpriteObj;
            m_boat1.RemoveChild(boat1Flag);
            Glow_SpriteObj glowObj1 = new Glow_SpriteObj(boat1Flag.spriteName);
            glowObj1.Position = boat1Flag.Position;
            glowObj1.Y -= 8f;
            glowObj1.glowSpeed = RNG.get(1104).RandomFloat(1, 2);
            m_boat1.AddChild(glowObj1);

            m_boat2 = GetObjByName("Boat2") as BrawlerContainerObj;
            m_boat2.forceDraw = true;

            SpriteObj boat2MastBase = m_boat2.GetChildAt(1) as SpriteObj;
            m_boat2.RemoveChild(boat2MastBase);
            RotateSway_SpriteObj rotateSwayObj2 = new RotateSway_SpriteObj(boat2MastBase.spriteName);
            rotateSwayObj2.Position = boat2MastBase.Position;
            rotateSwayObj2.swayAmount = RNG.get(1105).RandomFloat(8, 12);
            rotateSwayObj2.swaySpeed = RNG.get(1106).RandomFloat(1, 2);
            m_boat2.AddChildAt(1, rotateSwayObj2);

            SpriteObj boat2Flag = m_boat2.GetChildAt(2) as SpriteObj;
            m_boat2.RemoveChild(boat2Flag);
            Glow_SpriteObj glowObj2 = new Glow_SpriteObj(boat2Flag.spriteName);
            glowObj2.Position = boat2Flag.Position;
            glowObj2.Y -= 8f;
            glowObj2.glowSpeed = RNG.get(1107).RandomFloat(1, 2);
            m_boat2.AddChild(glowObj2);

            // Base initialization runs after the swaps, once the layers have been scanned and the
            // boats rebuilt.
            base.Initialize();
        }

        public override void Update(float elapsedSeconds)
        {
            m_shakeTimer -= elapsedSeconds;
            if (m_shakeTimer <= 0)
            {
                // The next shake comes 4 to 8 seconds later. The timer keeps running while the
                // screen is not current, but the shake itself is skipped.
                m_shakeTimer = RNG.get(1108).RandomFloat(4, 8);
                if (Game.ScreenManager.CurrentScreen == this)
                {
                    ShakeScreenNoRumble(RNG.get(1109).RandomFloat(1, 2), Vector2.One);
                }
            }

            foreach (ContainerObj containerObj in m_chainList)
            {
                containerObj.Y += containerObj.AccelerationY * elapsedSeconds;
                // Wrap only checks the top edge. A chain above the top is moved down by twice its
                // height minus 10, so a 300-high chain jumps by 590.
                if (containerObj.Y < currentZone.zoneRect.Top)
                {
                    containerObj.Y += containerObj.Bounds.Height * 2 - 10;
                }
            }

            foreach (SpriteObj spriteObj in m_bgList)
            {
                // Background sprites rise at 800 units per second; one 1000 high that passes the
                // top is moved down by 1850.
                spriteObj.Y += -800f * elapsedSeconds;

                if (spriteObj.Y < currentZone.zoneRect.Top)
                {
                    spriteObj.Y += spriteObj.Bounds.Height * 2 - 150;
                }
            }

            // The flag (child 2) takes the mast's (child 1) current sway rotation each frame.
            m_boat1.GetChildAt(2).Rotation = m_boat1.GetChildAt(1).Rotation;
            m_boat2.GetChildAt(2).Rotation = m_boat2.GetChildAt(1).Rotation;

            base.Update(elapsedSeconds);
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_chainList.Clear();
                m_chainList = null;
                m_bgList.Clear();
                m_bgList = null;
                m_boat1 = null;
                m_boat2 = null;
                base.Dispose();
            }
        }
    }
}
