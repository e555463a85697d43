/*
 * A WPF panel that maps check boxes to groups of board layers and shows or hides those groups in
 * the host application through WeldeNor.Gf. SetupLayers builds one DataLayersGroup per layer class
 * and keeps them all in lgs. Top and bottom groups share one check box, and 18 user-assignable LG
 * groups start empty. Box changes flow into UpdateView, which walks every check box and applies
 * its state to the matching groups, consulting cbTop and cbBot for sided pairs. Bulk changes clear
 * bAllowUpdateNow or call SetDoNotUpdateView(true) first so the view is redrawn once at the end.
 * IsGWKLoaded is read before most host calls and rebuilds the groups when the loaded job file path
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WeldeNor;
using static WeldeNor.GCB_PHYSLAYER_SIDE;
using Input = System.Windows.Input;

namespace WeldeNorHelper.Controls
{
    /// <summary>
    /// LayerSwitcherControl.xaml 
    /// </summary>
    public partial class LayerSwitcherControl : UserControl
    {
        /// <summary>
        /// For versioning
        /// </summary>
        private const string strLayerSwitcherVersion = "0.8";
        private const string strAppName = "Layer Switcher";

        /// <summary>
        /// Sided and fixed layer groups that stay null until SetupLayers assigns them.
        /// </summary>
        private DataLayersGroup lgCircuitTop;
        private DataLayersGroup lgCircuitBot;
        private DataLayersGroup lgInner;
        private DataLayersGroup lgSolderMaskTop;
        private DataLayersGroup lgSolderMaskBot;
        private DataLayersGroup lgSolderPasteTop;
        private DataLayersGroup lgSolderPasteBot;
        private DataLayersGroup lgSilkScreenTop;
        private DataLayersGroup lgSilkScreenBot;
        private DataLayersGroup lgOutline;
        /// <summary>
        /// These start as empty parameterless groups so they are never null. SetupLayers replaces
        /// each one with a configured group.
        /// </summary>
        private DataLayersGroup lgPartsTop = new DataLayersGroup();
        private DataLayersGroup lgPartsBot = new DataLayersGroup();
        private DataLayersGroup lgMisc = new DataLayersGroup();
        private DataLayersGroup lgFabrication = new DataLayersGroup();
        private DataLayersGroup lgAssembly = new DataLayersGroup();
        private DataLayersGroup lgDrills = new DataLayersGroup();
        private DataLayersGroup lgUnknown = new DataLayersGroup();
        private DataLayersGroup lgUnassigned = new DataLayersGroup();
        private DataLayersGroup lgFixture = new DataLayersGroup();
        /// <summary>
        /// LG1 to LG18 back the user-assignable check boxes cbLG1 to cbLG18. Their layers are
        /// chosen at run time through LGSet.
        /// </summary>
        private DataLayersGroup lgLG1 = new DataLayersGroup();
        private DataLayersGroup lgLG2 = new DataLayersGroup();
        private DataLayersGroup lgLG3 = new DataLayersGroup();
        private DataLayersGroup lgLG4 = new DataLayersGroup();
        private DataLayersGroup lgLG5 = new DataLayersGroup();
        private DataLayersGroup lgLG6 = new DataLayersGroup();
        private DataLayersGroup lgLG7 = new DataLayersGroup();
        private DataLayersGroup lgLG8 = new DataLayersGroup();
        private DataLayersGroup lgLG9 = new DataLayersGroup();
        private DataLayersGroup lgLG10 = new DataLayersGroup();
        private DataLayersGroup lgLG11 = new DataLayersGroup();
        private DataLayersGroup lgLG12 = new DataLayersGroup();
        private DataLayersGroup lgLG13 = new DataLayersGroup();
        private DataLayersGroup lgLG14 = new DataLayersGroup();
        private DataLayersGroup lgLG15 = new DataLayersGroup();
        private DataLayersGroup lgLG16 = new DataLayersGroup();
        private DataLayersGroup lgLG17 = new DataLayersGroup();
        private DataLayersGroup lgLG18 = new DataLayersGroup();
        /// <summary>
        /// Holds every group built by SetupLayers, in build order. An empty list makes
        /// RefreshLayers call SetupLayers. cb_Checked, SyncWithGCExploreStatus and the LG handlers
        /// all search this list.
        /// </summary>
        private List<DataLayersGroup> lgs = new List<DataLayersGroup>();

        /// <summary>
        /// Path of the job file seen on the last read of IsGWKLoaded while a job was active. It is
        /// null until then and is kept when the job closes.
        /// </summary>
        private string GWKFile { get; set; } = null;
        /// <summary>
        /// This getter has side effects. Besides reporting whether a job is open, it records the
        /// job path on first sight and calls ResetAllPhy when the path differs from the recorded
        /// one. Example: GWKFile holds path A and the host now reports B, so GWKFile becomes B and
        /// all groups are rebuilt.
        /// </summary>
        private bool IsGWKLoaded
        {
            get
            {
                var hasActiveJob = WeldeNor.Gf.HasActiveJob();
                var currentPath = WeldeNor.Gf.GetCurrentGWKFilePath();
                if (hasActiveJob)
                {
                    if (string.IsNullOrEmpty(GWKFile))
                    {
                        GWKFile = currentPath;
                    }
                    else
                    {
                        if (currentPath != GWKFile)
                        {
                            // GWKFile is updated before ResetAllPhy because ChangeAll and
                            // SetupLayers read IsGWKLoaded again. If the old path were still
                            // stored, that nested read would see the same mismatch and reset
                            // again, recursing without end.
                            GWKFile = currentPath;
                            ResetAllPhy();
                        }
                    }
                }
                // The active-job flag is returned whether or not the path changed. With no job the
                // stored path is left untouched, so the next job's path is compared against it.
                return hasActiveJob;
            }
        }

        /// <summary>
        /// Constructor for LayerSwitcherControl
        /// </summary>
        public LayerSwitcherControl()
        {
            InitializeComponent();
            // Read only for the getter's side effect of recording the path of any job already
            // open, so a later path change can be detected.
            var r = IsGWKLoaded;
        }
        /// <summary>
        /// App version
        /// </summary>
        public Version AppVersion
        {
            get
            {
                // A new Version is built from strLayerSwitcherVersion on every read. Version
                // parses "0.8" as major 0, minor 8.
                return new Version(strLayerSwitcherVersion);
            }
        }
        /// <summary>
        /// Hides all switches/tabs
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Event Arguments</param>
        private void btnHideAll_Click(object sender, RoutedEventArgs e)
        {
            HideAll();
        }

        /// <summary>
        /// Unchecks every box, then hides every layer matched by the Any token group. The hide and
        /// redraw are skipped when no job is open or the group is empty.
        /// </summary>
        private void HideAll()
        {
            ChangeAllCheckBoxISChecked(false);
            if (IsGWKLoaded)
            {
                var lg = LayerGroupTokenBuilder.NewLayerGroupAND(LayerGroupToken.Any);

                if (lg.Count > 0)
                {
                    lg.Hide();
                    WeldeNor.Gf.RedisplayAllWindows();
                }
            }


        }

        /// <summary>
        /// Helper for All buttons to check all checkboxes 
        /// </summary>
        /// <param name="isChecked">is checked</param>
        private void ChangeAllCheckBoxISChecked(bool isChecked)
        {
            // Suspends host view updates while every listed box plus cbTop and cbBot is set, then
            // lifts the suspension and redraws all windows once. With no job open the boxes still
            // change but nothing is sent to the host.
            var cbOptions = GetcbOptions();
            if(IsGWKLoaded)WeldeNor.Gf.SetDoNotUpdateView(true);
            foreach (var item in cbOptions)
                    item.IsChecked = isChecked;

            cbTop.IsChecked = isChecked;
            cbBot.IsChecked = isChecked;
            if (IsGWKLoaded)
            {
                WeldeNor.Gf.SetDoNotUpdateView(false);
                WeldeNor.Gf.RedisplayAllWindows();
            }
        }
        /// <summary>
        /// Helper to set all tabs/switches to "edit" or "view"
        /// </summary>
        /// <param name="editStatus">Does this need an explanation..</param>
        private void ChangeAll(WeldeNor.GCB_LAYER_EDIT_STATUS editStatus)
        {
            // If every box is already unchecked, all layers are hidden directly, whatever
            // editStatus is. Otherwise every box is checked unless editStatus is
            // LayerEdit_DoNotShow, and UpdateView applies the result. Example: with DoNotShow and
            // only cbDrills checked, count is one short of the total, so all boxes are cleared and
            // UpdateView hides each group.
            int count = 0;
            var cbOptions = GetcbOptions();
            foreach (var item in cbOptions)
            {
                if (item.IsChecked == false)
                    count++;
            }
            if (count == cbOptions.Count)
            {
                if (IsGWKLoaded)
                {
                    // Hides through the Any group in one call instead of group by group.
                    GCExtensions.Hide(LayerGroupTokenBuilder.NewLayerGroup(LayerGroupToken.Any));
                    WeldeNor.Gf.RedisplayAllWindows();
                }
            }
            else
            {
                // Clearing bAllowUpdateNow makes any UpdateView call during the loop, such as the
                // one in cb_Checked, return at once. The view is then applied a single time after
                // the loop.
                bAllowUpdateNow = false;
                foreach (var item in cbOptions)
                    item.IsChecked = editStatus != WeldeNor.GCB_LAYER_EDIT_STATUS.LayerEdit_DoNotShow;
                bAllowUpdateNow = true;
                UpdateView();
            }
        }
        private List<CheckBox> GetcbOptions()
        {
            // Collects the check boxes that are direct children of stLayers, then stLGLayers1,
            // then stLGLayers2, in that order. Boxes nested deeper or placed elsewhere are not
            // included.
            var cbOptions = stLayers.Children.OfType<CheckBox>().ToList();
            foreach (var cbLG in stLGLayers1.Children.OfType<CheckBox>().ToList())
            {
                cbOptions.Add(cbLG);
            }
            foreach (var cbLG in stLGLayers2.Children.OfType<CheckBox>().ToList())
            {
                cbOptions.Add(cbLG);
            }
            return cbOptions;
        }

        private void btnEditAll_Click(object sender, RoutedEventArgs e)
        {
            ChangeAllCheckBoxISChecked(true);
        }
        /// <summary>
        /// UpdateView
        /// </summary>
        private bool bAllowUpdateNow = true;
        /// <summary>
        /// Does nothing while bAllowUpdateNow is false or no job is open. Otherwise it suspends
        /// host redraws, applies each box's state to its groups by box name, and then redraws the
        /// graphics and data windows once.
        /// </summary>
        private void UpdateView()
        {
            if (bAllowUpdateNow)
            {
                if (IsGWKLoaded)
                {
                    WeldeNor.Gf.SetDoNotUpdateView(true);
                    foreach (var item in GetcbOptions())
                    {
                        // Dispatch is by the box's Name string. A box renamed without a matching
                        // case here leaves its groups unaffected, and names with no case are
                        // ignored.
                        switch (item.Name)
                        {
                            case "cbDrills":
                                SetView(cbDrills, lgDrills);
                                break;
                            // Sided classes set both groups from one box. SetTopBotView also
                            // requires cbTop or cbBot to be checked for the matching side.
                            case "cbParts":
                                SetTopBotView(cbParts, lgPartsTop, true);
                                SetTopBotView(cbParts, lgPartsBot, false);
                                break;
                            case "cbCircuit":
                                SetTopBotView(cbCircuit, lgCircuitTop, true);
                                SetTopBotView(cbCircuit, lgCircuitBot, false);
                                break;
                            case "cbInner":
                                SetView(cbInner, lgInner);
                                break;
                            case "cbSolderMask":
                                SetTopBotView(cbSolderMask, lgSolderMaskTop, true);
                                SetTopBotView(cbSolderMask, lgSolderMaskBot, false);
                                break;
                            case "cbSolderPaste":
                                SetTopBotView(cbSolderPaste, lgSolderPasteTop, true);
                                SetTopBotView(cbSolderPaste, lgSolderPasteBot, false);
                                break;
                            case "cbSilkScreen":
                                SetTopBotView(cbSilkScreen, lgSilkScreenTop, true);
                                SetTopBotView(cbSilkScreen, lgSilkScreenBot, false);
                                break;
                            case "cbOutline":
                                SetView(cbOutline, lgOutline);
                                break;
                            case "cbMisc":
                                SetView(cbMisc, lgMisc);
                                break;
                            case "cbAssbly":
                                SetView(cbAssbly, lgAssembly);
                                break;
                            case "cbFab":
                                SetView(cbFab, lgFabrication);
                                break;
                            case "cbUnknown":
                                SetView(cbUnknown, lgUnknown);
                                break;
                            case "cbUnassigned":
                                SetView(cbUnassigned, lgUnassigned);
                                break;
                            case "cbFixture":
                                SetView(cbFixture, lgFixture);
                                break;
                            case "cbLG1":
                                SetView(cbLG1, lgLG1);
                                break;
                            case "cbLG2":
                                SetView(cbLG2, lgLG2);
                                break;
                            case "cbLG3":
                                SetView(cbLG3, lgLG3);
                                break;
                            case "cbLG4":
                                SetView(cbLG4, lgLG4);
                                break;
                            case "cbLG5":
                                SetView(cbLG5, lgLG5);
                                break;
                            case "cbLG6":
                                SetView(cbLG6, lgLG6);
                                break;
                            case "cbLG7":
                                SetView(cbLG7, lgLG7);
                                break;
                            case "cbLG8":
                                SetView(cbLG8, lgLG8);
                                break;
                            case "cbLG9":
                                SetView(cbLG9, lgLG9);
                                break;
                            case "cbLG10":
                                SetView(cbLG10, lgLG10);
                                break;
                            case "cbLG11":
                                SetView(cbLG11, lgLG11);
                                break;
                            case "cbLG12":
                                SetView(cbLG12, lgLG12);
                                break;
                            case "cbLG13":
                                SetView(cbLG13, lgLG13);
                                break;
                            case "cbLG14":
                                SetView(cbLG14, lgLG14);
                                break;
                            case "cbLG15":
                                SetView(cbLG15, lgLG15);
                                break;
                            case "cbLG16":
                                SetView(cbLG16, lgLG16);
                                break;
                            case "cbLG17":
                                SetView(cbLG17, lgLG17);
                                break;
                            case "cbLG18":
                                SetView(cbLG18, lgLG18);
                                break;
                        }
                    }
                    // Lifts the suspension set at the start and redraws the graphics and data
                    // windows. ChangeAllCheckBoxISChecked uses RedisplayAllWindows instead.
                    WeldeNor.Gf.SetDoNotUpdateView(false);
                    WeldeNor.Gf.RedisplayGraphicsWindow();
                    WeldeNor.Gf.RedisplayAllDataWindows();

                }
            }
        }
        /// <summary>
        /// Shows or hides one side of a sided class. Example: cbCircuit checked, cbTop checked and
        /// cbBot clear makes the top group follow cbCircuit through SetView, while the bottom group
        /// is hidden even though cbCircuit is checked. A null IsChecked on the side box counts as
        /// unchecked.
        /// </summary>
        private void SetTopBotView(CheckBox cb, DataLayersGroup lg, bool isTop)
        {
            if (IsGWKLoaded)
            {
                if ((isTop ? cbTop.IsChecked : cbBot.IsChecked) == true)
                {
                    SetView(cb, lg);
                }
                else
                    lg.Hide();
            }

        }
        /// <summary>
        /// Helper to set view
        /// </summary>
        /// <param name="cb">CheckBox</param>
        /// <param name="lg">LayerGroup</param>
        private static void SetView(CheckBox cb, DataLayersGroup lg)
        {
            // A null group is skipped. An IsChecked of null or false hides the group, and only
            // true shows it.
            if (lg != null)
            {
                if (cb.IsChecked == true)
                {
                    lg.Visible();
                }
                else
                    lg.Hide();
            }
        }
        /// <summary>
        /// Setup LG layers
        /// </summary>
        private void SetupLayers()
        {
            // Rebuilds every group from scratch, so layers assigned to LG groups through LGSet are
            // dropped from the groups. The list is cleared first so repeated calls do not add
            // duplicates.
            lgs.Clear();
            // Each group is built from a layer query, the check box that controls it, the physical
            // side read by SyncWithGCExploreStatus, and a layer type.
            lgCircuitTop = new DataLayersGroup(LayerGroupTokenBuilder.NewLayerGroupAND(LayerGroupToken.GCB_RULE_AREA, LayerGroupToken.GCB_LAYER_TOP),
                           cbCircuit, WeldeNor.GCB_PHYSLAYER_SIDE.PHYSLAYER_SIDE_TOP, WeldeNor.GCB_LAYER_TYPE.GCB_SIGNAL_LAYER);
            lgs.Add(lgCircuitTop);

            // Top and bottom groups of a class share one check box. The side decides which of
            // cbTop or cbBot gates the group in SetTopBotView.
            lgCircuitBot = new DataLayersGroup(LayerGroupTokenBuilder.NewLayerGroupAND(LayerGroupToken.GCB_RULE_AREA, LayerGroupToken.GCB_LAYER_BOTTOM),
                                           cbCircuit, WeldeNor.GCB_PHYSLAYER_SIDE.PHYSLAYER_SIDE_BOTTOM, WeldeNor.GCB_LAYER_TYPE.GCB_SIGNAL_LAYER);
            lgs.Add(lgCircuitBot);

            lgInner = new DataLayersGroup(LayerGroupTokenBuilder.NewLayerGroupOR(LayerGroupToken.GCB_LAYER_INTERNAL),
                                          cbInner, WeldeNor.GCB_PHYSLAYER_SIDE.PHYSLAYER_SIDE_INNER, WeldeNor.GCB_LAYER_TYPE.GCB_SIGNAL_LAYER);
            lgs.Add(lgInner);

            lgSolderMaskTop = new DataLayersGroup(LayerGroupTokenBuilder.NewLayerGroupAND(LayerGroupToken.GCB_RULE_SOLDER_MASK, LayerGroupToken.GCB_LAYER_TOP),
                                                  cbSolderMask, WeldeNor.GCB_PHYSLAYER_SIDE.PHYSLAYER_SIDE_TOP, WeldeNor.GCB_LAYER_TYPE.GCB_SIGNAL_LAYER);
            lgs.Add(lgSolderMaskTop);

            lgSolderMaskBot = new DataLayersGroup(LayerGroupTokenBuilder.NewLayerGroupAND(LayerGroupToken.GCB_RULE_SOLDER_MASK, LayerGroupToken.GCB_LAYER_BOTTOM),
                                                  cbSolderMask, WeldeNor.GCB_PHYSLAYER_SIDE.PHYSLAYER_SIDE_BOTTOM, WeldeNor.GCB_LAYER_TYPE.GCB_SIGNAL_LAYER);
            lgs.Add(lgSolderMaskBot);

            lgSolderPasteTop = new DataLayersGroup(LayerGroupTokenBuilder.NewLayerGroupAND(LayerGroupToken.GCB_RULE_PASTE_MASK, LayerGroupToken.GCB_LAYER_TOP),
                                                   cbSolderPaste, WeldeNor.GCB_PHYSLAYER_SIDE.PHYSLAYER_SIDE_TOP, WeldeNor.GCB_LAYER_TYPE.GCB_SIGNAL_LAYER);

            lgs.Add(lgSolderPasteTop);
            lgSolderPasteBot = new DataLayersGroup(LayerGroupTokenBuilder.NewLayerGroupAND(LayerGroupToken.GCB_RULE_PASTE_MASK, LayerGroupToken.GCB_LAYER_BOTTOM),
                                                   cbSolderPaste, WeldeNor.GCB_PHYSLAYER_SIDE.PHYSLAYER_SIDE_BOTTOM, WeldeNor.GCB_LAYER_TYPE.GCB_SIGNAL_LAYER);
            lgs.Add(lgSolderPasteBot);

            lgSilkScreenTop = new DataLayersGroup(LayerGroupTokenBuilder.NewLayerGroupAND(LayerGroupToken.GCB_RULE_SILKSCREEN, LayerGroupToken.GCB_LAYER_TOP),
                                                  cbSilkScreen, WeldeNor.GCB_PHYSLAYER_SIDE.PHYSLAYER_SIDE_TOP, WeldeNor.GCB_LAYER_TYPE.GCB_SIGNAL_LAYER);
            lgs.Add(lgSilkScreenTop);
            lgSilkScreenBot = new DataLayersGroup(LayerGroupTokenBuilder.NewLayerGroupAND(LayerGroupToken.GCB_RULE_SILKSCREEN, LayerGroupToken.GCB_LAYER_BOTTOM),
                                                  cbSilkScreen, WeldeNor.GCB_PHYSLAYER_SIDE.PHYSLAYER_SIDE_BOTTOM, WeldeNor.GCB_LAYER_TYPE.GCB_SIGNAL_LAYER);
            lgs.Add(lgSilkScreenBot);

            lgPartsTop = new DataLayersGroup(LayerGroupTokenBuilder.NewLayerGroupAND(LayerGroupToken.GCB_RULE_PARTS_CONSTRAINT, LayerGroupToken.GCB_LAYER_TOP),
                                          cbParts, WeldeNor.GCB_PHYSLAYER_SIDE.PHYSLAYER_SIDE_TOP, WeldeNor.GCB_LAYER_TYPE.GCB_SIGNAL_LAYER);
            // Both parts groups get BomLayersDefaultView right after construction, before being
            // listed. No other group does.
            lgPartsTop.BomLayersDefaultView();
            lgs.Add(lgPartsTop);

            lgPartsBot = new DataLayersGroup(LayerGroupTokenBuilder.NewLayerGroupAND(LayerGroupToken.GCB_RULE_PARTS_CONSTRAINT, LayerGroupToken.GCB_LAYER_BOTTOM),
                                             cbParts, WeldeNor.GCB_PHYSLAYER_SIDE.PHYSLAYER_SIDE_BOTTOM, WeldeNor.GCB_LAYER_TYPE.GCB_SIGNAL_LAYER);
            lgPartsBot.BomLayersDefaultView();
            lgs.Add(lgPartsBot);

            // Groups that are not top or bottom specific use PHYSLAYER_SIDE_CULL.
            // SyncWithGCExploreStatus always counts such a group as in use when its box is
            // checked.
            lgOutline = new DataLayersGroup(LayerGroupTokenBuilder.NewLayerGroupAND(LayerGroupToken.GCB_RULE_OUTLINE),
                                            cbOutline, WeldeNor.GCB_PHYSLAYER_SIDE.PHYSLAYER_SIDE_CULL, WeldeNor.GCB_LAYER_TYPE.GCB_SIGNAL_LAYER);
            lgs.Add(lgOutline);

            // The drill group is the only fixed group given the drill layer type and an explicit
            // false final argument.
            lgDrills = new DataLayersGroup(LayerGroupTokenBuilder.NewLayerGroupOR(LayerGroupToken.GCB_RULE_HOLE),
                                           cbDrills, WeldeNor.GCB_PHYSLAYER_SIDE.PHYSLAYER_SIDE_CULL, WeldeNor.GCB_LAYER_TYPE.GCB_DRILL_LAYER, false);
            lgs.Add(lgDrills);
            lgMisc = new DataLayersGroup(LayerGroupTokenBuilder.NewLayerGroupAND(LayerGroupToken.GCB_RULE_MISC_NOTES),
                                         cbMisc, WeldeNor.GCB_PHYSLAYER_SIDE.PHYSLAYER_SIDE_CULL, WeldeNor.GCB_LAYER_TYPE.GCB_SIGNAL_LAYER);
            lgs.Add(lgMisc);

            lgFabrication = new DataLayersGroup(LayerGroupTokenBuilder.NewLayerGroupAND(LayerGroupToken.GCB_RULE_FAB_TOP),
                                                cbFab, WeldeNor.GCB_PHYSLAYER_SIDE.PHYSLAYER_SIDE_CULL, WeldeNor.GCB_LAYER_TYPE.GCB_SIGNAL_LAYER);
            lgs.Add(lgFabrication);

            lgAssembly = new DataLayersGroup(LayerGroupTokenBuilder.NewLayerGroupAND(LayerGroupToken.GCB_RULE_ASSEMBLY_TOP),
                                            cbAssbly, WeldeNor.GCB_PHYSLAYER_SIDE.PHYSLAYER_SIDE_CULL, WeldeNor.GCB_LAYER_TYPE.GCB_SIGNAL_LAYER);

            lgs.Add(lgAssembly);

            lgUnknown = new DataLayersGroup(LayerGroupTokenBuilder.NewLayerGroupAND(LayerGroupToken.GCB_RULE_UNDEF1),
                                            cbUnknown, WeldeNor.GCB_PHYSLAYER_SIDE.PHYSLAYER_SIDE_CULL, WeldeNor.GCB_LAYER_TYPE.GCB_SIGNAL_LAYER);
            lgs.Add(lgUnknown);

            // Unlike the token-based groups, this one is built from the layer pattern "U.*" and
            // uses the graphic layer type.
            lgUnassigned = new DataLayersGroup(new ELayerGroup("U.*"), cbUnassigned, WeldeNor.GCB_PHYSLAYER_SIDE.PHYSLAYER_SIDE_CULL, WeldeNor.GCB_LAYER_TYPE.GCB_GRAPHIC_LAYER);
            lgs.Add(lgUnassigned);

            lgFixture = new DataLayersGroup(LayerGroupTokenBuilder.NewLayerGroupAND(LayerGroupToken.GCB_RULE_SCORING),
                                            cbFixture, WeldeNor.GCB_PHYSLAYER_SIDE.PHYSLAYER_SIDE_CULL, WeldeNor.GCB_LAYER_TYPE.GCB_SIGNAL_LAYER);


            lgs.Add(lgFixture);

            // Each LG group starts with an empty layer group, CULL side and undefined type, and
            // passes true as its last argument. Its IsValidChangedEvent relabels the matching
            // check box.
            lgLG1 = new DataLayersGroup(new ELayerGroup(),
                                        cbLG1, PHYSLAYER_SIDE_CULL, GCB_LAYER_TYPE.GCB_UNDEFINED, true);
            lgLG1.IsValidChangedEvent += LgLG_IsValidChangedEvent;
            lgs.Add(lgLG1);

            lgLG2 = new DataLayersGroup(new ELayerGroup(),
                                        cbLG2, PHYSLAYER_SIDE_CULL, GCB_LAYER_TYPE.GCB_UNDEFINED, true);
            lgLG2.IsValidChangedEvent += LgLG_IsValidChangedEvent;
            lgs.Add(lgLG2);

            lgLG3 = new DataLayersGroup(new ELayerGroup(),
                                        cbLG3, PHYSLAYER_SIDE_CULL, GCB_LAYER_TYPE.GCB_UNDEFINED, true);
            lgLG3.IsValidChangedEvent += LgLG_IsValidChangedEvent;
            lgs.Add(lgLG3);

            lgLG4 = new DataLayersGroup(new ELayerGroup(),
                                        cbLG4, PHYSLAYER_SIDE_CULL, GCB_LAYER_TYPE.GCB_UNDEFINED, true);
            lgLG4.IsValidChangedEvent += LgLG_IsValidChangedEvent;
            lgs.Add(lgLG4);

            lgLG5 = new DataLayersGroup(new ELayerGroup(),
                                        cbLG5, PHYSLAYER_SIDE_CULL, GCB_LAYER_TYPE.GCB_UNDEFINED, true);
            lgLG5.IsValidChangedEvent += LgLG_IsValidChangedEvent;
            lgs.Add(lgLG5);

            lgLG6 = new DataLayersGroup(new ELayerGroup(),
                                        cbLG6, PHYSLAYER_SIDE_CULL, GCB_LAYER_TYPE.GCB_UNDEFINED, true);
            lgLG6.IsValidChangedEvent += LgLG_IsValidChangedEvent;
            lgs.Add(lgLG6);

            lgLG7 = new DataLayersGroup(new ELayerGroup(),
                                        cbLG7, PHYSLAYER_SIDE_CULL, GCB_LAYER_TYPE.GCB_UNDEFINED, true);
            lgLG7.IsValidChangedEvent += LgLG_IsValidChangedEvent;
            lgs.Add(lgLG7);

            lgLG8 = new DataLayersGroup(new ELayerGroup(),
                                        cbLG8, PHYSLAYER_SIDE_CULL, GCB_LAYER_TYPE.GCB_UNDEFINED, true);
            lgLG8.IsValidChangedEvent += LgLG_IsValidChangedEvent;
            lgs.Add(lgLG8);

            lgLG9 = new DataLayersGroup(new ELayerGroup(),
                                        cbLG9, PHYSLAYER_SIDE_CULL, GCB_LAYER_TYPE.GCB_UNDEFINED, true);
            lgLG9.IsValidChangedEvent += LgLG_IsValidChangedEvent;
            lgs.Add(lgLG9);

            lgLG10 = new DataLayersGroup(new ELayerGroup(),
                                        cbLG10, PHYSLAYER_SIDE_CULL, GCB_LAYER_TYPE.GCB_UNDEFINED, true);
            lgLG10.IsValidChangedEvent += LgLG_IsValidChangedEvent;
            lgs.Add(lgLG10);

            lgLG11 = new DataLayersGroup(new ELayerGroup(),
                                        cbLG11, PHYSLAYER_SIDE_CULL, GCB_LAYER_TYPE.GCB_UNDEFINED, true);
            lgLG11.IsValidChangedEvent += LgLG_IsValidChangedEvent;
            lgs.Add(lgLG11);

            lgLG12 = new DataLayersGroup(new ELayerGroup(),
                                        cbLG12, PHYSLAYER_SIDE_CULL, GCB_LAYER_TYPE.GCB_UNDEFINED, true);
            lgLG12.IsValidChangedEvent += LgLG_IsValidChangedEvent;
            lgs.Add(lgLG12);

            lgLG13 = new DataLayersGroup(new ELayerGroup(),
                                        cbLG13, PHYSLAYER_SIDE_CULL, GCB_LAYER_TYPE.GCB_UNDEFINED, true);
            lgLG13.IsValidChangedEvent += LgLG_IsValidChangedEvent;
            lgs.Add(lgLG13);

            lgLG14 = new DataLayersGroup(new ELayerGroup(),
                                        cbLG14, PHYSLAYER_SIDE_CULL, GCB_LAYER_TYPE.GCB_UNDEFINED, true);
            lgLG14.IsValidChangedEvent += LgLG_IsValidChangedEvent;
            lgs.Add(lgLG14);

            lgLG15 = new DataLayersGroup(new ELayerGroup(),
                                        cbLG15, PHYSLAYER_SIDE_CULL, GCB_LAYER_TYPE.GCB_UNDEFINED, true);
            lgLG15.IsValidChangedEvent += LgLG_IsValidChangedEvent;
            lgs.Add(lgLG15);

            lgLG16 = new DataLayersGroup(new ELayerGroup(),
                                        cbLG16, PHYSLAYER_SIDE_CULL, GCB_LAYER_TYPE.GCB_UNDEFINED, true);
            lgLG16.IsValidChangedEvent += LgLG_IsValidChangedEvent;
            lgs.Add(lgLG16);

            lgLG17 = new DataLayersGroup(new ELayerGroup(),
                                        cbLG17, PHYSLAYER_SIDE_CULL, GCB_LAYER_TYPE.GCB_UNDEFINED, true);
            lgLG17.IsValidChangedEvent += LgLG_IsValidChangedEvent;
            lgs.Add(lgLG17);

            lgLG18 = new DataLayersGroup(new ELayerGroup(),
                                        cbLG18, PHYSLAYER_SIDE_CULL, GCB_LAYER_TYPE.GCB_UNDEFINED, true);
            lgLG18.IsValidChangedEvent += LgLG_IsValidChangedEvent;
            lgs.Add(lgLG18);
            // Button states are synced with the host once all groups exist.
            UpdateBtnStatus();
        }

        /// <summary>
        /// Updates an LG box when its group becomes valid. An empty group name restores the default
        /// caption and unchecks the box, while a non-empty name becomes caption and tooltip and
        /// checks it. An invalid group leaves the box as it is. A sender that is not a
        /// DataLayersGroup, or whose UIElement is not a CheckBox, is ignored.
        /// </summary>
        private void LgLG_IsValidChangedEvent(object sender, EventArgs e)
        {
            var dlg = sender as DataLayersGroup;
            if (dlg != null)
            {
                var cb = dlg.UIElement as CheckBox;
                if (cb != null)
                {
                    string content = "";
                    if (dlg.IsValid)
                    {
                        content = dlg.DataLayerGroupName;
                        if (string.IsNullOrEmpty(content))
                        {
                            LGResetCheckBoxContent(cb);
                        }
                        else
                        {
                            LGSetCheckBoxContent(cb, content);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Helper to tell whether a checkbox is one of the LG checkboxes
        /// </summary>
        /// <param name="cb">cb</param>
        /// <returns>true if {lg1...18}</returns>
        private bool IsLGCheckBox(CheckBox cb)
        {
            // Case-insensitive prefix test, so "cbLG7" and "CBLG7" both match.
            return cb.Name.ToLower().StartsWith("cblg");
        }
        /// <summary>
        /// RefreshLayers 
        /// </summary>
        /// <param name="force">force </param>
        private void RefreshLayers(bool force = false)
        {
            // Does nothing without a job, and builds the groups instead of refreshing them if none
            // exist yet. Otherwise only groups reporting IsInUse are refreshed: all of them when
            // force is set, or only those whose check box is checked when it is not.
            if (IsGWKLoaded)
            {
                if (lgs.Count > 0)
                {
                    foreach (var item in lgs)
                    {
                        if (item.IsInUse)
                        {
                            if (force)
                            {
                                item.Refresh(force, true);
                            }
                            else
                            {
                                // Without force, a group whose UIElement is missing or is not a
                                // CheckBox is skipped.
                                if (item.UIElement is CheckBox cb)
                                {
                                    if (cb.IsChecked == true)
                                    {
                                        item.Refresh(false, true);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                    SetupLayers();
            }
        }
        /// <summary>
        /// Updates status of buttons, helper method
        /// </summary>
        private void UpdateBtnStatus()
        {
            try
            {
                // btnView is on only for the normal draw style, btnSolderMaskView follows
                // GCBNegLayersBlack, and btnViewBotSide follows bottom-side view. Any exception is
                // swallowed, leaving the buttons not yet set at their previous status.
                btnView.Status = WeldeNor.Gf.GCBDrawStyle == WeldeNor.GCB_DRAW_STYLE.GCB_DRAW_NORMAL;
                btnSolderMaskView.Status = WeldeNor.Gf.GCBNegLayersBlack;
                btnViewBotSide.Status = WeldeNor.Gf.IsBottomSideView();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Event for Check event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void cb_Checked(object sender, RoutedEventArgs e)
        {
            // Marking the routed event handled stops it from bubbling to parent elements.
            e.Handled = true;
            bool isCtrlDown = System.Windows.Input.Keyboard.IsKeyDown(Input.Key.LeftCtrl);
            // Keyboard.IsKeyDown reads the live key state, so the test reflects Left Ctrl at the
            // moment the event is handled, not at the moment of the click. Only Left Ctrl is
            // checked; Right Ctrl does not trigger EditAll.
            var cb = sender as CheckBox;
            // Only a box that is now checked refreshes its groups. A sided class matches two
            // groups in lgs, so both are refreshed, each after EditAll when Left Ctrl is down.
            if (cb.IsChecked == true)
            {
                foreach (var item in lgs)
                {
                    if (item.UIElement != null)
                        if ((item.UIElement as CheckBox).Name == cb.Name)
                        {
                            if (IsGWKLoaded)
                            {
                                if (isCtrlDown)
                                {
                                    item.EditAll();
                                }
                                item.Refresh(false, false);
                            }
                        }
                }
            }
            // Runs whether or not the box is checked, so a cleared box also has its groups hidden
            // here.
            UpdateView();
        }
        /// <summary>
        /// Close button event on right
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Only marks the event handled; nothing else happens.
            e.Handled = true;
        }

        /// <summary>
        /// Setup phy names when window loaded
        /// </summary>
        /// <param name="sender">parameter not used</param>
        /// <param name="e">parameter not used</param>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // Groups must exist before ChangeAll, whose UpdateView path uses them. Either branch
            // of ChangeAll ends with the mapped layers hidden when a job is open.
            SetupLayers();
            ChangeAll(WeldeNor.GCB_LAYER_EDIT_STATUS.LayerEdit_DoNotShow);
        }
        /// <summary>
        /// Change view event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void cbBotView_Checked(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Same steps as btnViewBotSide_Click_1: the host switches to bottom-side view, then
            // btnViewBotSide takes its status from the host.
            WeldeNor.Gf.ViewBottomSide();
            UpdateBtnStatus();
        }
        /// <summary>
        /// Change view event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void btnViewBotSide_Click_1(object sender, RoutedEventArgs e)
        {
            // Asks the host for bottom-side view and then reads the state back, so the button
            // shows what the host reports rather than assuming a toggle.
            e.Handled = true;
            WeldeNor.Gf.ViewBottomSide();
            UpdateBtnStatus();
        }
        /// <summary>
        /// LG Set event
        /// </summary>
        /// <param name="cb">checkbox</param>
        /// <param name="dlg">data layer group</param>
        private void LGSet(CheckBox cb, DataLayersGroup dlg)
        {
            // get layer tokens for allowed layers
            ELayerGroup lgNew = LayerGroupTokenBuilder.NewLayerGroupEditable();

            // pop up dialog to allow user to select new settings
            if (lgNew.SetFromUserLayerPickDialog("Select Layer"))
            {
                // The pattern test also rejects a null dlg.
                if (dlg is DataLayersGroup dlgtemp)
                {
                    // Set reconfigures the existing group in place, so it stays in lgs. It uses
                    // the picked layers with the same CULL side, undefined type and true flag as
                    // at setup, and the box is then checked.
                    dlgtemp.Set(lgNew, cb, PHYSLAYER_SIDE_CULL, GCB_LAYER_TYPE.GCB_UNDEFINED, true);
                    cb.IsChecked = true;
                }
            }
        }
        /// <summary>
        /// Mouse click right button up Event for LG Layers 1 - 18
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void cbLG_MouseRightButtonUp(object sender, Input.MouseButtonEventArgs e)
        {
            // Marking the event handled keeps the bubbling right-button event from reaching
            // ancestors, such as a control-level right-click handler.
            e.Handled = true;
            CheckBox cb = sender as CheckBox;
            // Only Left Shift is read. Shift plus right-click resets the group and its caption,
            // while a plain right-click opens the layer pick dialog.
            bool isShiftDown = System.Windows.Input.Keyboard.IsKeyDown(Input.Key.LeftShift);
            if (cb != null)
            {
                // A clicked box is matched by Name against the UIElement of each group that allows
                // reconfiguration.
                foreach (var item in lgs.Where(c => c.CanReConfigure))
                {
                    if (item.UIElement != null && cb.Name == item.UIElement.Name)
                    {
                        if (isShiftDown)
                        {
                            // The group is reset and its box then reads "LG n" and is unchecked.
                            item.Reset();
                            LGResetCheckBoxContent(cb);
                        }
                        else
                            LGSet(cb, item);
                    }
                }

            }
        }
        /// <summary>
        /// Event for View Solder Mask
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void btnSolderMaskView_Click(object sender, RoutedEventArgs e)
        {
            // Toggles whether negative layers are drawn black, then updates the button and redraws
            // the graphics window.
            WeldeNor.Gf.GCBNegLayersBlack = !WeldeNor.Gf.GCBNegLayersBlack;
            UpdateBtnStatus();
            WeldeNor.Gf.UpdateGraphicsWindow();
        }
        /// <summary>
        /// Event handler for Switch button .. 
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void btnSwitch_Click(object sender, RoutedEventArgs e)
        {
            // First saves the edit status for the side shown before the swap, without a message.
            // It then swaps cbTop and cbBot with UpdateView suppressed, so the view is applied
            // once. Example: top checked and bottom clear becomes top clear and bottom checked,
            // hiding top groups and showing bottom ones for checked classes. Negating a null
            // IsChecked gives null, which SetTopBotView treats as unchecked.
            bAllowUpdateNow = false;
            SyncWithGCExploreStatus(true);
            cbTop.IsChecked = !cbTop.IsChecked;
            cbBot.IsChecked = !cbBot.IsChecked;
            bAllowUpdateNow = true;
            UpdateView();
        }
        /// <summary>
        /// Event handler for DrawStyle button.. 
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Toggles between filled and unfilled drawing. The four normal and thin styles go to
            // no-fill, while the two no-fill styles and any other value go to normal.
            switch (WeldeNor.Gf.GCBDrawStyle)
            {
                case WeldeNor.GCB_DRAW_STYLE.GCB_DRAW_NORMAL:
                case WeldeNor.GCB_DRAW_STYLE.GCB_DRAW_THIN:
                case WeldeNor.GCB_DRAW_STYLE.GCB_DRAW_NORMAL_NO_CUTOUT_PLANES:
                case WeldeNor.GCB_DRAW_STYLE.GCB_DRAW_THIN_NO_CUTOUT_PLANES:
                    WeldeNor.Gf.GCBDrawStyle = WeldeNor.GCB_DRAW_STYLE.GCB_DRAW_NO_FILL;
                    break;
                case WeldeNor.GCB_DRAW_STYLE.GCB_DRAW_NO_FILL:
                case WeldeNor.GCB_DRAW_STYLE.GCB_DRAW_NO_FILL_NO_NETS:
                    WeldeNor.Gf.GCBDrawStyle = WeldeNor.GCB_DRAW_STYLE.GCB_DRAW_NORMAL;
                    break;
                default:
                    WeldeNor.Gf.GCBDrawStyle = WeldeNor.GCB_DRAW_STYLE.GCB_DRAW_NORMAL;
                    break;
            }
            UpdateBtnStatus();
        }
        /// <summary>
        /// Got focus event, not used
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">Not used</param>
        private void UserControl_GotFocus(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Got mouse capture event, not used
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">Not used</param>
        private void UserControl_GotMouseCapture(object sender, Input.MouseEventArgs e)
        {
        }

        private void UserControl_IsMouseCapturedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }
        /// <summary>
        /// Mouse enter event
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void UserControl_MouseEnter(object sender, Input.MouseEventArgs e)
        {
            // Entering the control rechecks the job. With a job open the grid is enabled, and the
            // getter may already have rebuilt groups after a file change. Without one the grid is
            // disabled and the groups are reset. RefreshLayers then builds groups on first use or
            // refreshes the checked ones.
            if (IsGWKLoaded)
            {
                this.grid.IsEnabled = true;
            }
            else
            {
                this.grid.IsEnabled = false;
                ResetAllPhy();
            }
            RefreshLayers();
        }
        /// <summary>
        /// Mouse leave event
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void UserControl_MouseLeave(object sender, Input.MouseEventArgs e)
        {
        }
        /// <summary>
        /// Event handler for Right Mouse up event "anywhere".. will pop up a menu
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void UserControl_MouseRightButtonUp(object sender, Input.MouseButtonEventArgs e)
        {
            e.Handled = true;
            ActivateMenu(sender);
        }

        private void ActivateMenu(object sender)
        {
            // FindResource searches this control and its ancestors for cmMenu. The menu opens
            // placed against the sender.
            ContextMenu cm = FindResource("cmMenu") as ContextMenu;
            cm.PlacementTarget = sender as UIElement;
            cm.IsOpen = true;
        }
        /// <summary>
        /// Saves the current edit status of the layer groups that are shown
        /// </summary>
        /// <param name="Quiet">true to skip the completion message</param>
        private void SyncWithGCExploreStatus(bool Quiet = false)
        {
            // For each group whose box is checked, stores its current edit status when the group's
            // side is in view. Top groups need cbTop, bottom groups need cbBot, and CULL and INNER
            // groups always qualify. Example: cbParts and cbTop checked with cbBot clear saves
            // lgPartsTop but not lgPartsBot. With no groups nothing runs and no message shows.
            if (lgs.Count > 0)
            {
                foreach (var item in lgs)
                {
                    if (item.UIElement is CheckBox cb)
                    {
                        var bInuse = false;
                        if (cb.IsChecked == true)
                        {
                            if (cbTop.IsChecked == true && item.PhySide == PHYSLAYER_SIDE_TOP) bInuse = true;
                            if (cbBot.IsChecked == true && item.PhySide == PHYSLAYER_SIDE_BOTTOM) bInuse = true;
                            if (item.PhySide == PHYSLAYER_SIDE_CULL) bInuse = true;
                            if (item.PhySide == PHYSLAYER_SIDE_INNER) bInuse = true;
                            if (bInuse) item.UpdateSavedEditStatus();
                        }
                    }
                }
                if (!Quiet) MessageBox.Show("LayerStatus Sync Completed");
            }
        }
        /// <summary>
        /// Mouse click right button up for Reset
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void mnuReset_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Menu actions run only while the grid is enabled, which UserControl_MouseEnter ties
            // to a job being open.
            if (this.grid.IsEnabled) ResetAllPhy();
        }
        /// <summary>
        /// Clears boxes and hides layers using the current groups first, then builds fresh groups.
        /// </summary>
        private void ResetAllPhy()
        {
            ChangeAll(WeldeNor.GCB_LAYER_EDIT_STATUS.LayerEdit_DoNotShow);
            SetupLayers();
        }
        /// <summary>
        /// Mouse click right button up for Follow GCExplorer
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void mnuFollowGCExplorer_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.grid.IsEnabled) SyncWithGCExploreStatus();
        }
        /// <summary>
        /// Mouse click right button up for Mnu Reset LG
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void mnuResetLG_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            mnuResetLG();
        }

        private void mnuResetLG()
        {
            // Only groups that allow reconfiguration and whose box name contains "cblg" in any
            // case are reset. The caption is restored before the group is reset.
            foreach (var item in lgs.Where(c => c.CanReConfigure))
            {
                if (item.UIElement != null && item.CanReConfigure && item.UIElement.Name.ToLower().Contains("cblg"))
                {
                    LGResetCheckBoxContent(item.UIElement as CheckBox);
                    item.Reset();
                }
            }
        }
        private static void LGResetCheckBoxContent(CheckBox cb)
        {
            if (cb != null)
            {
                // The default caption comes from the box name. Example: "cbLG12" lowercases to
                // "cblg12", loses "cblg", and becomes "LG 12". The tooltip is cleared and the box
                // unchecked.
                var lgtext = cb.Name.ToLower();
                cb.ToolTip = "";
                cb.Content = "LG " + lgtext.Replace("cblg", "").ToUpper();
                cb.IsChecked = false;
            }
        }
        private static void LGSetCheckBoxContent(CheckBox cb, string content)
        {
            if (cb != null)
            {
                // The group name becomes both caption and tooltip, and the box is checked.
                cb.ToolTip = content;
                cb.Content = content;
                cb.IsChecked = true;
            }
        }
        /// <summary>
        /// Mouse click right button up for Mnu About
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void mnuAbout_Click(object sender, RoutedEventArgs e)
        {
            // Shows the version from AppVersion, for example "Layer Switcher v 0.8".
            MessageBox.Show("Layer Switcher v " + AppVersion.ToString());
        }
        /// <summary>
        /// Mouse click right button up for Mnu NetList Extract
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void mnuNetListExtract_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.grid.IsEnabled) PrePareNetlistExtract();
        }
        /// <summary>
        /// Sets layer switcher for netlist Extract
        /// </summary>
        private void PrePareNetlistExtract()
        {
            // Starts with everything hidden, then checks drills, both sides, circuit, inner, parts
            // and solder mask while host redraws are suspended, and redraws the graphics window
            // once. HideAll already unchecked every other box, so only these classes remain
            // selected.
            if (IsGWKLoaded)
            {
                HideAll();

                WeldeNor.Gf.SetDoNotUpdateView(true);

                cbDrills.IsChecked = true;
                cbTop.IsChecked = true;
                cbCircuit.IsChecked = true;
                cbInner.IsChecked = true;
                cbBot.IsChecked = true;
                cbParts.IsChecked = true;
                cbSolderMask.IsChecked = true;

                WeldeNor.Gf.SetDoNotUpdateView(false);
                WeldeNor.Gf.RedisplayGraphicsWindow();
            }
        }
    }
}
