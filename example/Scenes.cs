// Does Unity's part: builds the scenes, runs the frames and turns typed commands into a player's acts.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Builds the menu, then passes each console line to Run until ReadLine returns null at the end
    /// of input.
    /// </summary>
    static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>
    /// The builders are indexed by build index, 0 for the menu and 1 for a level. LoadScene only
    /// marks 0 as pending, so the frame that follows clears the scene, runs MenuScene and starts
    /// the new behaviours.
    /// </summary>
    public static void Start()
    {
        SceneManager.builders = new Action[] { MenuScene, LevelScene };
        SceneManager.LoadScene(0);
        Host.Frame(0.1f);
    }

    /// <summary>
    /// The object is created in the scene but inactive, so Find, Live, Show and the frame loop skip
    /// it until something activates it.
    /// </summary>
    static GameObject Hidden(string name) => new GameObject(name) { activeSelf = false };

    /// <summary>
    /// The object is taken back out of the scene list, so nothing finds or updates it, and only
    /// copies made by Instantiate enter the scene.
    /// </summary>
    static GameObject Prefab(string name)
    {
        GameObject o = new GameObject(name);
        GameObject.scene.Remove(o);
        return o;
    }

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static T[] Each<T>(string names, Func<string, T> make) => names.Split(' ').Select(make).ToArray();

    static void MenuScene()
    {
        // All four managers share one object, which lets other code reach any of them through
        // GameObject.Find of GameManager.
        GameObject manager = new GameObject("GameManager");
        PlayerSettings settings = manager.AddComponent<PlayerSettings>();
        GameManager game = manager.AddComponent<GameManager>();
        UIManager ui = manager.AddComponent<UIManager>();
        PurchaseController purchase = manager.AddComponent<PurchaseController>();

        ui.styleButtons = new Image[12];
        for (int i = 0; i < 12; i++)
        {
            GameObject sphere = Prefab("Sphere" + i);
            GameObject ball = Prefab("Ball");
            ball.tag = "Player";
            ball.AddComponent<Collider>();
            sphere.transform.children.Add(ball.transform);
            // Prices cycle by i % 5, so style 0 costs 500, style 3 costs 3000 and style 6 costs
            // 1000 again; only style 0 starts owned.
            settings.styles[i] = new SphereStyle { sphere = sphere, price = new[] { 500, 1000, 2000, 3000, 4000 }[i % 5], purchased = i == 0 };
            ui.styleButtons[i] = Add<Image>("Style" + i);
        }

        GameObject maze = Prefab("Maze");
        maze.AddComponent<MeshRenderer>().material = new Material();
        game.levels = new Level[100];
        for (int i = 0; i < 100; i++)
        {
            // Spawn sides cycle Forward, Right, Back, Left. Layers go from 3 at levels 0 to 9 up
            // to 12 at 90 to 99, and odd indexes rotate.
            game.levels[i] = new Level { maze = maze, spawnSide = (SetupSide.side)(i % 4), layers = 3 + i / 10, rotate = i % 2 == 1, time = 60, spawnChance = 30 };
        }
        game.finish = Prefab("Finish");
        game.finish.AddComponent<Finish>();
        game.paintList = Each("Wood Stone", n => new Paint { sprite = new Texture { name = n } });
        game.adManager = Prefab("ADManager");
        game.adManager.AddComponent<AdManager>();

        ui.switchSprites = Each("SoundOn SoundOff Style StyleChosen DragChosen Drag TiltChosen Tilt RewardUsed", n => new Sprite { name = n });
        ui.switchButtons = Each("Sound DragSwitch TiltSwitch", Add<Image>);
        ui.priceButtons = Each("Select Buy500 Buy1000 Buy2000 Buy3000 Buy4000", n => new GameObject(n));
        // The range menus[2..] makes adsMenu a two-element array, with RemoveAdsMenu first and
        // AdsRemovedMenu second.
        GameObject[] menus = Each("GemMenu FinalMenu RemoveAdsMenu AdsRemovedMenu", Hidden);
        (ui.gemMenu, ui.finalMenu, ui.adsMenu) = (menus[0], menus[1], menus[2..]);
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
            // The value comes from the name after its first three letters, so Gem25 gives 25.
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

    /// <summary>
    /// Takes one command per line: frames n, drag x y, tilt x y, touch Name, show, or a component
    /// class name followed by a member and a value. Any exception is printed rather than thrown,
    /// and because reflection wraps a method's own exception, its inner message is the one shown.
    /// </summary>
    public static void Run(string line)
    {
        string[] w = line.Split(' ');
        try
        {
            if (w[0] == "frames")
                for (int i = 0; i < int.Parse(w[1]); i++)
                    Host.Frame(0.1f);
            else if (w[0] == "drag")
                Input.drag = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
            else if (w[0] == "tilt")
                Input.acceleration = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
            else if (w[0] == "touch")
                Host.Touch(GameObject.Find("Ball"), GameObject.Find(w[1]));
            else if (w[0] == "show")
                Show();
            else
                Click(Live(w[0]) ?? throw new Exception("no active " + w[0]), w);
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
        }
    }

    /// <summary>
    /// Searches active objects in scene order and returns the first component whose class name,
    /// without namespace, equals type exactly, or null when none does.
    /// </summary>
    public static Component Live(string type) => GameObject.scene.FindAll(o => o.activeSelf).ConvertAll(o => o.components.Find(c => c.GetType().Name == type)).Find(c => c != null);

    /// <summary>
    /// A field of that name wins over a method. The value word is converted to every parameter's
    /// type, so a method without parameters ignores it. An overloaded name, or a value word missing
    /// where one is needed, throws, and Run prints the error.
    /// </summary>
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

    /// <summary>
    /// Prints one line per active object, giving its name and a note for each component it knows.
    /// It then prints the primitive fields that PlayerSettings declares itself as name and value
    /// pairs; this last step throws if no PlayerSettings is active.
    /// </summary>
    static void Show()
    {
        foreach (GameObject o in GameObject.scene.FindAll(o => o.activeSelf))
        {
            Console.WriteLine(o.name + string.Concat(o.components.Select(c => c switch
            {
                Text t => " \"" + t.text + "\"",
                Image i => " " + i.sprite?.name,
                Slider s => " " + s.value,
                MeshRenderer r => " " + r.material.mainTexture.name + " turned " + o.transform.eulerAngles,
                Collider => " at " + o.transform.position,
                _ => ""
            })));
        }
        Component p = Live("PlayerSettings");
        Console.WriteLine(string.Join(", ", p.GetType().GetFields().Where(f => f.FieldType.IsPrimitive && f.DeclaringType == p.GetType()).Select(f => f.Name + " " + f.GetValue(p))));
    }
}
