/*
 * Tracks which level numbers the user has completed, keeps them as a comma-separated string under
 * one Pref key, and posts an achievement the first time each level is completed. Init must run
 * before LevelComplete, because it supplies the Pref used for saving and loads earlier progress.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CommonB;
using Assets.Common.IKP.Scripts;

public class IKPHandler
{
    private const string PREF_LEVEL_COMPLETE = "ikp.boat.level_complete";
    private const string LEVEL_COMPLETE = "level_complete";

    private Pref pref;
    private HashSet<int> completeLevels = new HashSet<int>();
    public static IKPHandler Instance = new IKPHandler();


    public void Init(Pref pref)
    {
        this.pref = pref;
        LoadProgress();
    }

    public void LevelComplete(int levelNumber)
    {
        // Nothing is recorded for an invalid user, either locally or remotely.
        if (!IKP.Instance.UserIsValid()) return;
        if (!completeLevels.Contains(levelNumber))
        {
            completeLevels.Add(levelNumber);
            SaveProgress();
            IKP.PostAchievements(LEVEL_COMPLETE, levelNumber);
        }
    }

    private void LoadProgress()
    {
        var prefLevelCompleted = pref.GetString(PREF_LEVEL_COMPLETE, string.Empty);
        // An empty stored value splits into one empty entry, which TryParse rejects, so no levels
        // load. Non-numeric entries are skipped the same way.
        var splitted = prefLevelCompleted.Split(',');
        foreach (string s in splitted)
        {
            int levelNumber;
            if (int.TryParse(s, out levelNumber))
            {
                completeLevels.Add(levelNumber);
            }
        }
    }

    private void SaveProgress()
    {
        // For example, levels {2, 5} are stored as "2,5", in HashSet enumeration order.
        var prefLevelCompleted = string.Join(",", completeLevels.Select(number => number.ToString()).ToArray());
        pref.SetString(PREF_LEVEL_COMPLETE, prefLevelCompleted);
        pref.Save();
    }
}
