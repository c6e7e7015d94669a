namespace Chimera.AssetManagement
{
    /// <summary>
    /// FromResources is 0 and therefore the default loading type.
    /// </summary>
    public enum LoadingType
    {
        FromResources,
        FromMemory,
        FromBundle,
        FromWWW
    }
}
