/*
 * Carries an update of the identity and sign-in options as nine independent boolean flags, each
 * set once through the primary constructor and exposed read-only, and handed by
 * UpdateIdentitySettingUseCase to the setting's UpdateIdentity method together with the current
 * culture.
 */
using SeldeLia.DevKit.Application.Commands;

namespace SeldeLia.DevKit.Settings.UseCases.UpdateIdentitySetting;

internal class UpdateIdentitySettingRequest(bool enableTwoFactor
    , bool enableMobileConfirmation
    , bool enableEmailConfirmation
    , bool forceEmailConfirmationOnRegister
    , bool enableExternalLogin
    , bool enableRegister
    , bool showLogo
    , bool showAppName
    , bool sendWelcomeEmailOnRegister) : BaseCommand
{
    public bool EnableTwoFactor { get; } = enableTwoFactor;
    public bool EnableMobileConfirmation { get; } = enableMobileConfirmation;
    public bool EnableEmailConfirmation { get; } = enableEmailConfirmation;
    public bool ForceEmailConfirmationOnRegister { get; } = forceEmailConfirmationOnRegister;
    public bool EnableExternalLogin { get; } = enableExternalLogin;
    public bool EnableRegister { get; } = enableRegister;
    public bool ShowLogo { get; } = showLogo;
    public bool ShowAppName { get; } = showAppName;
    public bool SendWelcomeEmailOnRegister { get; } = sendWelcomeEmailOnRegister;
}
