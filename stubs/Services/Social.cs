// Stand-in for the sign-in and achievements service (not rebuilt): it prints what it is asked.
using UnityEngine;

public class SocialPlatformManager
{
	public static readonly SocialPlatformManager Instance = new SocialPlatformManager();

	public void ReportAchievementProgress(int achievementIndex, double progress)
	{
		Host.Print("achievement " + achievementIndex + ": " + progress + "%");
	}

	public void checkIfLowerThanCurrentAcheivementValueThenReport(int achievementGroupId, long value)
	{
		Host.Print("achievement group " + achievementGroupId + ": " + value);
	}

	public void ReportScore(string leaderboardId, long score)
	{
		Host.Print("leaderboard " + leaderboardId + ": " + score);
	}

	public void ShowAchivements() { Host.Print("show achievements"); }
	public void ShowLeaderBoard() { Host.Print("show leaderboard"); }
}
