/*
 * Holds Twilio SMS credentials. Create goes through the public constructor, which stores the three
 * values, encrypts only AuthToken when it is not blank, and does not run CheckPolicies. Callers
 * must call Validate to enforce the rules. Validate always requires all three values, with no
 * enable flag. CreateDefault therefore gives an empty setting that would fail Validate on
 * AccountSid.
 */
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Domain.ValueObjects;
using SeldeLia.DevKit.Core.Extensions;
using SeldeLia.DevKit.Settings.Domain;

namespace SeldeLia.DevKit.Settings.Domain.ValueObjects.Sms;

public record TwilioSetting : BaseValueObject
{
    #region Public Properties

    public string AccountSid { get; private set; }
    public string AuthToken { get; private set; }
    public string FromPhoneNumber { get; private set; }

    #endregion

    #region Constructors

    private TwilioSetting()
    {
    }

    public TwilioSetting(IEncryptionService encryptionService, string accountSid, string authToken, string fromPhoneNumber)
    {
        AccountSid = accountSid;
        AuthToken = authToken;
        FromPhoneNumber = fromPhoneNumber;
        // AccountSid and FromPhoneNumber stay in plain form.
        EncryptData(encryptionService);
    }

    #endregion

    #region Static Factory Methods

    /// <summary>
    /// All three properties are null, and nothing validates them here.
    /// </summary>
    public static TwilioSetting CreateDefault() => new TwilioSetting();

    public static TwilioSetting Create(IEncryptionService encryptionService, string accountSid, string authToken, string fromPhoneNumber)
        => new TwilioSetting(encryptionService, accountSid, authToken, fromPhoneNumber);

    #endregion

    #region Public Methods

    /// <summary>
    /// A blank token is left unencrypted, so Validate still reports it as missing.
    /// </summary>
    private void EncryptData(IEncryptionService encryptionService)
    {
        if (!AuthToken.IsNullOrEmptyOrWhiteSpace())
            AuthToken = encryptionService.EncryptText(AuthToken);
    }

    public void Validate() => CheckPolicies();

    #endregion

    #region Policy Implementation

    /// <summary>
    /// The checks run in order and the first blank value throws. For example, with AccountSid and
    /// FromPhoneNumber both blank, only the AccountSid error is raised.
    /// </summary>
    protected override void CheckPolicies()
    {
        if (string.IsNullOrWhiteSpace(AccountSid))
            throw SettingExceptions.TwilioAccountSidIsRequired();

        if (string.IsNullOrWhiteSpace(AuthToken))
            throw SettingExceptions.TwilioAuthTokenIsRequired();

        if (string.IsNullOrWhiteSpace(FromPhoneNumber))
            throw SettingExceptions.TwilioFromPhoneNumberIsRequired();
    }

    #endregion
}
