/*
 * Holds a net's name and number copied from a NET, plus a counter. The counter starts at zero and
 * grows by one on each IncCount call, and Set copies in a new net and resets it.
 */
using WeldeNor;

namespace WeldeNorHelper
{
    public class NetListCount
    {
        public string NetName { get; set; }
        public int NetNum { get; set; }
        public string NetNumString { get { return NetNum.ToString(); } }
        public int Count { get; set; }
        public NetListCount(NET net)
        {
            Set(net);
        }
        public void Set(NET net)
        {
            NetName = net.NetName;
            NetNum = net.NetNum;
            Count = 0;
        }
        public void IncCount()
        {
            Count++;
        }
    }
}
