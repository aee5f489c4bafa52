namespace Brawler2D
{
    /// <summary>
    /// Layer ids that screens look layers up by, for layers that a level file names by one of these names (LayerList.getLayerID);
    /// other layers take the number their name starts with.
    /// </summary>
    public enum WorldLayer
    {
        Ground = 100,
        Game = 101,
        GameAbove_1 = 102,
        WorldFX = 103,
        TankCutscene = 104,
        TankCutsceneFX = 105
    }
}
