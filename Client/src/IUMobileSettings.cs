/*
 * Persists player settings in Unity PlayerPrefs. Each static property is backed by a private
 * field. Its setter updates the field, writes the key, calls PlayerPrefs.Save at once, and for
 * audio and video settings also applies the value to AudioListener or QualitySettings. The static
 * constructor runs SetFromSaves. SetFromSaves reads every key, using a default taken from the
 * current engine state, and assigns it through the setters, so loading also writes each value back
 * and applies it to the engine. Some values are stored in an encoded form: booleans as 0 or 1,
 * anti-aliasing as a base-2 exponent, and texture quality as 3 minus the master texture limit.
 */
using System;
using Entities;
using UnityEngine;

public class IUMobileSettings
{
    public IUMobileSettings()
    {
    }
    static IUMobileSettings()
    {
        // Runs once before the first member access, so the saved audio and quality settings reach
        // the engine as soon as any setting is read.
        SetFromSaves();
    }

    public static void SetFromSaves()
    {
        // Every assignment goes through a setter, so each read here is followed by a write and a
        // PlayerPrefs.Save.
        CameraInertia = PlayerPrefs.GetInt("CameraInertia", 1);
        IsShowIntroduction = Convert.ToBoolean(PlayerPrefs.GetInt("IsShowIntroduction", 1));
        IUUserName = PlayerPrefs.GetString("IUUserName", string.Empty);
        // The default is a new GUID, and the setter saves it, so it is generated on the first run
        // and the same value is read back on later runs.
        DeviceId = PlayerPrefs.GetString("deviceId", Guid.NewGuid().ToString());
        // Enum.Parse throws ArgumentException if the saved string is not a Langs member name.
        PreferedLanguage = (Langs)Enum.Parse(typeof(Langs), PlayerPrefs.GetString("PreferedLanguage", Langs.English.ToString()));

        Tutorial = Convert.ToBoolean(PlayerPrefs.GetInt("Tutorial", 1));

        // On the first run the engine's current listener volume becomes the saved common volume.
        CommonVolume = PlayerPrefs.GetFloat("CommonVolume", AudioListener.volume);
        MusicVolume = PlayerPrefs.GetFloat("MusicVolume", 1f);
        EffectsVolume = PlayerPrefs.GetFloat("EffectsVolume", 1f);
        UIVolume = PlayerPrefs.GetFloat("UIVolume", 1f);

        IsPushNotifications = Convert.ToBoolean(PlayerPrefs.GetInt("IsPushNotifications", 1));

        // The default is the current filtering mode as an int; any nonzero value becomes true, and
        // the setter then writes Enable.
        VideoIsAF = Convert.ToBoolean(PlayerPrefs.GetInt("VideoIsAF", (int) QualitySettings.anisotropicFiltering));
        // For example, a vSyncCount of 2 reads as true, and the setter then sets vSyncCount to 1.
        VideoIsVSync = Convert.ToBoolean(PlayerPrefs.GetInt("VideoIsVSync", QualitySettings.vSyncCount));
        // Stored as the base-2 exponent of the sample count: with antiAliasing 4, Math.Log gives
        // 2, and the setter turns 2 back into 2^2 = 4.
        VideoLbAA = PlayerPrefs.GetInt("VideoLbAA", (int)Math.Log(QualitySettings.antiAliasing, 2) );
        VideoIsSP = Convert.ToBoolean(PlayerPrefs.GetInt("VideoIsSP", Convert.ToInt32(QualitySettings.softParticles)));
        // Inverted scale: a masterTextureLimit of 0 stores 3, and the setter computes 3 - 3 = 0
        // again.
        VideoLbTQ = PlayerPrefs.GetInt("VideoLbTQ", 3 - QualitySettings.masterTextureLimit);
        VideoLbLQ = PlayerPrefs.GetInt("VideoLbLQ", QualitySettings.pixelLightCount);
        // Stores the ShadowQuality enum as its int value; the setter casts it back.
        VideoLbShadows = PlayerPrefs.GetInt("VideoLbShadows", Convert.ToInt32(QualitySettings.shadows));
        VideoLbShadowsResolution = PlayerPrefs.GetInt("VideoLbShadowsResolution", Convert.ToInt32(QualitySettings.shadowResolution));
        VideoIsShadowProjection = Convert.ToBoolean(PlayerPrefs.GetInt("VideoIsShadowProjection", Convert.ToInt32(QualitySettings.shadowProjection)));
        // The float shadow distance is truncated to an int for storage.
        VideoLbShadowDistance = PlayerPrefs.GetInt("VideoLbShadowDistance", (int) QualitySettings.shadowDistance);
        VideoLbShadowCascades = PlayerPrefs.GetInt("VideoLbShadowCascades", QualitySettings.shadowCascades);
    }

    /// <summary>
    /// Setting a property persists it immediately, so each assignment costs one PlayerPrefs.Save.
    /// </summary>
    public static int CameraInertia
    {
        get { return _cameraInertia; }
        set { _cameraInertia = value; PlayerPrefs.SetInt("CameraInertia", value); PlayerPrefs.Save(); }
    }

    public static bool IsShowIntroduction
    {
        get { return _isShowIntroduction; }
        set { _isShowIntroduction = value; PlayerPrefs.SetInt("IsShowIntroduction", Convert.ToInt32(value)); PlayerPrefs.Save(); }
    }

    public static bool Tutorial
    {
        get { return _tutorial; }
        set { _tutorial = value; PlayerPrefs.SetInt("Tutorial", Convert.ToInt32(value)); PlayerPrefs.Save(); }
    }

    public static string IUUserName
    {
        get { return _iuUserName; }
        set { _iuUserName = value; PlayerPrefs.SetString("IUUserName", value); PlayerPrefs.Save(); }
    }

    public static string DeviceId
    {
        get { return _deviceId; }
        set { _deviceId = value; PlayerPrefs.SetString("deviceId", value); PlayerPrefs.Save(); }
    }

    public static Langs PreferedLanguage
    {
        get { return _preferedLanguage; }
        set { _preferedLanguage = value; PlayerPrefs.SetString("PreferedLanguage", value.ToString()); PlayerPrefs.Save(); }
    }

    public static float CommonVolume
    {
        get { return _commonVolume; }
        // Only the common volume is pushed to the engine, through AudioListener.volume. The music,
        // effects and UI volumes are only stored; MusicManager reads MusicVolume in
        // UpdateVolumeFromPrefs.
        set { _commonVolume = value; PlayerPrefs.SetFloat("CommonVolume", value); PlayerPrefs.Save(); AudioListener.volume = value; }
    }

    public static float MusicVolume
    {
        get { return _musicVolume; }
        set { _musicVolume = value; PlayerPrefs.SetFloat("MusicVolume", value); PlayerPrefs.Save(); }
    }

    public static float EffectsVolume
    {
        get { return _effectsVolume; }
        set { _effectsVolume = value; PlayerPrefs.SetFloat("EffectsVolume", value); PlayerPrefs.Save();}
    }

    public static float UIVolume
    {
        get { return _uiVolume; }
        set { _uiVolume = value; PlayerPrefs.SetFloat("UIVolume",value); PlayerPrefs.Save();}
    }

    public static bool IsPushNotifications
    {
        get { return _isPushNotifications; }
        set { _isPushNotifications = value; PlayerPrefs.SetInt("IsPushNotifications", Convert.ToInt32(value)); PlayerPrefs.Save(); }
    }

    public static bool VideoIsAF
    {
        get { return _videoIsAF; }
        // true maps to AnisotropicFiltering.Enable and false to Disable.
        set { _videoIsAF = value; PlayerPrefs.SetInt("VideoIsAF", Convert.ToInt32(value)); PlayerPrefs.Save(); if (value) { QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable; } else { QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable; } }
    }

    public static bool VideoIsVSync
    {
        get { return _videoIsVSync; }
        // true syncs every vertical blank (count 1), and false turns sync off (count 0).
        set { _videoIsVSync = value; PlayerPrefs.SetInt("VideoIsVSync", Convert.ToInt32(value)); PlayerPrefs.Save(); if(value) { QualitySettings.vSyncCount=1; }else { QualitySettings.vSyncCount=0; } }
    }

    public static int VideoLbAA
    {
        get { return _videoLbAA; }
        // The stored exponent becomes the sample count: 0 gives 1, 2 gives 4, 3 gives 8.
        set { _videoLbAA = value; PlayerPrefs.SetInt("VideoLbAA", value); PlayerPrefs.Save(); QualitySettings.antiAliasing = (int)Mathf.Pow(2,value); }
    }

    public static bool VideoIsSP
    {
        get { return _videoIsSP; }
        set { _videoIsSP = value; PlayerPrefs.SetInt("VideoIsSP", Convert.ToInt32(value)); PlayerPrefs.Save(); QualitySettings.softParticles = value; }
    }

    public static int VideoLbTQ
    {
        get { return _videoLbTQ; }
        // Higher stored value means sharper textures: 3 sets limit 0 (full size) and 0 sets limit
        // 3.
        set { _videoLbTQ = value; PlayerPrefs.SetInt("VideoLbTQ", value); PlayerPrefs.Save(); QualitySettings.masterTextureLimit = 3 - value; }
    }

    public static int VideoLbLQ
    {
        get { return _videoLbLQ; }
        set { _videoLbLQ = value; PlayerPrefs.SetInt("VideoLbLQ", value); PlayerPrefs.Save(); QualitySettings.pixelLightCount = value; }
    }

    public static int VideoLbShadows
    {
        get { return _videoLbShadows; }
        // The int is cast to ShadowQuality without a range check.
        set { _videoLbShadows = value; PlayerPrefs.SetInt("VideoLbShadows", value); PlayerPrefs.Save(); QualitySettings.shadows = (ShadowQuality)value; }
    }

    public static int VideoLbShadowsResolution
    {
        get { return _videoLbShadowsResolution; }
        // The int is cast to ShadowResolution without a range check.
        set { _videoLbShadowsResolution = value; PlayerPrefs.SetInt("VideoLbShadowsResolution", value); PlayerPrefs.Save(); QualitySettings.shadowResolution = (ShadowResolution)value; }
    }


    public static bool VideoIsShadowProjection
    {
        get { return _videoIsShadowProjection; }
        // true selects ShadowProjection.CloseFit and false selects StableFit.
        set { _videoIsShadowProjection = value; PlayerPrefs.SetInt("VideoIsShadowProjection", Convert.ToInt32(value)); PlayerPrefs.Save(); if (value) { QualitySettings.shadowProjection = ShadowProjection.CloseFit; } else { QualitySettings.shadowProjection = ShadowProjection.StableFit; } }
    }

    public static int VideoLbShadowDistance
    {
        get { return _videoLbShadowDistance; }
        // The stored int is assigned directly as the shadow distance in world units.
        set { _videoLbShadowDistance = value; PlayerPrefs.SetInt("VideoLbShadowDistance", value); PlayerPrefs.Save(); QualitySettings.shadowDistance=value; }
    }

    public static int VideoLbShadowCascades
    {
        get { return _videoLbShadowCascades; }
        // The stored int is passed directly as the cascade count.
        set { _videoLbShadowCascades = value; PlayerPrefs.SetInt("VideoLbShadowCascades", value); PlayerPrefs.Save(); QualitySettings.shadowCascades = value; }
    }


    /// <summary>
    /// Backing fields are read only through the properties; assigning a field directly would skip
    /// both persistence and applying the value to the engine.
    /// </summary>
    private static int _cameraInertia;
    private static bool _isShowIntroduction;
    private static bool _tutorial;
    private static string _iuUserName;
    private static string _deviceId;
    private static Langs _preferedLanguage;

    private static float _commonVolume;
    private static float _musicVolume;
    private static float _effectsVolume;
    private static float _uiVolume;

    private static bool _isPushNotifications;

    private static bool _videoIsAF;
    private static bool _videoIsVSync;
    private static int _videoLbAA;
    private static bool _videoIsSP;
    private static int _videoLbTQ;
    private static int _videoLbLQ;
    private static int _videoLbShadows;
    private static int _videoLbShadowsResolution;
    private static bool _videoIsShadowProjection;
    private static int _videoLbShadowDistance;
    private static int _videoLbShadowCascades;
}
