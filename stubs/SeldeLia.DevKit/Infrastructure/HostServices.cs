// Stand-in for the SeldeLia DevKit framework: the culture, encryption and cache services that a host hands its modules.
using System.Collections.Concurrent;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using EasyCaching.Core;
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Domain.Services;

namespace SeldeLia.DevKit.Infrastructure.Services;

/// <summary>
/// Supplies the services a host hands its modules. The culture name falls back to a default when
/// the UI culture has an empty name. Text encryption uses AES-CBC keyed by the SHA-256 hash of a
/// passphrase, with the random IV put in front of the ciphertext in the Base64 output. The cache is
/// a concurrent dictionary of values with expiry times.
/// </summary>
public class CultureService(string defaultCultureName = "en-US") : ICulture
{
    public string GetCurrentCultureName()
        => CultureInfo.CurrentUICulture.Name is { Length: > 0 } name ? name : defaultCultureName;

    public string GetDefaultCultureName() => defaultCultureName;
}

public class AesEncryptionService(string key) : IEncryptionService
{
    private readonly byte[] _key = SHA256.HashData(Encoding.UTF8.GetBytes(key));

    public string EncryptText(string text)
    {
        using var aes = Aes.Create();
        aes.Key = _key;
        var cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV);
        return Convert.ToBase64String([.. aes.IV, .. cipher]);
    }

    public string DecryptText(string cipherText)
    {
        var bytes = Convert.FromBase64String(cipherText);
        using var aes = Aes.Create();
        aes.Key = _key;
        return Encoding.UTF8.GetString(aes.DecryptCbc(bytes.AsSpan(16), bytes.AsSpan(0, 16)));
    }
}

// EasyCaching.InMemory is not served: Get, Set and Remove work in memory; the rest is not supported.
public class InMemoryCachingProvider : IEasyCachingProvider
{
    private readonly ConcurrentDictionary<string, (object Value, DateTime ExpiresAt)> _entries = new();

    public CacheValue<T> Get<T>(string cacheKey)
        => _entries.TryGetValue(cacheKey, out var entry) && entry.ExpiresAt > DateTime.UtcNow
            ? new CacheValue<T>((T)entry.Value, true)
            : CacheValue<T>.NoValue;

    /// <summary>
    /// A zero or negative expiration is stored here as an entry that has already expired, where
    /// EasyCaching's providers reject an expiration that is not positive.
    /// </summary>
    public void Set<T>(string cacheKey, T cacheValue, TimeSpan expiration)
        => _entries[cacheKey] = (cacheValue, DateTime.UtcNow + expiration);

    public void Remove(string cacheKey) => _entries.TryRemove(cacheKey, out _);

    public string Name => throw new NotSupportedException();
    public bool IsDistributedCache => throw new NotSupportedException();
    public bool UseLock => throw new NotSupportedException();
    public int MaxRdSecond => throw new NotSupportedException();
    public CachingProviderType CachingProviderType => throw new NotSupportedException();
    public CacheStats CacheStats => throw new NotSupportedException();
    public object Database => throw new NotSupportedException();
    public Task SetAsync<T>(string cacheKey, T cacheValue, TimeSpan expiration, CancellationToken cancellationToken = default) => throw new NotSupportedException();
    public Task<CacheValue<T>> GetAsync<T>(string cacheKey, CancellationToken cancellationToken = default) => throw new NotSupportedException();
    public Task<object> GetAsync(string cacheKey, Type type, CancellationToken cancellationToken = default) => throw new NotSupportedException();
    public CacheValue<T> Get<T>(string cacheKey, Func<T> dataRetriever, TimeSpan expiration) => throw new NotSupportedException();
    public Task<CacheValue<T>> GetAsync<T>(string cacheKey, Func<Task<T>> dataRetriever, TimeSpan expiration, CancellationToken cancellationToken = default) => throw new NotSupportedException();
    public Task RemoveAsync(string cacheKey, CancellationToken cancellationToken = default) => throw new NotSupportedException();
    public bool Exists(string cacheKey) => throw new NotSupportedException();
    public Task<bool> ExistsAsync(string cacheKey, CancellationToken cancellationToken = default) => throw new NotSupportedException();
    public bool TrySet<T>(string cacheKey, T cacheValue, TimeSpan expiration) => throw new NotSupportedException();
    public Task<bool> TrySetAsync<T>(string cacheKey, T cacheValue, TimeSpan expiration, CancellationToken cancellationToken = default) => throw new NotSupportedException();
    public void SetAll<T>(IDictionary<string, T> value, TimeSpan expiration) => throw new NotSupportedException();
    public Task SetAllAsync<T>(IDictionary<string, T> value, TimeSpan expiration, CancellationToken cancellationToken = default) => throw new NotSupportedException();
    public void RemoveAll(IEnumerable<string> cacheKeys) => throw new NotSupportedException();
    public Task RemoveAllAsync(IEnumerable<string> cacheKeys, CancellationToken cancellationToken = default) => throw new NotSupportedException();
    public void RemoveByPrefix(string prefix) => throw new NotSupportedException();
    public Task RemoveByPrefixAsync(string prefix, CancellationToken cancellationToken = default) => throw new NotSupportedException();
    public void RemoveByPattern(string pattern) => throw new NotSupportedException();
    public Task RemoveByPatternAsync(string pattern, CancellationToken cancellationToken = default) => throw new NotSupportedException();
    public IEnumerable<string> GetAllKeysByPrefix(string prefix) => throw new NotSupportedException();
    public Task<IEnumerable<string>> GetAllKeysByPrefixAsync(string prefix, CancellationToken cancellationToken = default) => throw new NotSupportedException();
    public IDictionary<string, CacheValue<T>> GetAll<T>(IEnumerable<string> cacheKeys) => throw new NotSupportedException();
    public Task<IDictionary<string, CacheValue<T>>> GetAllAsync<T>(IEnumerable<string> cacheKeys, CancellationToken cancellationToken = default) => throw new NotSupportedException();
    public IDictionary<string, CacheValue<T>> GetByPrefix<T>(string prefix) => throw new NotSupportedException();
    public Task<IDictionary<string, CacheValue<T>>> GetByPrefixAsync<T>(string prefix, CancellationToken cancellationToken = default) => throw new NotSupportedException();
    public int GetCount(string prefix = "") => throw new NotSupportedException();
    public Task<int> GetCountAsync(string prefix = "", CancellationToken cancellationToken = default) => throw new NotSupportedException();
    public void Flush() => throw new NotSupportedException();
    public Task FlushAsync(CancellationToken cancellationToken = default) => throw new NotSupportedException();
    public TimeSpan GetExpiration(string cacheKey) => throw new NotSupportedException();
    public Task<TimeSpan> GetExpirationAsync(string cacheKey, CancellationToken cancellationToken = default) => throw new NotSupportedException();
    public ProviderInfo GetProviderInfo() => throw new NotSupportedException();
}
