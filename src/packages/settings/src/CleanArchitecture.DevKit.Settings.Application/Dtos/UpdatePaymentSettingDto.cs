/*
 * Holds the input for changing payment settings for Stripe and Zarinpal, plus the shared return
 * URLs and currency. Display attributes take each field's label from SettingsResource, and
 * Required attributes take their error text from the Required entry of CoreResource, so labels and
 * validation messages follow the current culture.
 */
using System.ComponentModel.DataAnnotations;
using SeldeLia.DevKit.Core.Attributes;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Settings.Resources;

namespace SeldeLia.DevKit.Settings.Dtos;

public class UpdatePaymentSettingDto
{
  [Display(Name = "Stripe", ResourceType = typeof(SettingsResource))]
  public bool StripeEnabled { get; set; }
  
  [Display(Name = "Zarinpal", ResourceType = typeof(SettingsResource))]
  public bool ZarinpalEnabled { get; set; }
  
  /// <summary>
  /// Under DataAnnotations, Required fails on null, empty or whitespace-only strings, so
  /// SuccessUrl, CancelUrl and Currency must contain text before validation passes.
  /// </summary>
  [Display(Name = "SuccessUrl", ResourceType = typeof(SettingsResource))]
  [Required(ErrorMessageResourceName = "Required",
        ErrorMessageResourceType = typeof(CoreResource))]
  public string SuccessUrl { get; set; }

  [Display(Name = "CancelUrl", ResourceType = typeof(SettingsResource))]
  [Required(ErrorMessageResourceName = "Required",
        ErrorMessageResourceType = typeof(CoreResource))]
  public string CancelUrl { get; set; }

  /// <summary>
  /// The provider credentials are marked DoNotLog and carry no Required attribute, so validation in
  /// this type accepts them blank.
  /// </summary>
  [Display(Name = "SecretKey", ResourceType = typeof(SettingsResource))]
  [DoNotLog]
  public string StripeSecretKey { get; set; }
  
  [Display(Name = "PublishableKey", ResourceType = typeof(SettingsResource))]
  [DoNotLog]
  public string StripePublishableKey { get; set; }
  
  [Display(Name = "Currency", ResourceType = typeof(SettingsResource))]
  [Required(ErrorMessageResourceName = "Required",
        ErrorMessageResourceType = typeof(CoreResource))]
  public string Currency { get; set; }
  
  [Display(Name = "MerchantId", ResourceType = typeof(SettingsResource))]
  [DoNotLog]
  public string ZarinpalMerchantId { get; set; }

  [Display(Name = "Sandbox", ResourceType = typeof(SettingsResource))]
  public bool ZarinpalSandbox { get; set; }
  
  [Display(Name = "CurrencyToTomanRate", ResourceType = typeof(SettingsResource))]
  [Required(ErrorMessageResourceName = "Required",
        ErrorMessageResourceType = typeof(CoreResource))]
  public decimal ZarinpalCurrencyToTomanRate { get; set; }
}
