using System.Collections.Generic;
using JalmeVik;

namespace Brawler2D
{
    class GraphicsOptionsObj : OptionsObj
    {
        private ShowCrownSuboptionObj m_showCrownObj;

        public GraphicsOptionsObj(OptionsScreen parentScreen) : 
            base(parentScreen, "LOC_ID_OPTIONS_GRAPHICS_SETTINGS")
        {
        }

        public override IEnumerable<object> LoadContent()
        {
            ResolutionSuboptionObj resolutionObj = new ResolutionSuboptionObj(this);
            AddSuboption(resolutionObj);

            DisplayModeSuboptionObj displayModeObj = new DisplayModeSuboptionObj(this);
            AddSuboption(displayModeObj);

            DisableEffectsSuboption disableEffectsObj = new DisableEffectsSuboption(this);
            AddSuboption(disableEffectsObj);

            Reset();

            foreach (object item in base.LoadContent())
                yield return null;
        }

        public override void Reset()
        {
        }
    }
}
