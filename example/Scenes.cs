// Does Unity's part: builds the two scenes' objects from code, runs the frame loop
// and turns typed commands into a player's clicks, drags and contacts.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Start()
    {
        SceneManager.builders = new Action[] { MenuScene, LevelScene };
        SceneManager.LoadScene(0);
        Host.Frame(0.1f);
    }

    static GameObject Hidden(string name) => new GameObject(name) { activeSelf = false };

    static GameObject Prefab(string name)
    {
        GameObject o = new GameObject(name);
        GameObject.scene.Remove(o);
        return o;
    }

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static T[] Each<T>(string names, Func<string, T> make) => Array.ConvertAll(names.Split(' '), n => make(n));

    static void MenuScene()
    {
        GameObject manager = new GameObject("GameManager");
        PlayerSettings settings = manager.AddComponent<PlayerSettings>();
        GameManager game = manager.AddComponent<GameManager>();
        UIManager ui = manager.AddComponent<UIManager>();
        PurchaseController purchase = manager.AddComponent<PurchaseController>();

        int[] prices = { 0, 500, 500, 1000, 1000, 2000, 2000, 3000, 3000, 4000, 4000, 4000 };
        ui.styleButtons = new Image[12];
        for (int i = 0; i < 12; i++)
        {
            GameObject sphere = Prefab("Sphere" + i);
            GameObject ball = Prefab("Ball");
            ball.tag = "Player";
            ball.AddComponent<Collider>();
            sphere.transform.children.Add(ball.transform);
            settings.styles[i] = new SphereStyle { sphere = sphere, price = prices[i], purchased = i == 0 };
            ui.styleButtons[i] = Add<Image>("Style" + i);
        }

        GameObject maze = Prefab("Maze");
        maze.AddComponent<MeshRenderer>().material = new Material();
        game.levels = new Level[100];
        for (int i = 0; i < 100; i++)
        {
            game.levels[i] = new Level { maze = maze, spawnSide = (SetupSide.side)(i % 4), layers = 3 + i / 10, rotate = i % 2 == 1, time = 60 + i, spawnChance = 30 };
        }
        game.finish = Prefab("Finish");
        game.finish.AddComponent<Collider>();
        game.finish.AddComponent<Finish>();
        game.paintList = new Paint[]
        {
            new Paint { sprite = new Texture { name = "Wood" }, backgroundColor = new Color(0.8f, 0.6f, 0.4f, 1) },
            new Paint { sprite = new Texture { name = "Stone" }, backgroundColor = new Color(0.5f, 0.5f, 0.6f, 1) }
        };
        game.adManager = Prefab("ADManager");
        game.adManager.AddComponent<AdManager>();

        ui.switchSprites = Each("SoundOn SoundOff Style StyleChosen DragChosen Drag TiltChosen Tilt RewardUsed", n => new Sprite { name = n });
        ui.switchButtons = Each("Sound DragSwitch TiltSwitch", Add<Image>);
        ui.priceButtons = Each("Select Buy500 Buy1000 Buy2000 Buy3000 Buy4000", n => new GameObject(n));
        ui.gemMenu = Hidden("GemMenu");
        ui.finalMenu = Hidden("FinalMenu");
        ui.adsMenu = Each("RemoveAdsMenu AdsRemovedMenu", Hidden);
        ui.socialMediaLinks = new string[] { "social://maze", "https://example.com/maze" };

        IAPButton removeAds = Add<IAPButton>("RemoveAds");
        removeAds.onPurchaseComplete = purchase.BuyComplete;
        removeAds.onPurchaseFailed = purchase.BuyFailed;
        Add<Slider>("Sensitivity").gameObject.AddComponent<Sensetivity>();
    }

    static void LevelScene()
    {
        new GameObject("GameScene");
        Add<Camera>("Main Camera");
        LevelController level = Add<LevelController>("LevelController");
        level.gameObject.AddComponent<SoundController>().sounds = Each("Click Gem Win Buy Alarm Lose", n => new AudioClip { name = n });
        level.gameObject.AddComponent<AudioSource>();
        level.gem = Each("1 2 5 10 25", n => Prefab("Gem" + n));
        foreach (GameObject gem in level.gem)
        {
            gem.AddComponent<Collider>();
            gem.AddComponent<Gem>().value = int.Parse(gem.name.Substring(3));
        }
        level.timeText = Add<Text>("Time");
        level.endGame = Add<Animator>("EndGame");
        level.gameScreens = Each("LoseScreen WinScreen", Hidden);
        level.gemsColleted = Each("LoseGems WinGems", Add<Text>);
        level.levelText = Each("LevelNumber LevelName", Add<Text>);
        level.showUp = Add<AudioSource>("ShowUp");
        level.clock = Add<AudioSource>("Clock");
        level.rewardButton = Add<Button>("RewardButton").gameObject;
        level.rewardButton.AddComponent<Image>();
    }

    public static void Run(string line)
    {
        string[] w = line.Split(' ');
        try
        {
            switch (w[0])
            {
                case "frames":
                    for (int i = 0; i < int.Parse(w[1]); i++)
                    {
                        Host.Frame(0.1f);
                    }
                    break;
                case "drag":
                    Input.axes["Mouse X"] = float.Parse(w[1]);
                    Input.axes["Mouse Y"] = float.Parse(w[2]);
                    break;
                case "tilt":
                    Input.acceleration = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
                    break;
                case "touch":
                    Host.Touch(GameObject.Find("Ball"), GameObject.Find(w[1]));
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Click(Live(w[0]) ?? throw new Exception("no active " + w[0]), w);
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
        }
    }

    // The first component of that type on an active object.
    public static Component Live(string type) => GameObject.scene.FindAll(o => o.activeSelf).ConvertAll(o => o.components.Find(c => c.GetType().Name == type)).Find(c => c != null);

    // A click on a public method, with at most one argument, or a value set.
    static void Click(Component c, string[] w)
    {
        FieldInfo field = c.GetType().GetField(w[1]);
        MethodInfo method = c.GetType().GetMethod(w[1]);
        if (field != null)
            field.SetValue(c, Convert.ChangeType(w[2], field.FieldType));
        else if (method != null)
            method.Invoke(c, Array.ConvertAll(method.GetParameters(), p => Convert.ChangeType(w[2], p.ParameterType)));
        else
            Console.WriteLine("no " + w[1] + " on " + w[0]);
    }

    static void Show()
    {
        foreach (GameObject o in GameObject.scene.FindAll(o => o.activeSelf))
        {
            string line = o.name;
            foreach (Component c in o.components)
            {
                line += c switch
                {
                    Text t => " \"" + t.text + "\"",
                    Image i => " " + i.sprite?.name,
                    Slider s => " " + s.value,
                    MeshRenderer r => " " + r.material.mainTexture.name + " turned " + o.transform.eulerAngles,
                    Collider => " at " + o.transform.position,
                    _ => ""
                };
            }
            Console.WriteLine(line);
        }
        PlayerSettings p = (PlayerSettings)Live("PlayerSettings");
        Console.WriteLine($"gems {p.gems}, level {p.lastLevel}, style {p.currentStyle}, controller {p.controllerType}, sensitivity {p.sensitivity}, purchased {p.purchased}");
    }
}
