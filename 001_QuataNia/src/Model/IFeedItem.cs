using System;

namespace QuataNia.Model
{
    /// <summary>
    /// An entry of the community feed; the feed is ordered and paged by Date.
    /// </summary>
    public interface IFeedItem
    {
        DateTimeOffset Date { get; set; }
    }
}
