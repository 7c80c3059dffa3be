using System.IO;
using UnityEngine;

/// <summary>
/// Reads and writes the game's files in the data folder, one value a line.
/// </summary>
public class HelpMethods
{
    //Returns the lines of a file in Application.persistentDataPath
    public static string[] LoadFile(string fileName_)
    {
        return File.ReadAllLines(Application.persistentDataPath + fileName_);
    }

    //Writes the lines into a file in Application.persistentDataPath
    public static void SaveFile(string fileName_, string[] lines_)
    {
        File.WriteAllLines(Application.persistentDataPath + fileName_, lines_);
    }
}
