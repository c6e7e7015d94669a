/// <summary>
/// Opens the matching store page, either to review the app or to get a new version.
/// </summary>
public interface IClientUpdateService
{
    void OpenAppropriateReviewPage();
    void OpenAppropriateStoreForNewVersion();
}
