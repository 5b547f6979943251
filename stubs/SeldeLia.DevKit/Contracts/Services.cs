// Stand-in for the SeldeLia DevKit framework: how other modules read the settings.
using SeldeLia.DevKit.Contracts.Dtos.Settings;

namespace SeldeLia.DevKit.Contracts.Services;

public interface ISettingAccessorService
{
    GetSettingDto Settings { get; }
}
