/*
 * Counts a win once: the first Player contact while the level is in Game adds one to lastLevel and
 * sets the state to Win, so later touches do nothing.
 */
using UnityEngine;

public class Finish : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        LevelController levelController = GameObject.Find("LevelController").GetComponent<LevelController>();

        if (other.tag == "Player" && levelController.levelState == LevelState.state.Game)
        {
            GameObject.Find("GameManager").GetComponent<PlayerSettings>().lastLevel++;
            levelController.levelState = LevelState.state.Win;
        }
    }
}
