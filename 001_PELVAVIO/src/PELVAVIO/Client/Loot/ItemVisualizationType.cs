/*
 * Contexts in which an item can be shown, from UI to reward renderer.
 */
namespace PELVAVIO.Client.Loot
{
    public enum ItemVisualizationType
    {
        UI,
        Combat,
        Map,
        RewardList,
        RewardRenderer
    }
}
