/*
 * Handles UpdatePaymentSettingRequest with the same load, mutate, save and publish sequence as the
 * other settings commands. It fetches the settings record or throws SettingNotFound, remembers its
 * version, applies the request through UpdatePayment, saves with the remembered version, publishes
 * the entity's domain events and returns a localized success message with the setting's id.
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

namespace SeldeLia.DevKit.Settings.UseCases.UpdatePaymentSetting;

internal class UpdatePaymentSettingUseCase(ISettingRepository settingRepository
    , IRequestDispatcher requestDispatcher
    , ILogger<UpdatePaymentSettingUseCase> logger
    , IStringLocalizer<SettingsResource> localizer
    , IEncryptionService encryptionService,
    ICulture culture)
    : BaseCommandHandler(requestDispatcher, logger)
    , IRequestHandler<UpdatePaymentSettingRequest, CommandResult>
{
    private readonly ISettingRepository _settingRepository = settingRepository;
    private readonly IStringLocalizer<SettingsResource> _localizer = localizer;
    private readonly IEncryptionService _encryptionService = encryptionService;
    private readonly ICulture _culture = culture;

    public async Task<CommandResult> Handle(UpdatePaymentSettingRequest request, CancellationToken cancellationToken)
    {
        var setting = await _settingRepository.GetAsync();
        if (setting is null)
        {
            throw SettingsExceptions.SettingNotFound();
        }

        // Captured before UpdatePayment runs, so the save is given the version as loaded rather
        // than the value after mutation.
        var versionBeforeChange = setting.Version;

        // Besides the culture, this call receives the encryption service; the request's key and
        // merchant id values are handed over exactly as received.
        setting.UpdatePayment(_culture, _encryptionService,
            request.SuccessUrl, request.CancelUrl, request.StripeSecretKey, request.StripePublishableKey, request.StripeEnabled, request.ZarinpalMerchantId, request.ZarinpalEnabled, request.ZarinpalSandbox, request.ZarinpalCurrencyToTomanRate, request.Currency);
        await _settingRepository.ConcurrencySafeUpdateAsync(setting, versionBeforeChange);
        await PublishDomainEventsAsync(domainEvents: setting.GetDomainEvents());

        return CommandResult.Create(message: _localizer[SettingsResource.Settings_Updated], id: setting.Id);
    }
}
