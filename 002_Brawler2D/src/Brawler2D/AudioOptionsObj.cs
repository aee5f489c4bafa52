/*
 * Builds an audio and language options category from three suboptions (music volume, sound effects
 * volume and language), then runs the base loading, and pauses the screen's lower-volume snapshot
 * while the category is open.
 */
using System.Collections.Generic;

namespace Brawler2D
{
    class AudioOptionsObj : OptionsObj
    {

        public AudioOptionsObj(OptionsScreen parentScreen)
            : base(parentScreen, "LOC_ID_OPTIONS_AUDIO_LANGUAGE")
        {
        }

        public override IEnumerable<object> LoadContent()
        {
            MusicVolSuboptionObj musicVolSuboption = new MusicVolSuboptionObj(this);
            this.AddSuboption(musicVolSuboption);

            SFXVolSuboptionObj sfxVolSuboption = new SFXVolSuboptionObj(this);
            this.AddSuboption(sfxVolSuboption);

            LanguageSuboptionObj langSuboption = new LanguageSuboptionObj(this);
            this.AddSuboption(langSuboption);


            // The base loader's steps are passed on as null yields, after the three suboptions are
            // added.
            foreach (var item in base.LoadContent()) { yield return null; }
        }

        public override void OnEnter()
        {
            // Paired with the unpause in OnExit.
            optionsScreen.PauseLowerVolSnapshot();
            base.OnEnter();
        }

        public override void OnExit()
        {
            optionsScreen.UnpauseLowerVolSnapshot();
            base.OnExit();
        }
        
        public override void Reset()
        {
        }
    }
}
