/*
 * Holds the input for changing SMS settings: an on/off flag, the chosen SmsProvider, Twilio
 * credentials and sender number, and one message template each for password reset, mobile
 * confirmation and two-factor.
 */
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Core.Attributes;

namespace SeldeLia.DevKit.Settings.Dtos;

public class UpdateSmsSettingDto
{
  public bool Enabled { get; set; }
  public SmsProvider SmsProvider { get; set; }
  [DoNotLog]
  public string TwilioAccountSid { get; set; }
  [DoNotLog]
  public string TwilioAuthToken { get; set; }
  public string TwilioFromPhoneNumber { get; set; }
  
  public string ResetPasswordTemplate { get; set; }
  public string MobileConfirmationTemplate { get; set; }
  public string TwoFactorTemplate { get; set; }
}
