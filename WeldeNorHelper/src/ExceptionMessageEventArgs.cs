/*
 * Event data that carries a message builder, a module name and an exception.
 */
using System;
using System.Text;

namespace WeldeNorHelper
{
    public class ExceptionMessageEventArgs : EventArgs
    {
        public StringBuilder Message { get; set; }
        public string Module { get; set; }
        public Exception ex { get; set; }
    }
}
