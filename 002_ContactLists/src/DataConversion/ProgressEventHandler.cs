/*
 * Handler signature for progress events that carry ProgressEventArgs.
 */
using System;

namespace DataConversion
{
	public delegate void ProgressEventHandler(object sender, ProgressEventArgs args);
}
