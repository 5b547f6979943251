/*
 * AutoMapper profile that maps the settings domain aggregate and its value objects to their Get
 * DTOs. Most maps copy members by convention. Two maps add logic: the root Setting map runs a
 * localization step after mapping, and the payment map expands a stored currency code into a full
 * currency object.
 */
using AutoMapper;
using SeldeLia.DevKit.Contracts.Dtos.Settings;
using SeldeLia.DevKit.Settings.Domain;
using SeldeLia.DevKit.Settings.Domain.ValueObjects;
using SeldeLia.DevKit.Settings.Domain.ValueObjects.Email;
using SeldeLia.DevKit.Settings.Domain.ValueObjects.Payment;
using SeldeLia.DevKit.Settings.Domain.ValueObjects.Sms;

namespace SeldeLia.DevKit.Settings.Infrastructure;

internal class MappingProfile : Profile {
    public MappingProfile() {
        // The AfterMap step replaces Identity, Email, Sms, Payment and AIChatBot with maps of the
        // culture-specific version. Anything those members got by convention is overwritten.
        _ = CreateMap<Setting, GetSettingDto>()
            .AfterMap<SettingLocalizationMappingAction>();
        _ = CreateMap<TrackingSetting, GetTrackingSettingDto>();
        _ = CreateMap<IdentitySetting, GetIdentitySettingDto>();
        _ = CreateMap<EmailSetting, GetEmailSettingDto>();
        _ = CreateMap<MonitoringSetting, GetMonitoringSettingDto>();
        // Currency is stored as a code string but exposed as a DTO. An unmatched code yields the
        // first currency in the helper's table, not null.
        _ = CreateMap<PaymentSetting, GetPaymentSettingDto>()
            .ForMember(dest => dest.Currency, opt => opt.MapFrom(src => Helpers.CurrencyHelper.GetCurrency(src.Currency)));
        _ = CreateMap<SelfHostedEmailSetting, GetSelfHostedEmailSettingDto>();
        _ = CreateMap<SendGridEmailSetting, GetSendGridEmailSettingDto>();
        _ = CreateMap<MailgunEmailSetting, GetMailgunEmailSettingDto>();
        _ = CreateMap<SmsSetting, GetSmsSettingDto>();
        _ = CreateMap<StripePaymentSetting, GetStripePaymentSettingDto>();
        _ = CreateMap<ZarinpalPaymentSetting, GetZarinpalPaymentSettingDto>();
        _ = CreateMap<TwilioSetting, GetTwilioSettingDto>();
        _ = CreateMap<AIChatBotSetting, GetAIChatBotSettingDto>();
    }
}
