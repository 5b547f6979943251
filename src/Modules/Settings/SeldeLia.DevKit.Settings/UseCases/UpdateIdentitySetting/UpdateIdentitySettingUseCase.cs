/*
 * Handles UpdateIdentitySettingRequest by loading the settings record, applying the nine flags
 * through the entity's UpdateIdentity method, saving with the version read at load time, and then
 * publishing the entity's domain events. A missing record throws SettingNotFound before anything
 * is changed, and the result pairs the localized Settings_Updated message with the setting's id.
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

namespace SeldeLia.DevKit.Settings.UseCases.UpdateIdentitySetting;

internal class UpdateIdentitySettingUseCase(ISettingRepository settingRepository
    , IRequestDispatcher requestDispatcher
    , ILogger<UpdateIdentitySettingUseCase> logger
    , IStringLocalizer<SettingsResource> localizer
    , ICulture culture)
    : BaseCommandHandler(requestDispatcher, logger)
    , IRequestHandler<UpdateIdentitySettingRequest, CommandResult>
{
    private readonly ISettingRepository _settingRepository = settingRepository;
    private readonly IStringLocalizer<SettingsResource> _localizer = localizer;
    private readonly ICulture _culture = culture;

    public async Task<CommandResult> Handle(UpdateIdentitySettingRequest request, CancellationToken cancellationToken)
    {
        var setting = await _settingRepository.GetAsync();
        if (setting is null)
        {
            throw SettingsExceptions.SettingNotFound();
        }

        // Read before UpdateIdentity runs, so the repository receives the version the entity had
        // when it was loaded rather than whatever value the domain method leaves.
        var versionBeforeChange = setting.Version;

        setting.UpdateIdentity(_culture, request.EnableTwoFactor, request.EnableMobileConfirmation, request.EnableEmailConfirmation, request.ForceEmailConfirmationOnRegister, request.EnableExternalLogin, request.EnableRegister, request.ShowLogo, request.ShowAppName, request.SendWelcomeEmailOnRegister);
        await _settingRepository.ConcurrencySafeUpdateAsync(setting, versionBeforeChange);
        // Events are published only after the save returns, so a save that throws stops the
        // command before any event goes out.
        await PublishDomainEventsAsync(domainEvents: setting.GetDomainEvents());

        return CommandResult.Create(message: _localizer[SettingsResource.Settings_Updated], id: setting.Id);
    }
}
