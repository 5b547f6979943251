/*
 * Carries the login and registration switches as an immutable set of flags. CreateDefault goes
 * through a private parameterless constructor that turns on registration, logo, external login and
 * app name. It leaves two-factor, mobile and email confirmation, forced email confirmation and the
 * welcome email at false. Create and the public constructor both take all nine flags in the same
 * order and end with CheckPolicies.
 */
using SeldeLia.DevKit.Domain.ValueObjects;

namespace SeldeLia.DevKit.Settings.Domain.ValueObjects;

public record IdentitySetting : BaseValueObject
{
    public bool EnableTwoFactor { get; private set; }
    public bool EnableMobileConfirmation { get; private set; }
    public bool EnableEmailConfirmation { get; private set; }
    public bool ForceEmailConfirmationOnRegister { get; private set; }
    public bool EnableExternalLogin { get; private set; }
    public bool EnableRegister { get; private set; }
    public bool ShowLogo { get; private set; }
    public bool ShowAppName { get; private set; }
    public bool SendWelcomeEmailOnRegister { get; private set; }

    /// <summary>
    /// Does not call CheckPolicies; the five flags it leaves untouched keep the bool default of
    /// false.
    /// </summary>
    private IdentitySetting()
    {
        EnableRegister = true;
        ShowLogo = true;
        EnableExternalLogin = true;
        ShowAppName = true;
    }

    /// <summary>
    /// The nine positional bools follow the property order and are easy to swap, so naming the
    /// arguments at call sites keeps them aligned.
    /// </summary>
    public IdentitySetting(bool enableTwoFactor, bool enableMobileConfirmation,
        bool enableEmailConfirmation, bool forceEmailConfirmationOnRegister, bool enableExternalLogin, bool enableRegister, bool showLogo, bool showAppName, bool sendWelcomeEmailOnRegister)
    {
        EnableTwoFactor = enableTwoFactor;
        EnableMobileConfirmation = enableMobileConfirmation;
        EnableEmailConfirmation = enableEmailConfirmation;
        ForceEmailConfirmationOnRegister = forceEmailConfirmationOnRegister;
        EnableExternalLogin = enableExternalLogin;
        EnableRegister = enableRegister;
        ShowLogo = showLogo;
        ShowAppName = showAppName;
        SendWelcomeEmailOnRegister = sendWelcomeEmailOnRegister;

        CheckPolicies();
    }

    public static IdentitySetting CreateDefault()
    {
        return new IdentitySetting();
    }

    public static IdentitySetting Create(bool enableTwoFactor, bool enableMobileConfirmation,
        bool enableEmailConfirmation, bool forceEmailConfirmationOnRegister, bool enableExternalLogin, bool enableRegister, bool showLogo, bool showAppName, bool sendWelcomeEmailOnRegister)
    {
        return new IdentitySetting(enableTwoFactor, enableMobileConfirmation, enableEmailConfirmation, forceEmailConfirmationOnRegister, enableExternalLogin, enableRegister, showLogo, showAppName, sendWelcomeEmailOnRegister);
    }

    /// <summary>
    /// Empty, so no flag depends on another; for example, ForceEmailConfirmationOnRegister may be
    /// true while EnableEmailConfirmation is false.
    /// </summary>
    protected override void CheckPolicies()
    {
    }
}
