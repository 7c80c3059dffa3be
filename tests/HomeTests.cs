/*
 * Drives the Home scene through Host.Run as the console would, reading the result from the built
 * objects by child index and from the settings file. Each test opens Home twice so the first-start
 * tutorial is behind it. Settings are checked again after a reload to prove they were written, and
 * the Facebook tests set FB_FIRST_NAME to choose between a cancelled and a successful login.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeTests : GameTest
{
    // Home after the first start's tutorial
    static HomeController OpenHome ()
    {
        Host.Run("load Home");
        // The second load finds the settings file from the first and so stays on Home; the cast
        // then gives the Home script.
        Host.Run("load Home");
        return (HomeController)Host.script;
    }

    /// <summary>
    /// Follows child indexes in Host's build order, so (canvas, 1, 1, 0) is Menue, then
    /// StartButton, then its text.
    /// </summary>
    static GameObject Child (GameObject gameObject, params int[] path)
    {
        foreach (int index in path)
        {
            gameObject = gameObject.transform.GetChild(index).gameObject;
        }
        return gameObject;
    }

    static string TextOf (GameObject gameObject, params int[] path)
    {
        return Child(gameObject, path).GetComponent<Text>().text;
    }

    static string SpriteOf (GameObject gameObject, params int[] path)
    {
        return Child(gameObject, path).GetComponent<Image>().sprite.name;
    }

    [Fact]
    public void FreshInstallOpensTheTutorialOnce ()
    {
        Host.Run("load Home");
        Assert.Equal("Tutorial", Host.scene);

        Host.Run("load Home");
        Assert.Equal("Home", Host.scene);
    }

    [Fact]
    public void MenuShowsTheStoredLanguageAndCreditsLines ()
    {
        HomeController home = OpenHome();

        Assert.Equal("Main Menu", TextOf(home.canvas, 1, 0));
        Assert.Equal("Start", TextOf(home.canvas, 1, 1, 0));
        Assert.Equal("Options", TextOf(home.canvas, 1, 2, 0));
        Assert.Equal("Credits", TextOf(home.canvas, 4, 0));
        // The credits are one text whose lines are split on line breaks.
        Assert.Equal(new[] { "Design and code: the team", "Graphics: the team", "Thanks for playing!" }, TextOf(home.canvas, 4, 1).Split(Environment.NewLine));
    }

    [Fact]
    public void MusicAndSoundButtonsSwapSpriteStoreAndPlay ()
    {
        HomeController home = OpenHome();
        AudioSource music = GameObject.FindGameObjectWithTag("Controller").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        // Canvas child 2 is Options and its child 3 the music button.
        Assert.Equal("MusicButtonOn", SpriteOf(home.canvas, 2, 3));

        Host.Run("MusicButton");
        Assert.False(music.isPlaying);
        Assert.Equal("MusicButtonOff", SpriteOf(home.canvas, 2, 3));
        Assert.Equal(Config.OFF_VALUE, HelpMethods.LoadFile(Config.CONTROLL_FILE)[Config.CONTROLL_MUSIC_ID]);

        Host.Run("SoundButton");
        Assert.Equal("SoundButtonOff", SpriteOf(home.canvas, 2, 4));
        Assert.Equal(Config.OFF_VALUE, HelpMethods.LoadFile(Config.CONTROLL_FILE)[Config.CONTROLL_SOUND_ID]);

        // The next start keeps both off
        home = OpenHome();
        // Fetched again because the reload built a new Controller object with its own AudioSource.
        music = GameObject.FindGameObjectWithTag("Controller").GetComponent<AudioSource>();
        Assert.False(music.isPlaying);
        Assert.Equal("MusicButtonOff", SpriteOf(home.canvas, 2, 3));
        Assert.Equal("SoundButtonOff", SpriteOf(home.canvas, 2, 4));

        Host.Run("MusicButton");
        Host.Run("SoundButton");
        Assert.True(music.isPlaying);
        Assert.Equal("MusicButtonOn", SpriteOf(home.canvas, 2, 3));
        Assert.Equal("SoundButtonOn", SpriteOf(home.canvas, 2, 4));
        // The first two lines of the settings file are music and sound.
        Assert.Equal(new[] { Config.ON_VALUE, Config.ON_VALUE }, HelpMethods.LoadFile(Config.CONTROLL_FILE)[..2]);
    }

    [Fact]
    public void GermanButtonRelabelsTheMenuAndHolds ()
    {
        HomeController home = OpenHome();

        Host.Run("GermanButton");
        Assert.Equal("Hauptmenü", TextOf(home.canvas, 1, 0));
        Assert.Equal("Optionen", TextOf(home.canvas, 2, 0));

        home = OpenHome();
        Assert.Equal("Hauptmenü", TextOf(home.canvas, 1, 0));

        Host.Run("EnglishButton");
        Assert.Equal("Main Menu", TextOf(home.canvas, 1, 0));
    }

    [Fact]
    public void PanelsShowAndHide ()
    {
        HomeController home = OpenHome();
        GameObject options = Child(home.canvas, 2), credits = Child(home.canvas, 4), exit = Child(home.canvas, 5), back = Child(home.canvas, 6);

        Host.Run("OptionsButton");
        Assert.True(options.activeSelf);
        Assert.False(home.menue.activeSelf);
        Assert.False(exit.activeSelf);

        Host.Run("BackButton");
        Assert.False(options.activeSelf);
        Assert.True(home.menue.activeSelf);
        Assert.True(exit.activeSelf);

        // No object named CreditsButton is built; the command calls the script's method of that
        // name directly.
        Host.Run("CreditsButton");
        Assert.True(credits.activeSelf);
        Assert.True(back.activeSelf);
        Assert.False(home.menue.activeSelf);
        Assert.False(exit.activeSelf);

        Host.Run("BackButton");
        Assert.False(credits.activeSelf);
        Assert.False(back.activeSelf);
        Assert.True(home.menue.activeSelf);
        Assert.True(exit.activeSelf);
    }

    [Fact]
    public void ButtonsAskForScenesAndQuit ()
    {
        OpenHome();
        Host.Run("StartButton");
        Assert.Equal("LevelSelect", Host.scene);

        OpenHome();
        // The command calls the method even though Host builds no help button.
        Host.Run("HelpButton");
        Assert.Equal("Tutorial", Host.scene);

        OpenHome();
        Host.Run("ExitButton");
        Assert.True(Application.quitAsked);
    }

    [Fact]
    public void HidingTheGamePausesIt ()
    {
        HomeController home = OpenHome();

        // Called directly, as the FB stub calls it when its dialog covers and uncovers the game.
        home.OnHideUnity(false);
        Assert.Equal(0, Time.timeScale);
        home.OnHideUnity(true);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LoginShowsTheProfileOrTheMenuAgain ()
    {
        HomeController home = OpenHome();
        GameObject holder = Child(home.canvas, 3);

        // A login that fails with an error (no network) while FBlogin has hidden the menu
        home.menue.SetActive(false);
        home.AuthCallBack(new FailedLogin());
        Assert.True(home.menue.activeSelf);
        Assert.False(holder.activeSelf);

        // FB_FIRST_NAME is unset, so the stub cancels the login and the menu must stay.
        Host.Run("FBlogin");
        Assert.False(FB.IsLoggedIn);
        Assert.True(home.menue.activeSelf);
        Assert.False(holder.activeSelf);

        // With a name set the stub logs in, answers the graph request with it and gives a 128 by
        // 128 picture.
        Environment.SetEnvironmentVariable("FB_FIRST_NAME", "Anna");
        Host.Run("FBlogin");
        Assert.True(holder.activeSelf);
        Assert.False(home.menue.activeSelf);
        Assert.Equal("Hallo Anna!", TextOf(holder, 0));
        Texture2D picture = Child(holder, 1).GetComponent<Image>().sprite.texture;
        Assert.Equal((128, 128), (picture.width, picture.height));
    }

    [Fact]
    public void FailedGraphRequestLogsOut ()
    {
        HomeController home = OpenHome();

        // Nobody is logged in, so the stub's graph request returns an error; the test expects a
        // logout and the menu back.
        home.DealWithFBMenues(true);

        Assert.False(FB.IsLoggedIn);
        Assert.False(Child(home.canvas, 3).activeSelf);
        Assert.True(home.menue.activeSelf);
    }

    /// <summary>
    /// A login result carrying an error, which the FB stub's own login never returns.
    /// </summary>
    class FailedLogin : ILoginResult
    {
        public string Error { get { return "No network"; } }
        public IDictionary<string, object> ResultDictionary { get { return null; } }
        public string RawResult { get { return Error; } }
    }
}
