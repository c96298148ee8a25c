/*
 * Records how a race ended and turns it into saved progress: finish times fill a list shown on the
 * result texts, the player's place raises a per-level state in PlayerPrefs and may unlock further
 * levels, and distance runs keep a high score. Levels supplies the reference times and game type,
 * GameManager the timer and player position, and Awake must set instance before other scripts
 * report finishes.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Random = System.Random;


public class Statistics : MonoBehaviour
{
    public int place;
    public int playerPlace;
    public static Statistics instance;

    public Text[] CompleteText;
    public GameObject[] underline;
    public Text[] FailedText;
    public Text DistanceText;
    public Text HighDistanceText;

    public int[,] dLevelTime;
    public int pLevelTime;

    private int currentLevel;
    [HideInInspector] public float levelLenght;

    public Text leftText;
    private Transform playerTransform;

    string playerName;

    [Range(1, 80)] public int PosYToDistRatio = 80;

    private int r = 27;

    void Awake()
    {
        instance = this;
        dLevelTime = Levels.dLevelTime;
    }

    void Start()
    {
        if (PlayerController1.instance)
        {
            playerTransform = PlayerController1.instance.transform;
        }
        currentLevel = Levels.currentLevel;
    }

    /// <summary>
    /// Pairs of rounded finish seconds and racer name; reference times added in TimeTrial carry an
    /// empty name.
    /// </summary>
    List<KeyValuePair<int, string>> finishList = new List<KeyValuePair<int, string>>();

    /// <summary>
    /// Saved best time for level x under key "t" + x, or 9000 when nothing is saved.
    /// </summary>
    public static int getTime(int x)
    {
        if (PlayerPrefs.HasKey("t" + x))
        {
            return PlayerPrefs.GetInt("t" + x);
        }
        return 9000;
    }

    public static void setTime(int x, int value)
    {
        PlayerPrefs.SetInt("t" + x, value);
    }

    /// <summary>
    /// Level state under key "s" + x: 0 when unsaved, 1 once unlocked, 2 once finished, and 3, 4 or
    /// 5 for third, second or first place.
    /// </summary>
    public static int getLevelState(int x)
    {
        if (PlayerPrefs.HasKey("s" + x))
        {
            return PlayerPrefs.GetInt("s" + x);
        }
        return 0;
    }

    public static void setLevelState(int x, int value)
    {
        PlayerPrefs.SetInt("s" + x, value);
    }

    public void SetCompleteText()
    {

        if (Levels.gameType == Enums.GameType.EnemyTrial)
        {
            // Entries past CompleteText's length are not shown; underline is indexed alongside it
            // and needs at least as many items.
            for (int i = 0; i < CompleteText.Length; i++)
            {
                if (i < finishList.Count)
                {
                    CompleteText[i].text = secondsToString(finishList[i].Key);
                    if (finishList[i].Value == playerName)
                    {
                        underline[i].SetActive(true);
                    }
                }
            }
        }

        if (Levels.gameType == Enums.GameType.TimeTrial)
        {
            for (int i = 0; i < CompleteText.Length; i++)
            {
                if (i < finishList.Count)
                {
                    CompleteText[i].text = secondsToString(finishList[i].Key);
                    if (finishList[i].Value == playerName)
                    {
                        underline[i].SetActive(true);
                    }
                }
            }
        }
    }

    public void SetDistText(Text text)
    {
        // Distance grows as the player moves down: y = -400 with ratio 80 gives 5.
        var distance = (int)Mathf.Round(GameManager.instance.playerController.transform.position.y * -1 / PosYToDistRatio);
        text.text = distance + "";
    }

    public void SetFailedText()
    {
        if (Levels.gameType == Enums.GameType.TimeTrial)
        {
            for (int i = 0; i < FailedText.Length; i++)
            {
                FailedText[i].text = string.Empty;
            }
        }

        if (Levels.gameType == Enums.GameType.EndlessExtreme)
        {
            var distance = (int)Mathf.Round(GameManager.instance.playerController.transform.position.y * -1 / PosYToDistRatio);
            DistanceText.text = distance + "";

            HighDistanceText.text = HighDistance + "";
            if (HighDistance < distance)
            {
                HighDistance = distance;
                HighDistanceText.text = distance + " - new";
            }
        }
    }

    public int GetTopDist()
    {
        var distance = (int)Mathf.Round(GameManager.instance.playerController.transform.position.y * -1 / PosYToDistRatio);
        return HighDistance > distance ? HighDistance : distance;
    }

    public void addFinishedPlacePlayer(string name)
    {
        playerName = name;

        if (Levels.gameType == Enums.GameType.EnemyTrial)
        {
            // Bots append through addFinishedPlaceBot and bump place too, so the player's place is
            // their finishing order.
            finishList.Add(new KeyValuePair<int, string>((int)Mathf.Round(GameManager.instance.timer), name));
            place++;
            playerPlace = place;
            SetCompleteText();
            
        }

        if (Levels.gameType == Enums.GameType.TimeTrial)
        {

            // The player's time is ranked against this level's three reference times: with 60, 75,
            // 90 and 70 for the player the sorted list is 60, 70, 75, 90 and the loop stops at the
            // second entry, giving place 2.
            for (int i = 0; i < 3; i++)
            {
                finishList.Add(new KeyValuePair<int, string>(dLevelTime[currentLevel, i], string.Empty));
            }
            
                finishList.Add(new KeyValuePair<int, string>((int)Mathf.Round(GameManager.instance.timer), name));
                finishList.Sort(CompareByTime);
                KeyValuePair<int, string> res;
                do
                {
                    place++;
                    res = finishList[place - 1];

                } while (res.Value != name);
                playerPlace = place;

                SetCompleteText();
        }

        // State is only ever raised; each branch updates the local copy, so a first place skips
        // the lower branches below.
        int levelState = getLevelState(currentLevel);

        if (levelState < 5 && place == 1)
        {
            levelState = 5;
            setLevelState(currentLevel, 5);
            setNextLevelState();
            tryOpenExtreme();
        }

        if (levelState < 4 && place == 2)
        {
            levelState = 4;
            setLevelState(currentLevel, 4);
            setNextLevelState();
        }

        if (levelState < 3 && place == 3)
        {
            levelState = 3;
            setLevelState(currentLevel, 3);
            setNextLevelState();
        }

        // Any finish records at least 2, but in EnemyTrial only a top-three place unlocks the next
        // level.
        if (levelState < 2)
        {
            levelState = 2;
            setLevelState(currentLevel, 2);
            if (Levels.gameType == Enums.GameType.TimeTrial)
            {
                setNextLevelState();
            }
        }


    }

    private void setNextLevelState()
    {
        // Finishing level 2 unlocks every still-locked level from 3 to 9.
        if (currentLevel == 2)
        {
            for (int i = 3; i < 10; i++)
            {
                if (getLevelState(i) == 0)
                {
                    setLevelState(i, 1);
                }
            }
        }

        // No level after 17 is unlocked this way; 18 opens through tryOpenExtreme or the static
        // helpers.
        if (getLevelState(currentLevel + 1) == 0 && currentLevel != 17)
        {
            setLevelState(currentLevel + 1, 1);
        }
    }

    /// <summary>
    /// Unlocks level 18 once at least eight of levels 9 to 17 hold state 5.
    /// </summary>
    private void tryOpenExtreme()
    {
        int[] state = new int[9];
        int countSucces = 0;
        for (int i = 0; i < 9; i++)
        {
            state[i] = getLevelState(9 + i);
            countSucces = state[i] == 5 ? countSucces + 1 : countSucces;
        }

        if (countSucces >= 8 && getLevelState(18) == 0)
        {
            setLevelState(18, 1);
        }
    }

    public static void openExtremeFirst()
    {
        if (getLevelState(18) == 0)
        {
            setLevelState(18, 1);
        }
    }

    /// <summary>
    /// Unlocks each still-locked level from 18 to 26 without lowering finished ones.
    /// </summary>
    public static void openExtremeAll()
    {
        for (int i = 0; i < 9; i++)
        {
            if (getLevelState(18 + i) == 0)
            {
                setLevelState(18 + i, 1);
            }
        }
    }

    public static void openProFirst()
    {
        if (getLevelState(9) == 0)
        {
            setLevelState(9, 1);
        }
    }

    /// <summary>
    /// Same for levels 9 to 17.
    /// </summary>
    public static void openProAll()
    {
        for (int i = 0; i < 9; i++)
        {
            if (getLevelState(9 + i) == 0)
            {
                setLevelState(9 + i, 1);
            }
        }
    }

    /// <summary>
    /// Unlike addFinishedPlacePlayer, this only advances place and lists the time; no level state
    /// is saved.
    /// </summary>
    public void addFinishedPlaceBot(string name)
    {
        place++;
        finishList.Add(new KeyValuePair<int, string>((int)Mathf.Round(GameManager.instance.timer), name));
        SetCompleteText();
    }

    int CompareByTime(KeyValuePair<int, string> a, KeyValuePair<int, string> b)
    {
        return a.Key.CompareTo(b.Key);
    }


    string secondsToString(int t)
    {
        // 125 seconds becomes 02:05.
        return (t / 60).ToString("00") + ":" + (t % 60).ToString("00");
    }

    public static int HighDistance
    {
        get
        {
            if (PlayerPrefs.HasKey("HD"))
            {
                return PlayerPrefs.GetInt("HD");
            }
            // A missing key is written as 0 so later reads find it.
            HighDistance = 0;
            return 0;
        }
        set
        {
            PlayerPrefs.SetInt("HD", value);
            PlayerPrefs.Save();
        }
    }

    public float HighDistancePos
    {
        // Inverse of the distance formula: a record of 5 with ratio 80 gives y = -400.
        get { return PlayerPrefs.GetInt("HD") * -1 * PosYToDistRatio; }
    }

    public void SetLeftText()
    {
        // Progress is y over levelLenght truncated to a whole percent; playerTransform is set in
        // Start only when PlayerController1.instance exists.
        leftText.text = "Level completed: " + (int)(playerTransform.position.y / levelLenght * 100) + "%";
    }
}
