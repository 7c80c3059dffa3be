/*
 * Drives the level select and the first level through Host commands and checks the state they
 * leave behind. OpenLevelSelect writes the progress and best-time files before loading the scene,
 * so each level-select test sets how many levels count as solved and gets the scene's
 * LevelController back. Button reads a level button by its position on the current page. Triggers
 * collects the local positions of spawned trigger clones.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    // The level select with that many levels solved and the best times of the first four
    static LevelController OpenLevelSelect (int solved)
    {
        // The fourth entry holds the number of solved levels, written as text.
        HelpMethods.SaveFile(Config.CONTROLL_FILE, new[] { Config.ON_VALUE, Config.ON_VALUE, "0", solved + "" });
        // Levels one to four get best times 20, 50, 100 and -1, and every later level gets -1,
        // padded so the array has LEVEL_COUNT entries.
        HelpMethods.SaveFile(Config.BEST_TIME_FILE, new[] { "20", "50", "100", "-1" }.Concat(Enumerable.Repeat("-1", Config.LEVEL_COUNT - 4)).ToArray());
        Host.Run("load LevelSelect");
        return (LevelController)Host.script;
    }

    static Transform Button (LevelController levels, int index)
    {
        return levels.levelContainer.transform.GetChild(index);
    }

    [Fact]
    public void SolvedLevelsAreEnabledWithStars ()
    {
        LevelController levels = OpenLevelSelect(4);

        Assert.Equal("Select a level", levels.canvas.transform.GetChild(1).GetChild(0).GetComponent<Text>().text);
        Assert.Equal(15, levels.levelContainer.transform.childCount);
        // Expected sprite per best time: 20 gives three stars, 50 two, 100 one, and -1 none.
        string[] stars = { "ThreeStars", "TwoStars", "OneStar", "NoStar" };
        for (int i = 0; i < 4; i++)
        {
            Assert.True(Button(levels, i).GetComponent<Button>().enabled);
            Assert.Equal((i + 1) + "", Button(levels, i).GetChild(0).GetComponent<Text>().text);
            Assert.Equal(stars[i], Button(levels, i).GetChild(1).GetComponent<Image>().overrideSprite.name);
        }
        // Levels five to fifteen are unsolved, so their buttons show no number, use the off sprite
        // and hide the star image.
        for (int i = 4; i < 15; i++)
        {
            Assert.False(Button(levels, i).GetComponent<Button>().enabled);
            Assert.Equal("", Button(levels, i).GetChild(0).GetComponent<Text>().text);
            Assert.Equal("LevelButtonOff", Button(levels, i).GetComponent<Image>().sprite.name);
            Assert.False(Button(levels, i).GetChild(1).gameObject.activeSelf);
        }
    }

    [Fact]
    public void PagesSwitch ()
    {
        LevelController levels = OpenLevelSelect(17);
        // next and last are the page arrows under the canvas's second child, and last is hidden on
        // the first page.
        GameObject next = levels.canvas.transform.GetChild(1).GetChild(2).gameObject, last = levels.canvas.transform.GetChild(1).GetChild(3).gameObject;
        Assert.False(last.activeSelf);

        Host.Run("NextSite");
        Assert.Equal(15, levels.levelContainer.transform.childCount);
        // Page two starts at level 16, so its third button is level 18, which is beyond the 17
        // solved levels and gets no label.
        Assert.Equal("16", Button(levels, 0).GetChild(0).GetComponent<Text>().text);
        Assert.Equal("", Button(levels, 2).GetChild(0).GetComponent<Text>().text);
        Assert.True(last.activeSelf);
        Assert.False(next.activeSelf);

        Host.Run("LastSide");
        Assert.Equal(15, levels.levelContainer.transform.childCount);
        Assert.Equal("1", Button(levels, 0).GetChild(0).GetComponent<Text>().text);
        Assert.False(last.activeSelf);
        Assert.True(next.activeSelf);
    }

    [Fact]
    public void LevelButtonsOpenTheirLevel ()
    {
        OpenLevelSelect(17);
        Host.Run("level 2");
        Assert.Equal("Level2", Host.scene);

        OpenLevelSelect(17);
        Host.Run("NextSite");
        // On page two the number counts from the page start, so 3 means the unsolved level 18 and
        // the scene stays, while 2 opens level 17.
        Host.Run("level 3");
        Assert.Equal("LevelSelect", Host.scene);
        Host.Run("level 2");
        Assert.Equal("Level17", Host.scene);
    }

    static Vector3[] Triggers ()
    {
        return GameObject.live.Where(g => g.name == "Trigger(Clone)").Select(g => g.transform.localPosition).ToArray();
    }

    [Fact]
    public void ClicksAndTouchesPlaceTriggers ()
    {
        Host.Run("load Level1");
        Host.Run("click 10 20");
        Assert.Equal(new[] { new Vector3(10, 20, 0) }, Triggers());

        ((PlayerController)Host.script).pause = true;
        // While paused, a click places no trigger, so the count stays at one.
        Host.Run("click 30 40");
        Assert.Single(Triggers());

        Application.platform = RuntimePlatform.Android;
        Host.Run("load Level1");
        Host.Run("touch 30 40");
        // Only the touched trigger is expected, so reloading the level drops the trigger from the
        // earlier click.
        Assert.Equal(new[] { new Vector3(30, 40, 0) }, Triggers());
    }
}
