using System.Data;
using System;

namespace Responder.TrackingService
{
    public partial class MessageStatistics { }
}
