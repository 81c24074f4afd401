/*
 * Drives the start screen. A loading bar fed by PreloadProgress messages stays up until
 * PreloadComplete swaps it for the menu buttons, whose visibility then follows the ad state and
 * the sound and music settings in SoundManager. Sound and music each have an on button and a mute
 * button, and one of each pair is active; the click handlers flip the setting and the pair
 * together, and Refresh rebuilds the pairs from SoundManager each time the object is enabled. Play
 * opens the level page or sends StartGame, Rank reports the current level through the SDK, and
 * ShowHomePage shows or hides the whole screen.
 */
using UnityEngine;
using PribeZa.UI;
using UnityEngine.UI;
using FruitGarden;

namespace PribeZa.UI
{
    public class LoginPage : View
    {
        #region 字段
        private GameObject m_Buttons;
        private GameObject m_LoadingBar;

        Slider slider;
        #endregion

        #region ...System functions
        /// <summary>
        /// These are the messages the view subscribes to in Awake, and OnMessage handles all three
        /// of them.
        /// </summary>
        string[] m_MessageList = new string[] { "PreloadProgress", "PreloadComplete", "ShowHomePage" };
        #endregion

        #region ...init
        private bool haveSound = false;
        private bool haveMusic = false;
        /// <summary>
        /// Unity calls Awake before the first OnEnable, so the buttons looked up here already exist
        /// when OnEnable calls Refresh.
        /// </summary>
        void Awake()
        {
            m_Buttons = transform.Find("Buttons").gameObject;
            m_LoadingBar = transform.Find("LoadingBar").gameObject;

            // The menu starts hidden and the bar starts visible at 0, so nothing can be clicked
            // until PreloadComplete arrives.
            m_Buttons.SetActive(false);
            m_LoadingBar.SetActive(true);

            haveSound = SoundManager.CanPlaySoundEffect();
            haveMusic = SoundManager.CanPlayBackSound();

            slider = m_LoadingBar.transform.Find("slider").GetComponent<Slider>();
            slider.value = 0f;

            Button btn_play = m_Buttons.transform.Find("Button-Play").GetComponent<Button>();
            btn_play.onClick.AddListener(OnPlayClick);

            btn_more = m_Buttons.transform.Find("Button-More").GetComponent<Button>();
            btn_more.onClick.AddListener(OnMoreClick);

            btn_sound = m_Buttons.transform.Find("Button-Sound").GetComponent<Button>();
            btn_sound.onClick.AddListener(OnSoundClick);

            btn_music = m_Buttons.transform.Find("Button-Music").GetComponent<Button>();
            btn_music.onClick.AddListener(OnMusicClick);

            btn_sound_mute = m_Buttons.transform.Find("Button-Sound-mute").GetComponent<Button>();
            btn_sound_mute.onClick.AddListener(OnSoundMuteClick);

            btn_music_mute = m_Buttons.transform.Find("Button-Music-mute").GetComponent<Button>();
            btn_music_mute.onClick.AddListener(OnMusicMuteClick);

            btn_rank = m_Buttons.transform.Find("Button-Rank").GetComponent<Button>();
            btn_rank.onClick.AddListener(OnRankClick);

            // Registration comes after every field that OnMessage touches has been assigned.
            Controller.Instance.RegisterViewCommand(this, m_MessageList);
        }
        #endregion

        #region ...messageprocessing
        public override void OnMessage(IMessage message)
        {
            switch (message.Name)
            {
                case "PreloadProgress":
                    // The body is unboxed, so it must be a boxed float; a boxed double or int
                    // throws InvalidCastException.
                    float progress = (float)message.Body;
                    slider.value = progress;
                    break;
                case "PreloadComplete":
                    // Setting beInit lets later Refresh calls show the more button again once
                    // loading has finished.
                    beInit = true;
                    m_Buttons.SetActive(true);
                    m_LoadingBar.SetActive(false);
                    // In the editor, the more button is always shown, whatever ADState.hasMore
                    // says.
                    if (ADState.hasMore || Application.isEditor)
                    {
                        btn_more.gameObject.SetActive(true);
                    }
                    else
                    {
                        btn_more.gameObject.SetActive(false);
                    }
                    if (SoundManager.CanPlaySoundEffect())
                    {
                        btn_sound.gameObject.SetActive(true);
                        btn_sound_mute.gameObject.SetActive(false);
                    }
                    else
                    {
                        btn_sound.gameObject.SetActive(false);
                        btn_sound_mute.gameObject.SetActive(true);
                    }
                    if (SoundManager.CanPlayBackSound())
                    {
                        btn_music.gameObject.SetActive(true);
                        btn_music_mute.gameObject.SetActive(false);
                    }
                    else
                    {
                        btn_music.gameObject.SetActive(false);
                        btn_music_mute.gameObject.SetActive(true);
                    }
                    break;
                case "ShowHomePage":
                    // A body that is not a bool throws when unboxed. False deactivates the whole
                    // screen; true reactivates it, which runs OnEnable and so Refresh.
                    bool newActive = (bool)message.Body;
                    gameObject.SetActive(newActive);
                    break;
            }
        }
        #endregion

        #region ...Interactive functions
        void OnEnable()
        {
            // The state is reset to HOME_PAGE on every enable. While it stays that way, the shop
            // pages' Hide does not send GAME_LEVEL_PAGE_ONFOCUS.
            LevelManager.Instance.GameState = GameState.HOME_PAGE;
            Refresh();
        }

        private void OnPlayClick()
        {
            GlobalDelegate.OnButtonClick();
            // If CheckFirstPlay returns true, the level list is skipped and StartGame is sent with
            // body 1. In both branches this screen is deactivated.
            if (InitScript.CheckFirstPlay() == false)
            {
                TTUIPage.ShowPage<GameLevelPage>();
                gameObject.SetActive(false);
            }
            else
            {
                AppFacade.Instance.SendMessageCommand("StartGame", 1);
                gameObject.SetActive(false);
            }
        }

        Button btn_more;
        private bool clickedMore = false;
        void OnMoreClick()
        {
            SDKMgr.CallSDK(new MsgInfo(12, null));
            clickedMore = true;
            // Hides the child named Image on the more button; nothing in this class turns it back
            // on.
            btn_more.transform.Find("Image").gameObject.SetActive(false);
            GlobalDelegate.OnButtonClick();
        }
        Button btn_sound;
        void OnSoundClick()
        {
            // Turning a setting off swaps to its mute button without a click sound. The mute
            // handlers turn the setting back on and then call OnButtonClick.
            SoundManager.SetSoundEffect(false);
            btn_sound.gameObject.SetActive(false);
            btn_sound_mute.gameObject.SetActive(true);
        }
        Button btn_music;
        void OnMusicClick()
        {
            SoundManager.SetPlayBackSound(false);
            btn_music.gameObject.SetActive(false);
            btn_music_mute.gameObject.SetActive(true);

        }
        Button btn_sound_mute;
        void OnSoundMuteClick()
        {
            SoundManager.SetSoundEffect(true);
            btn_sound.gameObject.SetActive(true);
            btn_sound_mute.gameObject.SetActive(false);
            GlobalDelegate.OnButtonClick();
        }
        Button btn_music_mute;
        void OnMusicMuteClick()
        {
            SoundManager.SetPlayBackSound(true);
            btn_music.gameObject.SetActive(true);
            btn_music_mute.gameObject.SetActive(false);
            // Turning music back on starts Sounds/music_menu right away instead of waiting for the
            // next screen change.
            SoundManager.PlayBacksound("Sounds/music_menu", true, true);
            GlobalDelegate.OnButtonClick();
        }
        Button btn_rank;

        void OnRankClick()
        {
            GlobalDelegate.OnButtonClick();
            SDKData data = new SDKData();
            data.ID = 41;
            // The current level goes as intValue in an SDK call with ID 41, followed by a separate
            // call with ID 38.
            data.intValue = InitScript.GetCurrentLevel();
            SDKMgr.CallSDK(new MsgInfo(data.ID, data));
            SDKMgr.CallSDK(38);
        }
        #endregion
        #region ...Logical functions
        bool beInit = false;
        public void Refresh()
        {
            // Refresh can show the more button but never hides it; hiding happens only in
            // PreloadComplete.
            if (beInit == true && ADState.hasMore == true)
            {
                btn_more.gameObject.SetActive(true);
            }
            // This runs on every enable, unlike PreloadComplete, so the button pairs match
            // SoundManager even if a setting changed while the screen was hidden.
            bool wannaSound = SoundManager.CanPlaySoundEffect();
            btn_sound.gameObject.SetActive(wannaSound);
            btn_sound_mute.gameObject.SetActive(!wannaSound);

            bool wannaMusic = SoundManager.CanPlayBackSound();
            btn_music.gameObject.SetActive(wannaMusic);
            btn_music_mute.gameObject.SetActive(!wannaMusic);
        }
        #endregion
    }
}
