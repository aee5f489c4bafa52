using JalmeVik;

namespace Brawler2D
{
    class SkipPlayerTutorialOptionsObj : OptionsObj
    {
        ClassType m_selectedClassType;

        public SkipPlayerTutorialOptionsObj(OptionsScreen parentScreen, ClassType classType) :
            base(parentScreen, "Skip Cutscene")
        {
            m_selectedClassType = classType;

            switch(classType)
            {
                case ClassType.Engineer:
                    m_titleLocString = "Skip to Engineer Tutorial";
                    break;
                case ClassType.Fighter:
                    m_titleLocString = "Skip to Fighter Tutorial";
                    break;
                case ClassType.Sniper:
                    m_titleLocString = "Skip to Sniper Tutorial";
                    break;
                case ClassType.Tank:
                    m_titleLocString = "Skip to Tank Tutorial";
                    break;
            }
        }

        public override void OnEnter()
        {
            optionsScreen.CloseOptions();

            base.OnEnter();
        }

        public override void Reset()
        {
        }
    }
}
