using System;
using System.Runtime.InteropServices;

namespace CDO
{
    public interface BodyParts : System.Collections.IEnumerable
    {
        void DeleteAll();
    }
}
