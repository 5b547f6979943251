/*
 * Builds the payment configuration: the success and cancel return URLs, the currency code, and one
 * nested Stripe setting and one nested Zarinpal setting. CreateDefault goes through the public
 * constructor, which gives both providers their disabled defaults and does not call CheckPolicies.
 * Create goes through the private constructor instead. That constructor builds both providers from
 * raw values, and each provider encrypts its own secrets. It then runs CheckPolicies, so any
 * enabled provider is checked first and both return URLs after that.
 */
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Domain.ValueObjects;
using SeldeLia.DevKit.Settings.Domain;

namespace SeldeLia.DevKit.Settings.Domain.ValueObjects.Payment;

public record PaymentSetting : BaseValueObject
{
    #region Constants

    /// <summary>
    /// Used only by CreateDefault; the public constructor takes whatever currency the caller
    /// passes.
    /// </summary>
    private const string DEFAULT_CURRENCY = "USD";

    #endregion

    #region Public Properties

    public string Currency { get; private set; }
    public string SuccessUrl { get; private set; }
    public string CancelUrl { get; private set; }
    public StripePaymentSetting Stripe { get; private set; }
    public ZarinpalPaymentSetting Zarinpal { get; private set; }

    #endregion

    #region Constructors

    /// <summary>
    /// Does not validate anything, so blank URLs pass here.
    /// </summary>
    public PaymentSetting(string successUrl, string cancelUrl, string currency)
    {
        SuccessUrl = successUrl;
        CancelUrl = cancelUrl;
        Currency = currency;
        Stripe = StripePaymentSetting.CreateDefault();
        Zarinpal = ZarinpalPaymentSetting.CreateDefault();
    }

    /// <summary>
    /// The raw secrets are passed down to the provider factories, which encrypt them; this object
    /// never holds them in plain form.
    /// </summary>
    private PaymentSetting(IEncryptionService encryptionService, string successUrl, string cancelUrl, string stripeSecretKey, string stripePublishableKey, bool stripeEnabled, string zarinpalMerchantId, bool zarinpalEnabled, bool zarinpalSandbox, decimal zarinpalCurrencyToTomanRate, string currency)
    {
        SuccessUrl = successUrl;
        CancelUrl = cancelUrl;
        Currency = currency;
        Stripe = StripePaymentSetting.Create(encryptionService, stripeSecretKey, stripePublishableKey, stripeEnabled);
        Zarinpal = ZarinpalPaymentSetting.Create(encryptionService, zarinpalMerchantId, zarinpalEnabled, zarinpalSandbox, zarinpalCurrencyToTomanRate);
        // Must come after both providers are assigned, because CheckPolicies reads Stripe.Enabled
        // and Zarinpal.Enabled.
        CheckPolicies();
    }

    #endregion

    #region Static Factory Methods

    /// <summary>
    /// The return URLs are relative paths, and Currency is not checked anywhere here.
    /// </summary>
    public static PaymentSetting CreateDefault() => new PaymentSetting("/payment/success", "/payment/cancel", DEFAULT_CURRENCY);

    public static PaymentSetting Create(IEncryptionService encryptionService, string successUrl, string cancelUrl, string stripeSecretKey, string stripePublishableKey, bool stripeEnabled, string zarinpalMerchantId, bool zarinpalEnabled, bool zarinpalSandbox, decimal zarinpalCurrencyToTomanRate, string currency)
        => new PaymentSetting(encryptionService, successUrl, cancelUrl, stripeSecretKey, stripePublishableKey, stripeEnabled, zarinpalMerchantId, zarinpalEnabled, zarinpalSandbox, zarinpalCurrencyToTomanRate, currency);

    #endregion

    #region Policy Implementation

    /// <summary>
    /// The first failing check throws. For example, an enabled Stripe setting with a blank secret
    /// key fails before a blank SuccessUrl is reported. Disabled providers are skipped completely.
    /// </summary>
    protected override void CheckPolicies()
    {
        if (Stripe.Enabled)
            Stripe.Validate();

        if (Zarinpal.Enabled)
            Zarinpal.Validate();

        if (string.IsNullOrWhiteSpace(SuccessUrl))
            throw SettingExceptions.PaymentSuccessUrlIsRequired();

        if (string.IsNullOrWhiteSpace(CancelUrl))
            throw SettingExceptions.PaymentCancelUrlIsRequired();
    }

    #endregion
}
