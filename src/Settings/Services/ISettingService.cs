/*
 * Declares the application operations for settings: one query that returns the whole setting as a
 * GetSettingDto with optional query options, and one update per settings area, each taking its own
 * input DTO and returning a CommandResult wrapped in a Result.
 */
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Contracts.Dtos.Settings;
using SeldeLia.DevKit.Settings.Dtos;

namespace SeldeLia.DevKit.Settings.Services;

public interface ISettingService
{
    Task<Result<GetSettingDto>> GetSetting(QueryOptions queryOptions = null);
    Task<Result<CommandResult>> UpdateIdentitySetting(UpdateIdentitySettingDto Input);
    Task<Result<CommandResult>> UpdateEmailSetting(UpdateEmailSettingDto Input);
    Task<Result<CommandResult>> UpdateMonitoringSetting(UpdateMonitoringSettingDto Input);
    Task<Result<CommandResult>> UpdatePaymentSetting(UpdatePaymentSettingDto Input);
    Task<Result<CommandResult>> UpdateSmsSetting(UpdateSmsSettingDto Input);
    Task<Result<CommandResult>> UpdateTrackingSetting(UpdateTrackingSettingDto Input);
    Task<Result<CommandResult>> UpdateAIChatBotSetting(UpdateAIChatBotSettingDto Input);
}
