// Stands in for the maker's library (Chimera): an object that can tell whether it is complete.
namespace Chimera.Library.Components.DotNet.Interfaces
{
    public interface IValidatable
    {
        bool Validate();
    }
}
