/*
 * Handler signature for events announcing a progress range through InitProgressEventArgs.
 */
using System;

namespace DataConversion
{
	public delegate void InitProgressHandler(object sender, InitProgressEventArgs args);
}
