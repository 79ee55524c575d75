namespace DranoNex;

/// <summary>
/// Process-level manager for environment, resolution and storage path settings.
/// </summary>
public partial interface IRoomsHostManager
{
    /// <summary>
    /// Init mgr
    /// </summary>
    /// <param name="isEnvChanged">If true the environment changed before</param>
    bool init(bool isEnvChanged);
    /// <summary>
    /// Counterpart of init; releases what init set up.
    /// </summary>
    void clean();
    /// <summary>
    /// Provide env is production
    /// </summary>
    bool isProduction();

    /// <summary>
    /// Reads the automatic resolution adjustment setting that the matching setter changes.
    /// </summary>
    bool getIsEnableAutoAdjustResolution();

    void setIsEnableAutoAdjustResolution(bool enable);

    /// <summary>
    /// Returns the documents folder path as text.
    /// </summary>
    string getDocumentsPath();
}
