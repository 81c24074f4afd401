/*
 * Boots the game once this component is added. It registers the SDK manager, creates the home page
 * object, and loads each preload asset while reporting its progress. It then sends PreloadComplete
 * and starts the looping menu music.
 */
using UnityEngine;
using PribeZa.UI;

namespace FruitGarden
{
    /// <summary>
    /// The start: the object of the first scene.
    /// </summary>
    public class GameMain : MonoBehaviour
    {
        private static readonly string[] m_Preloads = { "UI/GameLevelPage", "UI/IAPPage", "UI/NewComerPackagePage", "Sounds/music_menu", "Sounds/click" };

        void Awake()
        {
            AppFacade.Instance.AddManager("SDKManager", new SDKManager());
            new GameObject("LoginPage").AddComponent<LoginPage>();
            for (int i = 0; i < m_Preloads.Length; i++)
            {
                // The path prefix picks the asset type: UI paths load as GameObjects and all
                // others as audio clips.
                if (m_Preloads[i].StartsWith("UI/"))
                {
                    Resources.Load<GameObject>(m_Preloads[i]);
                }
                else
                {
                    Resources.Load<AudioClip>(m_Preloads[i]);
                }
                // Progress is the fraction done after each item, so with five items it goes 0.2,
                // 0.4, 0.6, 0.8, then 1.
                AppFacade.Instance.SendMessageCommand("PreloadProgress", (float)(i + 1) / m_Preloads.Length);
            }
            AppFacade.Instance.SendMessageCommand("PreloadComplete", null);
            SoundManager.PlayBacksound("Sounds/music_menu", true, false);
        }
    }
}
