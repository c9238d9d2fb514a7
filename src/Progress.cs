/*
 * Stores game progress in PlayerPrefs and caches total score and stars. Init seeds default keys on
 * first launch, guarded by the "started" flag, then rebuilds the per-stage star list and the score
 * total. SaveLevel writes one level's results and rebuilds the same totals. Level data uses keys
 * built as "stage_" + stage + "_" + field + level, read back through LoadLevel. Most static
 * properties wrap a single PlayerPrefs key.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Progress  {
    /// <summary>
    /// Sum of best scores for stages 1-5, rebuilt by Init and SaveLevel. CalculateScore adds to it,
    /// so it must be zeroed first.
    /// </summary>
    private static int totalScore = 0;
    /// <summary>
    /// Star counts per stage at index stage - 1. It needs five entries before CalculateStars writes
    /// by index.
    /// </summary>
    private static List<int> totalStars = new List<int>();

    public static void Init() {
		// PlayerPrefs.GetInt returns 0 for a missing key, so this branch runs on first launch and
		// again after Clear deletes everything.
		if (PlayerPrefs.GetInt ("started") == 0) {
			Debug.Log ("Init Start Progress");
			PlayerPrefs.SetInt ("started", 1);

			PlayerPrefs.SetInt ("rated", 0);
            PlayerPrefs.SetInt("rated_s", 0);
            PlayerPrefs.SetInt ("isAlarmyAvailable", 0);

			PlayerPrefs.SetInt ("tale2", 0);
			PlayerPrefs.SetInt ("tale3", 0);
			PlayerPrefs.SetInt ("tale4", 0);
			PlayerPrefs.SetInt ("tale5", 0);

			PlayerPrefs.SetString("time", string.Empty);
			PlayerPrefs.SetString ("time0", string.Empty);
			PlayerPrefs.SetString ("time1", string.Empty);
			PlayerPrefs.SetString ("time2", string.Empty);

			PlayerPrefs.SetInt("notification", 0);
            PlayerPrefs.SetInt("ads", 0);
            PlayerPrefs.SetInt("god", 0);
            // Each of the five stages gets 24 levels with only level 1 open.
            InitStage(1);
            InitStage(2);
            InitStage(3);
            InitStage(4);
            InitStage(5);
        }


       
        // Rebuilt on every call, including after Clear, so the list has exactly five slots for
        // CalculateStars.
        totalStars.Clear();
        totalStars.Add(0);
        totalStars.Add(0);
        totalStars.Add(0);
        totalStars.Add(0);
        totalStars.Add(0);
        totalScore = 0;
        CalculateScore(1);
        CalculateScore(2);
        CalculateScore(3);
        CalculateScore(4);
        CalculateScore(5);
        CalculateStars(1);
        CalculateStars(2);
        CalculateStars(3);
        CalculateStars(4);
        CalculateStars(5);

        // In debug mode every stage is opened after the totals were computed, so the cached totals
        // keep the values read before opening.
        if (GameManager.instance.debugMode) {
			OpenAllProgress ();
		}
	}
		

	/// <summary>
	/// Marks levels 1-24 of stages 1-5 open with all three stars and resets score and coins to
	/// zero, overwriting saved results. Totals are not recalculated here.
	/// </summary>
	public static void OpenAllProgress() {
		Debug.Log ("Open all levels");
		OpenStage (1);
		OpenStage (2);
		OpenStage (3);
        OpenStage(4);
        OpenStage(5);
    }

    /// <summary>
    /// Writes defaults for levels 1-24 of a stage: level 1 open, the rest locked, and stars, best
    /// score and coins at 0. For stage 2, level 5 the open key is "stage_2_openLevel5".
    /// </summary>
    static void InitStage(int stage) {
        for (int i = 1; i <= 24; i++) {
            if (i == 1) {
                PlayerPrefs.SetInt("stage_" + stage + "_" + "openLevel" + i, 1);
            }
            else {
                PlayerPrefs.SetInt("stage_" + stage + "_" + "openLevel" + i, 0);
            }

            PlayerPrefs.SetInt("stage_" + stage + "_" + "star1Level" + i, 0);
            PlayerPrefs.SetInt("stage_" + stage + "_" + "star2Level" + i, 0);
            PlayerPrefs.SetInt("stage_" + stage + "_" + "star3Level" + i, 0);

            PlayerPrefs.SetInt("stage_" + stage + "_" + "bestScoreLevel" + i, 0);
            PlayerPrefs.SetInt("stage_" + stage + "_" + "coinsLevel" + i, 0);
        }
    }

    static void OpenStage(int stage) {
        for (int i = 1; i <= 24; i++) {

            PlayerPrefs.SetInt("stage_" + stage + "_" + "openLevel" + i, 1);

            PlayerPrefs.SetInt("stage_" + stage + "_" + "star1Level" + i, 1);
            PlayerPrefs.SetInt("stage_" + stage + "_" + "star2Level" + i, 1);
            PlayerPrefs.SetInt("stage_" + stage + "_" + "star3Level" + i, 1);

            PlayerPrefs.SetInt("stage_" + stage + "_" + "bestScoreLevel" + i, 0);
            PlayerPrefs.SetInt("stage_" + stage + "_" + "coinsLevel" + i, 0);
        }
    }



    // ----------------------------
    // Save Methods
    // ----------------------------

    public static void Clear() {
		// Resets the social manager and wipes all PlayerPrefs, then reruns Init, which takes the
		// first-launch path because "started" is gone.
		Debug.Log ("Progress Cleared");
        SocialManager.instance.Reset();
        PlayerPrefs.DeleteAll ();
		Init ();
	}

	public static int Notification {
		get {
			return (PlayerPrefs.GetInt ("notification"));
		}
		set {
			PlayerPrefs.SetInt ("notification", value);
		}
	}

	/// <summary>
	/// A tale counts as unlocked only when its key holds exactly 1. A missing key reads as 0, so it
	/// is locked.
	/// </summary>
	public static bool GetTale(int i) {
		string st = "tale" + i;
		if (PlayerPrefs.GetInt (st) == 1) {
			return true;
		} else {
			return false;
		}
	}
	public static void SetTale(int i) {
		string st = "tale" + i;
		PlayerPrefs.SetInt (st, 1);
	}
	public static bool GetAward(int i) {
		string st = "award" + i;
		if (PlayerPrefs.GetInt (st) == 1) {
			return true;
		} else {
			return false;
		}
	}
	public static void SetAward(int i) {
		string st = "award" + i;
		PlayerPrefs.SetInt (st, 1);
	}
	/// <summary>
	/// Increments a named counter. A missing key starts from 0, so the first call stores 1.
	/// </summary>
	public static void SetCounter(string name) {
		PlayerPrefs.SetInt (name, PlayerPrefs.GetInt (name) + 1);
	}

	public static int GetCounter(string name) {
		return PlayerPrefs.GetInt (name);
	}

	public static bool Rated {
		get {
			if (PlayerPrefs.GetInt ("rated") == 1) {
				return true;
			} else {
				return false;
			}
		}
		set {
			if (value == true) {
				PlayerPrefs.SetInt ("rated", 1);
			} else {
				PlayerPrefs.SetInt ("rated", 0);
			}
		}
	}

    public static int RatedSkiped
    {
        get
        {
            return (PlayerPrefs.GetInt("rated_s"));
        }
        set
        {
            PlayerPrefs.SetInt("rated_s", value);
        }
    }

    private static int coins;
	public static int Coins {
		get {
			coins = PlayerPrefs.GetInt ("coins");
				
			return coins;
		}
		set {
			// Negative values are ignored, and the stored coin count stays unchanged.
			if (value >= 0){
				coins = value;
				PlayerPrefs.SetInt("coins", coins);
			}
		}
	}

    private static int energy;
	public static int Energy {
		get {
			energy = PlayerPrefs.GetInt("energy"); 
			return energy;
		}
		set {
			// A negative value is rejected, and the cached field from the last get or set is
			// written back instead.
			if (value >= 0)
            {
                energy = value;
                
            }
            PlayerPrefs.SetInt("energy", energy);
        }
	}

    private static int alarmy;
	public static int Alarmy {
		get {
			alarmy = PlayerPrefs.GetInt("alarmy");
			return alarmy;
		}
		set {
			// Same rule as Energy: a negative value rewrites the previous cached value.
			if (value >= 0) {
				alarmy = value;

			}
			PlayerPrefs.SetInt("alarmy", alarmy);
		}
	}

	static private int isAlarmyAvailable;

	public static bool IsAlarmyAvailable {
		get {
			if (PlayerPrefs.GetInt ("isAlarmyAvailable") == 1) {
				return true;
			} else {
				return false;
			}
		}
		set {
			if (value) {
				PlayerPrefs.SetInt ("isAlarmyAvailable", 1);
			} else {
				PlayerPrefs.SetInt ("isAlarmyAvailable", 0);
			}
		}
	}

	private static string time;
	/// <summary>
	/// The time properties pass strings through unchanged. Init seeds all four keys to empty
	/// strings.
	/// </summary>
	public static string Time {
		get {
			time = PlayerPrefs.GetString ("time");
			return time;
		}
		set {
			time = value;
			PlayerPrefs.SetString ("time", time);
		}
	}
	private static string time2;
	public static string Time2 {
		get {
			time2 = PlayerPrefs.GetString ("time2");
			return time2;
		}
		set {
			time2 = value;
			PlayerPrefs.SetString ("time2", time2);
		}
	}
	private static string time1;
	public static string Time1 {
		get {
			time1 = PlayerPrefs.GetString ("time1");
			return time1;
		}
		set {
			time1 = value;
			PlayerPrefs.SetString ("time1", time1);
		}
	}
	private static string time0;
	public static string Time0 {
		get {
			time0 = PlayerPrefs.GetString ("time0");
			return time0;
		}
		set {
			time0 = value;
			PlayerPrefs.SetString ("time0", time0);
		}
	}

    private static int ads;
    /// <summary>
    /// If 0, ads show all, if 1, ads don't show
    /// </summary>
    public static int Ads {
        get
        {
            ads = PlayerPrefs.GetInt("ads");
            return ads;
        }
        set
        {
            ads = value;
            PlayerPrefs.SetInt("ads", ads);
        }
    }

    private static int god;
    /// <summary>
    /// If 0, monster can damage hero, if 1, monster impossible
    /// </summary>
    public static int God
    {
        
        get
        {
            god = PlayerPrefs.GetInt("god");
            return god;
        }
        set
        {
            god = value;
            PlayerPrefs.SetInt("god", god);
        }
    }

    // ------------------------------------
    // Save Level
    // ------------------------------------

    public static void SaveLevel (int stage, int level, bool open, List<int> stars, int bestScore, int coins) {
        // Stores results for one level. The open flag goes to the next level (level + 1), while
        // stars, best score and coins go to this level's keys. stars needs at least three entries.
        int o;
		if (open) {
			o = 1;
		} else {
			o = 0;
		}

        PlayerPrefs.SetInt("stage_" + stage + "_" + "openLevel" + (level + 1).ToString(), o);

        // A star already saved as 1 is never overwritten, so a worse replay cannot remove it. For
        // example, saved 1,0,1 plus new 0,1,0 gives 1,1,1.
        if(PlayerPrefs.GetInt("stage_" + stage + "_" + "star1Level" + level) != 1)
            PlayerPrefs.SetInt("stage_" + stage + "_" + "star1Level" + level, stars[0]);

        if (PlayerPrefs.GetInt("stage_" + stage + "_" + "star2Level" + level) != 1)
            PlayerPrefs.SetInt("stage_" + stage + "_" + "star2Level" + level, stars[1]);

        if (PlayerPrefs.GetInt("stage_" + stage + "_" + "star3Level" + level) != 1)
            PlayerPrefs.SetInt("stage_" + stage + "_" + "star3Level" + level, stars[2]);

        // Best score and coins only increase: a saved 300 with a new 250 stays 300.
        if (PlayerPrefs.GetInt("stage_" + stage + "_" + "bestScoreLevel" + level) < bestScore)
            PlayerPrefs.SetInt("stage_" + stage + "_" + "bestScoreLevel" + level, bestScore);

        if (PlayerPrefs.GetInt("stage_" + stage + "_" + "coinsLevel" + level) < coins)
            PlayerPrefs.SetInt("stage_" + stage + "_" + "coinsLevel" + level, coins);

        // Totals are rebuilt from scratch. totalScore is zeroed first because CalculateScore adds
        // to it.
        totalScore = 0;
        CalculateScore(1);
        CalculateScore(2);
        CalculateScore(3);
        CalculateScore(4);
        CalculateScore(5);
        CalculateStars(1);
        CalculateStars(2);
        CalculateStars(3);
        CalculateStars(4);
        CalculateStars(5);
    }

    /// <summary>
    /// Reads levels 1-45 of the stage, more than the 24 that InitStage seeds. Missing keys read as
    /// 0 and add nothing.
    /// </summary>
    static void CalculateScore(int stage) {
        int score = 0;
        for (int i = 1; i <= 45; i++) {
            score += LoadLevel(stage, i, "score");
        }
        totalScore += score;
    }

    /// <summary>
    /// Sums the three 0/1 star keys for levels 1-45, so a level with two stars adds 2.
    /// </summary>
    static void CalculateStars(int stage) {
        int stars = 0;
        for (int i = 1; i <= 45; i++) {
            stars += PlayerPrefs.GetInt("stage_" + stage + "_" + "star1Level" + i);
            stars += PlayerPrefs.GetInt("stage_" + stage + "_" + "star2Level" + i);
            stars += PlayerPrefs.GetInt("stage_" + stage + "_" + "star3Level" + i);
        }
        totalStars[stage - 1] = stars;
    }

    /// <summary>
    /// Stage 0 returns the sum over all five stages. Any other value reads totalStars[stage - 1],
    /// so only 1-5 are valid.
    /// </summary>
    public static int TotalStars(int stage = 0) {
        int stars = 0;
        if (stage != 0) {
            stars = totalStars[stage - 1];
        }
        else {
            foreach (var item in totalStars) {
                stars += item;
            }
        }
        return stars;
    }

    public static int TotalScore() {
        return totalScore;
    }

    /// <summary>
    /// Counts open levels among 1-100 of a stage. Missing keys read as 0, so only levels seeded or
    /// unlocked as open count.
    /// </summary>
    public static int AvailableLevel(int stage) {
        int count = 0;
        for (int i = 1; i <= 100; i++) {
            if (LoadLevel(stage, i, "open") == 1)
                count++;
        }
        return count;
    }

    /// <summary>
    /// Returns one saved field of a level chosen by name: "open", "star1", "star2", "star3",
    /// "score" or "coins". Any other name returns 0.
    /// </summary>
    public static int LoadLevel(int stage, int level, string value) {
        if (value == "open") {
            int res = PlayerPrefs.GetInt("stage_" + stage + "_" + "openLevel" + level);
            // Level 0 always reports open, whatever the stored key holds.
            if (level == 0) {
                res = 1;
            }
            return res;
        }
        else if (value == "star1") {
            return PlayerPrefs.GetInt("stage_" + stage + "_" + "star1Level" + level);
        }
        else if (value == "star2") {
            return PlayerPrefs.GetInt("stage_" + stage + "_" + "star2Level" + level);
        }
        else if (value == "star3") {
            return PlayerPrefs.GetInt("stage_" + stage + "_" + "star3Level" + level);
        }
        else if (value == "score") {
            return PlayerPrefs.GetInt("stage_" + stage + "_" + "bestScoreLevel" + level);
        }
        else if (value == "coins") {
            return PlayerPrefs.GetInt("stage_" + stage + "_" + "coinsLevel" + level);
        }
        return 0;
    }

    
				
}
