using System;

namespace GooglePlayGames
{
    /// <summary>
    /// Delegate for the reporting of progress.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
