/*
 * A chained logic action that writes its stage name into the arena screen's stageToLoad when run,
 * then continues at once to the next action. Clone builds a copy with the same game and stage
 * name.
 */
using System;
using Microsoft.Xna.Framework;
using JalmeVik;

namespace Brawler2D
{
	public class SetStageToLoadAction : LogicAction
	{
		private string m_stageName;
		private GameController m_game;

		public SetStageToLoadAction(GameController game, string stageName) : base("Set Stage To Load Action")
		{
			m_game = game;
			m_stageName = stageName;
		}

		protected override void Execute()
		{
			m_game.ScreenManager.arenaScreen.stageToLoad = m_stageName;

			this.ExecuteNext();
		}

		public override object Clone()
		{
			return new SetStageToLoadAction(m_game, m_stageName);
		}

		public override void Dispose()
		{
			if (this.IsDisposed == false)
			{
				m_game = null;

				base.Dispose();
			}
		}
	}
}
