/*
 * Carries an update of the payment settings for two gateways, Stripe and Zarinpal, together with
 * shared return URLs and a currency, as read-only properties set from the primary constructor.
 * Data-annotation attributes give each non-flag field a display name from SettingsResource, and
 * four of them carry Required with its message taken from CoreResource; the three enable flags
 * have no attributes.
 */
using System.ComponentModel.DataAnnotations;
using SeldeLia.DevKit.Application.Commands;
using SeldeLia.DevKit.Core.Attributes;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Settings.Resources;

namespace SeldeLia.DevKit.Settings.UseCases.UpdatePaymentSetting;

internal class UpdatePaymentSettingRequest(string successUrl
	, string cancelUrl
	, string stripeSecretKey
	, string stripePublishableKey
	, bool stripeEnabled
	, string zarinpalMerchantId
	, bool zarinpalEnabled
	, bool zarinpalSandbox
	, decimal zarinpalCurrencyToTomanRate
	, string currency) : BaseCommand
{
	public bool StripeEnabled { get; } = stripeEnabled;
	public bool ZarinpalEnabled { get; } = zarinpalEnabled;
	public bool ZarinpalSandbox { get; } = zarinpalSandbox;

	/// <summary>
	/// Required rejects null, empty and whitespace-only strings by default; there is no URL format
	/// attribute, so any other text passes.
	/// </summary>
	[Display(Name = nameof(SettingsResource.SuccessUrl), ResourceType = typeof(SettingsResource))]
	[Required(ErrorMessageResourceName = nameof(CoreResource.Required), ErrorMessageResourceType = typeof(CoreResource))]
	public string SuccessUrl { get; } = successUrl;
	[Display(Name = nameof(SettingsResource.CancelUrl), ResourceType = typeof(SettingsResource))]
	[Required(ErrorMessageResourceName = nameof(CoreResource.Required), ErrorMessageResourceType = typeof(CoreResource))]
	public string CancelUrl { get; } = cancelUrl;
	/// <summary>
	/// The two Stripe keys and the Zarinpal merchant id carry DoNotLog but not Required, so empty
	/// values pass these annotations.
	/// </summary>
	[Display(Name = nameof(SettingsResource.SecretKey), ResourceType = typeof(SettingsResource))]
	[DoNotLog]
	public string StripeSecretKey { get; } = stripeSecretKey;
	[Display(Name = nameof(SettingsResource.PublishableKey), ResourceType = typeof(SettingsResource))]
	[DoNotLog]
	public string StripePublishableKey { get; } = stripePublishableKey;
	[Display(Name = nameof(SettingsResource.Currency), ResourceType = typeof(SettingsResource))]
	[Required(ErrorMessageResourceName = nameof(CoreResource.Required), ErrorMessageResourceType = typeof(CoreResource))]
	public string Currency { get; } = currency;
	[Display(Name = nameof(SettingsResource.MerchantId), ResourceType = typeof(SettingsResource))]
	[DoNotLog]
	public string ZarinpalMerchantId { get; } = zarinpalMerchantId;
	/// <summary>
	/// Apart from Required, no attribute limits the range of this rate.
	/// </summary>
	[Display(Name = nameof(SettingsResource.CurrencyToTomanRate), ResourceType = typeof(SettingsResource))]
	[Required(ErrorMessageResourceName = nameof(CoreResource.Required), ErrorMessageResourceType = typeof(CoreResource))]
	public decimal ZarinpalCurrencyToTomanRate { get; } = zarinpalCurrencyToTomanRate;
}
