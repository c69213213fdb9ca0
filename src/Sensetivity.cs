/*
 * Links a UI slider to the saved sensitivity: Start maps 0–20 down to 0–1, so 10 becomes 0.5, and
 * each frame writes the slider value times 20 back.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sensetivity : MonoBehaviour
{
    private PlayerSettings playerSettings;

    void Start()
    {
        playerSettings = GameObject.Find("GameManager").GetComponent<PlayerSettings>();
        GetComponent<Slider>().value = playerSettings.sensitivity / 20f;
    }

    void Update()
    {
        playerSettings.sensitivity = GetComponent<Slider>().value * 20f;
    }
}
