/*
 * Static helpers that open a tweet-compose page with escaped query parameters and save or load
 * four tournament-related integers in PlayerPrefs, with the bool stored as 1 or 0. The static
 * fields hold a shared Face and two textures for other code.
 */
using UnityEngine;

namespace UnityPluginForWindowsPhone
{
    public class ShareNative
    {
        public static Face face;
        public static Texture2D textFbOther;
        public static Texture2D textFb2;

        public static void ShareTwitter(string text, string url, string related, string lang = "en")
        {
            const string Address = "http://twitter.com/intent/tweet";

            // Each value is escaped, so spaces or ampersands in the text cannot break the query
            // string.
            Application.OpenURL(Address +
                             "?text=" + WWW.EscapeURL(text) +
                             "&url=" + WWW.EscapeURL(url) +
                             "&related=" + WWW.EscapeURL(related) +
                             "&lang=" + WWW.EscapeURL(lang));
        }

        public static void SaveInformationToPref(int sendtourid, int sendtableid, int idtournament, bool sendsimple)
        {
            // PlayerPrefs keeps these in memory until PlayerPrefs.Save or a normal application
            // exit writes them to storage.
            PlayerPrefs.SetInt("sendtourid", sendtourid);
            PlayerPrefs.SetInt("sendtableid", sendtableid);
            PlayerPrefs.SetInt("idtournament", idtournament);
            PlayerPrefs.SetInt("sendsimple", sendsimple == true ? 1 : 0);
        }

        public static int LoadTouridFromPref()
        {
            // Returns -1 when the key was never saved, while LoadSimpleFromPref defaults to 1,
            // which means true.
            return PlayerPrefs.GetInt("sendtourid", -1);
        }

        public static int LoadTableidFromPref()
        {
            return PlayerPrefs.GetInt("sendtableid", -1);
        }

        public static int LoadSimpleFromPref()
        {
            return PlayerPrefs.GetInt("sendsimple", 1);
        }

        public static int LoadIdTournamentFromPref()
        {
            return PlayerPrefs.GetInt("idtournament", -1);
        }

    }
}
