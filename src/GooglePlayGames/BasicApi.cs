using UnityEngine;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
     /// <summary>
     /// The data source for data requests.
     /// </summary>
    public enum DataSource : int
    {
        /// <summary>
        /// Read data from the local cache.  If the data does not exist
        /// in the cache, a network access will be performed.
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// Read data from the network. The data will be written to the local cache.
        /// If the network is not available, a cached value will be returned if available.
        /// </summary>
        ReadNetworkOnly = 1
    }

    /// <summary>
    /// A delegate method called when an invitation is received.
    /// </summary>
    public delegate void InvitationReceivedDelegate(GooglePlayGames.BasicApi.Multiplayer.Invitation invitation, bool shouldAutoAccept);

    /// <summary>
    /// Collections 
    /// </summary>
    public enum LeaderboardCollection : int
    {
        /// <summary>
        /// The public collection of scores.
        /// </summary>
        Public = 1,

        /// <summary>
        /// The ones who have authenticated the same dev account as 
        /// the requesting user.
        /// </summary>
        Social = 2
    }
}
