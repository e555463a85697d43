/*
 * Builds layer-group query strings from LayerGroupToken values and wraps them in ELayerGroup
 * objects. An instance keeps an ordered token list that Add, AddRange and Remove change, and these
 * return the builder so calls chain. ToString joins the token names with a delimiter: a space for
 * AND, a comma for OR. Each static factory builds a throwaway builder from its arguments and
 * passes the resulting string to the ELayerGroup constructor, so GetPartTop yields the text "PARTS
 * TOP". A few factories skip tokens and instead pass a pattern string or filter layers directly.
 */
using WeldeNor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace WeldeNorHelper
{
    public class LayerGroupTokenBuilder
    {
        /// <summary>
        /// Token order is kept and becomes the order in the string; duplicates are allowed.
        /// </summary>
        private List<LayerGroupToken> lgt = new List<LayerGroupToken>();

        /// <summary>
        /// The same comma and space are also written when a LogicalOR or LogicalAND token appears
        /// in the list.
        /// </summary>
        private string delimeterLogicalOR = ",";
        private string delimeterLogicalAND = " ";

        public LayerGroupTokenBuilder() { }

        public LayerGroupTokenBuilder(params LayerGroupToken[] tokens)
        {
            AddRange(tokens);
        }

        public static ELayerGroup NewLayerGroupOR(params LayerGroupToken[] tokens)
        {
            return new ELayerGroup(new LayerGroupTokenBuilder(tokens).ToStringOR());
        }

        public static ELayerGroup NewLayerGroupAND(params LayerGroupToken[] tokens)
        {
            return new ELayerGroup(new LayerGroupTokenBuilder(tokens).ToStringAND());
        }

        /// <summary>
        /// Joins tokens exactly as NewLayerGroupAND does.
        /// </summary>
        public static ELayerGroup NewLayerGroup(params LayerGroupToken[] tokens)
        {
            return new ELayerGroup(new LayerGroupTokenBuilder(tokens).ToStringAND());
        }

        public static  ELayerGroup NewLayerGroupVisible()
        {
            // Yields the text "VISIBLE,EDITABLE", the two tokens joined as OR.
            return NewLayerGroupOR(LayerGroupToken.VISIBLE, LayerGroupToken.EDITABLE);
        }

        public static ELayerGroup NewLayerGroupEditable()
        {
            return NewLayerGroupAND(LayerGroupToken.EDITABLE);
        }

        public static ELayerGroup NewLayerGroupViewable()
        {
            return NewLayerGroupAND(LayerGroupToken.VISIBLE);
        }

        public static ELayerGroup NewLayerGroupHidden()
        {
            return NewLayerGroupAND(LayerGroupToken.HIDDEN);
        }

        public static ELayerGroup LayersWithNameCopyOf(string NameToFind = "Copy of")
        {
            var lg = new ELayerGroup();
            // A null or empty argument falls back to "Copy of". Contains is a case-sensitive
            // substring match, so a layer named "copy of X" is not picked.
            string nameToFind = string.IsNullOrEmpty(NameToFind) ? "Copy of" : NameToFind;
            foreach (EDatalayer edl in AllLayersGroup().GetLayerGroupEnumerator())
            {
                if (edl.Name.Contains(nameToFind))
                {
                    lg.AddDataLayer(edl);
                }
            }
            return lg;
        }

        public static ELayerGroup AllLayersGroup()
        {
            // Passes the pattern "*" straight to ELayerGroup instead of building it from tokens.
            return new ELayerGroup("*");
        }

        public static ELayerGroup GetPartTop()
        {
            return NewLayerGroupAND(LayerGroupToken.PARTS, LayerGroupToken.TOP);
        }

        public static ELayerGroup GetPartBot()
        {
            return NewLayerGroupAND(LayerGroupToken.PARTS, LayerGroupToken.BOT);
        }

        public static ELayerGroup GetCircuitTop()
        {
            return NewLayerGroupAND(LayerGroupToken.SIGNAL, LayerGroupToken.TOP);
        }

        public static ELayerGroup GetCircuitBot()
        {
            return NewLayerGroupAND(LayerGroupToken.SIGNAL, LayerGroupToken.BOT);
        }

        public static ELayerGroup GetSolderMaskTop()
        {
            return NewLayerGroupAND(LayerGroupToken.SOLDERMASK, LayerGroupToken.TOP);
        }

        public static ELayerGroup GetSolderMaskBot()
        {
            return NewLayerGroupAND(LayerGroupToken.SOLDERMASK, LayerGroupToken.BOT);
        }

        public static ELayerGroup GetSolderPasteTop()
        {
            return NewLayerGroupAND(LayerGroupToken.SOLDERPASTE, LayerGroupToken.TOP);
        }

        public static ELayerGroup GetSolderPasteBot()
        {
            return NewLayerGroupAND(LayerGroupToken.SOLDERPASTE, LayerGroupToken.BOT);
        }

        public static ELayerGroup GetUnassignedLayerDrillOnly()
        {
            // Both unassigned-layer getters filter the same "U.*" set by IsHoleRoutLayer, one
            // keeping true and one false, so every layer in it lands in exactly one of them.
            return new ELayerGroup("U.*").GetLayerGroupEnumerator().Where(l => l.IsHoleRoutLayer()).ToElayerGroup(false);
        }
        public static ELayerGroup GetUnassignedLayerOther()
        {
            return new ELayerGroup("U.*").GetLayerGroupEnumerator().Where(l => !l.IsHoleRoutLayer()).ToElayerGroup(false);
        }
        public static ELayerGroup GetHoleRoutLayers()
        {
            return NewLayerGroup(LayerGroupToken.DRILLS);
        }

        public LayerGroupTokenBuilder Add(LayerGroupToken Token)
        {
            // Returns this so calls chain, for example new
            // LayerGroupTokenBuilder().Add(LayerGroupToken.TOP).Add(LayerGroupToken.SIGNAL).ToStringAND()
            // gives "TOP SIGNAL".
            lgt.Add(Token);
            return this;
        }

        public LayerGroupTokenBuilder AddRange(params LayerGroupToken[] tokens)
        {
            foreach (LayerGroupToken t in tokens)
            {
                Add(t);
            }
            return this;
        }

        public void Clear()
        {
            lgt.Clear();
        }

        public LayerGroupTokenBuilder Remove(LayerGroupToken Token)
        {
            // List.Remove drops only the first matching token; a token that is absent leaves the
            // list unchanged.
            lgt.Remove(Token);
            return this;
        }

        public override string ToString()
        {
            // With an empty delimiter nothing is written between tokens, so only LogicalAND or
            // LogicalOR tokens separate the names.
            return ToString("");
        }

        public string ToStringOR()
        {
            return ToString(delimeterLogicalOR);
        }

        public string ToStringAND()
        {
            return ToString(delimeterLogicalAND);
        }

        public string ToString(string delimeter)
        {
            StringBuilder sb = new StringBuilder();
            // The flag skips the delimiter before the first token only, so the string never starts
            // with a separator.
            bool first = true;
            foreach (LayerGroupToken t in lgt)
            {
                if (!first)
                {
                    if (!string.IsNullOrEmpty(delimeter))
                    {
                        sb.Append(delimeter);
                    }
                }
                else
                {
                    first = false;
                }

                // Example with delimiter " ": the tokens TOP, LogicalOR, BOT produce "TOP", then "
                // ,", then " BOT", giving "TOP , BOT".
                switch (t)
                {
                    case LayerGroupToken.LogicalAND:
                        sb.Append(delimeterLogicalAND);
                        break;
                    case LayerGroupToken.LogicalOR:
                        sb.Append(delimeterLogicalOR);
                        break;
                    default:
                        sb.Append(t.ToString());
                        break;
                }
            }
            return sb.ToString();
        }
    }
}
