/*
 * Checks the Controller's data files on the empty folder that GameTest gives each test: the first
 * Awake writes the defaults and reports a first start, and a later Controller reads back what an
 * earlier one saved, including the language choice.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ControllerTests : GameTest
{
    // A scene's Controller, as the host adds it and wakes it
    static Controller NewController ()
    {
        GameObject gameObject = new GameObject("Controller");
        gameObject.AddComponent<AudioSource>();
        Controller controller = gameObject.AddComponent<Controller>();
        gameObject.SendMessage("Awake");
        return controller;
    }

    [Fact]
    public void FirstStartWritesTheDefaultsOnce ()
    {
        Controller first = NewController();
        Assert.True(first.IsFirstStart());
        Assert.Equal(new[] { Config.ON_VALUE, Config.ON_VALUE, "0", "1" }, HelpMethods.LoadFile(Config.CONTROLL_FILE));
        Assert.Equal(Enumerable.Repeat("-1", Config.LEVEL_COUNT), HelpMethods.LoadFile(Config.BEST_TIME_FILE));
        Assert.True(File.Exists(Application.persistentDataPath + Config.LANGUAGE_FILE));
        Assert.Equal("Main Menu", first.GetLanguageController().GetWord(Config.WORD_MENUE));

        Assert.False(NewController().IsFirstStart());
    }

    [Fact]
    public void SavedSettingIsReadByTheNextController ()
    {
        NewController().SaveControllingInformation(Config.CONTROLL_CURRENT_LEVEL_ID, "4");

        Assert.Equal("4", NewController().GetControllingInformation(Config.CONTROLL_CURRENT_LEVEL_ID));
    }

    [Fact]
    public void LanguageRules ()
    {
        Controller controller = NewController();
        LanguageController language = controller.GetLanguageController();

        language.SetLanguage(Config.GERMAN_LANGUAGE);
        Assert.Equal("Optionen", language.GetWord(Config.WORD_OPTIONS));
        Assert.Equal("Optionen", NewController().GetLanguageController().GetWord(Config.WORD_OPTIONS));

        // An unknown language number is expected to fall back to English and store "0" in the
        // settings file.
        language.SetLanguage(7);
        Assert.Equal(Config.ENGLISH_LANGUAGE, language.GetLanguage());
        Assert.Equal("0", NewController().GetControllingInformation(Config.CONTROLL_LANGUAGE_ID));
        Assert.Equal("Options", language.GetWord(Config.WORD_OPTIONS));

        // Word ids outside the language file are expected to give an empty string, not throw.
        Assert.Equal(string.Empty, language.GetWord(6));
        Assert.Equal(string.Empty, language.GetWord(-1));
    }
}
