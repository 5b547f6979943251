/*
 * Holds Zarinpal settings: a merchant id, enable and sandbox flags, and a rate from the configured
 * currency to toman. Create stores the values and encrypts a non-blank merchant id in place.
 * CreateDefault gives a disabled, non-sandbox setting with a rate of 1. Validate runs
 * CheckPolicies, which checks the merchant id and the rate only when Enabled is true.
 */
using SeldeLia.DevKit.Core.Extensions;
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Domain.ValueObjects;
using SeldeLia.DevKit.Settings.Domain;

namespace SeldeLia.DevKit.Settings.Domain.ValueObjects.Payment;

public record ZarinpalPaymentSetting : BaseValueObject
{
    #region Public Properties

    public string MerchantId { get; private set; }
    public bool Enabled { get; private set; }
    public bool Sandbox { get; private set; }
    /// <summary>
    /// Stored in plain form; only MerchantId goes through encryption.
    /// </summary>
    public decimal CurrencyToTomanRate { get; private set; }

    #endregion

    #region Constructors

    private ZarinpalPaymentSetting()
    {
    }

    private ZarinpalPaymentSetting(IEncryptionService encryptionService, string merchantId, bool enabled, bool sandbox, decimal currencyToTomanRate)
    {
        MerchantId = merchantId;
        Enabled = enabled;
        Sandbox = sandbox;
        CurrencyToTomanRate = currencyToTomanRate;
        // Comes last, so MerchantId already holds the raw input when it is encrypted.
        EncryptData(encryptionService);
    }

    #endregion

    #region Static Factory Methods

    /// <summary>
    /// The rate defaults to 1 so that it would also pass the positive-rate rule.
    /// </summary>
    public static ZarinpalPaymentSetting CreateDefault() => new ZarinpalPaymentSetting { Enabled = false, Sandbox = false, CurrencyToTomanRate = 1m };

    public static ZarinpalPaymentSetting Create(IEncryptionService encryptionService, string merchantId, bool enabled, bool sandbox, decimal currencyToTomanRate)
        => new ZarinpalPaymentSetting(encryptionService, merchantId, enabled, sandbox, currencyToTomanRate);

    #endregion

    #region Public Methods

    public void Validate() => CheckPolicies();

    /// <summary>
    /// A blank merchant id is left blank, so the enabled check below still catches it.
    /// </summary>
    private void EncryptData(IEncryptionService encryptionService)
    {
        if (!MerchantId.IsNullOrEmptyOrWhiteSpace())
            MerchantId = encryptionService.EncryptText(MerchantId);
    }

    #endregion

    #region Policy Implementation

    protected override void CheckPolicies()
    {
        if (Enabled)
        {
            if (string.IsNullOrWhiteSpace(MerchantId))
                throw SettingExceptions.ZarinpalMerchantIdIsRequired();

            // Zero or negative rates are rejected, for example 0m or -5m. A rate of 0.5m passes.
            // Sandbox is never checked.
            if (CurrencyToTomanRate <= 0)
                throw SettingExceptions.CurrencyToTomanRateIsRequired();
        }
    }

    #endregion
}
