// Console host: does the engine's part for the game's scripts and no more. It builds each scene's objects
// in the layout that the scripts look up by child index, sends Awake, Start and Update, and passes the
// player's taps, clicks and touches, typed as commands, one a line, on standard input.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Host
{
    public static string scene;
    public static MonoBehaviour script; // the open scene's script

    static void Main (string[] args)
    {
        // Every argument other than --android counts as a folder, but only the first becomes the
        // data folder and the rest are ignored; with none, the stub's default path stays.
        string[] folders = args.Where(a => a != "--android").ToArray();
        if (folders.Length > 0)
        {
            Application.persistentDataPath = folders[0];
        }
        Application.platform = args.Contains("--android") ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
        // Does nothing if the folder exists, but must run before the first scene, because the
        // Controller's Awake writes its files there.
        Directory.CreateDirectory(Application.persistentDataPath);
        // The first command is always Home; on a fresh data folder that scene asks for the
        // tutorial at once, as the tests show.
        Run("load Home");
        string line;
        // Quit only sets a flag, so the loop ends after the command that asked for it has finished
        // and printed, or at the end of input.
        while (!Application.quitAsked && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    // One command, then the scene a script asked for, then what the scene shows
    public static void Run (string line)
    {
        // Words are split on single spaces, so a double space gives an empty word; an empty line
        // falls to the last branch, sends a message named "" that no script has, and still prints
        // the scene.
        string[] words = line.Split(' ');
        if (words[0] == "load")
        {
            // Only records the request; the scene is built in the loop below, after the command.
            SceneManager.LoadScene(words[1]);
        }
        else if (words[0] == "level" && script is LevelController levels)
        {
            // Level numbers count from 1, so "level 3" presses child index 2 of the container; a
            // disabled button is skipped silently.
            Button button = levels.levelContainer.transform.GetChild(int.Parse(words[1]) - 1).GetComponent<Button>();
            if (button.enabled)
            {
                button.onClick.Invoke();
            }
        }
        else if (words[0] == "click" || words[0] == "touch")
        {
            Input.Feed(words[0] == "touch", new Vector2(float.Parse(words[1]), float.Parse(words[2])));
            // A snapshot of the list, because an Update may create or destroy objects while the
            // loop runs.
            foreach (GameObject gameObject in GameObject.live.ToList())
            {
                gameObject.SendMessage("Update");
            }
        }
        else
        {
            // Any other word is taken as a method name on the script's object, so "MusicButton"
            // calls the Home script's MusicButton with no button object needed; with no script
            // (the tutorial scene) nothing happens.
            script?.gameObject.SendMessage(words[0]);
        }
        // A loop because the new scene's Awake or Start can ask for yet another scene, as Home
        // does on a first start; clearing the request before Load lets such a new request be seen.
        while (SceneManager.requested != null)
        {
            string name = SceneManager.requested;
            SceneManager.requested = null;
            Load(name);
        }
        Print();
    }

    // Drops the old scene's objects, builds the new ones, then sends Awake to all and Start to all
    public static void Load (string name)
    {
        // Old objects are dropped without Destroy, so they get no more messages and are no longer
        // found by tag.
        GameObject.live.Clear();
        scene = name;
        script = null;
        // Built first in every scene, so its Awake writes the data files before any Start reads
        // them, and FindGameObjectWithTag finds it first.
        GameObject controller = new GameObject("Controller");
        controller.tag = "Controller";
        controller.AddComponent<AudioSource>();
        controller.AddComponent<Controller>();
        // Child order is the layout that scripts and tests index into: the canvas gets Background
        // 0, Menue 1, Options 2, FBHolder 3, Credits 4, ExitButton 5 and BackButton 6.
        if (name == "Home")
        {
            HomeController home = Make("HomeController", null).AddComponent<HomeController>();
            home.canvas = Make("Canvas", null);
            home.canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(1920, 1080);
            home.background = Make("Background", home.canvas);
            home.background.AddComponent<Image>();
            home.menue = Make("Menue", home.canvas);
            Label("Title", home.menue);
            MakeButton("StartButton", home.menue, true);
            MakeButton("OptionsButton", home.menue, true);
            GameObject options = Make("Options", home.canvas);
            Label("Title", options);
            // Under Options, Title is child 0, so Music is child 3 and Sound child 4.
            MakeButton("GermanButton", options, false);
            MakeButton("EnglishButton", options, false);
            MakeButton("MusicButton", options, false);
            MakeButton("SoundButton", options, false);
            GameObject facebook = Make("FBHolder", home.canvas);
            Label("UserName", facebook);
            Make("ProfilePicture", facebook).AddComponent<Image>();
            MakeButton("LogoutButton", facebook, true);
            MakeButton("ShareButton", facebook, false);
            GameObject credits = Make("Credits", home.canvas);
            Label("Title", credits);
            Label("CreditsText", credits);
            MakeButton("ExitButton", home.canvas, false);
            GameObject back = MakeButton("BackButton", home.canvas, false);
            // Hidden after building but before Awake; Print skips an inactive object together with
            // all its children.
            options.SetActive(false);
            credits.SetActive(false);
            back.SetActive(false);
            script = home;
        }
        else if (name == "LevelSelect")
        {
            LevelController levels = Make("LevelController", null).AddComponent<LevelController>();
            levels.canvas = Make("Canvas", null);
            Make("Background", levels.canvas).AddComponent<Image>();
            GameObject panel = Make("Panel", levels.canvas);
            Label("Title", panel);
            levels.levelContainer = Make("LevelContainer", panel);
            MakeButton("NextPageButton", panel, false);
            MakeButton("LastPageButton", panel, false);
            MakeButton("HomeButton", levels.canvas, false);
            // Built like any button, then taken out of the live list below, so the prefab gets no
            // Awake, Start or Update and is not printed, while its clones join the list through
            // the GameObject constructor.
            levels.levelButtonPrefab = MakeButton("LevelButton", null, true);
            levels.levelButtonPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(150, 150);
            Make("Stars", levels.levelButtonPrefab).AddComponent<Image>();
            GameObject.live.Remove(levels.levelButtonPrefab);
            // 5 times 3 gives 15 buttons a page, so the 30 levels fill two pages.
            levels.quantityHorizontal = 5;
            levels.quantityVertical = 3;
            levels.star_sprites = new Sprite[] { Blank("NoStar"), Blank("OneStar"), Blank("TwoStars"), Blank("ThreeStars") };
            script = levels;
        }
        else if (name.StartsWith("Level"))
        {
            GameObject camera = Make("Main Camera", null);
            // The tag lets Camera.main find it; z of -10 is kept as the offset that
            // ScreenToWorldPoint adds.
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.transform.localPosition = new Vector3(0, 0, -10);
            PlayerController player = Make("Player", null).AddComponent<PlayerController>();
            player.triggerObject = Make("Trigger", null);
            // Removed from the live list like the prefab, so only copies made from it receive
            // messages.
            GameObject.live.Remove(player.triggerObject);
            script = player;
        }
        // Awake goes to all objects before any gets Start, each loop over a snapshot, since
        // scripts may add objects.
        foreach (GameObject gameObject in GameObject.live.ToList())
        {
            gameObject.SendMessage("Awake");
        }
        foreach (GameObject gameObject in GameObject.live.ToList())
        {
            gameObject.SendMessage("Start");
        }
    }

    static GameObject Make (string name, GameObject parent)
    {
        GameObject gameObject = new GameObject(name);
        // A null parent leaves the object at the root, where Print starts.
        gameObject.transform.SetParent(parent?.transform);
        return gameObject;
    }

    static void Label (string name, GameObject parent)
    {
        Make(name, parent).AddComponent<Text>();
    }

    // A button with blank sprites for its states, and a text as its first child where it has one
    static GameObject MakeButton (string name, GameObject parent, bool withText)
    {
        GameObject gameObject = Make(name, parent);
        gameObject.AddComponent<Image>();
        // The state sprites carry the button's name plus On, Pressed or Off; the tests find names
        // such as "MusicButtonOn" as the image's sprite.
        SpriteState states = new SpriteState { highlightedSprite = Blank(name + "On"), pressedSprite = Blank(name + "Pressed"), disabledSprite = Blank(name + "Off") };
        gameObject.AddComponent<Button>().spriteState = states;
        if (withText)
        {
            // Added last, so on a button with no other children the text is child 0, the index the
            // tests read.
            Label("Text", gameObject);
        }
        return gameObject;
    }

    static Sprite Blank (string name)
    {
        return new Sprite { name = name };
    }

    static void Print ()
    {
        Console.WriteLine("scene " + scene + ", time scale " + Time.timeScale);
        // Only root objects start a walk; their children are printed by the recursion.
        foreach (GameObject gameObject in GameObject.live.Where(g => g.transform.parent == null))
        {
            Print(gameObject, 1);
        }
    }

    static void Print (GameObject gameObject, int depth)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        string line = new string(' ', depth * 2) + gameObject.name;
        Text text = gameObject.GetComponent<Text>();
        Image image = gameObject.GetComponent<Image>();
        AudioSource music = gameObject.GetComponent<AudioSource>();
        RectTransform rect = gameObject.GetComponent<RectTransform>();
        if (text != null)
        {
            // Line breaks become " / " so each object stays on one output line.
            line += " \"" + text.text?.Replace(Environment.NewLine, " / ") + "\"";
        }
        if (image != null)
        {
            // "[picture]" marks a sprite with a texture, such as the profile picture made from the
            // login's graph result.
            line += " sprite " + image.sprite?.name + (image.sprite?.texture != null ? "[picture]" : "") + ", override " + image.overrideSprite?.name;
        }
        if (music != null)
        {
            line += music.isPlaying ? " music playing" : " music stopped";
        }
        // Every object got a RectTransform in its constructor, so the size and position are always
        // there.
        Console.WriteLine(line + " size " + rect.sizeDelta + " at " + rect.localPosition);
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            Print(gameObject.transform.GetChild(i).gameObject, depth + 1);
        }
    }
}
