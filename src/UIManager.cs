/*
 * Drives the main-menu UI from the PlayerSettings on the same object. Load applies the saved style
 * and controller type to the buttons, and when lastLevel has reached 100 it shows the final menu
 * and restarts progress at 0. SelectStyle previews a style and shows its price button,
 * SelectButton confirms or buys it, and lastStyle keeps the last confirmed style so ResetStyle can
 * undo an unbought preview.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{

    private GameManager gameManager;

    private PlayerSettings playerSettings;

    public Image[] switchButtons;
    /// <summary>
    /// Sprite roles: 2 and 3 are unselected and selected style buttons, 4–7 the controller switch
    /// states, and 8 the used reward button.
    /// </summary>
    public Sprite[] switchSprites;

    public Image[] styleButtons;
    public GameObject[] priceButtons;

    public GameObject gemMenu;
    public string[] socialMediaLinks;

    public GameObject finalMenu;

    public int lastStyle;

    public GameObject[] adsMenu;

    void Start()
    {
        Load();
    }

    public void Load()
    {
        gameManager = GetComponent<GameManager>();
        playerSettings = GetComponent<PlayerSettings>();
        // The sphere is set here so the level spawns the saved style.
        playerSettings.sphere = playerSettings.styles[playerSettings.currentStyle].sphere;

        SelectStyle(playerSettings.currentStyle);
        SwitchControllerType(playerSettings.controllerType);

        lastStyle = playerSettings.currentStyle;

        if (playerSettings.lastLevel == 100)
        {
            finalMenu.SetActive(true);
            // Resetting and saving makes the final menu appear only once.
            playerSettings.lastLevel = 0;
            playerSettings.Save();
        }
    }

    public void StartGame()
    {
        gameManager.LoadLevel(playerSettings.lastLevel);
    }

    public void OpenSocialMedia(int index)
    {
        float time = Time.timeSinceLevelLoad;
        Application.OpenURL(socialMediaLinks[index]);

        // A second link at index + 1 opens when under a second of level time passed across the
        // first open, so the array needs an entry there.
        if (Time.timeSinceLevelLoad - time <= 1f)
        {
            Application.OpenURL(socialMediaLinks[index + 1]);
        }
    }

    public void AdMenu()
    {
        if (playerSettings.purchased == 1)
        {
            adsMenu[0].SetActive(false);
            adsMenu[1].SetActive(true);
        }
        else
        {
            adsMenu[0].SetActive(true);
            adsMenu[1].SetActive(false);
        }
    }
    public void SaveState()
    {
        playerSettings.Save();
    }
    public void SwitchControllerType(int type)
    {
        // Any value other than 0 is stored as 1.
        if (type == 0)
        {
            switchButtons[1].sprite = switchSprites[4];
            switchButtons[2].sprite = switchSprites[7];
            playerSettings.controllerType = 0;
        }
        else
        {
            switchButtons[1].sprite = switchSprites[5];
            switchButtons[2].sprite = switchSprites[6];
            playerSettings.controllerType = 1;
        }
    }
    public void ResetStyle()
    {
        playerSettings.currentStyle = lastStyle;
        SelectStyle(lastStyle);
    }
    public void SelectStyle(int index)
    {
        playerSettings.currentStyle = index;

        foreach (Image item in styleButtons)
        {
            item.sprite = switchSprites[2];
        }

        foreach (GameObject item in priceButtons)
        {
            item.SetActive(false);
        }

        // priceButtons[0] is the select button for owned styles, and 1–5 are the 500–4000 price
        // tiers; any other price shows no button.
        styleButtons[index].sprite = switchSprites[3];
        if (!playerSettings.styles[index].purchased)
        {
            switch (playerSettings.styles[index].price)
            {
                case 500:
                    priceButtons[1].SetActive(true);
                    break;
                case 1000:
                    priceButtons[2].SetActive(true);
                    break;
                case 2000:
                    priceButtons[3].SetActive(true);
                    break;
                case 3000:
                    priceButtons[4].SetActive(true);
                    break;
                case 4000:
                    priceButtons[5].SetActive(true);
                    break;

            }
        }
        else
        {
            priceButtons[0].SetActive(true);
        }
    }
    public void SelectButton(int index)
    {
        // Index 0 confirms an owned style; any other value is a gem price passed on to BuyStyle.
        if (index == 0)
        {
            lastStyle = playerSettings.currentStyle;
            playerSettings.sphere = playerSettings.styles[playerSettings.currentStyle].sphere;
            playerSettings.Save();
        }
        else
        {
            BuyStyle(index);
        }
    }
    public void Reward(bool hasReward, GameObject button)
    {
        if (!hasReward)
        {
            button.GetComponent<Image>().sprite = switchSprites[8];
            button.GetComponent<Button>().enabled = false;
        }
    }
    public void BuyStyle(int value)
    {
        // For example, 1200 gems with a price of 1000 leaves 200 and saves the style as owned;
        // with 800 gems the gem menu opens instead.
        if (value <= playerSettings.gems)
        {
            playerSettings.gems -= value;
            playerSettings.styles[playerSettings.currentStyle].purchased = true;
            playerSettings.sphere = playerSettings.styles[playerSettings.currentStyle].sphere;
            lastStyle = playerSettings.currentStyle;

            SelectStyle(playerSettings.currentStyle);
            playerSettings.Save();
        }
        else
            gemMenu.SetActive(true);
    }
}
