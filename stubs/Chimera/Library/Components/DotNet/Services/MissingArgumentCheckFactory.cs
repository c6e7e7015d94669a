// Stands in for the maker's library (Chimera): builds the argument checks a request runs in Validate.
namespace Chimera.Library.Components.DotNet.Services
{
    public class MissingArgumentCheckFactory
    {
        public MissingArgumentChecker Create()
        {
            return new MissingArgumentChecker();
        }
    }
}
