/*
 * Wraps the process-wide MemoryCache.Default with typed reads and removals, adds that take an
 * expiration policy, and bulk clearing. Items are stored as object, so Get and Remove check the
 * stored value's type and return default(T) on a mismatch rather than throwing. Only Add takes the
 * shared lock; the other calls go straight to the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using System.Runtime.CompilerServices;

namespace RenleTia
{
    public static class MemoryCacheHelper
    {
        /// <summary>
        /// Serializes Add calls only; reads and removals do not take this lock.
        /// </summary>
        private static readonly object _locker = new object();

        /// <summary>
        /// 检查缓存值是否存在
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Contains(string key)
        {
            return MemoryCache.Default.Contains(key);
        }

        /// <summary>
        /// 获取缓存值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T Get<T>(string key)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                return default(T);
            }

            // A missing key and a value of another type both give default(T), so a null or zero
            // result cannot tell the two cases apart.
            return MemoryCache.Default.Contains(key) ? (MemoryCache.Default[key] is T ? (T)MemoryCache.Default[key] : default(T)) : default(T);
        }

        /// <summary>
        /// 添加缓存值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Add(string key, object value, TimeSpan? slidingExpiration = null, DateTime? absoluteExpiration = null)
        {
            var cacheItem = new CacheItem(key, value);
            var policy = CreatePolicy(slidingExpiration, absoluteExpiration);
            lock (_locker)
            {
                // MemoryCache.Add does not overwrite: it returns false when the key already exists
                // and keeps the old value in place.
                return MemoryCache.Default.Add(cacheItem, policy);
            }
        }

        /// <summary>
        /// 删除单个缓存值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T Remove<T>(string key)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                // Unlike Get, a blank key here throws instead of returning default(T).
                throw new ArgumentException("key cant be null or empty!");
            }
            // The item is removed only when its value is a T; a value of another type stays in the
            // cache and default(T) is returned.
            return MemoryCache.Default.Contains(key) ? (MemoryCache.Default.Get(key) is T ? (T)MemoryCache.Default.Remove(key) : default(T)) : default(T);
        }

        /// <summary>
        /// 删除多个缓存值（key == null 是删除所有缓存）
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<T> RemoveAll<T>(IEnumerable<string> keyList = null)
        {
            if (keyList != null)
            {
                // Keys missing from the cache or holding a value of another type are skipped, so
                // the list holds only the removed values of type T.
                return keyList
                    .Where(key => MemoryCache.Default.Contains(key)).Where(key => MemoryCache.Default.Get(key) is T)
                    .Select(key => (T)MemoryCache.Default.Remove(key)).ToList();
            }
            else
            {
                // With no key list, every entry is removed one at a time, and an empty list is
                // returned rather than the removed values.
                while (MemoryCache.Default.GetCount() > 0)
                {
                    MemoryCache.Default.Remove(MemoryCache.Default.ElementAt(0).Key);
                }
                return new List<T>();
            }
        }

        /// <summary>
        /// 缓存项政策
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static CacheItemPolicy CreatePolicy(TimeSpan? slidingExpiration, DateTime? absoluteExpiration)
        {
            var policy = new CacheItemPolicy();

            // When both values are given, the absolute expiration wins and the sliding one is
            // ignored; with neither, the item keeps the policy's default expiration settings.
            if (absoluteExpiration.HasValue)
            {
                policy.AbsoluteExpiration = absoluteExpiration.Value;
            }
            else if (slidingExpiration.HasValue)
            {
                policy.SlidingExpiration = slidingExpiration.Value;
            }

            policy.Priority = CacheItemPriority.Default;

            return policy;
        }
    }
}
