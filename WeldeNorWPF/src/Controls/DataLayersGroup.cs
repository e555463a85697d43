using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using WeldeNor;

namespace WeldeNorHelper.Controls
{
    /// <summary>
    /// One switch of the layer switcher: the data layers its layer group text selects, the
    /// checkbox that shows and hides them, and the edit status each layer gets back when shown.
    /// </summary>
    public class DataLayersGroup
    {
        private ELayerGroup layerGroup = new ELayerGroup();
        /// <summary>
        /// The group text as given; Refresh selects the layers anew from it.
        /// </summary>
        private string layerGroupText = "";
        private GCB_LAYER_TYPE layerType;
        private bool bomView;
        /// <summary>
        /// Edit status by data layer group text, given back to the layer by Visible.
        /// </summary>
        private Dictionary<string, GCB_LAYER_EDIT_STATUS> savedEditStatus = new Dictionary<string, GCB_LAYER_EDIT_STATUS>();

        public DataLayersGroup() { }

        public DataLayersGroup(ELayerGroup lg, FrameworkElement element, GCB_PHYSLAYER_SIDE side, GCB_LAYER_TYPE type, bool canReConfigure = false)
        {
            Set(lg, element, side, type, canReConfigure);
        }

        public FrameworkElement UIElement { get; private set; }
        public GCB_PHYSLAYER_SIDE PhySide { get; private set; }
        /// <summary>
        /// True for the switches the user may point at other layers (LG 1 to 18).
        /// </summary>
        public bool CanReConfigure { get; private set; }
        /// <summary>
        /// True once the group is tied to a checkbox.
        /// </summary>
        public bool IsInUse => UIElement != null;
        /// <summary>
        /// True while the group selects at least one layer.
        /// </summary>
        public bool IsValid => layerGroup.Count > 0;
        /// <summary>
        /// The names of the group's layers, comma separated.
        /// </summary>
        public string DataLayerGroupName => string.Join(", ", layerGroup.GetLayerGroupEnumerator().Select(dl => dl.Name));

        /// <summary>
        /// Raised by Set, and by Refresh when IsValid changes or the refresh is forced.
        /// </summary>
        public event EventHandler IsValidChangedEvent;

        /// <summary>
        /// Ties the group to new layers and a checkbox, forgetting the saved edit status.
        /// </summary>
        public void Set(ELayerGroup lg, FrameworkElement element, GCB_PHYSLAYER_SIDE side, GCB_LAYER_TYPE type, bool canReConfigure)
        {
            layerGroup = lg;
            layerGroupText = lg.Text;
            UIElement = element;
            PhySide = side;
            layerType = type;
            CanReConfigure = canReConfigure;
            savedEditStatus.Clear();
            IsValidChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Empties the group; it keeps its checkbox.
        /// </summary>
        public void Reset()
        {
            Set(new ELayerGroup(), UIElement, PhySide, layerType, CanReConfigure);
        }

        /// <summary>
        /// Part (BOM) layers without a saved status are shown in view rather than edit.
        /// </summary>
        public void BomLayersDefaultView()
        {
            bomView = true;
        }

        /// <summary>
        /// Selects the layers anew from the group text, so layers added to or removed from the
        /// job since are followed; with saveEditStatus the layers' present status is saved first.
        /// </summary>
        public void Refresh(bool force, bool saveEditStatus)
        {
            if (saveEditStatus) UpdateSavedEditStatus();
            bool wasValid = IsValid;
            layerGroup = new ELayerGroup(layerGroupText);
            if (force || wasValid != IsValid) IsValidChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Saves the present edit status of the group's shown layers; a hidden layer keeps the
        /// status saved before.
        /// </summary>
        public void UpdateSavedEditStatus()
        {
            foreach (EDatalayer dl in layerGroup.GetLayerGroupEnumerator())
                if (dl.EditStatus != GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_HIDE) savedEditStatus[dl.LayerGroupText] = dl.EditStatus;
        }

        /// <summary>
        /// Shows the layers with their saved status; a layer without one is edited (viewed, for
        /// part layers after BomLayersDefaultView).
        /// </summary>
        public void Visible()
        {
            foreach (EDatalayer dl in layerGroup.GetLayerGroupEnumerator())
            {
                GCB_LAYER_EDIT_STATUS status;
                if (!savedEditStatus.TryGetValue(dl.LayerGroupText, out status))
                    status = (bomView && dl.IsPartLayer()) ? GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_VIEW : GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_EDIT;
                dl.EditStatus = status;
            }
        }

        public void Hide()
        {
            foreach (EDatalayer dl in layerGroup.GetLayerGroupEnumerator())
                dl.Hide();
        }

        /// <summary>
        /// Edits every layer of the group and saves that status.
        /// </summary>
        public void EditAll()
        {
            foreach (EDatalayer dl in layerGroup.GetLayerGroupEnumerator())
            {
                dl.Edit();
                savedEditStatus[dl.LayerGroupText] = GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_EDIT;
            }
        }
    }
}
