/*
 * Carries an update of the SMS settings: an on/off switch, the provider, the Twilio credentials
 * and sender number, and three message templates, all read-only after construction.
 */
using System.ComponentModel.DataAnnotations;
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Application.Commands;
using SeldeLia.DevKit.Core.Attributes;
using SeldeLia.DevKit.Settings.Resources;

namespace SeldeLia.DevKit.Settings.UseCases.UpdateSmsSetting;

internal class UpdateSmsSettingRequest(bool enabled
    , SmsProvider smsProvider
    , string twilioAccountSid
    , string twilioAuthToken
    , string twilioFromPhoneNumber
    , string resetPasswordTemplate
    , string mobileConfirmationTemplate
    , string twoFactorTemplate) : BaseCommand
{
    public bool Enabled { get; } = enabled;
    public SmsProvider SmsProvider { get; } = smsProvider;

    /// <summary>
    /// The account SID and auth token carry DoNotLog; the sender number and templates do not, and
    /// no property here is validated.
    /// </summary>
    [DoNotLog]
    public string TwilioAccountSid { get; } = twilioAccountSid;
    [DoNotLog]
    public string TwilioAuthToken { get; } = twilioAuthToken;
    public string TwilioFromPhoneNumber { get; } = twilioFromPhoneNumber;
    public string ResetPasswordTemplate { get; } = resetPasswordTemplate;
    public string MobileConfirmationTemplate { get; } = mobileConfirmationTemplate;
    public string TwoFactorTemplate { get; } = twoFactorTemplate;
}
