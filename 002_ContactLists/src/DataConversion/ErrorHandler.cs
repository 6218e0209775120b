/*
 * Handler signature for events that report an error through ErrorArgs.
 */
using System;

namespace DataConversion
{
	public delegate void ErrorHandler(object sender, ErrorArgs args);
}
