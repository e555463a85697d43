using GCE = WeldeNor;

namespace WeldeNorHelper.Utilities
{
    /// <summary>
    /// Utility for manipulating selections, selecting and deselecting features
    /// </summary>
    public static class SelectionUtility
    {
        /// <summary>
        /// Removes the selection of the selected pads on lgSelected that are covered by features of lgCoveredBy
        /// </summary>
        /// <param name="lgSelected">layers whose selected pads are checked</param>
        /// <param name="lgCoveredBy">features that overlap or touch the area of the selected pads</param>
        /// <returns>number of features removed</returns>
        public static int UnSelectPadsCoveredBy(GCE.ELayerGroup lgSelected, GCE.ELayerGroup lgCoveredBy)
        {
            int padsRemoved = 0;
            foreach (var pad in lgSelected.GetSelectedPads())
            {
                // Each pad counts once however many features cover it, so the return value counts
                // pads, not features.
                if( pad.GetPadCoveredByThis(lgCoveredBy).Count >0)
                {
                    pad.MarkPad(false);
                    padsRemoved++;
                }
            }

            return padsRemoved;
        }
    }
}
