/*
 * Builds layer groups for the top and bottom part, signal and solder-mask layers, each from a pair
 * of tokens, then walks the parts on the top part layer and their pins. RefreshList reuses one
 * token builder and clears it between pairs. The two part groups are narrowed to the first part
 * layer they contain. PartSide and PartPin are plain records: a reference designator with its
 * board side, and a pin with its net number, whose name is looked up each time it is read.
 */
using WeldeNor;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace WeldeNorHelper
{
    /// <summary>
    /// Interaction logic for WindowPartPinNetExplorer.xaml
    /// </summary>
    public partial class WindowPartPinNetExplorer : Window
    {
        /// <summary>
        /// All six groups are rebuilt on every call to RefreshList.
        /// </summary>
        ELayerGroup lgPartsTop;
        ELayerGroup lgPartsBot;
        ELayerGroup lgSignalTop;
        ELayerGroup lgSignalBot;
        ELayerGroup lgSolderMaskTop;
        ELayerGroup lgSolderMaskBot;
        List<PartPin> PartPins = new List<PartPin>();


        public WindowPartPinNetExplorer()
        {
            InitializeComponent();
        }

        public void RefreshList()
        {
            PartPins.Clear();
            LayerGroupTokenBuilder lgt = new LayerGroupTokenBuilder();
            // The builder is reused, so it is cleared before each pair; otherwise tokens would
            // pile up and every later AND string would require all of them.
            lgt.Clear();
            lgt.AddRange(new LayerGroupToken[2] { LayerGroupToken.psPART, LayerGroupToken.LAYER_TOP });
            // The group is built from the AND string of the two tokens, then narrowed to its first
            // part layer, or left empty if it has none.
            lgPartsTop = GetFirstPartLayerInLG(new ELayerGroup(lgt.ToStringAND()));//Top Parts
            lgt.Clear();
            lgt.AddRange(new LayerGroupToken[2] { LayerGroupToken.psPART, LayerGroupToken.LAYER_BOTTOM });
            lgPartsBot = GetFirstPartLayerInLG(new ELayerGroup(lgt.ToStringAND()));//Bottom Parts
            lgt.Clear();
            lgt.AddRange(new LayerGroupToken[2] { LayerGroupToken.psSIGNAL, LayerGroupToken.LAYER_TOP });
            lgSignalTop = new ELayerGroup(lgt.ToStringAND());//Top Signal layers
            lgt.Clear();
            lgt.AddRange(new LayerGroupToken[2] { LayerGroupToken.psSIGNAL, LayerGroupToken.LAYER_BOTTOM });
            lgSignalBot = new ELayerGroup(lgt.ToStringAND());//Bottom Signal layers
            lgt.Clear();
            lgt.AddRange(new LayerGroupToken[2] { LayerGroupToken.SOLDER_MASK, LayerGroupToken.LAYER_TOP });
            lgSolderMaskTop = new ELayerGroup(lgt.ToStringAND());//Top Solder Mask layers
            lgt.Clear();
            lgt.AddRange(new LayerGroupToken[2] { LayerGroupToken.SOLDER_MASK, LayerGroupToken.LAYER_BOTTOM });
            lgSolderMaskBot = new ELayerGroup(lgt.ToStringAND());//Bottom Solder Mask layers

            PartPins.Clear();

            // Only the top side is walked; an empty top group skips the loop.
            if (lgPartsTop.Count > 0) {
                var top = GCExtensions.GetParts(GCExtensions.GetFirstLayer(lgPartsTop));
                // The board side comes from the physical layer under the group's first layer.
                BoardSide bs = GCExtensions.GetBoardSide( GCExtensions.GetPhysicalLayer( GCExtensions.GetFirstLayer(lgPartsTop)));
                foreach (var p in top) {
                    // Pins are numbered from 1 up to PackageNumPins inclusive, so a 4-pin package
                    // gives 1, 2, 3 and 4, and a package with 0 pins gives none.
                    for (int i=1;i<=p.PackageNumPins; i++) {
                        PartPin pp = new PartPin(p,bs, i);
                        var pt = p.GetPartPinLocation(i);
                    }
                }
            }
        }

        /// <summary>
        /// Searches the argument for and EDatalayer with type DLTYPE_PARTS then returns the
        /// Layergroup.
        /// </summary>
        /// <param name="lg">source layer group.</param>
        /// <returns>New layergroup with the part found, empty layergroup if no part found</returns>
        private ELayerGroup GetFirstPartLayerInLG(ELayerGroup lg)
        {
            // The group starts empty and is returned unchanged when no layer in it is a part
            // layer.
            ELayerGroup lgrp = new ELayerGroup();
            foreach (EDatalayer dl in GCExtensions.GetLayerGroupEnumerator(lg)) {
                if (GCExtensions.IsPartLayer(dl)) {
                    lgrp = new ELayerGroup(dl.LayerGroupText);
                    // The first part layer found wins; any later ones are ignored.
                    break;
                }
            }
            return lgrp;
        }
    }

    public class PartSide
    {
        public string Refdes;
        public BoardSide Side;
    }

    public class PartPin
    {
        public int Pin;
        public int PinNet;
        public string NetName
        {
            // The name is looked up on every read from PinNet, which defaults to 0.
            get { return GCExtensions.GetNetName(PinNet); }
        }
        public BoardSide Side;

        public string PartRefDes = "";
        /// <summary>
        /// The pin and net numbers default to 0; p and its RefDes must not be null, because RefDes
        /// is trimmed directly.
        /// </summary>
        public PartPin(Part p, BoardSide s, int PinNum = 0, int NetNum = 0)
        {
            PartRefDes = p.RefDes.Trim();
            Pin = PinNum;
            PinNet = NetNum;
            Side = s;
        }

    }


}
