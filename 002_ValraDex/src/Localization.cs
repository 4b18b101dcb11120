/*
 * Loads key/value text tables from resources under the "Localization" folder and looks up strings
 * by key. setLanguageCode fills one dictionary per name in filesName for English, only on its
 * first call, and one per name for the chosen language, both in filesName order.
 * getLocalizedString searches the chosen-language tables first, then optionally the English ones,
 * and returns "[NULL]" when no table has the key. Each line is parsed by cutting text after "//",
 * taking the first quoted string as the key and the first quoted string after "=" as the value.
 * All state is static and shared; a lookup made before any language is set loads the system
 * language.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class Localization : MonoBehaviour
{

	static string[] filesName = new string[] { "popupsLocalizable", "tutorialLocalizable" };
	static string folderName = "Localization";
	private static List<Dictionary<string, string>> list_currentLangDictionary = null;
	private static List<Dictionary<string, string>> list_baseLangDictionary = null;

	/// <summary>
	/// The cut is at the first "//" anywhere on the line, including inside quotes.
	/// </summary>
	private static string RemoveComment(string strLine)
	{
		Int32 nIndex = strLine.IndexOf("//");
		if (nIndex == -1)
			return strLine;
		return strLine.Substring(0, nIndex);
	}

	/// <summary>
	/// Returns the text between the first two double quotes, e.g. `"title" = "Hello";` gives title;
	/// fewer than two quotes gives an empty string, which makes FillDictionary skip the line.
	/// </summary>
	private static string GetKey(string strLine)
	{
		string strResult = string.Empty;

		Int32 nIndex = strLine.IndexOf("\"");
		if (nIndex == -1)
			return strResult;
		nIndex++;

		Int32 nEndIndex = strLine.IndexOf("\"", nIndex);
		if (nEndIndex == -1)
			return strResult;
		strResult = strLine.Substring(nIndex, nEndIndex - nIndex);

		return strResult;
	}

	/// <summary>
	/// Looking for quotes only after the first "=" skips past the key's quotes, so `"title" =
	/// "Hello";` gives Hello; a missing "=" or quote gives an empty string, which is still stored
	/// under the key.
	/// </summary>
	private static string GetValue(string strLine)
	{
		string strResult = string.Empty;

		Int32 nIndex = strLine.IndexOf("=");
		if (nIndex == -1)
			return strResult;
		nIndex++;

		nIndex = strLine.IndexOf("\"", nIndex);
		if (nIndex == -1)
			return strResult;
		nIndex++;

		Int32 nEndIndex = strLine.IndexOf("\"", nIndex);
		if (nEndIndex == -1)
			return strResult;
		strResult = strLine.Substring(nIndex, nEndIndex - nIndex);

		return strResult;
	}

	private static void FillDictionary(string path, Dictionary<string, string> dict)
	{
		TextReader reader = null;
		// The path has no file extension; if no asset exists there, the dictionary is left empty
		// and no error is raised.
		TextAsset textAsset = (TextAsset)Resources.Load(path, typeof(TextAsset));
		if (textAsset == null)
			return;
		reader = new StringReader(textAsset.text);
		if (reader == null)
			return;
		string strLine = null;
		string strKey = string.Empty;
		string strValue = string.Empty;
		while (true)
		{
			strLine = reader.ReadLine();
			if (strLine == null)
				break;
			strLine = RemoveComment(strLine);
			strKey = GetKey(strLine);
			if (strKey == string.Empty)
				continue;
			strValue = GetValue(strLine);
			// Dictionary.Add throws on a key repeated within one file, which ends the load of that
			// file and the rest of setLanguageCode.
			dict.Add(strKey, strValue);
		}
	}

	/// <summary>
	/// For lang "it" the paths are "Localization/it/popupsLocalizable-it" and
	/// "Localization/it/tutorialLocalizable-it". If the system language is Unknown, lang stays
	/// empty, no asset is found, and lookups fall back to English.
	/// </summary>
	public static void setLanguageCode(string lang = "")
	{
		if (lang == string.Empty)
		{
			lang = GetSystemLanguages();
		}
		ConfigMain.CurrentLanguage = lang;
		//il primo lo carico solo la prima volta
		if (list_baseLangDictionary == null)
		{
			list_baseLangDictionary = new List<Dictionary<string, string>>();

			foreach (string nameFile in filesName)
			{
				Dictionary<string, string> fileDict = new Dictionary<string, string>();
				FillDictionary(folderName + "/en/" + nameFile + "-en", fileDict);
				list_baseLangDictionary.Add(fileDict);
			}
		}
		// Rebuilt on every call, so switching language drops the previous language's tables.
		list_currentLangDictionary = new List<Dictionary<string, string>>();
		foreach (string nameFile in filesName)
		{
			Dictionary<string, string> fileDict = new Dictionary<string, string>();
			FillDictionary(folderName + "/" + lang + "/" + nameFile + "-" + lang, fileDict);
			list_currentLangDictionary.Add(fileDict);
		}

	}

	/// <summary>
	/// Returns the first dictionary in list order that has the key, so a key present in both files
	/// resolves to the one earlier in filesName.
	/// </summary>
	private static Dictionary<string, string> GetDictionaryByKey(string key, List<Dictionary<string, string>> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].ContainsKey(key))
				return list[i];
		}
		return null;
	}

	public static string getLocalizedString(string key, bool useBaseLang = true)
	{
		// Lazy first load using the system language.
		if (list_currentLangDictionary == null)
			setLanguageCode();
		Dictionary<string, string> dictionary = GetDictionaryByKey(key, list_currentLangDictionary);
		if (dictionary != null)
		{
			return dictionary[key];
		}
		else
		{
			// With useBaseLang false, a key missing from the chosen language yields "[NULL]" even
			// when English has it.
			if (useBaseLang)
			{
				dictionary = GetDictionaryByKey(key, list_baseLangDictionary);
				if (dictionary != null)
				{
					return dictionary[key];
				}
			}
			return "[NULL]";
		}
	}

	/// <summary>
	/// Maps Unity's SystemLanguage to the codes used in folder and file names. Languages not listed
	/// here map to "en"; Unknown maps to an empty string.
	/// </summary>
	public static string GetSystemLanguages()
	{
		switch (Application.systemLanguage)
		{
			case SystemLanguage.Afrikaans:
				return "af";
			case SystemLanguage.Arabic:
				return "ar";
			case SystemLanguage.Basque:
				return "eu";
			case SystemLanguage.Belarusian:
				return "be";
			case SystemLanguage.Bulgarian:
				return "bg";
			case SystemLanguage.Catalan:
				return "ca";
			case SystemLanguage.Chinese:
				return "zh";
			case SystemLanguage.Czech:
				return "cs";
			case SystemLanguage.Danish:
				return "da";
			case SystemLanguage.Dutch:
				return "nl";
			case SystemLanguage.English:
				return "en";
			case SystemLanguage.Estonian:
				return "et";
			case SystemLanguage.Faroese:
				return "fo";
			case SystemLanguage.Finnish:
				return "fi";
			case SystemLanguage.French:
				return "fr";
			case SystemLanguage.German:
				return "de";
			case SystemLanguage.Greek:
				return "el";
			case SystemLanguage.Hebrew:
				return "he";
			case SystemLanguage.Hungarian:
				return "hu";
			case SystemLanguage.Icelandic:
				return "is";
			case SystemLanguage.Indonesian:
				return "id";
			case SystemLanguage.Italian:
				return "it";
			case SystemLanguage.Japanese:
				return "ja";
			case SystemLanguage.Korean:
				return "ko";
			case SystemLanguage.Latvian:
				return "lv";
			case SystemLanguage.Lithuanian:
				return "lt";
			case SystemLanguage.Norwegian:
				return "no";
			case SystemLanguage.Polish:
				return "pl";
			case SystemLanguage.Portuguese:
				return "pt";
			case SystemLanguage.Romanian:
				return "ro";
			case SystemLanguage.Russian:
				return "ru";
			case SystemLanguage.SerboCroatian:
				return "hr";
			case SystemLanguage.Slovak:
				return "sk";
			case SystemLanguage.Slovenian:
				return "sl";
			case SystemLanguage.Spanish:
				return "es";
			case SystemLanguage.Swedish:
				return "sv";
			case SystemLanguage.Thai:
				return "th";
			case SystemLanguage.Turkish:
				return "tr";
			case SystemLanguage.Ukrainian:
				return "uk";
			case SystemLanguage.Unknown:
				return "";
			case SystemLanguage.Vietnamese:
				return "vi";
			default:
				return "en";
		}
	}
}
