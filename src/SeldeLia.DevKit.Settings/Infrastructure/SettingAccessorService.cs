/*
 * Serves the current application settings as a mapped DTO. It caches the result under one fixed
 * key for a short time. Reads check the cache first. On a miss, they load the single settings
 * document, map it (which localizes it for the current culture) and cache it together with that
 * culture name. A SettingUpdated notification evicts the entry, so the next read rebuilds it from
 * the database.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using SeldeLia.DevKit.Contracts.Dtos.Settings;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Domain.Services;
using SeldeLia.DevKit.Settings.Domain;
using SeldeLia.DevKit.Settings.Exceptions;
using EasyCaching.Core;
using MediatR;

namespace SeldeLia.DevKit.Settings.Infrastructure;

internal class SettingAccessorService : ISettingAccessorService, INotificationHandler<SettingUpdated>
{
    /// <summary>
    /// Ten seconds bounds how stale a read can be if an update does not publish SettingUpdated.
    /// </summary>
    private static readonly TimeSpan _cacheDuration = TimeSpan.FromSeconds(10);
    private readonly ISettingRepository _settingRepository;
    private readonly IMapper _mapper;
    private readonly IEasyCachingProvider _cachingProvider;
    private const string CACHE_KEY = "SettingAccessorService.Settings";
    private readonly ICulture _culture;

    public SettingAccessorService(ISettingRepository settingRepository, IMapper mapper, IEasyCachingProvider cachingProvider, ICulture culture) {
        _settingRepository = settingRepository;
        _mapper = mapper;
        _cachingProvider = cachingProvider;
        _culture = culture;
    }

    public GetSettingDto Settings {
        get {
            return Get();
        }
    }

    /// <summary>
    /// A cached entry is reused only when its culture matches the current one. Because there is a
    /// single key, requests alternating between two cultures keep replacing each other's entry.
    /// Throws when the collection holds no settings document.
    /// </summary>
    private GetSettingDto Get() {
        var cachedResult = _cachingProvider.Get<SettingsModel>(CACHE_KEY);
        if (cachedResult.HasValue && _culture.GetCurrentCultureName() == cachedResult.Value.Culture) {
            return cachedResult.Value.Settings;
        }
        var result = _settingRepository.Get();
        if (result is null) {
            throw SettingsExceptions.SettingNotFound();
        }
        var dto = _mapper.Map<GetSettingDto>(result);
        // Cache
        var model = SettingsModel.Create(_culture.GetCurrentCultureName(), dto);
        _cachingProvider.Set(CACHE_KEY, model, _cacheDuration);
        return dto;
    }
    
    /// <summary>
    /// Evicts rather than refreshes, so the database is only read again when the next request needs
    /// the settings.
    /// </summary>
    public Task Handle(SettingUpdated notification, CancellationToken cancellationToken) {
        _cachingProvider.Remove(CACHE_KEY);
        return Task.CompletedTask;
    }
}
