/*
 * Collects the parts of a top and a bottom layer group into PartItems for binding and jumps to a
 * chosen part. The groups come either from the constructor arguments or, in the parameterless
 * constructor, from a user layer-pick dialog on groups built from component, placement and side
 * tokens. PartItems stays empty until LoadParts runs. LoadParts reads the top group, then the
 * bottom group.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;
using WeldeNor;

namespace WeldeNorHelper.Viewmodel
{
    public class GCPartViewModel
    {
        /// <summary>
        /// LoadParts clears and refills this same instance, so bindings to it keep working.
        /// </summary>
        public ObservableCollection<GCPart> PartItems { get; private set; }

        private StringBuilder sbError = new StringBuilder();
        private ELayerGroup lgTopPart;
        private ELayerGroup lgBotPart;

        private void AddErrorMsg(string serr)
        {
            sbError.AppendLine(serr);
        }

        /// <summary>
        /// If no parma is given, routine will get part input from user
        /// </summary>
        public GCPartViewModel()
        {
            PartItems = new ObservableCollection<GCPart>();
            // The builder is reused: Clear drops the top group's tokens, so the bottom group gets
            // only Comp, Placement and Bot.
            LayerGroupTokenBuilder lb = new LayerGroupTokenBuilder();
            lb.Add(LayerGroupToken.LayerComp);
            lb.Add(LayerGroupToken.LayerPlacement);
            lb.Add(LayerGroupToken.LayerTop);
            lgTopPart = new ELayerGroup(lb.ToStringAND());
            lgTopPart.SetFromUserLayerPickDialog("Select Top Part Layers");

            lb.Clear();
            lb.Add(LayerGroupToken.LayerComp);
            lb.Add(LayerGroupToken.LayerPlacement);
            lb.Add(LayerGroupToken.LayerBot);
            lgBotPart = new ELayerGroup(lb.ToStringAND());
            lgBotPart.SetFromUserLayerPickDialog("Select Bot Part Layers");
        }

        /// <summary>
        /// Pass in the Part layers 
        /// </summary>
        /// <param name="TopPartLayers"></param>
        /// <param name="BotPartLayers"></param>
        public GCPartViewModel(ELayerGroup TopPartLayers, ELayerGroup BotPartLayers)
        {
            PartItems = new ObservableCollection<GCPart>();
            lgTopPart = TopPartLayers;
            lgBotPart = BotPartLayers;
        }

        /// <summary>
        /// Starts from an empty list, so loading again does not add the parts twice.
        /// </summary>
        /// <param name="filter">Filter disabled pins </param>
        public void LoadParts(Func<Part, bool> filter)
        {
            sbError.Clear();
            PartItems.Clear();
            extractParts(lgTopPart, filter);
            extractParts(lgBotPart, filter);
        }

        /// <summary>
        /// A null group records a message in sbError and is skipped, so the other group still
        /// loads; filter is passed to GetParts as given.
        /// </summary>
        private void extractParts(ELayerGroup lg, Func<Part, bool> filter = null)
        {
            if (lg != null)
            {

                foreach (EDatalayer dl in lg.GetLayerGroupEnumerator())
                {
                    if (dl.IsPartLayer())
                    {
                        foreach (Part part in dl.GetParts(filter))
                        {
                            PartItems.Add(part.GetGCPart());
                        }
                    }

                }
            }
            else
            {
                AddErrorMsg("extractParts lg is null!");
            }
        }

        public void ListSelectionChanged(GCPart part)
        {
            part.GotoPartrefDesLocation();
        }

        public void JumpToPartRefdesLocation(GCPart part)
        {
            Gf.JumpPart(part.Refdes, 0);
        }
    }
}
