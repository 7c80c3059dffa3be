using System.IO;
using UnityEngine;

/// <summary>
/// Holds the controlling information (the settings), the music and the language of the game. Each
/// scene has one on the object tagged "Controller"; its Awake writes the missing data files with
/// their defaults before any script's Start.
/// </summary>
public class Controller : MonoBehaviour
{
    private string[] controllingInformation;
    private bool firstStart;
    private LanguageController languageController;

    void Awake ()
    {
        //First start: music on, sound on, English, level 1
        if (!File.Exists(Application.persistentDataPath + Config.CONTROLL_FILE))
        {
            string[] defaults = new string[4];
            defaults[Config.CONTROLL_MUSIC_ID] = Config.ON_VALUE;
            defaults[Config.CONTROLL_SOUND_ID] = Config.ON_VALUE;
            defaults[Config.CONTROLL_LANGUAGE_ID] = Config.ENGLISH_LANGUAGE + "";
            defaults[Config.CONTROLL_CURRENT_LEVEL_ID] = "1";
            HelpMethods.SaveFile(Config.CONTROLL_FILE, defaults);
            firstStart = true;
        }
        controllingInformation = HelpMethods.LoadFile(Config.CONTROLL_FILE);

        //No result (-1) for every level
        if (!File.Exists(Application.persistentDataPath + Config.BEST_TIME_FILE))
        {
            string[] bestTimes = new string[Config.LEVEL_COUNT];
            for (int i = 0; i < bestTimes.Length; i++)
            {
                bestTimes[i] = "-1";
            }
            HelpMethods.SaveFile(Config.BEST_TIME_FILE, bestTimes);
        }

        //The language file ships with the game
        if (!File.Exists(Application.persistentDataPath + Config.LANGUAGE_FILE))
        {
            File.WriteAllText(Application.persistentDataPath + Config.LANGUAGE_FILE, Resources.Load<TextAsset>("language").text);
        }

        languageController = new LanguageController(this);
    }

    public string[] GetControllingInformation()
    {
        return controllingInformation;
    }

    public string GetControllingInformation(int id_)
    {
        return controllingInformation[id_];
    }

    //Stores one value in the settings file at once
    public void SaveControllingInformation(int id_, string value_)
    {
        controllingInformation[id_] = value_;
        HelpMethods.SaveFile(Config.CONTROLL_FILE, controllingInformation);
    }

    //Plays or stops the music on the Controller's object
    public void SetMusicState(bool on_)
    {
        if (on_)
        {
            GetComponent<AudioSource>().Play();
        }
        else
        {
            GetComponent<AudioSource>().Stop();
        }
    }

    //True only for the Controller that wrote the settings file
    public bool IsFirstStart()
    {
        return firstStart;
    }

    public LanguageController GetLanguageController()
    {
        return languageController;
    }
}
