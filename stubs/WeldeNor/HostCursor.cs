// Stand-in for the host program: the cursor behind its pad, trace, part and step-and-repeat
// lists. A list walks the features of one data layer (optionally those inside a rectangle, or
// only the marked ones); a copy of a list stays on the feature that was current.
using System.Collections.Generic;
using System.Linq;

namespace WeldeNor
{
    /// <summary>
    /// GoBeforeFirst takes a snapshot of the layer's matching features into items, and Next walks
    /// that snapshot while skipping any item no longer in the layer's list. Features deleted during
    /// a walk are therefore stepped over, but features added after the snapshot stay unseen until
    /// GoBeforeFirst runs again. GoTo restarts the walk and stops on the first match, and the copy
    /// constructor shares the same snapshot list object.
    /// </summary>
    public abstract class HostCursor<T> where T : class
    {
        internal readonly int layerId;
        private readonly ERect bounds;
        private readonly bool markedOnly;
        private List<T> items = new List<T>();
        private int pos = -1;

        internal HostCursor(int layerId, ERect bounds, bool markedOnly)
        {
            this.layerId = layerId;
            this.bounds = bounds;
            this.markedOnly = markedOnly;
            GoBeforeFirst();
        }

        internal HostCursor(HostCursor<T> other)
        {
            layerId = other.layerId;
            bounds = other.bounds;
            markedOnly = other.markedOnly;
            items = other.items;
            pos = other.pos;
        }

        internal HostLayer Layer { get { return HostJob.Layer(layerId); } }

        /// <summary>The layer's features this list walks.</summary>
        internal abstract List<T> Source(HostLayer l);
        internal abstract bool Inside(T item, ERect r);
        internal virtual bool IsMarkedItem(T item) { return (item as HostFeature)?.Marked ?? false; }

        public void GoBeforeFirst()
        {
            HostLayer l = Layer;
            items = l == null ? new List<T>() : Source(l).Where(i => (bounds == null || Inside(i, bounds)) && (!markedOnly || IsMarkedItem(i))).ToList();
            pos = -1;
        }

        /// <summary>Moves to the next feature still on the layer.</summary>
        public bool Next()
        {
            HostLayer l = Layer;
            while (++pos < items.Count)
            {
                if (l != null && Source(l).Contains(items[pos])) return true;
            }
            pos = items.Count;
            return false;
        }

        /// <summary>The current feature, or null before the first and after the last.</summary>
        internal T Current { get { return pos >= 0 && pos < items.Count ? items[pos] : null; } }

        internal bool GoTo(System.Func<T, bool> match)
        {
            GoBeforeFirst();
            while (Next())
            {
                if (match(Current)) return true;
            }
            return false;
        }
    }

    public partial class EPadList : HostCursor<HostPad>
    {
        public EPadList(int layerId) : base(layerId, null, false) { }
        public EPadList(int layerId, ERect rect, bool marked) : base(layerId, rect, marked) { }
        public EPadList(EPadList l) : base(l) { }
        internal override List<HostPad> Source(HostLayer l) { return l.Pads; }
        internal override bool Inside(HostPad p, ERect r) { return r.Contains(p.X, p.Y); }
    }

    public partial class ETraceList : HostCursor<HostTrace>
    {
        public ETraceList(int layerId) : base(layerId, null, false) { }
        public ETraceList(int layerId, ERect rect, bool marked) : base(layerId, rect, marked) { }
        public ETraceList(ETraceList l) : base(l) { }
        internal override List<HostTrace> Source(HostLayer l) { return l.Traces; }
        internal override bool Inside(HostTrace t, ERect r) { return r.Contains(t.X1, t.Y1) || r.Contains(t.X2, t.Y2); }
    }

    public partial class EPartList : HostCursor<HostPart>
    {
        public EPartList(int layerId) : base(layerId, null, false) { }
        public EPartList(int layerId, ERect rect, bool marked) : base(layerId, rect, marked) { }
        public EPartList(EPartList l) : base(l) { }
        internal override List<HostPart> Source(HostLayer l) { return l.Parts; }
        internal override bool Inside(HostPart p, ERect r) { return r.Contains(p.X, p.Y); }
    }

    public partial class EStepAndRepeatList : HostCursor<HostStep>
    {
        public EStepAndRepeatList(int layerId) : base(layerId, null, false) { }
        internal override List<HostStep> Source(HostLayer l) { return l.Steps; }
        internal override bool Inside(HostStep s, ERect r) { return true; }
        internal override bool IsMarkedItem(HostStep s) { return s.Marked; }
    }
}
