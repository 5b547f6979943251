/*
 * Holds Stripe keys with an enable flag. Create stores the raw keys and then replaces each
 * non-blank key with the encryption service's output. CreateDefault leaves both keys null and
 * Enabled false. Validate runs CheckPolicies, which requires both keys only when Enabled is true;
 * those checks see the stored values, which may already be encrypted.
 */
using SeldeLia.DevKit.Core.Extensions;
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Domain.ValueObjects;
using SeldeLia.DevKit.Settings.Domain;

namespace SeldeLia.DevKit.Settings.Domain.ValueObjects.Payment;

public record StripePaymentSetting : BaseValueObject
{
    #region Public Properties

    public string SecretKey { get; private set; }
    public string PublishableKey { get; private set; }
    public bool Enabled { get; private set; }

    #endregion

    #region Constructors

    /// <summary>
    /// Lets CreateDefault use an object initializer; the private setters are reachable inside the
    /// type.
    /// </summary>
    private StripePaymentSetting()
    {
    }

    private StripePaymentSetting(IEncryptionService encryptionService, string secretKey, string publishableKey, bool enabled)
    {
        SecretKey = secretKey;
        PublishableKey = publishableKey;
        Enabled = enabled;
        // Runs after assignment so EncryptData reads the raw values.
        EncryptData(encryptionService);
    }

    #endregion

    #region Static Factory Methods

    /// <summary>
    /// Passes its own policy check only because Enabled is false, since both keys stay null.
    /// </summary>
    public static StripePaymentSetting CreateDefault() => new StripePaymentSetting { Enabled = false };

    public static StripePaymentSetting Create(IEncryptionService encryptionService, string secretKey, string publishableKey, bool enabled)
        => new StripePaymentSetting(encryptionService, secretKey, publishableKey, enabled);

    #endregion

    #region Public Methods

    public void Validate() => CheckPolicies();

    /// <summary>
    /// Skips blank keys, so a blank key stays blank and an enabled setting with it still fails
    /// validation.
    /// </summary>
    private void EncryptData(IEncryptionService encryptionService)
    {
        if (!SecretKey.IsNullOrEmptyOrWhiteSpace())
            SecretKey = encryptionService.EncryptText(SecretKey);

        if (!PublishableKey.IsNullOrEmptyOrWhiteSpace())
            PublishableKey = encryptionService.EncryptText(PublishableKey);
    }

    #endregion

    #region Policy Implementation

    /// <summary>
    /// Nothing is required when disabled. When enabled, the secret key is checked before the
    /// publishable key.
    /// </summary>
    protected override void CheckPolicies()
    {
        if (Enabled)
        {
            if (string.IsNullOrWhiteSpace(SecretKey))
                throw SettingExceptions.StripeSecretKeyIsRequired();

            if (string.IsNullOrWhiteSpace(PublishableKey))
                throw SettingExceptions.StripePublishableKeyIsRequired();
        }
    }

    #endregion
}
