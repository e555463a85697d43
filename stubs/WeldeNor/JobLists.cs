// Stand-in for the host program: its halves of the BOM, package list and net list results, and
// the component and package views, on the job's components, packages and nets.
namespace WeldeNor
{
    public partial class EBOM
    {
        public int NComponents { get { return HostJob.Components.Count; } }
    }

    public partial class EPackageList
    {
        public int NPackages { get { return HostJob.Packages.Count; } }
    }

    /// <summary>The nth component of the BOM.</summary>
    public class EComponent
    {
        readonly int nth;
        public EComponent(int nth) { this.nth = nth; }
    }

    /// <summary>The nth package of the package list.</summary>
    public class EPackage
    {
        readonly int nth;
        public EPackage(int nth) { this.nth = nth; }
    }

    public partial class ENetListResults
    {
        /// <summary>The number of the net named netName; 0 (no net) when there is none.</summary>
        public int GetNetNum(string netName) { return HostJob.Nets.FindIndex(n => n.Name == netName) + 1; }
        /// <summary>The name of net netNum; "" when there is none.</summary>
        public string GetNetName(int netNum) { return netNum >= 1 && netNum <= HostJob.Nets.Count ? HostJob.Nets[netNum - 1].Name : ""; }
    }
}
