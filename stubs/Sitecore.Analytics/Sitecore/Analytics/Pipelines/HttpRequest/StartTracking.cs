// Stand-in for the host's analytics start in its request pipeline: an httpRequestBegin processor that starts tracking each request (its URL and context item) in the visitor's tracker.
using System;
using Sitecore.Pipelines.HttpRequest;

namespace Sitecore.Analytics.Pipelines.HttpRequest
{
  public class StartTracking : HttpRequestProcessor
  {
    public override void Process(HttpRequestArgs args)
    {
      Tracker.StartTracking(args.Context.Request.RawUrl, Context.Item?.ID.Guid ?? Guid.Empty);
    }
  }
}
