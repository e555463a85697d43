// Stand-in for the host program: the job's DFM state, and its halves of the DFM checker, DFM
// error, DFM error list and net compare error classes.
using System.Collections.Generic;
using System.Linq;

namespace WeldeNor
{
    /// <summary>A DFM check: parameter values are [outer, inner] pairs for up to three parameters.</summary>
    public class HostDfmCheck
    {
        public int Id, Category, ParamCount;
        public bool Enabled;
        public double[] Params = new double[6];
    }

    /// <summary>The job's DFM settings, checks and errors (the host's DFM grid).</summary>
    public class HostDfm
    {
        public double MaxVia, MinPlane;
        public int Run;
        public double[] Defaults = new double[3];
        public List<HostDfmCheck> Checks = new List<HostDfmCheck>();
        public List<PlugInDFMError> Errors = new List<PlugInDFMError>();
        /// <summary>The DFM runs asked for: "selected category useNet".</summary>
        public List<string> Executed = new List<string>();

        internal HostDfmCheck Check(uint id) { return Checks.FirstOrDefault(c => c.Id == id); }
        /// <summary>The checks of a category; category 0 is every check.</summary>
        internal IEnumerable<HostDfmCheck> InCategory(int category) { return Checks.Where(c => category == 0 || c.Category == category); }
    }

    public partial class EDFMChecker
    {
        private unsafe void ReleaseNative()
        {
            Native.Free(m_mrcPtr);
            m_mrcPtr = null;
        }
    }

    public partial class EDFMErr
    {
        /// <summary>A copy of src's record in a block of its own.</summary>
        public unsafe EDFMErr(EDFMErr src) : this() { *m_errPtr = *src.m_errPtr; }

        /// <summary>Frees nothing: the record may belong to a DFM error list.</summary>
        private void ReleaseNative() { }
    }

    public partial class EDFMErrList
    {
        private unsafe void jra()
        {
            Module1.delete(m_errPtr, 64UL);
            m_errPtr = null;
        }
    }

    public partial class ENetCompareErr
    {
        /// <summary>A copy of src's record in a block of its own.</summary>
        public unsafe ENetCompareErr(ENetCompareErr src) : this() { *m_errPtr = *src.m_errPtr; }

        /// <summary>A new record holding e (for laying out a job).</summary>
        internal unsafe ENetCompareErr(PlugInNetCompareError e) : this() { *m_errPtr = e; }
    }
}
