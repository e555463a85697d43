// Stand-in for the host program: a layer group, the job's data layers its text names. The text
// is read afresh on each use: ',' = OR, ' ' = AND of terms; a term is "*" (every layer), "U.*"
// (the unassigned layers), a data layer's group text ("P1.2", "U.1", "H.1"), a physical layer's
// ("P1": its data layers) or a layer group token's name, matched by layer kind, side or status.
using System;
using System.Collections.Generic;
using System.Linq;

namespace WeldeNor
{
    public class ELayerGroup
    {
        static Func<HostLayer, bool> Side(GCB_PHYSLAYER_SIDE s) { return l => l.Physical?.Side == s; }
        static Func<HostLayer, bool> Type(GCB_PHYSLAYER_TYPE t) { return l => l.Physical?.Type == t; }
        static Func<HostLayer, bool> Status(GCB_LAYER_EDIT_STATUS s) { return l => l.Status == s; }

        /// <summary>Token names by what they match. The outline, fabrication, assembly, notes and
        /// scoring tokens name kinds of layer the stand-in's job has not got: they match none.</summary>
        static readonly Dictionary<string, Func<HostLayer, bool>> Tokens = new Dictionary<string, Func<HostLayer, bool>>();

        static ELayerGroup()
        {
            Action<string, Func<HostLayer, bool>> add = (names, f) => { foreach (string n in names.Split(' ')) Tokens[n] = f; };
            add("Any", l => true);
            add("TOP LAYER_TOP LayerTop GCB_LAYER_TOP LAYERS_TOP_6T_L1", Side(GCB_PHYSLAYER_SIDE.TOP));
            add("BOT BOTTOM LAYER_BOTTOM LayerBot GCB_LAYER_BOTTOM LAYERS_BOT_7B_L16", Side(GCB_PHYSLAYER_SIDE.BOTTOM));
            add("GCB_LAYER_INTERNAL", Side(GCB_PHYSLAYER_SIDE.INNER));
            add("EDITABLE AllEditable", Status(GCB_LAYER_EDIT_STATUS.EDIT));
            add("VISIBLE", Status(GCB_LAYER_EDIT_STATUS.VIEW));
            add("HIDDEN", Status(GCB_LAYER_EDIT_STATUS.HIDDEN));
            add("PARTS psPART LayerPart LayerComp LayerPlacement GCB_RULE_PARTS_CONSTRAINT", l => l.IsPartLayer || Type(GCB_PHYSLAYER_TYPE.COMPONENT)(l));
            add("SIGNAL psSIGNAL GCB_RULE_AREA", Type(GCB_PHYSLAYER_TYPE.CIRCUIT));
            add("SOLDERMASK SOLDER_MASK GCB_RULE_SOLDER_MASK", Type(GCB_PHYSLAYER_TYPE.SOLDERMASK));
            add("SOLDERPASTE GCB_RULE_PASTE_MASK", Type(GCB_PHYSLAYER_TYPE.PASTEMASK));
            add("LayerSilkScreen GCB_RULE_SILKSCREEN", Type(GCB_PHYSLAYER_TYPE.SILKSCREEN));
            add("GCB_RULE_UNDEF1", Type(GCB_PHYSLAYER_TYPE.UNDEF));
            add("DRILLS GCB_RULE_HOLE", l => l.Kind == HostLayerKind.HoleRout);
        }

        static bool Term(string t, HostLayer l)
        {
            Func<HostLayer, bool> f;
            return t == "*" || (t == "U.*" && l.Kind == HostLayerKind.Unassigned) || t == l.GroupText || t == l.Physical?.GroupText
                || (Tokens.TryGetValue(t, out f) && f(l));
        }

        internal static List<HostLayer> Layers(string text)
        {
            string[][] any = (text ?? "").Split(',').Select(a => a.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).Where(a => a.Length > 0).ToArray();
            return HostJob.AllLayers().Where(l => any.Any(all => all.All(t => Term(t, l)))).ToList();
        }

        internal List<HostLayer> Layers() { return Layers(Text); }

        public ELayerGroup() : this("") { }
        public ELayerGroup(string layerGroupText) { Text = layerGroupText; }
        public string Text { get; set; }
        public int Count { get { return Layers().Count; } }
        /// <summary>The nth layer (from 1).</summary>
        public IDatalayer this[int nth] { get { return new EDatalayer { LayerID = Layers()[nth - 1].Id }; } }

        /// <summary>True when every layer the text names (at least one) is in this group.</summary>
        public bool IncludesLayer(string layerGroupText)
        {
            List<HostLayer> mine = Layers(), theirs = Layers(layerGroupText);
            return theirs.Count > 0 && theirs.All(mine.Contains);
        }

        /// <summary>The layer-pick dialog: the user's answer is the next of HostJob.LayerPickAnswers;
        /// with none left the user cancels and the text stays.</summary>
        public bool SetFromUserLayerPickDialog(string prompt)
        {
            HostJob.Requests.Add("SetFromUserLayerPickDialog " + prompt);
            if (HostJob.LayerPickAnswers.Count == 0) return false;
            Text = HostJob.LayerPickAnswers.Dequeue();
            return true;
        }

        public PI_ERR SetEditStatus(GCB_LAYER_EDIT_STATUS status)
        {
            Layers().ForEach(l => l.Status = status);
            return PI_ERR.GCBERR_OK;
        }

        /// <summary>A part on each editable part layer of the group; n and s are not kept.</summary>
        public PI_ERR CreateParts(EDistance x, EDistance y, double theta, string refdes, string partNumber, string packageName, int n, string s, GCB_PART_TYPE partType)
        {
            List<HostLayer> to = Layers().Where(l => l.IsEditable && l.IsPartLayer).ToList();
            foreach (HostLayer l in to)
            {
                l.Parts.Add(new HostPart
                {
                    Id = HostJob.NewFeatureId(), Layer = l, X = x.Value, Y = y.Value, Rotation = theta, RefDes = refdes, PartNumber = partNumber,
                    Package = packageName, Type = partType, ComponentIndex = Number(HostJob.Components, partNumber), PackageIndex = Number(HostJob.Packages, packageName)
                });
            }
            return to.Count > 0 ? PI_ERR.GCBERR_OK : PI_ERR.GCBERR_BAD_LAYER;
        }

        /// <summary>The number (from 1) of name in the list, added when new.</summary>
        static int Number(List<string> list, string name)
        {
            if (!list.Contains(name)) list.Add(name);
            return list.IndexOf(name) + 1;
        }

        /// <summary>A box on each editable layer of the group (see EDatalayer.CreateBox).</summary>
        public PI_ERR CreateBoxes(EDistance x1, EDistance y1, EDistance x2, EDistance y2, GCB_DIRECTION dir, GCB_BOX_TYPE boxType, EDistance width)
        {
            List<HostLayer> to = Layers().Where(l => l.IsEditable).ToList();
            to.ForEach(l => EDatalayer.AddBox(l, x1.Value, y1.Value, x2.Value, y2.Value, dir));
            return to.Count > 0 ? PI_ERR.GCBERR_OK : PI_ERR.GCBERR_BAD_LAYER;
        }
    }
}
