/*
 * Holds one lazily created set of player settings (music and sound toggles, a new-version flag, a
 * rate-it level, an ad-click day and the rules type) and mirrors them to PlayerPrefs. Initialize
 * must run once at startup: Load copies only the keys already stored, then CheckAppVersion
 * compares the stored version with Application.version. Setters change memory only. Nothing
 * reaches PlayerPrefs until Save runs, and Save writes every field at once.
 */
using System;
using Assets.scripts.Constants;
using UnityEngine;

class AppSettings
{
    public static readonly string AppVersion = Application.version;
    public event Action MusicChanged;

    public static AppSettings Instance
    {
        get { return _instance ?? (_instance = new AppSettings()); }
    }

    private static AppSettings _instance;

    private bool _isMusicOn;
    private bool _isSoundsOn;
    private string _lastAppVersion;
    private int _dayOfClickAd;
    private GameRulesType _gameRulesType;

    /// <summary>
    /// Defaults apply when no key is stored. These setters raise their change events, but no
    /// handler can be attached yet because the instance is still being built.
    /// </summary>
    private AppSettings()
    {
        IsMusicOn = true;
        IsSoundsOn = true;
    }

    public void Initialize()
    {
        Load();
        CheckAppVersion();
    }

    private void Load()
    {
        // Each key is read only if present, so a missing key keeps the constructor default or the
        // field's zero value.
        if (PlayerPrefs.HasKey("MusicStatusKey"))
            IsMusicOn = PlayerPrefs.GetInt("MusicStatusKey") == 1;
        if (PlayerPrefs.HasKey("SoundStatusKey"))
            IsSoundsOn = PlayerPrefs.GetInt("SoundStatusKey") == 1;
        if (PlayerPrefs.HasKey("rate_it_key"))
            IsNewVersion = PlayerPrefs.GetInt("rate_it_key") == 1;
        if (PlayerPrefs.HasKey("lastRateItShowLevel"))
            LastRateItShowLevel = PlayerPrefs.GetInt("lastRateItShowLevel");
        if (PlayerPrefs.HasKey("version"))
            _lastAppVersion = PlayerPrefs.GetString("version");
        if (PlayerPrefs.HasKey("DayOfClickAd"))
            _dayOfClickAd = PlayerPrefs.GetInt("DayOfClickAd", 0);
        if (PlayerPrefs.HasKey("GameRulesType"))
            _gameRulesType = (GameRulesType)PlayerPrefs.GetInt("GameRulesType", 0);
    }

    private void CheckAppVersion()
    {
        // The rate_it_key value read in Load is always replaced here. A stored version that
        // differs, or a null one when no key was stored, sets IsNewVersion true and writes the
        // current version at once, so the next launch of the same build sees false.
        if (AppVersion != _lastAppVersion)
        {
            IsNewVersion = true;
            _lastAppVersion = AppVersion;
            Save();
        }
        else IsNewVersion = false;
    }

    public void Save()
    {
        PlayerPrefs.SetInt("MusicStatusKey", IsMusicOn ? 1 : 0);
        PlayerPrefs.SetInt("SoundStatusKey", IsSoundsOn ? 1 : 0);
        PlayerPrefs.SetInt("rate_it_key", IsNewVersion ? 1 : 0);
        PlayerPrefs.SetInt("lastRateItShowLevel", LastRateItShowLevel);
        PlayerPrefs.SetString("version", _lastAppVersion);
        PlayerPrefs.SetInt("DayOfClickAd", _dayOfClickAd);
        PlayerPrefs.SetInt("GameRulesType", (int)_gameRulesType);
    }

    public static object StorageDataPath
    {
        get
        {
            // Drops the last nine characters of persistentDataPath and appends "Library/Cashes".
            // Substring throws if the path is shorter than nine characters.
            return string.Format("{0}Library/Cashes", Application.persistentDataPath.Substring(0, Application.persistentDataPath.Length - 9));
        }
    }

    protected virtual void OnMusicChanged()
    {
        Action handler = MusicChanged;
        if (handler != null) handler();
    }

    public bool IsMusicOn
    {
        get { return _isMusicOn; }
        set
        {
            // Raises MusicChanged on every assignment, even when the value is unchanged, including
            // the assignment made by Load.
            _isMusicOn = value;
            OnMusicChanged();
        }
    }

    public event Action SoundsChanged;

    protected virtual void OnSoundsChanged()
    {
        Action handler = SoundsChanged;
        if (handler != null) handler();
    }

    public bool IsSoundsOn
    {
        get { return _isSoundsOn; }
        set
        {
            _isSoundsOn = value;
            OnSoundsChanged();
        }
    }

    public bool IsNewVersion { get; set; }

    public int LastRateItShowLevel { get; set; }

    public int DayOfClickAd
    {
        get { return _dayOfClickAd; }
        set { _dayOfClickAd = value; }
    }

    public GameRulesType GameRulesType
    {
        get { return _gameRulesType; }
        set { _gameRulesType = value; }
    }
}
