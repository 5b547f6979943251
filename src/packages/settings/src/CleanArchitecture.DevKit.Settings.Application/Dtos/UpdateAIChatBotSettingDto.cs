/*
 * Carries the three on/off flags a caller sends to change chat-bot settings.
 */
namespace SeldeLia.DevKit.Settings.Dtos;

public class UpdateAIChatBotSettingDto
{
  public bool EnableChatBotClient { get; set; }
  public bool ShowChatBotWidgetOnWebsite { get; set; }
  public bool ShowChatBotWidgetInUserPanel { get; set; }
  
}
