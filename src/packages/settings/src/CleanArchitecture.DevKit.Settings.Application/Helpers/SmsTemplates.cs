/*
 * Builds default SMS message templates by putting a localized label in front of {PASSWORD} and
 * {APPLICATION_NAME} placeholders. Each getter formats one constant with the text the localizer
 * returns for its key, so the label follows the localizer's current culture.
 */
using SeldeLia.DevKit.Settings;
using SeldeLia.DevKit.Settings.Resources;
using Microsoft.Extensions.Localization;

namespace SeldeLia.DevKit.Settings.Helpers;

public static class SmsTemplates
{
  private const string PASSWORD     = "{PASSWORD}";
  private const string APPLICATION_NAME = "{APPLICATION_NAME}";

  /// <summary>
  /// Doubled braces are escapes that string.Format turns into single braces while filling {0}; with
  /// a label of Code the result is Code: {PASSWORD}, a newline, then {APPLICATION_NAME}. All three
  /// formats have the same text, and only the localized key differs.
  /// </summary>
  private const string RESET_PASSWORD_TEMPLATE_FORMAT              = "{0}: {{PASSWORD}}\n{{APPLICATION_NAME}}";
  private const string MOBILE_CONFIRMATION_TEMPLATE_FORMAT         = "{0}: {{PASSWORD}}\n{{APPLICATION_NAME}}";
  private const string TWOFACTOR_TEMPLATE_FORMAT                   = "{0}: {{PASSWORD}}\n{{APPLICATION_NAME}}";

  public static string GetResetPasswordTemplate(IStringLocalizer<SettingsResource> localizer)
      => string.Format(RESET_PASSWORD_TEMPLATE_FORMAT, localizer[SettingsResource.SMS_RESET_PASSWORD]);

  public static string GetMobileConfirmationTemplate(IStringLocalizer<SettingsResource> localizer)
      => string.Format(MOBILE_CONFIRMATION_TEMPLATE_FORMAT, localizer[SettingsResource.SMS_MOBILE_CONFIRMATION]);

  public static string GetTwoFactorTemplate(IStringLocalizer<SettingsResource> localizer)
      => string.Format(TWOFACTOR_TEMPLATE_FORMAT, localizer[SettingsResource.SMS_TWOFACTOR]);
}
