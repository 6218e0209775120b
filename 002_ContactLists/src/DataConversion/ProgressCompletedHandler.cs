/*
 * Handler signature for a completion event that carries plain EventArgs.
 */
using System;

namespace DataConversion
{
	public delegate void ProgressCompletedHandler(object sender, EventArgs args);
}
