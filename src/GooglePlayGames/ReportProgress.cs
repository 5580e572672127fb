namespace GooglePlayGames
{
    // <summary>
    // A delegate which can be used to report the progress of an achievement.
    // <param name="id">The id of the achievement being reported</param>
    // <param name="progress">
    // The normalized progress of the achievement: a value in the range
    // [0, 100] inclusive.
    // </param>
    // <param name="callback">
    // A callback method to be invoked when the progress has been recorded locally.
    // <param name="success">
    // True if the progress has successfully recorded locally, false otherwise.
    // </param>
    // </param>
    // </summary>
    internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);
}
