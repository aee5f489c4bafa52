namespace Brawler2D
{
    public class StageEV
    {
        // The state from which a stage counts as completed (beaten as a guest online or at home)
        public const StageState COMPLETE_4_STAR = StageState.OnlineBeaten;
    }
}
