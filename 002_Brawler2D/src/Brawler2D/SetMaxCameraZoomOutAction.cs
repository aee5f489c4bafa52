/*
 * Scripted logic step that writes a stored value into the arena screen's MaxCameraZoomOut when
 * executed, then continues the chain with ExecuteNext. Clone reuses the same screen and value, and
 * Dispose clears the screen reference.
 */
using JalmeVik;
namespace Brawler2D
{
	public class SetMaxCameraZoomOutAction : LogicAction
	{
		private ArenaScreen m_arenaScreen;
		private float m_maxZoomOut;
		public SetMaxCameraZoomOutAction(ArenaScreen arenaScreen, float maxZoomOut) : base("Set Max Camera Zoom Out Action")
		{
			m_arenaScreen = arenaScreen;
			m_maxZoomOut = maxZoomOut;
		}
		protected override void Execute()
		{
			m_arenaScreen.MaxCameraZoomOut = m_maxZoomOut;
			ExecuteNext();
		}
		public override object Clone()
		{
			return new SetMaxCameraZoomOutAction(m_arenaScreen, m_maxZoomOut);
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
