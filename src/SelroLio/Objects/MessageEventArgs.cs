/*
 * Holds the return code and JSON text given to LocationComplete handlers.
 */
using System;

namespace SelroLio.Objects {
    public class MessageEventArgs : EventArgs {
        public int ReturnCode { get; set; }
        public string Json { get; set; }
    }
}
