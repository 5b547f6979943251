/*
 * Defines another memberless IDomainEvent record, so record equality makes every instance of it
 * equal.
 */
using SeldeLia.DevKit.Domain.Events;

namespace SeldeLia.DevKit.Settings.Domain;

public record SettingUpdated : IDomainEvent;
