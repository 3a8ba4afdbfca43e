/// <summary>
/// Contract for reporting progress on an RalroRo.Achievement as a float percentage.
/// </summary>
public interface AchievementsFactory
{
	void Report (RalroRo.Achievement achievement, float percentage);
}
