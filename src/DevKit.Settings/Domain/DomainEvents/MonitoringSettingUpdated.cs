/*
 * Defines a domain event record with no data, so only its type identifies it.
 */
using SeldeLia.DevKit.Domain.Events;

namespace SeldeLia.DevKit.Settings.Domain;

public record MonitoringSettingUpdated : IDomainEvent;
