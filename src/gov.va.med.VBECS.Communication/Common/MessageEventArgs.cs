/*
 * Carries the decoded text of one received frame, without its start and end bytes.
 */
using System;

namespace gov.va.med.VBECS.Communication.Common
{
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }
}
