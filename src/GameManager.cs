/*
 * Holds the level list and shared prefabs on an object that survives scene loads, and Start keeps
 * one ADManager clone across loads, skipping this when a clone already exists. LoadLevel records
 * the chosen level and the Game state, then requests scene 1, which is built on the next frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public Level[] levels;
    public Level currentLevel;

    public GameObject finish;
    public Paint[] paintList;
    public GameObject adManager;

    public GameState.state gameState;

    void Start()
    {
        DontDestroyOnLoad(gameObject);

        if (GameObject.Find("ADManager(Clone)") == null)
        {
            DontDestroyOnLoad(Instantiate(adManager));
        }
    }

    public void LoadLevel(int level)
    {
        // An index outside 0 to 99 throws here, before any state changes.
        currentLevel = levels[level];
        gameState = GameState.state.Game;
        SceneManager.LoadScene(1);
    }
}
