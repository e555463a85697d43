// Stand-in for the host program: its message functions. Nothing is shown; each message is
// recorded in HostJob.Messages.
namespace WeldeNor
{
    public static partial class Gf
    {
        public static void DisplayPIErrMsg(string msg) { HostJob.Messages.Add(msg); }
        /// <summary>A message by its id, recorded as "PI message {id}".</summary>
        public static void DisplayPIErrMsg(int msgId) { HostJob.Messages.Add("PI message " + msgId); }
        public static PI_ERR PlugInErrVal(int v) { return (PI_ERR)v; }
    }

    public static class PIMessage
    {
        public static void DisplayPIErrMsg(string msg) { Gf.DisplayPIErrMsg(msg); }
        public static void DisplayPIErrMsg(int msgId) { Gf.DisplayPIErrMsg(msgId); }
    }
}
