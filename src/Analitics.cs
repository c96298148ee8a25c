/*
 * Finds the GoogleAnalyticsV4 component on the object named GAv4 at start and forwards screen
 * titles to it. LogScreenCurent builds the title for the current level from the static Levels
 * state.
 */
using UnityEngine;
using UnityEngine.Events;

public class Analitics : MonoBehaviour {
    [SerializeField]
    [Tooltip("Find at start.")]
    GoogleAnalyticsV4 analitics;

    [SerializeField]
    UnityEvent OnStart;

	void Start () {
        // If GAv4 is missing, GetComponent is called on null and throws. OnStart is then skipped
        // and only a log line is written.
        try {
            analitics = GameObject.Find("GAv4").GetComponent<GoogleAnalyticsV4>();
            OnStart.Invoke();
        } catch {
            Debug.Log("GAv4 not found.");
        }
	}

    public void LogScreen(string title) {
        analitics.LogScreen(title);
    }
    public void LogScreenCurent() {

        string title = string.Empty;

        if (Levels.gameType == Enums.GameType.TimeTrial) {
            int curent = Levels.currentLevel;
            // Levels are indexed 0 to 26 in groups of nine: 0-8 give 1-1..1-9, 9-17 give 2-1..2-9
            // and 18-26 give 3-1..3-9. Example: curent 12 gives "TimeTrial, 2-4", and an index
            // outside that range gives just "TimeTrial, ".
            title = "TimeTrial, " + (curent > -1 && curent < 9 ? 1 + "-" + (curent + 1)
                                   : curent > 8 && curent < 18 ? 2 + "-" + (curent - 8)
                                   : curent > 17 && curent < 27 ? 3 + "-" + (curent - 17)
                                   : string.Empty);
        }

        if (Levels.gameType == Enums.GameType.EnemyTrial) {
            int curent = Levels.currentLevel;
            title = "EnemyTrial, " + (curent > -1 && curent < 9 ? 1 + "-" + (curent + 1)
                                   : curent > 8 && curent < 18 ? 2 + "-" + (curent - 8)
                                   : curent > 17 && curent < 27 ? 3 + "-" + (curent - 17)
                                   : string.Empty);
        }

        if (Levels.gameType == Enums.GameType.EndlessExtreme) {
            title = "EndlessExtreme";
        }

        if (Levels.gameType == Enums.GameType.None) {
            title = "none";
        }
        
        LogScreen(title);
    }
}
