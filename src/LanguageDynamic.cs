/*
 * Static helper that looks up a trimmed key in the Language table for the selected locale. It
 * fills the text's placeholders with string.Format and turns literal \n sequences into real line
 * breaks.
 */
using UnityEngine.Localization;
using UnityEngine;
using UnityEngine.Localization.Tables;
public class LanguageDynamic : MonoBehaviour
{
    public static string CombineText(string key, params object[] args)
    {
        string formatString = new LocalizedString("Language", key.Trim()).GetLocalizedString();
        return string.Format(formatString, args).Replace("\\n", "\n");
    }
}
