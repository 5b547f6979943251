/*
 * Applies a chat bot update request to the stored setting record and saves it under a version
 * check. The handler loads the record with no key and throws a settings-not-found exception if
 * there is none. It copies the Version, lets the entity set its three chat bot flags, saves with
 * the copied stamp, then publishes the events the entity collected. The caller gets a localized
 * success message and the record's Id.
 */
using SeldeLia.DevKit.Application.Commands;
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Domain.Services;
using SeldeLia.DevKit.Settings.Domain;
using SeldeLia.DevKit.Settings.Exceptions;
using SeldeLia.DevKit.Settings.Resources;
using MediatR;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;

namespace SeldeLia.DevKit.Settings.UseCases.UpdateAIChatBotSetting;

internal class UpdateAIChatBotSettingUseCase : BaseCommandHandler, IRequestHandler<UpdateAIChatBotSettingRequest, CommandResult> {
    private readonly ISettingRepository _settingRepository;
    private readonly IStringLocalizer<SettingsResource> _localizer;
    private readonly ICulture _culture;

    public UpdateAIChatBotSettingUseCase(ISettingRepository settingRepository, IRequestDispatcher requestDispatcher, ILogger<UpdateAIChatBotSettingUseCase> logger,
        IStringLocalizer<SettingsResource> localizer, ICulture culture) : base(requestDispatcher, logger) {
        _settingRepository = settingRepository;
        _localizer = localizer;
        _culture = culture;
    }

    public async Task<CommandResult> Handle(UpdateAIChatBotSettingRequest request, CancellationToken cancellationToken) {
        var setting = await _settingRepository.GetAsync();

        if (setting is null) {
            throw SettingsExceptions.SettingNotFound();
        }

        // Read before the update so the save is checked against the version as it was loaded, not
        // one the mutation may have changed.
        var concurrencyStamp = setting.Version;
        setting.UpdateAIChatBot(_culture, request.EnableChatBotClient, request.ShowChatBotWidgetOnWebsite, request.ShowChatBotWidgetInUserPanel);
        await _settingRepository.ConcurrencySafeUpdateAsync(setting, concurrencyStamp);
        // Runs only after the save returns; if the save throws, no events go out.
        await PublishDomainEventsAsync(setting.GetDomainEvents());
        return CommandResult.Create(_localizer[SettingsResource.Settings_Updated], setting.Id);
    }
}
