/*
 * Immutable cache entry that pairs a mapped settings DTO with the culture name it was localized
 * for.
 */
using SeldeLia.DevKit.Contracts.Dtos.Settings;

namespace SeldeLia.DevKit.Settings.Infrastructure;
internal class SettingsModel
{
    private SettingsModel(string culture, GetSettingDto settings) {
        Culture = culture;
        Settings = settings;
    }

    public static SettingsModel Create(string culture, GetSettingDto settings) {
        return new SettingsModel(culture, settings);
    }

    public string Culture { get; }
    public GetSettingDto Settings { get; }
}
