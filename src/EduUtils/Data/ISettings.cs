/*
 * Contract for the application's stored settings: volumes, ownership and activation flags, display
 * resolution and quality, video storage, update prompts, and named custom values of any type.
 * SettingsChanged carries a SettingsType that names what changed.
 */
using UnityEngine;

namespace EduUtils.Data
{
    public interface ISettings
    {
        event SettingsTypeDelegate SettingsChanged;

        float backgroundVolume { get; set; }

        float sfxVolume { get; set; }

        float voiceVolume { get; set; }

        bool OwnsFullVersion { get; set; }

        bool playedIntro { get; set; }

        bool GGSAutoLogin { get; set; }

        bool isFullScreen { get; set; }

        bool AcceptedPrivacyPolicy { get; set; }

        Resolution resolution { get; set; }

        int QualityLevel { get; set; }

        string QualityLevelName { get; }

        bool OfflineVideoStorage { get; set; }

        bool promptForUpdate { get; set; }

        bool UsedKeyToActivate { get; set; }
        
        float MovieVolume { get; set; }

        Resolution getActualCurrentResolution();

        /// <summary>
        /// Custom values are keyed by name; GetCustom gives a bool result and passes the value back
        /// through result.
        /// </summary>
        void SetCustom<T>(string name, T value);

        bool GetCustom<T>(string name, out T result);
    }

    /// <summary>
    /// Identifies which setting a SettingsChanged event refers to.
    /// </summary>
    public enum SettingsType
    {
        RESOLUTION,
        BACKGROUND_VOLUME,
        SFX_VOLUME,
        VOICE_VOLUME,
        MOVIE_VOLUME,
        QUALITY,
        PLAYED_INTRO,
        OFFLINE_VIDEO,
        GGS_ASK_STATE,
        GGS_AUTO_LOGIN,
        OWNS_FULL_VERSION,
        USED_KEY,
        PROMPT_FOR_UPDATE,
        ACCEPTED_PRIVACY_POLICY,
        VERSION
    }

    public delegate void SettingsTypeDelegate(SettingsType type);
}
