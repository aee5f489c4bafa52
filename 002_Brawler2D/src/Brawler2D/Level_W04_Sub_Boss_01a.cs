/*
 * Drives a shared arena screen whose scenery keeps scrolling upwards while the sky slowly darkens
 * and the screen shakes at random intervals. Initialize finds named objects and layer contents,
 * swaps two boat children for animated lantern sprites, and reads each chain's vertical speed from
 * its Tag string. Update moves chains and background sprites by their speeds and wraps any that
 * rise above the current zone's top back down, giving an endless scroll. Draw copies the lantern's
 * rotation onto its light each frame. The small subclasses at the end differ only in the song they
 * set.
 */
using System.Collections.Generic;
using System.Linq;
using JalmeVik;
using cs.Blit;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    class StygianArenaScreen : ArenaScreen
    {
        protected string m_templateLevel = "Level_W04_Template";
        public string templateLevel
        {
            get
            {
                return m_templateLevel;
            }
        }

        BrawlerContainerObj m_boat;
        Glow_SpriteObj m_lanternLight;
        RotateSway_SpriteObj m_lantern;

        List<ContainerObj> m_chainList;
        ContainerObj m_foregroundChain1;
        ContainerObj m_foregroundChain2;

        List<SpriteObj> m_bgList;

        /// <summary>
        /// Seconds until the next random shake; as a field it starts at 0, so the first Update
        /// shakes at once.
        /// </summary>
        float m_shakeTimer;

        BrawlerSpriteObj m_skyDarkness1;
        BrawlerSpriteObj m_skyDarkness2;

        public StygianArenaScreen(GameController game)
            : base(game)
        {
            m_chainList = new List<ContainerObj>();
            m_bgList = new List<SpriteObj>();
        }

        public override void Initialize()
        {
            Game.shaderManager.SetHeatWaveProperties(200, 5, 0.001f, true);

            // The named objects looked up here must exist in the level, or the as cast yields null
            // and the following line throws.
            m_skyDarkness1 = GetObjByName("SkyDarkness1") as BrawlerSpriteObj;
            m_skyDarkness1.TextureColor = Color.Black;
            m_skyDarkness1.Opacity = 0f;

            m_skyDarkness2 = GetObjByName("SkyDarkness2") as BrawlerSpriteObj;
            m_skyDarkness2.TextureColor = Color.Black;
            m_skyDarkness2.Opacity = 0f;

            // Layer 3 objects become scrolling chains and layer 4 sprites become scrolling
            // backgrounds tinted (150, 150, 100); any Glow_SpriteObj on any layer gets glow speed
            // 0.4.
            for (int i = 0; i < m_layerArray_count; i++)
            {
                LayerList ll = m_layerArray[i];

                if (ll.layerID == 3)
                {
                    for (int k = 0; k < ll.count; k++)
                    {
                        m_chainList.Add(ll.values[k] as ContainerObj);
                    }
                }

                if (ll.layerID == 4)
                {
                    for (int k = 0; k < ll.count; k++)
                    {
                        SpriteObj bg = ll.values[k] as SpriteObj;
                        bg.TextureColor = new Color(150, 150, 100);
                        m_bgList.Add(bg);
                    }
                }

                for (int k = 0; k < ll.count; k++)
                {
                    GameObj go = ll.values[k];

                    if (go is Glow_SpriteObj)
                    {
                        Glow_SpriteObj glower = go as Glow_SpriteObj;
                        glower.glowSpeed = 0.4f;
                    }
                }
            }

            m_foregroundChain1 = GetObjByName("FGChain1") as ContainerObj;
            m_foregroundChain2 = GetObjByName("FGChain2") as ContainerObj;

            m_boat = GetObjByName("Boat") as BrawlerContainerObj;

            // The boat's child at index 1 is replaced by a swaying copy inserted at the same
            // index, keeping its place among the other children.
            SpriteObj lanternSpr = m_boat.GetChildAt(1) as SpriteObj;
            m_lantern = new RotateSway_SpriteObj(lanternSpr.spriteName);
            m_lantern.Position = lanternSpr.Position;
            m_lantern.swayAmount = 10f;
            m_lantern.swaySpeed = 2f;
            m_boat.RemoveChild(lanternSpr);
            m_boat.AddChildAt(1, m_lantern);

            SpriteObj lanternLightSpr = m_boat.GetChildAt(2) as SpriteObj;
            // The light is rebuilt as a glowing sprite raised 8 px with its own glow speed of 2;
            // it is created after the layer loop, so the 0.4 setting there does not touch it.
            m_lanternLight = new Glow_SpriteObj(lanternLightSpr.spriteName);
            m_lanternLight.Position = lanternLightSpr.Position;
            m_lanternLight.Y -= 8;
            m_lanternLight.glowSpeed = 2;
            m_boat.RemoveChild(lanternLightSpr);
            m_boat.AddChild(m_lanternLight);

            foreach (ContainerObj chainObj in m_chainList)
            {
                // Tags are parsed with the game's culture, so a Tag that is not a number for that
                // culture makes Parse throw during Initialize.
                chainObj.AccelerationY = float.Parse(chainObj.Tag, System.Globalization.NumberStyles.Any, Game.cultureInfo);
            }

            m_foregroundChain1.AccelerationY = float.Parse(m_foregroundChain1.Tag, System.Globalization.NumberStyles.Any, Game.cultureInfo);
            m_foregroundChain2.AccelerationY = float.Parse(m_foregroundChain2.Tag, System.Globalization.NumberStyles.Any, Game.cultureInfo);


            base.Initialize();
        }

        public override void Update(float elapsedSeconds)
        {
            m_shakeTimer -= elapsedSeconds;

            if (m_shakeTimer <= 0)
            {
                // Next shake comes 4 to 8 s later, with a random strength between 1 and 2.
                m_shakeTimer = RNG.get(1119).RandomFloat(4, 8);
                ShakeScreen(RNG.get(1120).RandomFloat(1, 2), Vector2.One);
            }

            foreach (ContainerObj chainObj in m_chainList)
            {
                chainObj.Y += chainObj.AccelerationY * elapsedSeconds;

                // Only the top edge is checked, so only negative speeds ever wrap; e.g. a chain
                // 100 px tall that rises past the top is moved down by 100 * 2 - 10 = 190.
                if (chainObj.Y < currentZone.zoneRect.Top)
                {
                    chainObj.Y += chainObj.Bounds.Height * 2 - 10;
                }
            }

            foreach (SpriteObj bgObj in m_bgList)
            {
                // Backgrounds always rise at 800 px/s regardless of any Tag; a 600 px tall sprite
                // wraps down by 600 * 2 - 150 = 1050.
                bgObj.Y += -800 * elapsedSeconds;

                if (bgObj.Y < currentZone.zoneRect.Top)
                {
                    bgObj.Y += bgObj.Bounds.Height * 2 - 150;
                }
            }

            m_foregroundChain1.Y += m_foregroundChain1.AccelerationY * elapsedSeconds;

            if (m_foregroundChain1.Y < currentZone.zoneRect.Top)
            {
                m_foregroundChain1.Y += m_foregroundChain1.Bounds.Height * 2 - 60;
            }

            m_foregroundChain2.Y += m_foregroundChain2.AccelerationY * elapsedSeconds;

            if (m_foregroundChain2.Y < currentZone.zoneRect.Top)
            {
                m_foregroundChain2.Y += m_foregroundChain2.Bounds.Height * 2 - 60;
            }

            // Reaching the caps takes about 120 s (0.6 / 0.005) for the first overlay and 140 s
            // (0.35 / 0.0025) for the second; the last step may pass the cap slightly.
            if (m_skyDarkness1.Opacity < 0.6f)
            {
                m_skyDarkness1.Opacity += 0.005f * elapsedSeconds;
            }

            if (m_skyDarkness2.Opacity < 0.35f)
            {
                m_skyDarkness2.Opacity += 0.0025f * elapsedSeconds;
            }

            base.Update(elapsedSeconds);
        }

        public override void Draw(float elapsedSeconds)
        {
            // The light takes the swaying lantern's rotation every frame so both tilt together.
            m_lanternLight.Rotation = m_lantern.Rotation;

            base.Draw(elapsedSeconds);
        }

        public override void Dispose()
        {
            // Only drops references without disposing the objects, then hands off to the base
            // class.
            if (!IsDisposed)
            {
                m_boat = null;
                m_lanternLight = null;
                m_lantern = null;

                for (int i = 0; i < m_chainList.Count; i++)
                {
                    m_chainList[i] = null;
                }
                m_chainList.Clear();
                m_chainList = null;

                m_foregroundChain1 = null;
                m_foregroundChain2 = null;

                for (int i = 0; i < m_bgList.Count; i++)
                {
                    m_bgList[i] = null;
                }
                m_bgList.Clear();
                m_bgList = null;

                m_skyDarkness1 = null;
                m_skyDarkness2 = null;

                base.Dispose();
            }
        }
    }

    /// <summary>
    /// Each screen below only picks its default song; all scenery behaviour comes from
    /// StygianArenaScreen.
    /// </summary>
    class Level_W04_SubBoss_01a : StygianArenaScreen
    {
        public Level_W04_SubBoss_01a(GameController game)
            : base(game)
        {
            this.m_defaultSongType = SongType.World4_MainB;
        }
    }

    class Level_W04_SubBoss_07a : StygianArenaScreen
    {
        public Level_W04_SubBoss_07a(GameController game)
            : base(game)
        {
            this.m_defaultSongType = SongType.World4_MainB;
        }
    }

    class Level_W04_SubBoss_05a : StygianArenaScreen
    {
        public Level_W04_SubBoss_05a(GameController game)
            : base(game)
        {
            this.m_defaultSongType = SongType.World4_MainA;
        }
    }

    class Level_W04_SubBoss_04a : StygianArenaScreen
    {
        public Level_W04_SubBoss_04a(GameController game)
            : base(game)
        {
            this.m_defaultSongType = SongType.World4_MainB;
        }
    }

    class Level_W04_SubBoss_02a : StygianArenaScreen
    {
        public Level_W04_SubBoss_02a(GameController game)
            : base(game)
        {
            this.m_defaultSongType = SongType.World4_MainA;
        }
    }

    class Level_W04_SubBoss_00a : StygianArenaScreen
    {
        public Level_W04_SubBoss_00a(GameController game)
            : base(game)
        {
            this.m_defaultSongType = SongType.World4_MainA_IntA;
        }
    }
}
