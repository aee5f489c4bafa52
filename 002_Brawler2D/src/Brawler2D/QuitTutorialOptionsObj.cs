using System.Collections.Generic;
using JalmeVik;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    internal class QuitTutorialOptionsObj : OptionsObj
    {
        private OptionsDialogObj m_dialogObj;

        public QuitTutorialOptionsObj(OptionsScreen parentScreen) : 
            base(parentScreen, "LOC_ID_OPTIONS_QUIT_TUTORIAL")
        {
        }

        public override IEnumerable<object> LoadContent()
        {
            m_dialogObj = new OptionsDialogObj(m_parentScreen.Game);
            foreach (object item in m_dialogObj.LoadContent())
                yield return null;

            m_dialogObj.SetDialogText("LOC_ID_OPTIONS_QUIT_TUTORIAL_CONFIRM");
            m_dialogObj.SetConfirm("LOC_ID_GENERAL_YES", QuitTutorial);
            m_dialogObj.SetCancel("LOC_ID_GENERAL_NO", Cancel);
            m_dialogObj.Position = new Vector2(480, 240);
            m_dialogObj.forceDraw = true;
            foreach (object item in base.LoadContent())
                yield return null;
        }

        public override void OnEnter()
        {
            m_dialogObj.Display();
            base.OnEnter();
        }

        public override void HandleInput(BrawlerMap inputMap)
        {
            m_dialogObj.HandleInput(inputMap);
        }

        public void Cancel()
        {
            optionsScreen.DeselectAllOptionsObjs();
        }

        public void QuitTutorial()
        {
            optionsScreen.Game.ScreenManager.LoadScreen(ScreenType.Title, "", 0);
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            base.Draw(camera, elapsedSeconds);

            if (isSelected == true)
            {
                m_dialogObj.Draw(camera, elapsedSeconds);
            }
        }

        public override void Reset()
        {
        }
    }
}
