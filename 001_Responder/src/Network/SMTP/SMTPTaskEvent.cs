/*
 * Declares the handler type for events that carry one SMTPTask.
 */
using System;

namespace Network.SMTP
{
	public delegate void SMTPTaskEvent(SMTPTask smtpTask);
}
