/*
 * Loads the game's text strings from an XML file in persistent data storage into a list, taking
 * each entry's English or German child depending on the saved language setting. The constructor
 * reads that setting through the Controller and loads once. SetLanguage clamps the value, saves it
 * back and reloads. GetWord then looks strings up by list index.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class LanguageController
{
    /// <summary>
    /// Read unchecked from the saved setting at construction; only SetLanguage replaces unknown
    /// values with English.
    /// </summary>
    private int language;
    /// <summary>
    /// A word's id is its position here, which follows the order of text elements in the file.
    /// </summary>
    private List<string> words;
    private Controller controller;

    public LanguageController(Controller controller_)
    {
        controller = controller_;
        words = new List<string>();

        // Must be set before LoadWords, which picks the child node from this value.
        language = System.Convert.ToInt32(controller.GetControllingInformation(Config.CONTROLL_LANGUAGE_ID));
        LoadWords();
    }

    private void LoadWords()
    {
        // Clearing first lets SetLanguage reload without appending a second copy of every word.
        words.Clear();
        XmlDocument xml = new XmlDocument();
        // With no resolver, loading does not fetch external DTDs or entities referenced by the
        // file.
        xml.XmlResolver = null;
        xml.Load(Application.persistentDataPath + Config.LANGUAGE_FILE);
        string xmlPathPattern = "//language/text";
        XmlNodeList myNodeList = xml.SelectNodes(xmlPathPattern);
        foreach (XmlNode xmlNode in myNodeList)
        {
            // The first child node is read as English and the next sibling as German; any language
            // value other than GERMAN_LANGUAGE yields English.
            XmlNode englishNode = xmlNode.FirstChild;
            XmlNode germanNode = englishNode.NextSibling;
            if (language == Config.GERMAN_LANGUAGE)
            {
                words.Add(germanNode.InnerXml);
            }
            else
            {
                words.Add(englishNode.InnerXml);
            }
        }
    }

    /// <summary>
    /// Set the Language
    /// (0: English, 1: German)
    /// </summary>
    /// <param name="language_"></param>
    public void SetLanguage(int language_)
    {
        if (language_ != Config.ENGLISH_LANGUAGE && language_ != Config.GERMAN_LANGUAGE)
        {
            // For example, SetLanguage(5) stores English.
            language_ = Config.ENGLISH_LANGUAGE;
        }

        language = language_;
        // Saved as a decimal string such as "1", then reloaded so GetWord returns the new language
        // at once.
        controller.SaveControllingInformation(Config.CONTROLL_LANGUAGE_ID, language + "");
        LoadWords();
    }

    /// <summary>
    /// Get the current Language
    /// (0: English, 1: German)
    /// </summary>
    /// <returns></returns>
    public int GetLanguage()
    {
        return this.language;
    }

    /// <summary>
    /// Returns a word in the current language by a required ID
    /// (for the id see Config.WORD_...)
    /// </summary>
    /// <param name="id_"></param>
    /// <returns></returns>
    public string GetWord(int id_)
    {
        if (id_ < words.Count && id_ >= 0)
        {
            return words[id_];
        }
        else
        {
            // Negative or too-large ids give an empty string instead of throwing.
            return string.Empty;
        }
    }
}
