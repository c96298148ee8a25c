/*
 * Exercises the level-select menu, level unlocking and the level editor in the empty scene and
 * empty PlayerPrefs that SceneTest gives each test. The helpers build sprites of a chosen width,
 * button cards with Image and Gradient, and MissionButtons that are wired before LevelManager
 * wakes. Finish ends a race through Statistics: it sets Levels, puts a timer on a GameManager,
 * runs one frame, then reports the bots ahead and the player. States reads a run of stored level
 * states.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// Only the width varies, so after setup a card's sizeDelta.x shows which picture it got; for
    /// example, 10 means notreadyImages[0].
    /// </summary>
    static Sprite Picture(int width)
    {
        return Sprite.Create(new Texture2D(width, 20, TextureFormat.RGB24, false), new Rect(0, 0, width, 20), Vector2.zero);
    }

    static GameObject Card(string name)
    {
        var go = new GameObject(name);
        go.AddComponent<RectTransform>();
        go.AddComponent<Image>();
        go.AddComponent<Gradient>();
        return go;
    }

    /// <summary>
    /// The buttons are handed over as num 2, 0, 1 so that the later Setup check can see them
    /// reordered by num.
    /// </summary>
    static MissionButton Button(int num)
    {
        var button = Add<MissionButton>("Mission" + num);
        button.num = num;
        button.ready = Card("Ready");
        button.notReady = Card("NotReady");
        return button;
    }

    [Fact]
    public void LevelSelectShowsLockedReadyAndStateColours()
    {
        // LevelManager sits on an inactive object so that buttons, pictures and colours are in
        // place before its Awake runs on SetActive.
        var go = Inactive("LevelManager");
        var manager = go.AddComponent<LevelManager>();
        var buttons = new[] { Button(2), Button(0), Button(1) };
        manager.buttons = buttons;
        for (int i = 0; i < 3; i++)
        {
            manager.notreadyImages[i] = Picture(10 + i);
            manager.readyImages[i] = Picture(50 + i);
        }
        for (int k = 0; k < 6; k++)
        {
            manager.colorsTop[k] = new Color(k / 10f, 0, 0);
            manager.colorsBot[k] = new Color(0, k / 10f, 0);
        }
        // Only s1 is stored, as 5. The asserts show num 0 on its ready card with notreadyImages[0]
        // and colorsTop[1], num 1 with colorsBot[5] and no sprite, and num 2 still locked.
        PlayerPrefs.SetInt("s1", 5);
        go.SetActive(true);
        EngineLoop.Frame(0.02f);
        // The names follow the array order: buttons[0] is num 2, buttons[1] is num 0 and
        // buttons[2] is num 1.
        var (locked, ready, gold) = (buttons[0], buttons[1], buttons[2]);
        Assert.Equal((false, true), (locked.ready.activeSelf, locked.notReady.activeSelf));
        Assert.Equal((true, false), (ready.ready.activeSelf, ready.notReady.activeSelf));
        Assert.Same(manager.notreadyImages[0], ready.ready.GetComponent<Image>().sprite);
        Assert.Equal(10, ((RectTransform)ready.ready.transform).sizeDelta.x);
        Assert.Equal((Color32)manager.colorsTop[1], ready.ready.GetComponent<Gradient>().topColor);
        Assert.Equal((Color32)manager.colorsBot[5], gold.ready.GetComponent<Gradient>().bottomColor);
        Assert.Null(gold.ready.GetComponent<Image>().sprite);

        // Storing s2 as 1 and calling ReStart re-reads the states, so the num-2 button turns ready
        // and takes notreadyImages[2].
        PlayerPrefs.SetInt("s2", 1);
        manager.ReStart();
        Assert.True(locked.ready.activeSelf);
        Assert.Same(manager.notreadyImages[2], locked.ready.GetComponent<Image>().sprite);

        // Setup gets 27 null slots and refills the first ones in num order. It also renames the
        // cards and puts readyImages[2] on the num-2 notReady card.
        manager.buttons = new MissionButton[27];
        manager.Setup();
        Assert.Equal(new[] { 0, 1, 2 }, manager.buttons.Take(3).Select(b => b.num));
        Assert.Same(manager.readyImages[2], locked.notReady.GetComponent<Image>().sprite);
        Assert.Equal(("ButtonReady", "ButtonNotReady"), (locked.ready.name, locked.notReady.name));
    }

    /// <summary>
    /// GameManager stays inactive and its instance is set by hand, so timer keeps the given time.
    /// Bots are reported before the player, so botsAhead pushes the player's place back.
    /// </summary>
    static void Finish(Enums.GameType type, int level, float time, int botsAhead = 0)
    {
        Levels.gameType = type;
        Levels.currentLevel = level;
        GameManager.instance = Inactive().AddComponent<GameManager>();
        GameManager.instance.timer = time;
        var statistics = Add<Statistics>();
        EngineLoop.Frame(0.02f);
        for (int i = 0; i < botsAhead; i++) statistics.addFinishedPlaceBot("Bot" + i);
        statistics.addFinishedPlacePlayer("Player");
    }

    /// <summary>
    /// For example, States(2, 9) returns the states of levels 2 to 10.
    /// </summary>
    static int[] States(int from, int count)
    {
        return Enumerable.Range(from, count).Select(Statistics.getLevelState).ToArray();
    }

    [Fact]
    public void FinishingOpensLevelsByTheUnlockingRules()
    {
        // A 10-second TimeTrial on level 2 stores 5 for it and 1 for levels 3 to 9, and leaves
        // level 10 at 0.
        Finish(Enums.GameType.TimeTrial, 2, 10);
        Assert.Equal(new[] { 5, 1, 1, 1, 1, 1, 1, 1, 0 }, States(2, 9));

        // Level 17 run in 70 s stores 3 and keeps 18 shut. Once levels 9 to 15 are set to 5, a
        // 10-second run stores 5 and opens 18.
        Finish(Enums.GameType.TimeTrial, 17, 70);
        Assert.Equal((3, 0), (Statistics.getLevelState(17), Statistics.getLevelState(18)));
        for (int i = 9; i < 16; i++) Statistics.setLevelState(i, 5);
        Finish(Enums.GameType.TimeTrial, 17, 10);
        Assert.Equal((5, 1), (Statistics.getLevelState(17), Statistics.getLevelState(18)));

        // A slower replay of level 2 leaves its earlier 5 in place.
        Finish(Enums.GameType.TimeTrial, 2, 40);
        Assert.Equal(5, Statistics.getLevelState(2));

        // With three bots ahead, EnemyTrial level 20 stores 2 and keeps level 21 shut.
        Finish(Enums.GameType.EnemyTrial, 20, 10, 3);
        Assert.Equal((2, 0), (Statistics.getLevelState(20), Statistics.getLevelState(21)));
    }

    [Fact]
    public void OpenProAndExtremeOpenOnlyLockedLevels()
    {
        // With level 9 already at 5, openProFirst leaves level 10 at 0. openProAll then sets
        // levels 10 to 17 to 1 and leaves 18 at 0.
        Statistics.setLevelState(9, 5);
        Statistics.openProFirst();
        Assert.Equal(new[] { 5, 0 }, States(9, 2));
        Statistics.openProAll();
        Assert.Equal(new[] { 5, 1, 1, 1, 1, 1, 1, 1, 1, 0 }, States(9, 10));
        // Level 19 is preset to 3 to show that the extreme openers only raise levels still at 0.
        // openExtremeFirst opens 18, openExtremeAll opens 20 to 26, and 19 keeps its 3.
        Statistics.setLevelState(19, 3);
        Statistics.openExtremeFirst();
        Assert.Equal(new[] { 1, 3, 0 }, States(18, 3));
        Statistics.openExtremeAll();
        Assert.Equal(new[] { 1, 3, 1, 1, 1, 1, 1, 1, 1, 0 }, States(18, 10));
    }

    [Fact]
    public void LevelEditorSavesClearsAndLoadsPieces()
    {
        var prefabs = Inactive("Prefabs");
        // The templates sit under an inactive parent, so FindObjectsOfType does not count them
        // after Clear.
        PoolObject Prefab(int id, string name)
        {
            var piece = Add<PoolObject>(name);
            piece.id = id;
            piece.transform.parent = prefabs.transform;
            return piece;
        }
        var editor = Add<LevelEditor>("Editor");
        editor.Objects = new[] { Prefab(1, "mount"), Prefab(2, "rock") };
        var rock = Add<PoolObject>("rock");
        rock.id = 2;
        rock.transform.position = new Vector3(1.24f, -5.04f, 3);
        rock.transform.localScale = new Vector3(2, 1.5f, 1);
        var mount = Add<PoolObject>("mount");
        mount.id = 1;
        mount.transform.position = new Vector3(-3, 10, 0);

        editor.SaveLevel();
        string saved = editor.SavedLevel;
        // Each piece is written as five numbers: id, x, y, scale x and scale y. Pieces come in id
        // order, positions are shortened to one decimal (1.24 to 1.2, -5.04 to -5) and z is
        // dropped.
        Assert.Equal("1,-3,10,1,1,2,1.2,-5,2,1.5", saved);
        editor.Clear();
        Assert.Empty(Object.FindObjectsOfType<PoolObject>());

        // The two trailing numbers do not make a full group and load no piece. Mounts go under an
        // object named _mounts, other pieces go under the editor, and a fresh save reproduces the
        // text.
        editor.LoadLevel(saved + ",1,2");
        var pieces = Object.FindObjectsOfType<PoolObject>();
        Assert.Equal(2, pieces.Length);
        var loadedMount = pieces.Single(p => p.id == 1);
        Assert.Equal("_mounts", loadedMount.transform.parent.name);
        Assert.Same(editor.transform, pieces.Single(p => p.id == 2).transform.parent);
        Assert.Equal(new Vector3(1.2f, -5, 0), pieces.Single(p => p.id == 2).transform.position);
        editor.SaveLevel();
        Assert.Equal(saved, editor.SavedLevel);
    }
}
