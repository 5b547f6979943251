/*
 * Query for the settings record as a GetSettingDto, forwarding optional query options to
 * BaseQuery.
 */
using SeldeLia.DevKit.Application.Queries;
using SeldeLia.DevKit.Contracts.Dtos.Settings;
using SeldeLia.DevKit.Core.Attributes;
using SeldeLia.DevKit.Core.Helpers;

namespace SeldeLia.DevKit.Settings.UseCases.GetSetting;

[DoNotLog]
internal class GetSettingRequest(QueryOptions options = null) : BaseQuery<GetSettingDto>(options);
