/*
 * Holds SendGrid sender settings as a value object with an address, a display name and an API key
 * that is encrypted as soon as it is built. Create assigns the three values, then runs the key
 * through the given encryption service, so ApiKey holds ciphertext afterwards. CreateDefault
 * leaves every property null. Validate runs the rules in order and throws on the first that fails.
 */
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Core.Extensions;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Domain.ValueObjects;

namespace SeldeLia.DevKit.Settings.Domain.ValueObjects.Email;

public record SendGridEmailSetting : BaseValueObject
{
    public string FromEmail { get; private set; }
    public string FromName { get; private set; }
    public string ApiKey { get; private set; }


    private SendGridEmailSetting() { }

    private SendGridEmailSetting(IEncryptionService encryptionService,
                                string fromEmail,
                                string fromName,
                                string apiKey)
    {
        FromEmail = fromEmail;
        FromName = fromName;
        ApiKey = apiKey;

        // Encryption runs after assignment; a blank key is kept as given rather than encrypted.
        EncryptData(encryptionService);
    }

    public static SendGridEmailSetting CreateDefault()
    {
        return new SendGridEmailSetting();
    }

    public static SendGridEmailSetting Create(IEncryptionService encryptionService,
                                             string fromEmail,
                                             string fromName,
                                             string apiKey)
    {
        return new SendGridEmailSetting(encryptionService,
                                                 fromEmail,
                                                 fromName,
                                                 apiKey);
    }

    // Validations
    public void Validate()
    {
        // Create does not call this, so an instance stays unchecked until Validate is called.
        CheckPolicies();
    }

    // Encrypt Sensitive Data
    private void EncryptData(IEncryptionService encryptionService)
    {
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

        if (!InputValidator.IsValidEmail(FromEmail))
            throw SettingExceptions.FromEmailIsInvalid();

        // FromName policies
        if (FromName.IsNullOrEmptyOrWhiteSpace())
            throw SettingExceptions.FromNameIsRequired();

        // This tests the stored key, which after Create is the encrypted text, not the original.
        if (ApiKey.IsNullOrEmptyOrWhiteSpace())
            throw SettingExceptions.ApiKeyIsRequired();
    }
}
