using System;

namespace Interfaces
{
    public interface iFields
    {
        iField this[string name] { get; }
    }
}
