/*
 * Scripted logic step that passes its stored achievement to AchievementHelper.TriggerAchievement,
 * then continues the chain with ExecuteNext. Clone makes a copy with the same achievement.
 */
using JalmeVik;
using System;
namespace Brawler2D
{
	public class TriggerAchievementAction : LogicAction
	{
		private AchievementType m_achievement;
		public TriggerAchievementAction(AchievementType achievement) : base("Trigger Achievement Action")
		{
			m_achievement = achievement;
		}
		protected override void Execute()
		{
			AchievementHelper.TriggerAchievement(m_achievement);
			ExecuteNext();
		}
		public override object Clone()
		{
			return new TriggerAchievementAction(m_achievement);
		}
	}
}
