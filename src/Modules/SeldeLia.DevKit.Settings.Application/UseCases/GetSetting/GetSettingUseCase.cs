/*
 * Handles GetSettingRequest by loading the settings record from the repository and mapping it to
 * GetSettingDto with AutoMapper. When no record exists, it throws SettingNotFound.
 */
using AutoMapper;
using SeldeLia.DevKit.Application.Queries;
using SeldeLia.DevKit.Contracts.Dtos.Settings;
using SeldeLia.DevKit.Settings.Domain;
using SeldeLia.DevKit.Settings.Exceptions;
using MediatR;
using Microsoft.Extensions.Logging;

namespace SeldeLia.DevKit.Settings.UseCases.GetSetting;

internal class GetSettingUseCase(IMapper mapper, ISettingRepository settingRepository, ILogger<GetSettingUseCase> logger)
    : BaseQueryHandler(mapper, logger), IRequestHandler<GetSettingRequest, GetSettingDto> {
    private readonly ISettingRepository _settingRepository = settingRepository;

    public async Task<GetSettingDto> Handle(GetSettingRequest request, CancellationToken cancellationToken) {
        var setting = await _settingRepository.GetAsync();

        // A missing record becomes an exception instead of a null result, so callers must handle
        // the failure rather than test for null.
        if (setting is null) {
            throw SettingsExceptions.SettingNotFound();
        }

        return _mapper.Map<GetSettingDto>(setting);
    }
}
