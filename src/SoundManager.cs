using UnityEngine;

namespace FruitGarden
{
    /// <summary>
    /// Music and sound effects, each saved on or off (on by default).
    /// </summary>
    public static class SoundManager
    {
        private static AudioSource m_Music = new GameObject("Music").AddComponent<AudioSource>();
        private static AudioSource m_Effects = new GameObject("SoundEffects").AddComponent<AudioSource>();

        public static bool CanPlaySoundEffect()
        {
            return PlayerPrefs.GetInt("SoundEffect", 1) == 1;
        }

        public static bool CanPlayBackSound()
        {
            return PlayerPrefs.GetInt("BackSound", 1) == 1;
        }

        public static void SetSoundEffect(bool on)
        {
            PlayerPrefs.SetInt("SoundEffect", on ? 1 : 0);
        }

        public static void SetPlayBackSound(bool on)
        {
            PlayerPrefs.SetInt("BackSound", on ? 1 : 0);
            if (!on)
            {
                m_Music.Stop();
            }
        }

        /// <summary>
        /// Plays the clip as music while music is on. Unless restart is set, a clip that is already
        /// playing goes on as it is.
        /// </summary>
        public static void PlayBacksound(string path, bool loop, bool restart)
        {
            AudioClip clip = Resources.Load<AudioClip>(path);
            if (!CanPlayBackSound() || (m_Music.isPlaying && m_Music.clip == clip && !restart))
            {
                return;
            }
            m_Music.clip = clip;
            m_Music.loop = loop;
            m_Music.Play();
        }

        public static void PlaySoundEffect(string path)
        {
            if (CanPlaySoundEffect())
            {
                m_Effects.PlayOneShot(Resources.Load<AudioClip>(path));
            }
        }
    }
}
