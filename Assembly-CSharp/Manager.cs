/*
 * Runs one play session. It owns the world scroll speed that scrolling objects read. It places
 * level prefabs one after another as the newest one scrolls in, tracks distance and banana scores,
 * and raises difficulty as distance grows. Awake loads the 21 prefabs and finds the score labels,
 * Start places two starting prefabs and finds the Lumberjack, and each Update recomputes
 * totalScroll, spawns, scores and levels up. Prefabs are drawn from the current setup row without
 * replacement, and each level up raises lumberjack speed, widens gaps and switches the row. Pause
 * and Resume set Global.timeScale and run callbacks that other scripts register.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Manager : MonoBehaviour {
    /// <summary>
    /// Set in Awake. Scroller and RandomScroller read totalScroll through it, and SumatraPlayer
    /// writes scroll and scrollOffset through it.
    /// </summary>
    public static Manager instance;
    public AudioSource blipSound;
    public UILabel DistanceScoreLabel;
    public UILabel BananaScoreLabel;
    [System.NonSerialized]
    public float scrollOffset;
    [System.NonSerialized]
    public float totalScroll;
    [System.NonSerialized]
    public float scroll = 7.5f;
    public List<int> gaps;
    GameObject lastTree;
    Vector2 treeVariation = new Vector2(0.0f, 1.0f);

    /// <summary>
    /// Extra spacing between consecutive prefabs; starts at 0 and grows by 0.17 on each level up.
    /// </summary>
    float gapSize;
    int level;
    Lumberjack jack;
    public bool paused;
    static GameObject spawner;

    /// <summary>
    /// Indices still left in the current bag; ChooseTree removes one per spawn and refills the bag
    /// when it is empty.
    /// </summary>
    List<int> currentTreeOrder = new List<int>();
    /// <summary>
    /// Active row of levelSetups; each entry is an index into levelPrefabs.
    /// </summary>
    static int[] currentLevel;
    List<Function> pauseCallbacks;
    List<Function> resumeCallbacks;
    int lastLevelUpScore;
    public AudioClip pauseSound;
    float standardGap = -0.5f;
    /// <summary>
    /// 14 distance thresholds; passing each one raises level by one.
    /// </summary>
    static int[] levelLimits = new int[] {
        200,
        400,
        600,
        1000,
        1300,
        1600,
        1800,
        2000,
        2300,
        2500,
        2800,
        3200,
        3600,
        4000
    };
    /// <summary>
    /// 15 rows, where row n becomes active at level n. Values index levelPrefabs, so a value
    /// repeated in a row makes that prefab more likely within one bag.
    /// </summary>
    static int[][] levelSetups = new int[][] {
        new int[] {0,1,2,3,9,5,0,1,2,3},
        new int[] {0,1,3,4,9,5,0,3,4,5},
        new int[] {6,7,8,6,19,8,9,4,1,2},
        new int[] {0,1,2,3,9,11,10,6,7,4},
        new int[] {10,11,3,4,19,20,6,7,8,12},
        new int[] {10,11,12,4,20,6,7,8,9,0},
        new int[] {10,11,12,4,15,16,7,8,9,20},
        new int[] {19,20,3,14,15,16,4,9,1,0},
        new int[] {19,16,17,18,20,4,5,14,12,10},
        new int[] {10,11,12,13,16,17,18,19,20,9},
        new int[] {14,15,16,17,18,19,20,10,11,9 },
        new int[] {10,11,13,19,20,19,15,15,16,9 },
        new int[] {6,7,16,17,18,19,20,0,14,9 },
        new int[] {14,15,0,1,19,19,19,12,13,9 },
        new int[] {6,16,15,18,19,10,12,13,14,9 }
    };
    static GameObject[] levelPrefabs = null;
    int currentScoreIndex;
    int distanceToNextScore;
    /// <summary>
    /// Row reapplied every 150 points once all thresholds have been passed.
    /// </summary>
    int maxlevelCycle = 12;
    void Awake()
    {

        instance = this;
        // levelPrefabs is static, so the array is allocated once and survives scene reloads; the
        // loads below refill it on every Awake.
        if (levelPrefabs == null)
        {

            levelPrefabs = new GameObject[21];
        }
        // currentLevel is static too, so it is reset to row 0 for each new session.
        currentLevel = levelSetups[0];
        gapSize = 0.0f;

        levelPrefabs[0] = Resources.Load("Tree1_a") as GameObject;
        levelPrefabs[1] = Resources.Load("Tree2_a") as GameObject;
        levelPrefabs[2] = Resources.Load("Tree3_a") as GameObject;
        levelPrefabs[3] = Resources.Load("Tree4_a") as GameObject;
        levelPrefabs[4] = Resources.Load("Tree5_a") as GameObject;
        levelPrefabs[5] = Resources.Load("Tree6_a") as GameObject;
        levelPrefabs[6] = Resources.Load("Ruins1_a") as GameObject;
        levelPrefabs[7] = Resources.Load("Ruins2_a") as GameObject;
        levelPrefabs[8] = Resources.Load("Ruins3_a") as GameObject;
        levelPrefabs[9] = Resources.Load("Gap1") as GameObject;
        levelPrefabs[10] = Resources.Load("Tree1") as GameObject;
        levelPrefabs[11] = Resources.Load("Tree2") as GameObject;
        levelPrefabs[12] = Resources.Load("Tree3") as GameObject;
        levelPrefabs[13] = Resources.Load("Tree4") as GameObject;
        levelPrefabs[14] = Resources.Load("Tree5") as GameObject;
        levelPrefabs[15] = Resources.Load("Tree6") as GameObject;
        levelPrefabs[16] = Resources.Load("Ruins1") as GameObject;
        levelPrefabs[17] = Resources.Load("Ruins2") as GameObject;
        levelPrefabs[18] = Resources.Load("Ruins3") as GameObject;
        levelPrefabs[19] = Resources.Load("Birds1_a") as GameObject;
        levelPrefabs[20] = Resources.Load("Birds2_a") as GameObject;

        Global.instance.ShowGameGUI();

        DistanceScoreLabel = GameObject.Find("DistanceText").GetComponent<UILabel>();
        BananaScoreLabel = GameObject.Find("BananaText").GetComponent<UILabel>();

        blipSound = GameObject.Find("BlipSound").audio;
    }

    void Start() {
        MusicObject.instance.SetTrack(0);
        spawner = GameObject.Find("Spawner");
        // Two starting prefabs are placed at fixed x values. The second becomes lastTree, so
        // SpawnTree chains every later prefab from its right edge.
        GameObject tree = (GameObject)Instantiate(levelPrefabs[1], new Vector3(1.2f, spawner.transform.position.y, spawner.transform.position.z), spawner.transform.rotation);
        tree.transform.parent = transform.parent;
        tree.GetComponent<Scroller>().moving = true;
        tree = (GameObject)Instantiate(levelPrefabs[2], new Vector3(10.5f, spawner.transform.position.y, spawner.transform.position.z), spawner.transform.rotation);
        tree.transform.parent = transform.parent;
        tree.GetComponent<Scroller>().moving = true;
        lastTree = tree;

        jack = FindObjectOfType(typeof(Lumberjack)) as Lumberjack;
        // AddPauseCallback or AddResumeCallback may already have created these lists, so each is
        // created only if it is still null.
        if (pauseCallbacks == null)
        {
            pauseCallbacks = new List<Function>();
        }
        if (resumeCallbacks == null)
        {
            resumeCallbacks = new List<Function>();
        }
        scroll = 7.5f;
    }
    void Update() {
        totalScroll = scroll + scrollOffset;
        if (lastTree != null)
        {
            // Once the newest prefab has scrolled left of x = 12, another is placed after it, so
            // the row stays filled to the right.
            if (lastTree.transform.position.x < 12.0f) {
                SpawnTree();
            }
        }
        // Distance grows with the base scroll only, not with scrollOffset, scaled by frame time
        // and Highscores.scoreFactor.
        Highscores.progressScore += scroll*Global.deltaTime*Highscores.scoreFactor;
        Highscores.progressScoreI = (int)Highscores.progressScore;
        if (Highscores.progressScore > Highscores.bestScore)
        {
            Highscores.bestScore = (int)Highscores.progressScore;
        }
        IncreaseDifficulty();
        audio.volume = MusicObject.instance.FXVolume;

        if (DistanceScoreLabel != null)
        {
            DistanceScoreLabel.text = Highscores.progressScoreI.ToString();
        }
        if (BananaScoreLabel != null)
        {
            BananaScoreLabel.text = Highscores.bananaScore.ToString();
        }
    }
    void SpawnTree() {
          GameObject tree = ChooseTree();
        // Example: a last prefab at x 10 that is 4 wide has its right edge at 12. A new one 3 wide
        // with gapSize 0.34 gives leftSide 1.84, so it is placed at 12 + 1.84 - 0.5 = 13.34.
        float rightSide = (lastTree.renderer.bounds.size.x * 0.5f) + lastTree.transform.position.x;
        float leftSide = (tree.renderer.bounds.size.x * 0.5f) + gapSize;
        GameObject go = (GameObject)Instantiate(tree, new Vector3(rightSide+leftSide+standardGap, tree.transform.position.y, tree.transform.position.z), tree.transform.rotation);
        go.transform.parent = transform.parent;
        go.GetComponent<Scroller>().moving = true;
        lastTree = go;

    }
    GameObject ChooseTree() {
        // The bag is refilled from currentLevel only when it is empty, so a level up changes the
        // prefab mix only after the current bag is used up.
        if (currentTreeOrder.Count <= 0)
        {
            for  (int i = 0; i < currentLevel.Length; i++) {
                currentTreeOrder.Add(currentLevel[i]);
            }
        }
        // The int overload of Random.Range excludes the upper bound, so v is always a valid list
        // index.
        int v = UnityEngine.Random.Range(0, currentTreeOrder.Count);
        int index = currentTreeOrder[v];
        currentTreeOrder.RemoveAt(v);
        return levelPrefabs[index];
    }
    public void CollectBanana()
    {
        Highscores.bananaScore++;
        Highscores.progressScoreI = (int)Highscores.progressScore;
        if (Highscores.progressScore > Highscores.bestScore)
        {
            Highscores.bestScore = (int)Highscores.progressScore;
        }
    }
    public void Pause() {
        paused = true;
        Global.timeScale = 0.0f;
        MusicObject.instance.audio.Pause();
        audio.clip = pauseSound;
        audio.Play();
        // Callbacks run in registration order; SumatraPlayer registers Pause here to freeze its
        // animations.
        foreach (Function f in pauseCallbacks)
        {
            f();
        }
    }
    public void Resume() {
        paused = false;
        Global.timeScale = 1.0f;
        MusicObject.instance.audio.Play();
        audio.clip = pauseSound;
        audio.Play();
        foreach (Function f in resumeCallbacks)
        {
            f();
        }
    }
    public void GameOver() {
        // With both speeds at zero, totalScroll becomes 0 on the next Update and every Scroller
        // stops.
        scroll = 0.0f;
        scrollOffset = 0.0f;
        Global.instance.HideGameGUI();
        Global.instance.ShowGameOverScreen();
    }
    public delegate void Function();
    public void AddPauseCallback(Function pauseCB) {
        if (pauseCallbacks == null)
        {
            pauseCallbacks = new List<Function>();
        }
        pauseCallbacks.Add(pauseCB);
    }
    public void AddResumeCallback(Function resumeCB) {
        if (resumeCallbacks == null)
        {
            resumeCallbacks = new List<Function>();
        }
        resumeCallbacks.Add(resumeCB);
    }

    void IncreaseDifficulty()
    {
        // Past the last threshold, level stops rising. Every 150 points the setup is reset to row
        // maxlevelCycle, with no further speed or gap change.
        if (level >= levelLimits.Length)
        {
            if (Highscores.progressScore - lastLevelUpScore >= 150)
            {
                lastLevelUpScore = (int)Highscores.progressScore;
                currentLevel = levelSetups[maxlevelCycle];
            }
            return;
        }
        // Scans the thresholds in order and levels up at most once per frame; the i >= level test
        // skips thresholds already counted. Example: at level 2 with score 650, i = 0 and 1 fail
        // that test, and i = 2 (600) passes, so level becomes 3.
        for (int i = 0; i < levelLimits.Length; i++)
        {
            if (Highscores.progressScore > levelLimits[i])
            {
                if (i >= level)
                {
                    level++;
                    // Speed steps shrink as level rises: +0.5 for levels 1 to 4, +0.25 for 5 to 7,
                    // and +0.1 from 8 on.
                    if (level < 5)
                    {
                        jack.speed += 0.5f;
                    }
                    else if (level < 8)
                    {
                        jack.speed += 0.25f;
                    }
                    else
                    {
                        jack.speed += 0.1f;
                    }
                    if (level < levelSetups.Length)
                    {
                        currentLevel = levelSetups[level];
                    }
                    gapSize += 0.17f;
                    lastLevelUpScore = (int)Highscores.progressScore;
                    Debug.Log("levelUp: " + level);
                    
                    break;
                }
            }
        }
    } 
}
