/*
 * Handles UpdateSmsSettingRequest by loading the settings record, throwing SettingNotFound if
 * there is none, applying the request through UpdateSms with the culture and encryption service,
 * saving with the version read before the change, and publishing the entity's domain events. The
 * result is a CommandResult holding the localized Settings_Updated message and the setting's id.
 */
using SeldeLia.DevKit.Application.Commands;
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Settings.Domain;
using SeldeLia.DevKit.Settings.Exceptions;
using SeldeLia.DevKit.Settings.Resources;
using MediatR;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using SeldeLia.DevKit.Domain.Services;

namespace SeldeLia.DevKit.Settings.UseCases.UpdateSmsSetting;

internal class UpdateSmsSettingUseCase(ISettingRepository settingRepository
    , IRequestDispatcher requestDispatcher
    , ILogger<UpdateSmsSettingUseCase> logger
    , IStringLocalizer<SettingsResource> localizer,
    IEncryptionService encryptionService,
    ICulture culture)
    : BaseCommandHandler(requestDispatcher, logger)
    , IRequestHandler<UpdateSmsSettingRequest, CommandResult>
{
    private readonly ISettingRepository _settingRepository = settingRepository;
    private readonly IStringLocalizer<SettingsResource> _localizer = localizer;
    private readonly IEncryptionService _encryptionService = encryptionService;
    private readonly ICulture _culture = culture;

    public async Task<CommandResult> Handle(UpdateSmsSettingRequest request, CancellationToken cancellationToken)
    {
        var setting = await _settingRepository.GetAsync();
        if (setting is null)
        {
            throw SettingsExceptions.SettingNotFound();
        }

        // Taken before UpdateSms, so the save receives the version the entity had when it was
        // loaded.
        var versionBeforeChange = setting.Version;

        setting.UpdateSms(_culture, _encryptionService,
            request.Enabled, request.SmsProvider, request.TwilioAccountSid, request.TwilioAuthToken, request.TwilioFromPhoneNumber, request.ResetPasswordTemplate, request.MobileConfirmationTemplate, request.TwoFactorTemplate);
        await _settingRepository.ConcurrencySafeUpdateAsync(setting, versionBeforeChange);
        // GetDomainEvents is read after the save, so events raised by UpdateSms are published only
        // once the save call has completed without throwing.
        await PublishDomainEventsAsync(domainEvents: setting.GetDomainEvents());

        return CommandResult.Create(message: _localizer[SettingsResource.Settings_Updated], id: setting.Id);
    }
}
