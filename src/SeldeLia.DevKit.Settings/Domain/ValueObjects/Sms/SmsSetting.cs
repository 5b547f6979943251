/*
 * Holds whether SMS sending is on, which provider to use, the Twilio settings and three message
 * templates for password reset, mobile confirmation and two-factor codes. The public constructor
 * builds the nested TwilioSetting from raw account values and the encryption service, then
 * validates. CreateDefault skips validation and yields a disabled setting with default Twilio
 * settings and null templates.
 */
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Core.Extensions;
using SeldeLia.DevKit.Domain.ValueObjects;

namespace SeldeLia.DevKit.Settings.Domain.ValueObjects.Sms;

public record SmsSetting : BaseValueObject
{
    public bool Enabled { get; private set; }
    public SmsProvider SmsProvider { get; private set; }
    public TwilioSetting Twilio { get; private set; }
    public string ResetPasswordTemplate { get; private set; }
    public string MobileConfirmationTemplate { get; private set; }
    public string TwoFactorTemplate { get; private set; }

    /// <summary>
    /// SmsProvider keeps its enum default and the templates stay null, which passes only because
    /// Enabled is false.
    /// </summary>
    private SmsSetting()
    {
        Enabled = false;
        Twilio = TwilioSetting.CreateDefault();
    }

    public SmsSetting(IEncryptionService encryptionService, bool enabled, SmsProvider smsProvider, string twilioAccountSid,
        string twilioAuthToken, string twilioFromPhoneNumber, string resetPasswordTemplate, string mobileConfirmationTemplate, string twoFactorTemplate)
    {
        Enabled = enabled;
        SmsProvider = smsProvider;
        // The encryption service is handed straight to TwilioSetting.Create, and the nested value
        // is built before any check here runs.
        Twilio = TwilioSetting.Create(encryptionService, twilioAccountSid, twilioAuthToken, twilioFromPhoneNumber);
        ResetPasswordTemplate = resetPasswordTemplate;
        MobileConfirmationTemplate = mobileConfirmationTemplate;
        TwoFactorTemplate = twoFactorTemplate;

        CheckPolicies();
    }

    public static SmsSetting CreateDefault()
    {
        return new SmsSetting();
    }

    public static SmsSetting Create(IEncryptionService encryptionService, bool enabled, SmsProvider smsProvider, string twilioAccountSid,
        string twilioAuthToken, string twilioFromPhoneNumber, string resetPasswordTemplate, string mobileConfirmationTemplate,
        string twoFactorTemplate)
    {
        return new SmsSetting(encryptionService, enabled, smsProvider, twilioAccountSid, twilioAuthToken, twilioFromPhoneNumber,
            resetPasswordTemplate, mobileConfirmationTemplate, twoFactorTemplate);
    }

    protected override void CheckPolicies()
    {
        // A disabled setting skips every rule, so blank templates and Twilio values are not
        // checked here while SMS is off.
        if (Enabled is false)
        {
            return;
        }

        // Twilio.Validate runs before the template checks; any other provider gets no
        // provider-specific check here.
        if (SmsProvider == SmsProvider.Twilio)
        {
            Twilio.Validate();
        }

        // Whitespace-only text such as "   " counts as missing. The first blank template, checked
        // in reset, mobile, two-factor order, decides the exception.
        if(ResetPasswordTemplate.IsNullOrEmptyOrWhiteSpace())
        {
            throw SettingExceptions.ResetPasswordTemplateIsRequired();
        }

        if(MobileConfirmationTemplate.IsNullOrEmptyOrWhiteSpace())
        {
            throw SettingExceptions.MobileConfirmationTemplateIsRequired();
        }

        if(TwoFactorTemplate.IsNullOrEmptyOrWhiteSpace())
        {
            throw SettingExceptions.TwoFactorTemplateIsRequired();
        }
    }
}
