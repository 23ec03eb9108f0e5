// Stand-in for the achievement service (Game Center), not rebuilt: a report is printed.
using System;

public static class GameCenter
{
    public static void ReportAchievement(string achievementId)
    {
        Console.WriteLine("achievement: " + achievementId);
    }
}
