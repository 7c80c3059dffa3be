using System;
using System.IO;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-ins keep their state in static members, so the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a fresh data folder, as after a new install
public class GameTest : IDisposable
{
    public GameTest ()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Application.platform = RuntimePlatform.LinuxPlayer;
        Application.quitAsked = false;
        SceneManager.requested = null;
        Time.timeScale = 1;
        FB.LogOut();
        Environment.SetEnvironmentVariable("FB_FIRST_NAME", null);
    }

    public void Dispose ()
    {
        Directory.Delete(Application.persistentDataPath, true);
    }
}
