/*
 * On Player contact, adds its value to the player's gems and destroys its own object.
 */
using UnityEngine;

public class Gem : MonoBehaviour
{
    public int value;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            GameObject.Find("GameManager").GetComponent<PlayerSettings>().gems += value;
            Destroy(gameObject);
        }
    }
}
