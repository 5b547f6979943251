/*
 * Carries the nine boolean switches a caller sends to change identity behaviour, such as
 * two-factor, confirmation steps, registration, external login and login-page branding.
 */
namespace SeldeLia.DevKit.Settings.Dtos;

public class UpdateIdentitySettingDto
{
  public bool EnableTwoFactor { get; set; }
  public bool EnableMobileConfirmation { get; set; }
  public bool EnableEmailConfirmation { get; set; }
  public bool ForceEmailConfirmationOnRegister { get; set; }
  public bool EnableExternalLogin { get; set; }
  public bool EnableRegister { get; set; }
  public bool ShowLogo { get; set; }
  public bool ShowAppName { get; set; }
  public bool SendWelcomeEmailOnRegister { get; set; }
}
