/*
 * While at least one cached period is open, this class keeps the cloud client's field list and
 * security providers in memory; outside any period, every call goes straight to the client.
 * Begin/End calls move a shared counter, and any call that leaves it at zero or below drops both
 * caches. Security providers are cached per name and type, either one at a time or as a full list,
 * and the two sources are merged. Three separate locks guard the counter, the fields and the
 * providers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;

namespace Aldevel.CloudPlatformClient.Cache
{
  public class ResourceCache : IResourceCache
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly ICloudPlatformClient m_CloudPlatformClient;

    /// <summary>
    /// Each lock guards only the field or fields it is named after, so reading fields does not
    /// block security-provider lookups.
    /// </summary>
    private readonly object m_NbInstancesLock = new object();
    private readonly object m_CachedFieldsLock = new object();
    private readonly object m_CachedSecurityProvidersLock = new object();

    /// <summary>
    /// Count of open cached periods; caching is active only while it is above zero.
    /// </summary>
    private int m_NbInstances;

    private IEnumerable<CloudFieldConfig> m_CachedFields;
    /// <summary>
    /// Values may be null: a lookup that returned null is stored so that GetSecurityProvider does
    /// not fetch the same name again during the period.
    /// </summary>
    private Dictionary<SecurityProviderCacheKey, SecurityProviderConfig> m_CachedSecurityProviders;
    /// <summary>
    /// Set only after a full-list load; a dictionary built only from single lookups leaves it
    /// false, so GetSecurityProviders still fetches the full list once.
    /// </summary>
    private bool m_AllSecurityProvidersLoaded;

    public ResourceCache(ICloudPlatformClient p_CloudPlatformClient)
    {
      Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);

      m_CloudPlatformClient = p_CloudPlatformClient;
    }

    public void BeginCachedPeriod()
    {
      lock (m_NbInstancesLock)
      {
        m_NbInstances++;
        s_Logger.Debug("Begining ResourceCache period. {0} active instances.", m_NbInstances);
      }
    }

    /// <summary>
    /// Forces the count to zero and clears the caches, however many periods were begun.
    /// </summary>
    public void ClearCachedPeriods()
    {
      lock (m_NbInstancesLock)
      {
        m_NbInstances = 0;
        ClearCachesIfNotInPeriod();
      }
    }

    public void EndCachedPeriod()
    {
      lock (m_NbInstancesLock)
      {
        // Extra End calls can push the count below zero; caching then stays off until enough Begin
        // calls bring it above zero again.
        m_NbInstances--;

        s_Logger.Debug("Ending ResourceCache period. {0} active instances.", m_NbInstances);
        ClearCachesIfNotInPeriod();
      }
    }

    public IEnumerable<CloudFieldConfig> GetFields()
    {
      IEnumerable<CloudFieldConfig> iFields;
      if (IsInCachePeriod())
      {
        lock (m_CachedFieldsLock)
        {
          if (m_CachedFields == null)
          {
            // ToList takes a snapshot, so all callers in the period share one list and the
            // client's sequence is enumerated only once.
            m_CachedFields = m_CloudPlatformClient.GetFields().ToList();
          }
          iFields = m_CachedFields;
        }
      }
      else
      {
        // Outside a period, whatever the client returns is handed back as is, with no copy.
        iFields = m_CloudPlatformClient.GetFields();
      }

      return iFields;
    }

    public void InvalidateFields()
    {
      lock (m_CachedFieldsLock)
      {
        s_Logger.Debug("Cached fields invalidated.");
        m_CachedFields = null;
      }
    }

    public T GetSecurityProvider<T>(string p_SecurityProviderName) where T : SecurityProviderConfig
    {
      Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);

      T iSecurityProvider;
      if (IsInCachePeriod())
      {
        lock (m_CachedSecurityProvidersLock)
        {
          // Internal security provider are null since there is noting configured for them
          // However, we still want to cache the null value to avoid endless reload
          SecurityProviderConfig iCachedSecurityProvider;
          // The key combines the name with typeof(T), so one name asked for under two different
          // type arguments gets two entries.
          if (!ContainsSecurityProviderKey<T>(p_SecurityProviderName, out iCachedSecurityProvider))
          {
            iCachedSecurityProvider = RetrieveSecurityProvider<T>(p_SecurityProviderName);
          }

          // The cast holds because an entry stored under typeof(T) came from either
          // RetrieveSecurityProvider<T> or a full-list item whose runtime type is T.
          iSecurityProvider = iCachedSecurityProvider == null ? null : (T)iCachedSecurityProvider;
        }
      }
      else
      {
        iSecurityProvider = m_CloudPlatformClient.GetSecurityProvider<T>(p_SecurityProviderName);
      }

      return iSecurityProvider;
    }

    public IEnumerable<SecurityProviderConfig> GetSecurityProviders()
    {
      IEnumerable<SecurityProviderConfig> iSecurityProviders;
      if (IsInCachePeriod())
      {
        lock (m_CachedSecurityProvidersLock)
        {
          if (m_CachedSecurityProviders == null || !m_AllSecurityProvidersLoaded)
          {
            var iFetchedSecurityProviders = m_CloudPlatformClient.GetSecurityProviders();
            // Full-list entries are keyed by each item's runtime type, not by a requested type
            // argument. A null result becomes an empty dictionary, and ToDictionary throws
            // ArgumentException if two items share a name and type.
            var iLoadedSecurityProviders = iFetchedSecurityProviders != null ? iFetchedSecurityProviders.ToDictionary(securityProvider => CreateSecurityProviderKey(securityProvider.Name, securityProvider.GetType())) : new Dictionary<SecurityProviderCacheKey, SecurityProviderConfig>();
            // Entries fetched one at a time and missing from the full list are kept, including
            // cached nulls. When both sources have the same key, the full-list value wins.
            if (m_CachedSecurityProviders != null)
            {
              foreach (var iEntry in m_CachedSecurityProviders)
              {
                if (!iLoadedSecurityProviders.ContainsKey(iEntry.Key))
                {
                  iLoadedSecurityProviders[iEntry.Key] = iEntry.Value;
                }
              }
            }
            m_CachedSecurityProviders = iLoadedSecurityProviders;
            m_AllSecurityProvidersLoaded = true;
          }

          // Cached nulls are filtered out, and a new list is returned on each call so callers
          // never see the dictionary itself.
          iSecurityProviders = m_CachedSecurityProviders.Values.Where(securityProvider => securityProvider != null).ToList();
        }
      }
      else
      {
        iSecurityProviders = m_CloudPlatformClient.GetSecurityProviders();
      }

      return iSecurityProviders;
    }

    /// <summary>
    /// Unlike GetSecurityProvider, this fetches again when the cached value is null. Outside a
    /// period it does nothing.
    /// </summary>
    public void RefreshSecurityProviderIfRequired<T>(string p_SecurityProviderName) where T : SecurityProviderConfig
    {
      if (IsInCachePeriod())
      {
        lock (m_CachedSecurityProvidersLock)
        {
          SecurityProviderConfig iCachedSecurityProvider;
          if (!ContainsSecurityProviderKey<T>(p_SecurityProviderName, out iCachedSecurityProvider) || iCachedSecurityProvider == null)
          {
            RetrieveSecurityProvider<T>(p_SecurityProviderName);
          }
        }
      }
    }

    /// <summary>
    /// Called only while the counter lock is held. The getters release that lock before taking a
    /// data lock, so the counter lock is always taken first.
    /// </summary>
    private void ClearCachesIfNotInPeriod()
    {
      if (m_NbInstances <= 0)
      {
        s_Logger.Debug("Clearing ResourceCache.");

        lock (m_CachedFieldsLock)
        {
          m_CachedFields = null;
        }

        lock (m_CachedSecurityProvidersLock)
        {
          m_CachedSecurityProviders = null;
          m_AllSecurityProvidersLoaded = false;
        }
      }
    }

    private bool IsInCachePeriod()
    {
      bool iIsInCachePeriod;

      lock (m_NbInstancesLock)
      {
        // Read under the lock, but the lock is released on return, so a period may end before the
        // caller uses this answer.
        iIsInCachePeriod = m_NbInstances > 0;
      }

      return iIsInCachePeriod;
    }

    private bool ContainsSecurityProviderKey<T>(string p_SecurityProviderName, out SecurityProviderConfig p_SecurityProvider) where T : SecurityProviderConfig
    {
      p_SecurityProvider = null;
      return m_CachedSecurityProviders != null && m_CachedSecurityProviders.TryGetValue(CreateSecurityProviderKey(p_SecurityProviderName, typeof (T)), out p_SecurityProvider);
    }

    private T RetrieveSecurityProvider<T>(string p_SecurityProviderName) where T : SecurityProviderConfig
    {
      // Starts a partial dictionary; GetSecurityProviders still loads the full list once while
      // only this partial dictionary exists.
      if (m_CachedSecurityProviders == null)
      {
        m_CachedSecurityProviders = new Dictionary<SecurityProviderCacheKey, SecurityProviderConfig>();
      }

      // Stores the result even when it is null, and replaces any earlier entry under the same key.
      var iSecurityProvider = m_CloudPlatformClient.GetSecurityProvider<T>(p_SecurityProviderName);
      m_CachedSecurityProviders[CreateSecurityProviderKey(p_SecurityProviderName, typeof (T))] = iSecurityProvider;

      return iSecurityProvider;
    }

    private SecurityProviderCacheKey CreateSecurityProviderKey(string p_Name, Type p_Type)
    {
      return new SecurityProviderCacheKey(p_Name, p_Type);
    }
  }
}
