/*
 * Runs three health checks (Aldevel index crawler roots, reachability of the Aldevel REST site,
 * and a fresh load of the Sitecore configuration) and reports each as a VerificationResponse
 * tagged with a component name. Each check runs inside the base class's VerifyComponent, and
 * problems found by the private helpers are raised as StateVerifierException rather than returned.
 * GetTestResults runs the checks in the same order that GetTestNames lists them, so the two
 * sequences pair up by position. The REST check then turns two recognised failure texts into
 * clearer messages.
 */
namespace Aldevel.SearchProvider.Applications
{
  using System.Collections.Generic;
  using System.Linq;
  using Aldevel.Framework.Databases;
  using Aldevel.Framework.Http;
  using Aldevel.Framework.Utils;
  using Aldevel.Framework.Utils.Rest;
  using Aldevel.SearchProvider.ContentSearch;
  using Sitecore.ContentSearch;
  using CNL = Aldevel.Framework.CNL;

  public class CommonStateVerifier : BaseVerifier
  {
    /// <summary>
    /// These constants are used both as the listed test names and as the component names passed
    /// into each check.
    /// </summary>
    public const string INDEX_CRAWLERS = "Aldevel Index Crawlers";
    public const string REST_ENDPOINT = "Aldevel Search REST Endpoint";
    public const string SITECORE_CONFIG = "Sitecore's Configuration";

    private readonly ISitecoreFactory m_SitecoreFactory;
    private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;
    private readonly IHttpContextProvider m_HttpContextProvider;
    private readonly IHttpClientFactory m_HttpClientFactory;

    /// <summary>
    /// Uses the default fetcher, HTTP context provider and HTTP client factory; the internal
    /// constructor lets callers supply their own.
    /// </summary>
    public CommonStateVerifier(ISitecoreFactory p_SitecoreFactory)
      : this(p_SitecoreFactory, new AldevelIndexFetcher(), new HttpContextProvider(), new HttpClientFactory())
    {
    }

    internal CommonStateVerifier(
      ISitecoreFactory p_SitecoreFactory,
      IAldevelIndexFetcher p_AldevelIndexFetcher,
      IHttpContextProvider p_HttpContextProvider,
      IHttpClientFactory p_HttpClientFactory
    )
    {
      CNL.Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
      CNL.Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);
      CNL.Precondition.NotNull(p_HttpContextProvider, () => p_HttpContextProvider);
      CNL.Precondition.NotNull(p_HttpClientFactory, () => p_HttpClientFactory);

      m_SitecoreFactory = p_SitecoreFactory;
      m_AldevelIndexFetcher = p_AldevelIndexFetcher;
      m_HttpContextProvider = p_HttpContextProvider;
      m_HttpClientFactory = p_HttpClientFactory;
    }

    public VerificationResponse GetConfigurationState(string p_ComponentName)
    {
      return VerifyComponent(delegate()
      {
        // The order is important since we want the GetConfiguration() to fetch the data
        m_SitecoreFactory.Reset();
        // The loaded configuration is discarded; the check only needs the call to return.
        m_SitecoreFactory.GetConfiguration();
        return new VerificationResponse(VerificationResponseStatus.Success, SUCCESS_MESSAGE, p_ComponentName);
      }, p_ComponentName);
    }

    public VerificationResponse GetIndexCrawlersState(string p_ComponentName)
    {
      return VerifyComponent(
        delegate()
        {
          IEnumerable<ISearchIndex> indexList = GetAldevelIndexes();
          // When the fetcher returns null, the crawler roots are not checked and the check still
          // reports success.
          if (indexList != null)
          {
            CheckAldevelCrawlerRoots(indexList);
          }
          return new VerificationResponse(VerificationResponseStatus.Success, SUCCESS_MESSAGE, p_ComponentName);
        }, p_ComponentName
      );
    }

    public VerificationResponse GetRestEndpointState(string p_ComponentName)
    {
      VerificationResponse baseResponse = VerifyComponent(delegate()
      {
        string virtualFolder = GetRestEndpoint();
        // A missing site or an empty virtual folder yields a Failure response directly, without
        // any HTTP request.
        if (string.IsNullOrEmpty(virtualFolder))
        {
          return new VerificationResponse(VerificationResponseStatus.Failure, "The " + Aldevel.Framework.AldevelConstants.ALDEVEL_REST_SITE_NAME + " site was not found in the configuration.", p_ComponentName);
        }

        TryPingRestEndpoint(virtualFolder);
        return new VerificationResponse(VerificationResponseStatus.Success, SUCCESS_MESSAGE, p_ComponentName);
      }, p_ComponentName);

      // Only failures are reworded, based on their ErrorDetails text: an unavailable index server
      // stays a Failure with a shorter message, an unregistered security provider is lowered to
      // Warning, and any other failure is returned unchanged.
      if (baseResponse.Status == VerificationResponseStatus.Failure)
      {
        if (IsIndexingServerNotAvailableException(baseResponse.ErrorDetails))
        {
          baseResponse = new VerificationResponse(VerificationResponseStatus.Failure, "The index server is not available.", baseResponse.ErrorDetails, p_ComponentName);
        }
        else if (IsSecurityProviderNotReadyException(baseResponse.ErrorDetails))
        {
          baseResponse = new VerificationResponse(
            VerificationResponseStatus.Warning,
            "The security provider has not been registered. " +
            "To fix the issue, synchronize your identities. In the Aldevel Command Center, go to the Security section /aldevel/command-center/index.html#security and click on the Synchronize button under Synchronize identities.",
            baseResponse.ErrorDetails,
            p_ComponentName
          );
        }
      }

      return baseResponse;
    }

    public override IEnumerable<string> GetTestNames()
    {
      return new[] { CommonStateVerifier.INDEX_CRAWLERS, CommonStateVerifier.REST_ENDPOINT, CommonStateVerifier.SITECORE_CONFIG };
    }

    public override IEnumerable<VerificationResponse> GetTestResults()
    {
      // The array order matches GetTestNames: crawlers, REST endpoint, configuration.
      return new[] {
        GetIndexCrawlersState(CommonStateVerifier.INDEX_CRAWLERS),
        GetRestEndpointState(CommonStateVerifier.REST_ENDPOINT),
        GetConfigurationState(CommonStateVerifier.SITECORE_CONFIG)
      };
    }

    private IEnumerable<ISearchIndex> GetAldevelIndexes()
    {
      return m_AldevelIndexFetcher.GetAldevelSearchIndexes();
    }

    private void CheckAldevelCrawlerRoots(IEnumerable<ISearchIndex> p_IndexList)
    {
      // Messages are gathered across all indexes, so one exception reports every invalid root at
      // once.
      string crawlerRootStateMessage = "";

      foreach (ISearchIndex sitecoreIndex in p_IndexList)
      {
        string indexName = sitecoreIndex.Name;
        IProviderIndex aldevelIndex = sitecoreIndex as IProviderIndex;

        IDatabaseWrapper database = m_SitecoreFactory.GetDatabase(aldevelIndex.Database);

        foreach (IProviderCrawler crawler in aldevelIndex.GetCrawlers())
        {
          // Crawlers that are not SitecoreItemCrawler are skipped. A crawler is flagged when its
          // Root does not resolve to an item in the index's own database. For example, two bad
          // roots add two newline-ended lines.
          SitecoreItemCrawler sitecoreCrawler = crawler as SitecoreItemCrawler;
          if (sitecoreCrawler != null && database.GetItem(sitecoreCrawler.Root) == null)
          {
            crawlerRootStateMessage += string.Format("A crawler of the {0} has an invalid root: {1}.\n", indexName, sitecoreCrawler.Root);
          }
        }
      }

      // The exception is thrown only when at least one root was flagged.
      if (!string.IsNullOrEmpty(crawlerRootStateMessage))
      {
        throw new StateVerifierException("The root element of one or more crawlers for a Aldevel index is invalid.", crawlerRootStateMessage);
      }
    }

    private string GetRestEndpoint()
    {
      string virtualFolder = null;

      // The site name is matched ignoring case, and the first match wins.
      string restEndpointSiteName =
        m_SitecoreFactory.GetSiteNames().FirstOrDefault(
          name => StringUtilities.EqualsIgnoreCase(name, Aldevel.Framework.AldevelConstants.ALDEVEL_REST_SITE_NAME)
        );

      if (restEndpointSiteName != null)
      {
        virtualFolder = m_SitecoreFactory.GetSite(restEndpointSiteName).VirtualFolder;
      }

      return virtualFolder;
    }

    private void TryPingRestEndpoint(string p_Endpoint)
    {
      string requestUrl = m_HttpContextProvider.GetCurrent().Request.Url.GetLeftPart(System.UriPartial.Authority) + p_Endpoint;

      try
      {
        // We are sending a null request so an exception will be thrown and we can verify the error message.
        m_HttpClientFactory.CreateHttpClient().Post(requestUrl, "");
      }
      catch (HttpClientException e)
      {
        // The HTTP error's response body is passed along as the second argument, which keeps the
        // server's error text for the REST check's message matching.
        throw new StateVerifierException(e.Message, e.ResponseBody);
      }
    }
  }
}
