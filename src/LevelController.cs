/*
 * Runs one maze level: on start it reads saved progress and the shared game manager, builds the
 * maze, player and finish from the current level data, then scatters gems in rings. Each frame in
 * Game state counts the timer down, and reaching zero switches to Lose, shows the lose screen and
 * saves. In Win state the win screen and gem total are refreshed and saved every frame. Start must
 * call Load before LoadLevel and SetupGems, because both read gameManager, playerSettings and the
 * spawned maze; UI buttons call the public methods to pause, watch ads, restart or leave.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelController : MonoBehaviour
{
    /// <summary>
    /// Gem prefabs, picked by the index that RandomGem returns.
    /// </summary>
    public GameObject[] gem;

    private PlayerSettings playerSettings;
    private GameManager gameManager;
    private AdManager adManager;

    [HideInInspector]
    public SoundController soundController;
    
    public GameObject maze;
    public Text timeText;
    /// <summary>
    /// Seconds left: set from level data, reset to 30 by Reward, and counted down in CalculateTime.
    /// </summary>
    public float time;

    [HideInInspector]
    public GameObject player;
    public Animator endGame;

    /// <summary>
    /// Index 0 is the lose screen and index 1 the win screen; gemsColleted uses the same pairing.
    /// </summary>
    public GameObject[] gameScreens;
    public Text[] gemsColleted;

    public LevelState.state levelState;
    public Text[] levelText;

    public AudioSource showUp;
    public AudioSource clock;
    
    public GameObject rewardButton;

    /// <summary>
    /// timeIsUp makes the EndGame trigger fire once per countdown; hasReward lets the reward offer
    /// stay usable only on the first time-out.
    /// </summary>
    private bool timeIsUp = false;
    private bool hasReward = true;

    /// <summary>
    /// Gem count when the level loaded; subtracting it from the current count gives the gems
    /// collected this level.
    /// </summary>
    private int startgems;

    void Start()
    {
        Load();
        LoadLevel();
        SetupGems();
    }

    void Update()
    {
        if (levelState == LevelState.state.Game)
        {
            CalculateTime();
        }
        else if (levelState == LevelState.state.Win)
        {
            // For example, starting with 120 and now holding 127 shows "+ 7 Gems collected!"; with
            // none collected the text is left as it was.
            if(playerSettings.gems - startgems > 0)
                gemsColleted[1].text = "+ " + (playerSettings.gems - startgems).ToString() + " Gems collected!";

            gameScreens[1].SetActive(true);
            endGame.SetTrigger("WinGame");
            playerSettings.Save();
        }
    }
    void Load()
    {
        // Lookups by name throw if no scene object has that exact name.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        adManager = GameObject.Find("ADManager(Clone)").GetComponent<AdManager>();

        playerSettings = GameObject.Find("GameManager").GetComponent<PlayerSettings>();
        soundController = GetComponent<SoundController>();
        startgems = playerSettings.gems;

        // lastLevel is zero-based, so a value of 4 shows "5" and "Level 5".
        levelText[0].text = (playerSettings.lastLevel + 1).ToString();
        levelText[1].text = "Level " + (playerSettings.lastLevel + 1).ToString();
    }

    void LoadLevel()
    {
        SetupSide converter = new SetupSide();
        
        GameObject mazeGenerated = gameManager.currentLevel.maze;
        maze = Instantiate(mazeGenerated, new Vector3(0, -0.15f, 0f), Quaternion.identity, GameObject.Find("GameScene").GetComponent<Transform>());
        GameObject toInstancePlayer = Instantiate(playerSettings.sphere, Vector3.zero, Quaternion.identity, maze.transform);
        // The player is the first child of the spawned sphere prefab, not its root.
        player = toInstancePlayer.transform.GetChild(0).gameObject;
        // Spawn distance grows with layer count: 3 layers gives (3 + 1) * 0.45 = 1.8 units along
        // the converted side direction.
        player.transform.position = converter.convert(gameManager.currentLevel.spawnSide) * ((gameManager.currentLevel.layers + 1) * 0.45f);

        if (gameManager.currentLevel.rotate)
        {
            toInstancePlayer.transform.localEulerAngles = new Vector3(0f, 45f, 0f);
        }

        // Integer Random.Range excludes its maximum, so the yaw is a whole degree from 0 to 359.
        maze.transform.eulerAngles = new Vector3(0, Random.Range(0, 360), 0);
        maze.transform.localScale = new Vector3(1, 1, 1);
        maze.gameObject.AddComponent<MeshCollider>();
        maze.gameObject.AddComponent<Controller>();
        maze.transform.tag = "Maze";
        maze.layer = 9;

        Instantiate(gameManager.finish, new Vector3(0, 0.01f, 0), Quaternion.Euler(90, 0, 0), maze.transform);

        // One random palette entry supplies both the maze texture and the camera background
        // colour.
        int random = Random.Range(0, gameManager.paintList.Length);

        maze.GetComponent<MeshRenderer>().material.mainTexture = gameManager.paintList[random].sprite;
        time = gameManager.currentLevel.time;

        Camera.main.backgroundColor = gameManager.paintList[random].backgroundColor;
    }

    void SetupGems()
    {
        // Ring slot count rises with radius: layers 0–1 get 16 slots, 2–5 get 32, and 6 and above
        // get 64.
        for (int i = 0; i < gameManager.currentLevel.layers; i++)
        {
            if (i < 2)
            {
                SpawnGems(16, i);
            }
            else if (i >= 2 && i < 6)
            {
                SpawnGems(32, i);
            }
            else
            {
                SpawnGems(64, i);
            }
        }
    }
    void SpawnGems(int maxGems, int layer)
    {
        CalculateMazeSettings calcMazeSettings = new CalculateMazeSettings();
        for (int i = 0; i < maxGems; i++)
        {
            float spawnRandom = Random.value;

            // spawnChance is a percentage, so 25 gives each slot a 0.25 chance.
            if (spawnRandom <= gameManager.currentLevel.spawnChance / 100f)
            {
                // Ring radius is 0.90 + 0.45 * layer: 0.9 for layer 0 and 1.8 for layer 2.
                Vector3 point = new Vector3(0, 0, 0.90f + 0.45f * layer);
                // Slot angle; with 16 slots the step is 22.5°, so slot 4 sits at 90°.
                float rot = 360f / maxGems * i;
                Vector3 newRot = new Vector3(0, 360f / maxGems * i, 0);

                // Slots on the four axis angles are skipped, so with 16 slots, slots 0, 4, 8 and
                // 12 never hold a gem.
                if (rot != 0 && rot != 90f && rot != 180f && rot != 270f && rot != 360)
                {
                    Instantiate(gem[calcMazeSettings.RandomGem(0.003f, 0.01f, 0.15f, 0.3f)], calcMazeSettings.RotatePointAroundPivot(point, Vector3.zero, newRot), Quaternion.identity, maze.transform);
                }
            }
        }
    }

    public void playAD(string type)
    {
        // Interstitials play only when no purchase is recorded; rewarded videos play either way.
        if (type == "interstitial" && playerSettings.purchased == 0)
        {
            adManager.PlayInterstitial();
        }
        else if (type == "rewardedvideo")
        {
            adManager.PlayRewardedVideo();
        }
    }
    /// <summary>
    /// Gives 30 more seconds and returns to play; clearing timeIsUp lets the EndGame trigger fire
    /// again when time drops to 6.
    /// </summary>
    public void Reward()
    {
        time = 30f;
        levelState = LevelState.state.Game;
        gameScreens[0].SetActive(false);

        timeIsUp = false;
    }

    public void Pause(float timeScale)
    {
        // 0 pauses and 1 resumes; the clock sound comes back only when resuming with 30 s or less
        // left, and showUp only at 6 s or less.
        Time.timeScale = timeScale;
        showUp.Pause();

        clock.enabled = false;

        if (timeScale == 1f && time <= 30f)
        {
            clock.enabled = true;
            if (time <= 6f)
            {
                showUp.UnPause();
            }
        }

        
    }
    public void SaveGame()
    {
        playerSettings.Save();
    }
    public void RestartGame(int level)
    {
        // For example, lastLevel 5 with level 1 loads level 4.
        playerSettings.lastLevel -= level;
        gameManager.LoadLevel(playerSettings.lastLevel);
    }
    public void NextLevel()
    {
        // Level 100 ends the run, so it returns to the menu instead of loading.
        if (playerSettings.lastLevel != 100)
        {
            gameManager.LoadLevel(playerSettings.lastLevel);
        }
        else
        {
            MainMenu();
        }
    }
    public void MainMenu()
    {
        SceneManager.LoadScene(0);
        Destroy(GameObject.Find("GameManager").gameObject);
        gameManager.gameState = GameState.state.MainMenu;
    }
    
    public void CalculateTime()
    {
        // Time counts down only while above zero, so this fires once when time first enters the
        // range (0, 6].
        if (time <= 6 && time > 0f && !timeIsUp)
        {
            timeIsUp = true;
            endGame.SetTrigger("EndGame");
        }

        if (time > 0f)
        {
            time -= 1f * Time.deltaTime;
            // The display rounds up, so 5.2 seconds shows "6".
            timeText.text = Mathf.Ceil(time).ToString();
        }
        else
        {
            timeText.text = "0";
            soundController.PlayAudio(5);
            // Switching to Lose stops Update calling this method, so this branch runs once per
            // time-out.
            levelState = LevelState.state.Lose;

            if (playerSettings.gems - startgems > 0)
                gemsColleted[0].text = "+ " + (playerSettings.gems - startgems).ToString() + " Gems collected!";

            // The current flag is passed before clearing it: the first time-out leaves the reward
            // button usable, and a later one greys it out and disables it.
            GameObject.Find("GameManager").GetComponent<UIManager>().Reward(hasReward, rewardButton);
            hasReward = false;

            gameScreens[0].SetActive(true);

            playerSettings.Save();
        }
    }
}
