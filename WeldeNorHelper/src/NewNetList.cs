using System;
using System.Collections.Generic;
using WeldeNor;
using System.Linq;
using System.Text;

namespace WeldeNorHelper
{
    /// <summary>
    /// A simple solution to create a list og netnumbers a create from the netnames in the design.
    /// Takeing the point where they exists first. That is the net number is created from the
    /// stating poning of each net as it was propogated by NetNames or by GCPS NetList().
    /// </summary>
    public class NET
    {
        public NET(int netnum, string netname)
        {
            NetNum = netnum;
            NetName = netname;
        }
        public string NetName { get; private set; }
        public int NetNum { get; private set; }
    }

    /// <summary>
    /// A list of NetListCount whatever T is; the type parameter is not used.
    /// </summary>
    internal class NetListCountList<T> : List<NetListCount>
    {
        public NetListCountList() { }
    }

    public class NetList
    {
        /// <summary>
        /// There can be two sets of nets theseare the netnames and the net numbers.
        /// MDA is checking for especially GCPS_MDA_GENERAL net names
        /// I need to create a list of those that exist in a layer group specified ineither 
        /// paramter or the Pads Layer Group with WU for general netnames.
        /// I need to only the those netnames that have existiance on the EDatalayer that is in
        /// the GCPS_CP_LAYER_GROUP::GCPS_CP_LAYER_PADS.
        /// </summary>
        ENetListResults netlist;
        List<NET> nets;

        public NetList()
        {
            nets = new List<NET>();
            UpdateNets();
        }

        public void UpdateNets()
        {
            // A new host net list is built on every call, so UpdateNets always reflects the job at
            // that moment.
            netlist = new ENetListResults();
            nets.Clear();
            // using the host GCPS reutine.
            if (netlist.NNets > 0)
            {
                // Host net numbers start at 1 and run to NNets inclusive.
                for (int n = 1; n <= netlist.NNets; n++)
                {
                    string netName = netlist.GetNetName(n);
                    nets.Add(new NET(n, netName));
                }
            }
            else
            {
                // Fallback when the host has no nets: net numbers come from pad reference nets on
                // the top and the bottom signal layers.
                var cp = new ELayerGroup(LayerGroupTokenBuilder.GetCircuitTop().Text + "," + LayerGroupTokenBuilder.GetCircuitBot().Text);
                if (cp.Count > 0)
                {
                    Dictionary<string, NET> dict = new Dictionary<string, NET>();
                    foreach (EDatalayer l in cp.GetLayerGroupEnumerator())
                    {
                        foreach (Pad p in GCExtensions.GetPads(l))
                        {
                            NET tempNet = new NET(p.PadRefNet, p.PadRefNetName);
                            // The first pad seen for a net name supplies its number, so later pads
                            // with a different PadRefNet for the same name are ignored.
                            if (!dict.ContainsKey(tempNet.NetName))
                            {
                                dict.Add(tempNet.NetName, tempNet);
                            }
                        }
                    }
                    foreach (var item in dict)
                    {
                        nets.Add(item.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Get the List of NET Structures
        /// </summary>
        /// <returns></returns>
        public List<NET> GetNets()
        {
            return nets;
        }
        /// <summary>
        /// Get the dictionary of all of the NET's. This will help with joingthe NetName in the pad
        /// to the NetNum.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, NET> GetNetsDictionary()
        {
            var dictNets = new Dictionary<String, NET>();
            // Dictionary.Add throws ArgumentException if two nets share a name, which the host net
            // list path does not prevent.
            nets.ForEach(n => dictNets.Add(n.NetName, n));
            return dictNets;
        }

        public StringBuilder GetNetsCSV()
        {
            StringBuilder sb = new StringBuilder();
            foreach (NET n in nets)
            {
                // Names are trimmed for the CSV only, while the dictionaries keep untrimmed names,
                // so lookups must use the raw name.
                sb.AppendLine(n.NetNum.ToString() + "," + n.NetName.Trim());
            }
            return sb;
        }

        /// <summary>
        /// Get a simple count how many Pads are in the file and list the nets accordingly.
        /// </summary>
        /// <returns></returns>
        public List<NetListCount> GetNetListCount()
        {
            List<NetListCount> nc = new NetListCountList<NetListCount>();
            nets.ForEach(n => nc.Add(new NetListCount(n)));
            return nc;
        }

        /// <summary>
        /// Get a Diction of Nets
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, NetListCount> GetNetListCountDictionary()
        {
            var netlistCountDict = new Dictionary<string, NetListCount>();
            // Throws on duplicate net names, as GetNetsDictionary does; every count starts at
            // zero.
            nets.ForEach(n => netlistCountDict.Add(n.NetName, new NetListCount(n)));
            return netlistCountDict;
        }
    }
}
