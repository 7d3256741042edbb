/*
 * Carries the integer return code from a push completion to SendComplete handlers.
 */
using System;

namespace OblaRex.Objects
{
        public class MessageEventArgs : EventArgs
	{
                public MessageEventArgs ()
                {
                }

                public int ReturnCode
                {
                    get;
                    set;
                }
	}
}
