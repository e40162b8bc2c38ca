using System;
using Realms;

namespace QuataNia.Model
{
    /// <summary>
    /// a model represnting a web request that happened while offline
    /// </summary>
    [Preserve(AllMembers = true)]
    public class OfflineHttpRequest : RealmObject
    {
        /// <summary>
        /// the unique identifier of this request
        /// </summary>
        [PrimaryKey, PreserveAttribute]
        public string Id { get; set; }

        /// <summary>
        /// the http method used
        /// </summary>
        [PreserveAttribute]
        public string Method { get; set; } = "POST";

        /// <summary>
        /// the url that was called
        /// </summary>
        [PreserveAttribute]
        public string Url { get; set; }

        /// <summary>
        /// the request content
        /// </summary>
        [PreserveAttribute]
        public string Content { get; set; }

        /// <summary>
        /// the http status code
        /// </summary>
        [PreserveAttribute]
        public int StatusCode { get; set; }

        /// <summary>
        /// the date the request was made
        /// </summary>
        [PreserveAttribute, Indexed]
        public DateTimeOffset IssuedAt { get; set; }

        /// <summary>
        /// Realm creates stored objects through a parameterless constructor, and the preserve
        /// attribute keeps the linker from stripping it, since it is only reached through Realm's
        /// reflection.
        /// </summary>
        [PreserveAttribute]
        public OfflineHttpRequest() : base() { }
    }
}
