/// <summary>
/// Constants of the game: indexes into the controlling information, stored values, languages, word
/// ids, file names and the best times that earn stars.
/// </summary>
public class Config
{
    //Indexes into the controlling information (the settings file, one value a line)
    public const int CONTROLL_MUSIC_ID = 0;
    public const int CONTROLL_SOUND_ID = 1;
    public const int CONTROLL_LANGUAGE_ID = 2;
    public const int CONTROLL_CURRENT_LEVEL_ID = 3;

    //Stored on/off values
    public const string ON_VALUE = "1";
    public const string OFF_VALUE = "0";

    public const int ENGLISH_LANGUAGE = 0;
    public const int GERMAN_LANGUAGE = 1;

    //Word ids: the position of each text in the language file
    public const int WORD_MENUE = 0;
    public const int WORD_START = 1;
    public const int WORD_OPTIONS = 2;
    public const int WORD_CREDITS = 3;
    public const int WORD_CREDITS_TEXT = 4;
    public const int WORD_LEVEL_SELECT = 5;

    //Files in Application.persistentDataPath
    public const string CONTROLL_FILE = "/controlling.txt";
    public const string LANGUAGE_FILE = "/language.xml";
    public const string BEST_TIME_FILE = "/best_times.txt";

    //Levels on both pages of the level select
    public const int LEVEL_COUNT = 30;

    //Best times in seconds that earn three, two and one star
    public const float STAR_THREE_TIME = 30;
    public const float STAR_TWO_TIME = 60;
    public const float STAR_ONE_TIME = 120;
}
