/*
 * Scripted logic step that turns one zone effect on or off in an arena zone according to a stored
 * flag, then calls ExecuteNext so the chain continues. Clone builds an action for the same zone,
 * effect and flag, and Dispose releases the zone reference.
 */
using JalmeVik;
namespace Brawler2D
{
	public class ToggleZoneEffectAction : LogicAction
	{
		private ArenaZone m_arenaZone;
		private bool m_enableState;
		private ZoneEffectType m_zoneEffect;
		public ToggleZoneEffectAction(ArenaZone arenaZone, ZoneEffectType zoneEffect, bool enableState) : base("Enable/Disable Zone Effect")
		{
			m_arenaZone = arenaZone;
			m_enableState = enableState;
			m_zoneEffect = zoneEffect;
		}
		protected override void Execute()
		{
			if (m_enableState)
			{
				m_arenaZone.EnableZoneEffect(m_zoneEffect);
			}
			else
			{
				m_arenaZone.DisableZoneEffect(m_zoneEffect);
			}
			ExecuteNext();
		}
		public override object Clone()
		{
			return new ToggleZoneEffectAction(m_arenaZone, m_zoneEffect, m_enableState);
		}
		public override void Dispose()
		{
			if (!base.IsDisposed)
			{
				m_arenaZone = null;
				base.Dispose();
			}
		}
	}
}
