using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace ContactLists
{
    public enum DatabaseStatusEnum { DoesntExist, Closed, ConnectionOpenedWithErrors, ConnectionOpenedSucessfucly }
}
