/*
 * Translates display text through a table loaded from the Text/LocaleData resource, and includes
 * editor-side helpers that regenerate that table as XML. LoadLocaleData fills two static stores.
 * dictLocale maps an integer key to four strings in English, Korean, Japanese, ChineseSimplified
 * order, and hashList maps each Korean text to its key. GetText finds the Korean source string in
 * hashList, then picks the device language's column from dictLocale, so Init must run before any
 * Locale.Text call or every lookup returns an empty string. MakeXML and UpdateLocaleData write XML
 * under Assets and both key entries by the hash of the Korean text with line breaks written as
 * /r/n.
 */
using System;
using System.IO;
using System.Xml;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pairs a Korean source text with its integer table key; LoadLocaleData adds one per loaded entry
/// and GetText scans them in order.
/// </summary>
public class KeyValue
{
    public string key;
    public int value;
}

public class Locale : Singleton<Locale>
{
    /// <summary>
    /// Maps a key to four translations indexed by (int)eSupportLanguage; being static, it is shared
    /// by every Locale instance and outlives scene changes.
    /// </summary>
    private static Dictionary<int, string[]> dictLocale = new Dictionary<int, string[]>();
    /// <summary>
    /// Searched linearly by GetText, so lookup time grows with table size; if two keys share a
    /// Korean text, the earlier entry wins.
    /// </summary>
    private static List<KeyValue> hashList = new List<KeyValue>();
    /// <summary>
    /// Selects the column UpdateLocaleData copies from a per-language file; Korean means no merge,
    /// only re-keying.
    /// </summary>
    private static eSupportLanguage updateLanguage = eSupportLanguage.Korean;

    /// <summary>
    /// Loads the table once; a later call (the Game scene after the Start scene) keeps it.
    /// </summary>
    public void Init()
    {
        if (dictLocale.Count > 0) return;
        LoadLocaleData(dictLocale);
    }

    private void MakeXML()
    {
        // This local table shadows the static field, so the static dictLocale is left as it is
        // while the existing entries are read.
        Dictionary<int, string[]> dictLocale = new Dictionary<int, string[]>();
        LoadLocaleData(dictLocale);

        // RawText is expected to hold source code; every Locale.Text("...") call in it yields one
        // candidate string.
        string path = "Text/RawText";
        TextAsset textAsset = (TextAsset)Resources.Load(path);
        string rawText = textAsset.ToString();

        List<string> textList = new List<string>();
        int curPos = 0;
        string findText = "Locale.Text(\"";
        while (true)
        {
            // Scanning resumes at the previous closing quote, so each call is read once; the loop
            // ends when no further call is found.
            int index = rawText.IndexOf(findText, curPos);
            if (index == -1) break;

            int lastIndex = rawText.IndexOf("\")", index);
            curPos = lastIndex;
            // Takes the characters between the opening quote and the next quote-paren, e.g.
            // Locale.Text("abc") gives abc.
            string str = rawText.Substring(index + findText.Length, lastIndex - index - findText.Length);
            // Escaped \r\n sequences written in source become real line breaks, matching the text
            // GetText receives at runtime.
            str = str.Replace("\\r\\n", Environment.NewLine);

            // same stays true only when the string is not yet in textList, so each distinct text
            // is kept once, in first-seen order.
            bool same = true;
            for (int i = 0; i < textList.Count; i++)
            {
                if (textList[i] == str)
                {
                    same = false;
                    break;
                }
            }

            if (same == true)
            {
                textList.Add(str);
            }
        }

        List<int> noAliasList = new List<int>();
        string outPath = "Assets/Main/Resources/Text/Result.xml";
        // Overwrites Result.xml: every existing entry is written first, then each text not yet in
        // the table.
        StreamWriter writer = new StreamWriter(outPath, false);
        writer.WriteLine("<resources>");
        foreach (KeyValuePair<int, string[]> locale in dictLocale)
        {
            // Existing entries are written back in English, Korean, Japanese, ChineseSimplified
            // column order, the order LoadLocaleData reads into the array.
            string text = string.Format("\t<string name=\"{0}\">", locale.Key);
            text += string.Format("\r\n\t\t<string name=\"English\">{0}</string>", locale.Value[0]);
            text += string.Format("\r\n\t\t<string name=\"Korean\">{0}</string>", locale.Value[1]);
            text += string.Format("\r\n\t\t<string name=\"Japanese\">{0}</string>", locale.Value[2]);
            text += string.Format("\r\n\t\t<string name=\"ChineseSimplified\">{0}</string>", locale.Value[3]);
            text += "\r\n\t</string>";
            writer.WriteLine(text);
        }

        for (int i = 0; i < textList.Count; i++)
        {
            bool find = true;
            // Line breaks become /r/n before hashing, so the key and the stored Korean text use
            // the single-line form GetText searches for.
            string localeStr = textList[i].Replace(Environment.NewLine, "/r/n");
            int hashKey = localeStr.GetHashCode();
            string[] findStr;

            // A text whose hash is already a table key counts as present and is not written a
            // second time.
            if (dictLocale.TryGetValue(hashKey, out findStr) == true)
            {
                find = false;
            }
            else
            {
                // New entries carry only the Korean column; the other three stay empty, and
                // GetText shows the source text for an empty column.
                string optionLocaleData = "\t<string name=\"" + hashKey + "\">";
                optionLocaleData += "\r\n\t\t<string name=\"English\"></string>";
                optionLocaleData += "\r\n\t\t<string name=\"Korean\">" + localeStr + "</string>";
                optionLocaleData += "\r\n\t\t<string name=\"Japanese\"></string>";
                optionLocaleData += "\r\n\t\t<string name=\"ChineseSimplified\"></string>";
                optionLocaleData += "\r\n\t</string>";

                writer.WriteLine(optionLocaleData);
            }

            // 중복처리
            if (find == false)
            {
                for (int j = 0; j < noAliasList.Count; j++)
                {
                    if (noAliasList[j] == hashKey)
                    {
                        find = false;
                        break;
                    }
                }
            }

            // find is true only for texts that were not already in the table, so the log lists
            // exactly the newly added strings with their keys.
            if (find == true)
            {
                Debug.Log("key:" + hashKey + ",textList[i]:" + textList[i]);
                noAliasList.Add(hashKey);
            }
        }

        writer.WriteLine("</resources>");
        writer.Close();
    }

    /// <summary>
    /// Parses the LocaleData resource into the given dictionary, while always appending to the
    /// static hashList whichever dictionary is passed.
    /// </summary>
    private void LoadLocaleData(Dictionary<int, string[]> dictLocale)
    {
        string path = "Text/LocaleData";
        TextAsset textAsset = (TextAsset)Resources.Load(path);

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(textAsset.text);

        // GetElementsByTagName also returns the nested language elements; names such as English do
        // not parse as integers, so key becomes 0 and the check below skips them.
        XmlNodeList nodeList = xmlDoc.GetElementsByTagName("string");
        int idx = 0;
        foreach (XmlNode n in nodeList)
        {
            int key;
            int.TryParse(n.Attributes["name"].Value, out key);

            // A name that is not an integer leaves key at 0, so 0 never serves as a real key.
            if (key == 0) continue;

            XmlNodeList cNodeDataList = n.ChildNodes;
            // Holds four children; an entry with a fifth child element throws
            // IndexOutOfRangeException.
            string[] text = new string[4];

            int cIdx = 0;
            foreach (XmlNode c in cNodeDataList)
            {
                text[cIdx] = c.InnerText;
                // The second child is the Korean column, which becomes the lookup text for
                // GetText.
                if (cIdx == 1)
                {
                    hashList.Add(new KeyValue { key = text[cIdx], value = key });
                }
                cIdx++;
            }

            // Add throws on a duplicate key, so each key may appear only once in the file.
            dictLocale.Add(key, text);
            idx++;
        }
    }

    /// <summary>
    /// Resources.Load returns null for a missing asset, in which case reading text throws; the path
    /// must name an existing text asset.
    /// </summary>
    private XmlDocument GetXMLDoc(string path)
    {
        TextAsset textAsset = (TextAsset)Resources.Load(path);

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(textAsset.text);

        return xmlDoc;
    }

    /// <summary>
    /// Rebuilds LocaleData into LocaleDataUpdate.xml, recomputing each key from the Korean text
    /// and, for a non-Korean updateLanguage, taking that language's column from its own file.
    /// </summary>
    private void UpdateLocaleData()
    {
        Dictionary<int, string[]> dictUpdateLanguage = new Dictionary<int, string[]>();
        XmlDocument xmlDoc = null;
        XmlNodeList nodeList = null;

        if (updateLanguage != eSupportLanguage.Korean)
        {
            // There is no case for other values, so updateLanguage must be English, Japanese or
            // ChineseSimplified here, otherwise xmlDoc stays null and the next line throws.
            switch (updateLanguage)
            {
                case eSupportLanguage.English:
                    xmlDoc = GetXMLDoc("Text/LocaleDataEn");
                    break;

                case eSupportLanguage.Japanese:
                    xmlDoc = GetXMLDoc("Text/LocaleDataJp");
                    break;

                case eSupportLanguage.ChineseSimplified:
                    xmlDoc = GetXMLDoc("Text/LocaleDataCn");
                    break;
            }

            nodeList = xmlDoc.GetElementsByTagName("string");
            foreach (XmlNode n in nodeList)
            {
                int key;
                int.TryParse(n.Attributes["name"].Value, out key);

                if (key == 0) continue;

                XmlNodeList cNodeDataList = n.ChildNodes;
                string[] text = new string[4];
                int cIdx = 0;
                foreach (XmlNode c in cNodeDataList)
                {
                    text[cIdx] = c.InnerText;
                    cIdx++;
                }
                dictUpdateLanguage.Add(key, text);
            }
        }

        xmlDoc = GetXMLDoc("Text/LocaleData");
        nodeList = xmlDoc.GetElementsByTagName("string");
        string outPath = "Assets/Main/Resources/Text/LocaleDataUpdate.xml";
        StreamWriter writer = new StreamWriter(outPath, false);
        writer.WriteLine("<resources>");

        foreach (XmlNode n in nodeList)
        {
            int key;
            int.TryParse(n.Attributes["name"].Value, out key);

            if (key == 0) continue;

            XmlNodeList cNodeDataList = n.ChildNodes;
            string[] text = new string[4];

            int cIdx = 0;
            int hashKey = 0;
            foreach (XmlNode c in cNodeDataList)
            {
                text[cIdx] = c.InnerText;
                // Literal \r\n markers are normalized to /r/n before hashing, so the new key
                // equals what MakeXML computes for the same text.
                text[cIdx] = text[cIdx].Replace("\\r\\n", "/r/n");
                if (cIdx == 1)
                {
                    hashKey = text[cIdx].GetHashCode();
                }

                cIdx++;
            }

            string[] updateData;
            if (updateLanguage != eSupportLanguage.Korean)
            {
                // A per-language entry contributes only when its name attribute equals the
                // recomputed hash; otherwise the original column is kept.
                if (dictUpdateLanguage.TryGetValue(hashKey, out updateData) == true)
                {
                    // Indexes the column by enum value, relying on eSupportLanguage lining up with
                    // the written order English 0, Korean 1, Japanese 2, ChineseSimplified 3.
                    text[(int)updateLanguage] = updateData[(int)updateLanguage];
                }
            }

            // The written key is the recomputed hash, not the old name attribute.
            string optionLocaleData = "\t<string name=\"" + hashKey + "\">";
            optionLocaleData += string.Format("\r\n\t\t<string name=\"English\">{0}</string>", text[0]);
            optionLocaleData += string.Format("\r\n\t\t<string name=\"Korean\">{0}</string>", text[1]);
            optionLocaleData += string.Format("\r\n\t\t<string name=\"Japanese\">{0}</string>", text[2]);
            optionLocaleData += string.Format("\r\n\t\t<string name=\"ChineseSimplified\">{0}</string>", text[3]);
            optionLocaleData += "\r\n\t</string>";

            writer.WriteLine(optionLocaleData);
        }

        writer.WriteLine("</resources>");
        writer.Close();
    }

    /// <summary>
    /// Static shortcut used by quest and mission titles, resolved through the singleton instance.
    /// </summary>
    public static string Text(string key)
    {
        return Singleton<Locale>.Instance.GetText(key);
    }

    public string GetText(string text)
    {
        int hashKey = 0;
        string input = text;
        // Real line breaks become /r/n to match the stored single-line Korean form; input keeps
        // the original for the fallback return.
        text = text.Replace("\r\n", "/r/n");

        for (int i = 0; i < hashList.Count; i++)
        {
            if (hashList[i].key == text)
            {
                hashKey = hashList[i].value;
                break;
            }
        }

        // hashKey stays 0 when no entry matches, and 0 is never a loaded key, so an unknown text
        // returns an empty string.
        if (hashKey != 0)
        {
            string[] textList;
            if (dictLocale.TryGetValue(hashKey, out textList) == true)
            {
                string str = textList[(int)GetCurrentSupportLanguage()];
                // Stored /r/n markers turn back into line breaks, e.g. a caller passing "A\r\nB"
                // is matched as "A/r/nB" and gets its translation with real line breaks.
                str = str.Replace("/r/n", Environment.NewLine);

                // An empty column falls back to the caller's original text, so untranslated
                // entries show the Korean source.
                if (str == string.Empty)
                {
                    return input;
                }

                return str;
            }
            else
            {
                // Reached when hashList knows the text but dictLocale has no entry for its key.
                Debug.Log("Not Found hashKey:" + hashKey);
                return string.Empty;
            }

        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Maps the device language to a table column; every Chinese variant uses the Simplified column
    /// and any language not listed uses English.
    /// </summary>
    public eSupportLanguage GetCurrentSupportLanguage()
    {
        switch (DataManager.GetSystemLanguage())
        {
            case SystemLanguage.Korean:
                return eSupportLanguage.Korean;

            case SystemLanguage.Japanese:
                return eSupportLanguage.Japanese;

            // 간체 service World
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                return eSupportLanguage.ChineseSimplified;

            default:
                return eSupportLanguage.English;
        }
    }
}
