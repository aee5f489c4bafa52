/*
 * Scripted logic step that copies a stored flag into the arena screen's disableAutoIntensity field
 * when executed, then hands control to the next action with ExecuteNext. Clone shares the same
 * screen reference, and Dispose drops it.
 */
using JalmeVik;
namespace Brawler2D
{
	public class DisableMusicAutoIntensityAction : LogicAction
	{
		private ArenaScreen m_arenaScreen;
		private bool m_disableAutoIntensity;
		public DisableMusicAutoIntensityAction(ArenaScreen arenaScreen, bool disableAutoIntensity) : base("Disable Music Auto Intensity Action")
		{
			m_arenaScreen = arenaScreen;
			m_disableAutoIntensity = disableAutoIntensity;
		}
		protected override void Execute()
		{
			m_arenaScreen.disableAutoIntensity = m_disableAutoIntensity;
			ExecuteNext();
		}
		public override object Clone()
		{
			return new DisableMusicAutoIntensityAction(m_arenaScreen, m_disableAutoIntensity);
		}
		public override void Dispose()
		{
			if (!base.IsDisposed)
			{
				m_arenaScreen = null;
				base.Dispose();
			}
		}
	}
}
