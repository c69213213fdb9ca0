/*
 * Holds player progress and options and mirrors them to PlayerPrefs under fixed keys. Load reads
 * every value only when the "sense" key exists; otherwise it writes the current inspector defaults
 * so later loads find them. Ownership of each style is stored under "Style-" plus its index, as 1
 * for owned and 0 for not.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSettings : MonoBehaviour
{
    public GameObject sphere;

    [Range(0.0f, 20.0f)]
    public float sensitivity = 10f;

    /// <summary>
    /// When purchased is 1, interstitial ads are skipped and the menu shows the purchased ads
    /// panel.
    /// </summary>
    public int gems;
    public int lastLevel;
    public int currentStyle;
    public int controllerType;
    public int purchased;

    /// <summary>
    /// Load and Save both loop over exactly 12 entries, so this array needs at least that many.
    /// </summary>
    public SphereStyle[] styles = new SphereStyle[12];

    void Start()
    {
        Load();
    }
    public void Load()
    {
        if(PlayerPrefs.HasKey("sense"))
        {
            sensitivity = PlayerPrefs.GetFloat("sense");
            gems = PlayerPrefs.GetInt("gems");
            lastLevel = PlayerPrefs.GetInt("level");
            currentStyle = PlayerPrefs.GetInt("style");
            controllerType = PlayerPrefs.GetInt("controller");
            purchased = PlayerPrefs.GetInt("purchased");

            for (int i = 0; i < 12; i++)
            {
                // A missing key reads as 0, which counts as not purchased.
                styles[i].purchased = (PlayerPrefs.GetInt("Style-" + i) == 0) ? false : true;
            }
        }
        else
        {
            Save();
        }
    }
    public void Save()
    {
        PlayerPrefs.SetFloat("sense", sensitivity);
        PlayerPrefs.SetInt("gems", gems);
        PlayerPrefs.SetInt("level", lastLevel);
        PlayerPrefs.SetInt("style", currentStyle);
        PlayerPrefs.SetInt("controller", controllerType);
        PlayerPrefs.SetInt("purchased", purchased);

        for (int i = 0; i < 12; i++)
        {
            PlayerPrefs.SetInt("Style-" + i, (styles[i].purchased) ? 1 : 0);
        }
    }
}
