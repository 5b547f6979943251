/*
 * Holds the connection details for sending mail through a self-run SMTP server as a value object
 * whose properties can only be set from inside. Create stores the given values and then encrypts a
 * non-blank password, while CreateDefault yields an instance with every property unset. Neither
 * factory checks the values, so callers run Validate afterwards, which applies CheckPolicies and
 * throws the first matching setting exception.
 */
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Core.Extensions;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Domain.ValueObjects;

namespace SeldeLia.DevKit.Settings.Domain.ValueObjects.Email;

public record SelfHostedEmailSetting : BaseValueObject
{
    public string FromName { get; private set; }
    public string SmtpServer { get; private set; }
    public int SmtpPort { get; private set; }
    public string SmtpUser { get; private set; }
    public string SmtpPassword { get; private set; }
    public bool EnableSsl { get; private set; }


    /// <summary>
    /// Leaves the strings null, SmtpPort 0 and EnableSsl false, so Validate on this instance fails
    /// at the FromName check.
    /// </summary>
    private SelfHostedEmailSetting() { }

    private SelfHostedEmailSetting(IEncryptionService encryptionService,
                                string fromName,
                                string smtpServer,
                                int smtpPort,
                                string smtpUser,
                                string smtpPassword,
                                bool enableSsl)
    {
        FromName = fromName;
        SmtpServer = smtpServer;
        SmtpPort = smtpPort;
        SmtpUser = smtpUser;
        SmtpPassword = smtpPassword;
        EnableSsl = enableSsl;

        // Runs after every assignment because it reads SmtpPassword; from here on the property
        // holds the encrypted text, not the input.
        EncryptData(encryptionService);
    }

    public static SelfHostedEmailSetting CreateDefault()
    {
        return new SelfHostedEmailSetting();
    }

    public static SelfHostedEmailSetting Create(IEncryptionService encryptionService,
                                             string fromName,
                                             string smtpServer,
                                             int smtpPort,
                                             string smtpUser,
                                             string smtpPassword,
                                             bool enableSsl)
    {
        return new SelfHostedEmailSetting(encryptionService,
                                                 fromName,
                                                 smtpServer,
                                                 smtpPort,
                                                 smtpUser,
                                                 smtpPassword,
                                                 enableSsl);
    }

    // Validations
    public void Validate()
    {
        CheckPolicies();
    }

    // Encrypt Sensitive Data
    private void EncryptData(IEncryptionService encryptionService)
    {
        // A null, empty or blank password is kept as it is, so the required-password check in
        // CheckPolicies still catches it.
        if (!SmtpPassword.IsNullOrEmptyOrWhiteSpace())
        {
            SmtpPassword = encryptionService.EncryptText(SmtpPassword);
        }
    }

    /// <summary>
    /// Checks run in a fixed order and stop at the first failure, so a non-blank SmtpUser that is
    /// not an email is reported before a missing FromName.
    /// </summary>
    protected override void CheckPolicies()
    {
        // SmtpUser policies
        if (!SmtpUser.IsNullOrEmptyOrWhiteSpace() && !InputValidator.IsValidEmail(SmtpUser))
            throw SettingExceptions.SmtpUserIsInvalid();

        // FromName policies
        if (FromName.IsNullOrEmptyOrWhiteSpace())
            throw SettingExceptions.SelfHostedFromNameIsRequired();

        if (SmtpServer.IsNullOrEmptyOrWhiteSpace())
            throw SettingExceptions.SelfHostedSmtpServerIsRequired();

        // Accepts ports 1 to 65535 only; for example 0 or 70000 throws.
        if (SmtpPort <= 0 || SmtpPort > 65535)
            throw SettingExceptions.SelfHostedSmtpPortIsInvalid();

        if (SmtpUser.IsNullOrEmptyOrWhiteSpace())
            throw SettingExceptions.SelfHostedSmtpUserIsRequired();

        // Tests the stored value, which after Create is the encrypted password.
        if (SmtpPassword.IsNullOrEmptyOrWhiteSpace())
            throw SettingExceptions.SelfHostedSmtpPasswordIsRequired();
    }
}
