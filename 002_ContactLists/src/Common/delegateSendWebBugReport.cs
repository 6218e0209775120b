/*
 * A callback shape that takes one Exception and returns nothing.
 */
using System;

namespace Common
{
	public delegate void delegateSendWebBugReport(Exception e);
}
