/*
 * Keeps the coin total, the current level and the first-play and rating flags in PlayerPrefs, with
 * defaults for missing keys. A coin change is announced with COINS_CHANGE so views can refresh.
 */
using UnityEngine;

namespace FruitGarden
{
    /// <summary>
    /// The player's saved progress.
    /// </summary>
    public static class InitScript
    {
        public static int GetCoinsCount()
        {
            return PlayerPrefs.GetInt("Coins", 0);
        }

        public static void AddCoins(int count)
        {
            // The total starts at 0 when the key is missing, and COINS_CHANGE goes out after the
            // write, so listeners read the new value.
            PlayerPrefs.SetInt("Coins", GetCoinsCount() + count);
            AppFacade.Instance.SendMessageCommand("COINS_CHANGE", null);
        }

        public static int GetCurrentLevel()
        {
            return PlayerPrefs.GetInt("CurrentLevel", 1);
        }

        /// <summary>
        /// True the first time that it is asked, then false.
        /// </summary>
        public static bool CheckFirstPlay()
        {
            // Reads and then clears the flag, so only the first call after prefs are reset returns
            // true.
            bool first = PlayerPrefs.GetInt("FirstPlay", 1) == 1;
            PlayerPrefs.SetInt("FirstPlay", 0);
            return first;
        }

        public static void SetFirstShowRate()
        {
            PlayerPrefs.SetInt("FirstShowRate", 1);
        }
    }
}
