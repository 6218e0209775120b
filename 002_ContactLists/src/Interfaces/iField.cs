using System;

namespace Interfaces
{
    public interface iField
    {
        object Value { get; }
    }
}
