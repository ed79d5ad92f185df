namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Specifies where data (such as achievements or scores) should be loaded from.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Read from cache, go to network if cache is stale or empty.
        /// </summary>
        ReadCacheOrNetwork,
        /// <summary>
        /// Always read from network.
        /// </summary>
        ReadNetworkOnly
    }
}
