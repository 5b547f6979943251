/*
 * AutoMapper after-map action that localizes a mapped settings DTO. It asks the domain Setting for
 * its version for the current culture, then remaps five sections from that version into the
 * destination.
 */
using AutoMapper;
using SeldeLia.DevKit.Contracts.Dtos.Settings;
using SeldeLia.DevKit.Domain.Services;
using SeldeLia.DevKit.Settings.Domain;

namespace SeldeLia.DevKit.Settings.Infrastructure;

public class SettingLocalizationMappingAction : IMappingAction<Setting, GetSettingDto>
{
    private readonly ICulture _culture;
    private readonly IMapper _mapper;

    public SettingLocalizationMappingAction(ICulture culture, IMapper mapper) {
        _culture = culture;
        _mapper = mapper;
    }

    /// <summary>
    /// Uses the injected mapper, so each section goes through its own profile map. For example,
    /// Payment still has its currency code expanded here.
    /// </summary>
    public void Process(Setting source, GetSettingDto destination, ResolutionContext context) {
        var localizedResult = source.GetLocalizedSetting(_culture);
        destination.Identity = _mapper.Map<GetIdentitySettingDto>(localizedResult.Identity);
        destination.Email = _mapper.Map<GetEmailSettingDto>(localizedResult.Email);
        destination.Sms = _mapper.Map<GetSmsSettingDto>(localizedResult.Sms);
        destination.Payment = _mapper.Map<GetPaymentSettingDto>(localizedResult.Payment);
        destination.AIChatBot = _mapper.Map<GetAIChatBotSettingDto>(localizedResult.AIChatBot);
    }
}
