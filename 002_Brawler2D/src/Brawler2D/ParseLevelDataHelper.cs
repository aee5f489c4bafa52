using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using SpriteSystem2;

namespace Brawler2D
{
    /// <summary>
    /// Fills a screen from its level file, a step at a time. The file is XML; numbers use '.', colours are "r,g,b[,a]":
    /// <code>
    /// &lt;Level&gt;
    ///   &lt;Spritesheet path="Art//Misc//CutsceneSpritesheet"/&gt;   a sheet that the level's sprites come from, unloaded with the screen
    ///   &lt;Start X="480" Y="400"/&gt;     where the players (arena), the camera (cutscene) or the map cursor start
    ///   &lt;Layer layerName="31|Clouds" parallaxX="0.5" parallaxY="0" scrollSpeedX="0" scrollSpeedY="0" sortLayer="false"
    ///          layerOverlay="255,255,255" applyGaussianBlur="false" addToGameLayer="false" gameLayer="false"&gt;
    ///     &lt;BrawlerSpriteObj sprite="Cloud_Sprite" X="10" Y="20" Name="Cloud1"/&gt;   any class with a sprite-name constructor
    ///     &lt;Enemy type="Enemy_Cat_Basic" X="10" Y="20" Tag="GoCat"/&gt;   an enemy drawn on this layer
    ///   &lt;/Layer&gt;
    ///   &lt;CollHull X="0" Y="500" Width="960" Height="40" jumpable="true"/&gt;
    ///   &lt;GlobalZone X Y Width Height innerZonePercent="1" axisLock="Centre" hookToNavMesh="false" maxCameraZoomOut="1" tag=""&gt;code&lt;/GlobalZone&gt;
    ///   &lt;ArenaZone ... name=""&gt;code&lt;/ArenaZone&gt;   &lt;MapZone X Y Width Height tag=""&gt;code&lt;/MapZone&gt;
    ///   &lt;Marker Name="0" X="100" Y="400"/&gt;
    ///   &lt;TransitionZone Tag="A" transitionType="LeavesRight" isJumpTransition="false" X Y Width Height/&gt;
    ///   &lt;Trigger Tag="StartArena" triggerType="Normal" isArenaTrigger="true" X Y Width Height/&gt;
    ///   &lt;Enemy type="Enemy_BlackMask_Basic" X="300" Y="420" level="1" Tag=""/&gt;
    /// &lt;/Level&gt;
    /// </code>
    /// Besides Width, Height, sprite and type, an object's attributes set its public properties of those names.
    /// A zone's text is its script (CodeParser), run once every object is in its zone. Arena screens sort markers,
    /// transition zones, triggers, hulls and enemies into their zones themselves; other screens put each marker in the
    /// zone it lies in.
    /// </summary>
    public static class ParseLevelDataHelper
    {
        public static IEnumerable<object> ParseLevelData(GameController game, BrawlerGameScreen screen, string file, ContentManager content)
        {
            XElement level = LevelParser.LoadLevel(file, content);
            bool parseSprites = LevelParser.parsingFlag != LevelParser.ParsingFlag.AllButSpritesAndCollHulls;
            bool parseRest = LevelParser.parsingFlag != LevelParser.ParsingFlag.SpritesAndCollHullsOnly;

            ArenaScreen arenaScreen = screen as ArenaScreen;
            CutsceneScreen cutsceneScreen = screen as CutsceneScreen;
            MapScreen mapScreen = screen as MapScreen;
            List<KeyValuePair<object, string>> zoneScripts = new List<KeyValuePair<object, string>>();
            List<MarkerObj> markers = new List<MarkerObj>();

            foreach (XElement e in level.Elements())
            {
                string kind = e.Name.LocalName;
                bool isSprites = kind == "Layer" || kind == "CollHull" || kind == "Spritesheet";
                if (isSprites ? !parseSprites : !parseRest)
                    continue;

                switch (kind)
                {
                    case "Spritesheet":
                        foreach (object o in SpriteLibrary.LoadSpritesheetCoro(game.disposableContent, Text(e, "path")))
                            yield return null;
                        game.ScreenManager.AddLoadedSpritesheetPath(Text(e, "path"));
                        break;
                    case "Layer":
                        screen.AddLayer(Text(e, "layerName"), Float(e, "parallaxX", 0), Float(e, "parallaxY", 0), Float(e, "scrollSpeedX", 0),
                            Float(e, "scrollSpeedY", 0), Bool(e, "sortLayer"), e.Attribute("layerOverlay") == null ? Color.White : ParseColour(e.Attribute("layerOverlay").Value),
                            Bool(e, "applyGaussianBlur"), Bool(e, "addToGameLayer"), true);
                        int layerIndex = screen.layerCount - 1;
                        if (Bool(e, "gameLayer"))
                            screen.gameLayerIndex = layerIndex;
                        foreach (XElement o in e.Elements())
                        {
                            GameObj obj;
                            if (o.Name.LocalName == "Enemy")
                            {
                                EnemyObj layerEnemy = game.EnemyManager.CreateEnemyObj((EnemyType)Enum.Parse(typeof(EnemyType), Text(o, "type")));
                                game.EnemyManager.AddEnemy(layerEnemy);
                                obj = layerEnemy;
                            }
                            else
                            {
                                Type type = typeof(ParseLevelDataHelper).Assembly.GetType("Brawler2D." + o.Name.LocalName);
                                obj = (GameObj)Activator.CreateInstance(type, Text(o, "sprite"));
                            }
                            Apply(obj, o);
                            screen.AddGameObj(obj, layerIndex);
                            yield return null;
                        }
                        break;
                    case "CollHull":
                        BrawlerCollHullObj hull = new BrawlerCollHullObj(Int(e, "Width"), Int(e, "Height"));
                        Apply(hull, e);
                        screen.AddCollHull(hull);
                        arenaScreen?.AddObjToArenaZone(hull);
                        break;
                    case "Start":
                        Vector2 start = new Vector2(Float(e, "X", 0), Float(e, "Y", 0));
                        if (arenaScreen != null)
                            arenaScreen.playerStartingPos = start;
                        else if (cutsceneScreen != null)
                            cutsceneScreen.cameraStartPos = start;
                        else
                            mapScreen.startingPos = start;
                        break;
                    case "GlobalZone":
                    case "ArenaZone":
                    case "MapZone":
                        zoneScripts.Add(new KeyValuePair<object, string>(AddZone(screen, kind, e), e.Value));
                        break;
                    case "Marker":
                        MarkerObj marker = new MarkerObj();
                        Apply(marker, e);
                        if (arenaScreen != null)
                            arenaScreen.AddObjToArenaZone(marker);
                        else
                            markers.Add(marker);
                        break;
                    case "TransitionZone":
                        TransitionZone transitionZone = new TransitionZone(Int(e, "Width"), Int(e, "Height"));
                        Apply(transitionZone, e);
                        arenaScreen?.AddObjToArenaZone(transitionZone);
                        break;
                    case "Trigger":
                        TriggerObj trigger = new TriggerObj(game, Int(e, "Width"), Int(e, "Height"));
                        Apply(trigger, e);
                        arenaScreen?.AddObjToArenaZone(trigger);
                        break;
                    case "Enemy":
                        EnemyObj enemy = game.EnemyManager.CreateEnemyObj((EnemyType)Enum.Parse(typeof(EnemyType), Text(e, "type")));
                        Apply(enemy, e);
                        game.EnemyManager.AddEnemy(enemy);
                        arenaScreen?.AddObjToArenaZone(enemy);
                        break;
                }
                yield return null;
            }

            if (!parseRest)
                yield break;

            if (arenaScreen != null)
            {
                foreach (object o in arenaScreen.SortZoneObjects())
                    yield return null;
            }
            else
            {
                List<ArenaZone> zones = cutsceneScreen != null ? cutsceneScreen.arenaZoneList : mapScreen.arenaZoneList;
                foreach (MarkerObj marker in markers)
                {
                    foreach (ArenaZone zone in zones)
                    {
                        if (zone.zoneRect.Contains(marker.Position))
                            zone.AddMarkerObj(marker);
                    }
                }
            }

            CodeParser.g.ResetVariables(game);
            foreach (KeyValuePair<object, string> zoneScript in zoneScripts)
            {
                foreach (object o in CodeParser.g.ParseCode(zoneScript.Value, game, screen, zoneScript.Key))
                    yield return null;
            }
        }

        private static object AddZone(BrawlerGameScreen screen, string kind, XElement e)
        {
            float x = Float(e, "X", 0), y = Float(e, "Y", 0), width = Float(e, "Width", 0), height = Float(e, "Height", 0);
            float innerZonePercent = Float(e, "innerZonePercent", 1);
            AxisLock axisLock = e.Attribute("axisLock") == null ? AxisLock.Centre : (AxisLock)Enum.Parse(typeof(AxisLock), e.Attribute("axisLock").Value);
            string tag = Text(e, "tag");

            MapScreen mapScreen = screen as MapScreen;
            if (mapScreen != null)
            {
                return kind == "MapZone" ? (object)mapScreen.AddMapZone(x, y, width, height, tag) : mapScreen.AddArenaZone(x, y, width, height, tag);
            }
            ArenaScreen arenaScreen = screen as ArenaScreen;
            if (arenaScreen == null)
            {
                return ((CutsceneScreen)screen).AddZone(x, y, width, height, innerZonePercent, axisLock);
            }
            if (kind == "GlobalZone")
            {
                return arenaScreen.AddGlobalZone(x, y, width, height, innerZonePercent, axisLock, Bool(e, "hookToNavMesh"), Float(e, "maxCameraZoomOut", 1), tag);
            }
            return arenaScreen.AddArenaZone(x, y, width, height, innerZonePercent, axisLock, Text(e, "name"), Bool(e, "hookToNavMesh"), Float(e, "maxCameraZoomOut", 1), tag);
        }

        /// <summary>Sets each public property or field named by an attribute (but Width, Height, sprite and type) to its value.</summary>
        private static void Apply(object obj, XElement e)
        {
            foreach (XAttribute attribute in e.Attributes())
            {
                string name = attribute.Name.LocalName;
                if (name == "Width" || name == "Height" || name == "sprite" || name == "type")
                    continue;

                for (Type t = obj.GetType(); t != null; t = t.BaseType)
                {
                    PropertyInfo property = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                    if (property != null && property.CanWrite)
                    {
                        property.SetValue(obj, ParseValue(attribute.Value, property.PropertyType));
                        break;
                    }
                    FieldInfo field = t.GetField(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                    if (field != null)
                    {
                        field.SetValue(obj, ParseValue(attribute.Value, field.FieldType));
                        break;
                    }
                }
            }
        }

        private static object ParseValue(string value, Type type)
        {
            if (type.IsEnum)
                return Enum.Parse(type, value);
            if (type == typeof(Color))
                return ParseColour(value);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private static Color ParseColour(string value)
        {
            string[] parts = value.Split(',');
            return new Color(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]), parts.Length > 3 ? int.Parse(parts[3]) : 255);
        }

        private static string Text(XElement e, string name)
        {
            XAttribute attribute = e.Attribute(name);
            return attribute == null ? "" : attribute.Value;
        }

        private static float Float(XElement e, string name, float value)
        {
            XAttribute attribute = e.Attribute(name);
            return attribute == null ? value : float.Parse(attribute.Value, CultureInfo.InvariantCulture);
        }

        private static int Int(XElement e, string name)
        {
            return (int)Float(e, name, 0);
        }

        private static bool Bool(XElement e, string name)
        {
            XAttribute attribute = e.Attribute(name);
            return attribute != null && bool.Parse(attribute.Value);
        }
    }
}
