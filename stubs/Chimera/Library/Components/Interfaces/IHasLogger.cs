// Stands in for the maker's library (Chimera): a service that reports through two log callbacks.
using System;

namespace Chimera.Library.Components.Interfaces
{
    public interface IHasLogger
    {
        Action<string> Log { get; set; }
        Action<string> LogError { get; set; }
    }
}
