/*
 * Wraps HybridCache.GetOrCreateAsync so that a failing factory is remembered for a shorter window
 * than a successful value. Each factory run is stored as a CacheResult stamped with its creation
 * time and the TTL for its outcome. On read, an expired entry is removed and the whole call
 * repeats. A live failure entry throws, and a live success returns its value.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Caching.Hybrid;

namespace SylaNex.DentalObjects.Caching.Extensions;

public sealed record CacheResult<T>(
    bool IsSuccess,
    T Value,
    DateTimeOffset Created,
    TimeSpan Ttl);

public static class HybridCacheExtensions
{
    public static async Task<T> GetWithFailureSentinelAsync<T>(
        this HybridCache cache,
        string key,
        Func<CancellationToken, Task<T>> factory,
        TimeSpan successTtl,
        TimeSpan failureTtl,
        CancellationToken ct = default)
    {
        // The factory outcome is wrapped, so an exception other than cancellation is cached as a failure entry instead of
        // propagating. The original exception is not kept.
        var result = await cache.GetOrCreateAsync(
            key,
            async token =>
            {
                try
                {
                    var realValue = await factory(token);
                    return new CacheResult<T>(true, realValue, DateTimeOffset.UtcNow, successTtl);
                }
                catch (OperationCanceledException) when (token.IsCancellationRequested || ct.IsCancellationRequested)
                {
                    throw;
                }
                catch
                {
                    return new CacheResult<T>(false, default!, DateTimeOffset.UtcNow, failureTtl);
                }
            },
            cancellationToken: ct);

        // Example: a failure stored with a failureTtl of 30 s is still served, as a throw, 10 s
        // later. After 31 s it is removed and the factory runs again.
        if (DateTimeOffset.UtcNow - result.Created > result.Ttl)
        {
            await cache.RemoveAsync(key);

            return await GetWithFailureSentinelAsync(cache, key, factory, successTtl, failureTtl, ct);
        }

        if (!result.IsSuccess)
        {
            throw new Exception("Cached failure (throttled retry window)");
        }

        return result.Value;
    }
}
