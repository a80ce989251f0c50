namespace Assets.Scripts.Game.Managers
{
    using System.Collections.Generic;

    using Assets.Scripts.Sound;

    using UnityEngine;

    /// <summary>
    /// The music and sounds manager.
    /// </summary>
    public class AudioManager : Singleton<AudioManager>
    {
        // приватные переменные сцены
        #region Private Variables (Scene)

        private AudioSource _soundAudioSource;

        private AudioSource _musicAudioSource;

        private bool _isMusicOn;

        private bool _isSoundOn;

        private AudioClip SoundMenu;
        /// <summary>
        /// Set only by PauseBackgroundMusic. While it is true, PlayBackClip starts nothing.
        /// </summary>
        private bool _bgMusicPaused;

        #endregion

        #region Private Variables (AudioDictionaries)

        /// <summary>
        /// Cache of clips keyed by sound path. PlaySound also stores a null result, so a failed
        /// path is not loaded again.
        /// </summary>
        private Dictionary<string, AudioClip> _soundsStorage = new Dictionary<string, AudioClip>();

        #endregion

        #region Properties (Accessors)

        /// <summary>
        /// Получает the sound clip length.
        /// </summary>
        /// <value>The sound clip length.</value>
        public float SoundClipLength
        {
            get
            {
                // Returns 0 when no clip has been assigned yet.
                if (_soundAudioSource.clip != null)
                {
                    return _soundAudioSource.clip.length;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Получает the music clip length.
        /// </summary>
        /// <value>The music clip length.</value>
        public float MusicClipLength
        {
            get
            {
                if (_musicAudioSource.clip != null)
                {
                    return _musicAudioSource.clip.length;
                }
                else
                {
                    return 0;
                }
            }
        }

        #endregion

        #region Properties (Accessors, Visual, HideListed)

        /// <summary>
        /// Получает or sets a value indicating whether this instance is music on.
        /// </summary>
        /// <value><c>true</c> if this instance is music on; otherwise, <c>false</c>.</value>
        public bool IsMusicOn
        {
            get
            {
                return this._isMusicOn;
            }
            set
            {
                // An unchanged value returns early, so assigning the current value never restarts
                // or stops the music.
                if (this._isMusicOn == value)
                {
                    return;
                }

                this._isMusicOn = value;
                if (this._isMusicOn)
                {
                    this.ChooseBackClip();
                }
                else
                {
                    this._musicAudioSource.Stop();
                }
            }
        }

        /// <summary>
        /// Получает or sets a value indicating whether this instance is sound on.
        /// </summary>
        /// <value><c>true</c> if this instance is sound on; otherwise, <c>false</c>.</value>
        public bool IsSoundOn
        {
            get
            {
                return this._isSoundOn;
            }
            set
            {
                if (this._isSoundOn == value)
                {
                    return;
                }

                this._isSoundOn = value;
                if (this._isSoundOn)
                {
                    // Muting goes through NGUITools.soundVolume. PlaySound also checks IsSoundOn
                    // before playing.
                    NGUITools.soundVolume = 1;
                }
                else
                {
                    NGUITools.soundVolume = 0;
                }
            }
        }
        
        #endregion

        /// <summary>
        /// Инициализации the music.
        /// </summary>
        public void Initialize()
        {
            // Both sources must exist before the settings are applied below. Turning music on runs
            // ChooseBackClip and PlayBackClip, which read the music source.
            this._soundAudioSource = this.gameObject.AddComponent<AudioSource>();
            this._musicAudioSource = this.gameObject.AddComponent<AudioSource>();

            this.InitAudioClips();

            // Both flags start false and the setters return early on an unchanged value. An off
            // setting here therefore changes nothing, NGUITools.soundVolume included.
            this.IsSoundOn = AppSettings.Instance.IsSoundsOn;
            this.IsMusicOn = AppSettings.Instance.IsMusicOn;

            this._soundsStorage = new Dictionary<string, AudioClip>();

            this.InitEventsSubscriptions();
        }

        /// <summary>
        /// Инициализации the audio clips.
        /// </summary>
        private void InitAudioClips()
        {
            this.SoundMenu = Resources.Load<AudioClip>(SoundConstants.MusicPath + "Menu/LQ Menu Music");
        }

        /// <summary>
        /// Инициализации the events subscriptions.
        /// </summary>
        private void InitEventsSubscriptions()
        {
            // Later changes in AppSettings are applied through the IsSoundOn and IsMusicOn
            // setters.
            AppSettings.Instance.SoundsChanged += this.SoundOnChange;
            AppSettings.Instance.MusicChanged += this.MusicOnChange;
        }

        /// <summary>
        /// Остановок the playing sound.
        /// </summary>
        public void StopPlayingSound()
        {
            this._soundAudioSource.Stop();
        }

        /// <summary>
        /// Plays a random chess step sound.
        /// </summary>
        public void PlayStepSound()
        {
            // The int overload of Random.Range excludes the upper bound, so idx runs from 0 to
            // Count - 1. The list must not be empty.
            int idx = Random.Range(0, SoundConstants.ListSoundChessStep.Count);
            PlaySound(SoundConstants.ListSoundChessStep[idx]);
        }

        public void PlayDropSound()
        {
             int idx = Random.Range(0, SoundConstants.ListSoundChessDrop.Count);
            PlaySound(SoundConstants.ListSoundChessDrop[idx]);
        }
        /// <summary>
        /// Plays the popup sound.
        /// </summary>
        public bool PlayPopupSound()
        {
            // Uses the second step sound, so ListSoundChessStep needs at least two entries.
            // Returns true whether or not a sound played.
            if (this.IsSoundOn)
            PlaySound(SoundConstants.ListSoundChessStep[1]);
            return true;
        }

        /// <summary>
        /// Plays the given clip once.
        /// </summary>
        public bool PlayPopupSettingBtn(AudioClip clip)
        {
            if (clip == null)
            {
                return false;
            }

            // Like PlaySound, this plays only while the sound is on.
            if (this.IsSoundOn)
            {
                this._soundAudioSource.PlayOneShot(clip);
            }
            return true;
        }

        #region Unity API

        /// <summary>
        /// Обновлений this instance.
        /// </summary>
        private void Update()
        {
            // Polled every frame. Whenever music is on and the source is idle, a clip is chosen
            // again. PlayBackClip starts nothing while the music is paused.
            if (this.IsMusicOn && !this._musicAudioSource.isPlaying)
            {
                this.ChooseBackClip();
            }
        }

        /// <summary>
        /// Ons the level was loaded.
        /// </summary>
        /// <param name="level">Level.</param>
        private void OnLevelWasLoaded(int level)
        {
            // Music stops on every scene load. While music is on, Update calls ChooseBackClip
            // again on the next frame.
            this._musicAudioSource.Stop();
        }
        #endregion

        /// <summary>
        /// Ins the game choose back clip.
        /// </summary>
        private void ChooseBackClip()
        {
            this.PlayBackClip(null);
        }

        /// <summary>
        /// Applies the sound setting on change.
        /// </summary>
        private void SoundOnChange()
        {
            this.IsSoundOn = AppSettings.Instance.IsSoundsOn;
        }

        /// <summary>
        /// Applies the music setting on change.
        /// </summary>
        private void MusicOnChange()
        {
            this.IsMusicOn = AppSettings.Instance.IsMusicOn;
        }

        /// <summary>
        /// Plays the sound.
        /// </summary>
        /// <returns>AudioClip.</returns>
        private AudioClip PlaySound(string soundPath)
        {
            if (!this._soundsStorage.ContainsKey(soundPath))
            {
                // Paths are relative to Resources/Sounds. A failed load is cached as null and is
                // not retried.
                this._soundsStorage[soundPath] = Resources.Load<AudioClip>(SoundConstants.MusicPath + soundPath);
            }

            AudioClip clip = this._soundsStorage[soundPath];

            // The bool test on a Unity object is false both for null and for a destroyed clip.
            if (this.IsSoundOn && clip)
            {
                this._soundAudioSource.PlayOneShot(clip);
            }

            // The clip is returned even when sound is off.
            return clip;
        }
        
        /// <summary>
        /// Plays the back clip.
        /// </summary>
        /// <param name="clip">Clip.</param>
        private void PlayBackClip(AudioClip clip)
        {
            // Starts nothing while a clip is already playing or the music is paused. Repeated
            // calls from Update therefore never restart the track.
            if (IsMusicOn && clip != null && !this._musicAudioSource.isPlaying && !this._bgMusicPaused)
            {
                this._musicAudioSource.clip = clip;
                this._musicAudioSource.Play();
            }
        }

        /// <summary>
        /// Пауза the background music.
        /// </summary>
        public void PauseBackgroundMusic(bool pause)
        {
            // The paused state is kept even while music is off; only the source is left alone then.
            this._bgMusicPaused = pause;

            if (!this.IsMusicOn)
            {
                return;
            }

            if (pause)
            {
                this._musicAudioSource.Stop();
            }
            else
            {
                // Stop was used rather than Pause, so this plays the clip held by the source from
                // its start.
                this._musicAudioSource.Play();
            }
        }
    }
}
