using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Microsoft.Xna.Framework.Content;

namespace Brawler2D
{
    /// <summary>
    /// Makes the screen that a level name names (the Brawler2D class of that name, or the plain screen of its kind when
    /// the level has no class of its own), finds level files, and lists the stages that the world maps lead to.
    /// A level file is XML (see ParseLevelDataHelper); the game's are Content/Levels/Compiled/NAME.xml.
    /// </summary>
    public static class LevelParser
    {
        public enum ParsingFlag
        {
            None,
            SpritesAndCollHullsOnly,
            AllButSpritesAndCollHulls
        }

        /// <summary>
        /// What ParseLevelData takes from a file: everything, or (for a level built on a template level) only the
        /// template's layers, sprites and collision hulls, then only the rest from the level's own file.
        /// </summary>
        public static ParsingFlag parsingFlag = ParsingFlag.None;

        public static ArenaScreen getArena(string levelName, GameController game)
        {
            return (ArenaScreen)CreateScreen(levelName, typeof(ArenaScreen), game);
        }

        public static CutsceneScreen getCutscene(string levelName, GameController game)
        {
            return (CutsceneScreen)CreateScreen(levelName, typeof(CutsceneScreen), game);
        }

        public static MapScreen getMapScreen(string levelName, GameController game)
        {
            return (MapScreen)CreateScreen(levelName, typeof(MapScreen), game);
        }

        private static BrawlerGameScreen CreateScreen(string levelName, Type screenType, GameController game)
        {
            Type levelType = typeof(LevelParser).Assembly.GetType("Brawler2D." + Path.GetFileNameWithoutExtension(levelName));
            return (BrawlerGameScreen)Activator.CreateInstance(levelType ?? screenType, game);
        }

        /// <summary>The root of a level file: with a content manager the level of that name, without one the file at that path.</summary>
        public static XElement LoadLevel(string file, ContentManager content)
        {
            if (content != null)
            {
                file = Path.Combine(LevelDirectory(content), file + ".xml");
            }
            return XDocument.Load(file).Root;
        }

        /// <summary>Every stage that the zones of these maps lead to, once each, in the order the maps name them.</summary>
        public static List<string> ParseMapLevelNames(ContentManager content, List<string> mapNameList)
        {
            List<string> stageNames = new List<string>();
            foreach (string mapName in mapNameList)
            {
                AddMapLevelNames(LoadLevel(mapName, content), stageNames);
            }
            return stageNames;
        }

        /// <summary>
        /// As ParseMapLevelNames for every map in the level folder, a step at a time: yields each stage name as it is
        /// found and null after each map.
        /// </summary>
        public static IEnumerable<string> ParseMapLevelNamesCoro(ContentManager content)
        {
            List<string> stageNames = new List<string>();
            foreach (string file in Directory.GetFiles(LevelDirectory(content), "*.xml"))
            {
                if (!Path.GetFileName(file).Contains("Map_"))
                    continue;

                int found = stageNames.Count;
                AddMapLevelNames(LoadLevel(file, null), stageNames);
                for (int i = found; i < stageNames.Count; i++)
                {
                    yield return stageNames[i];
                }
                yield return null;
            }
        }

        private static void AddMapLevelNames(XElement level, List<string> stageNames)
        {
            foreach (XElement zone in level.Elements("MapZone"))
            {
                foreach (string stageName in CodeParser.g.ParseMapLevelNames(zone.Value))
                {
                    if (!stageNames.Contains(stageName))
                        stageNames.Add(stageName);
                }
            }
        }

        private static string LevelDirectory(ContentManager content)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, content.RootDirectory, "Levels", "Compiled");
        }
    }
}
