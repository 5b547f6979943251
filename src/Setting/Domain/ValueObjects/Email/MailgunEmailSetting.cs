/*
 * Holds Mailgun sender settings as a value object whose API key is encrypted as soon as it is
 * built. Create assigns the four values, then runs the key through the given encryption service,
 * so ApiKey holds ciphertext afterwards. CreateDefault leaves every property null. Nothing is
 * checked until Validate, which throws on the first rule that fails.
 */
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Core.Extensions;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Domain.ValueObjects;

namespace SeldeLia.DevKit.Settings.Domain.ValueObjects.Email;

public record MailgunEmailSetting : BaseValueObject
{
    public string FromEmail { get; private set; }
    public string FromName { get; private set; }
    /// <summary>
    /// Domain alone has a public setter, so it can change after creation without passing through
    /// Create.
    /// </summary>
    public string Domain { get; set; }
    public string ApiKey { get; private set; }


    private MailgunEmailSetting() { }

    private MailgunEmailSetting(IEncryptionService encryptionService,
                                string fromEmail,
                                string fromName,
                                string apiKey,
                                string domain)
    {
        FromEmail = fromEmail;
        FromName = fromName;
        ApiKey = apiKey;
        Domain = domain;

        // Encryption runs after assignment, so the stored ApiKey is the encrypted text; a blank
        // key is kept as given.
        EncryptData(encryptionService);
    }

    public static MailgunEmailSetting CreateDefault()
    {
        return new MailgunEmailSetting();
    }

    public static MailgunEmailSetting Create(IEncryptionService encryptionService,
                                             string fromEmail,
                                             string fromName,
                                             string apiKey,
                                             string domain)
    {
        return new MailgunEmailSetting(encryptionService,
                                                 fromEmail,
                                                 fromName,
                                                 apiKey,
                                                 domain);
    }

    // Validations
    public void Validate()
    {
        CheckPolicies();
    }

    // Encrypt Sensitive Data
    private void EncryptData(IEncryptionService encryptionService)
    {
        // A blank key is left unencrypted, so CheckPolicies can still report it as missing.
        if (!ApiKey.IsNullOrEmptyOrWhiteSpace())
        {
            ApiKey = encryptionService.EncryptText(ApiKey);
        }
    }

    protected override void CheckPolicies()
    {
        // FromEmail policies
        if (FromEmail.IsNullOrEmptyOrWhiteSpace())
            throw SettingExceptions.FromEmailIsRequired();

        // The format check follows the presence check, so IsValidEmail never sees a null or blank
        // address.
        if (!InputValidator.IsValidEmail(FromEmail))
            throw SettingExceptions.FromEmailIsInvalid();

        // FromName policies
        if (FromName.IsNullOrEmptyOrWhiteSpace())
            throw SettingExceptions.FromNameIsRequired();

        if (ApiKey.IsNullOrEmptyOrWhiteSpace())
            throw SettingExceptions.ApiKeyIsRequired();

        if (Domain.IsNullOrEmptyOrWhiteSpace())
            throw SettingExceptions.DomainRequired();
    }
}
