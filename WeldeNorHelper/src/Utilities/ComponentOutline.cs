/*
 * Works on the pads of a component outline layer. One method tags each pad with a reference
 * designator found on a second layer. The other measures edge-to-edge gaps between pads of
 * different designators and writes them as a tab-separated table. Both methods read only the first
 * layer of each group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GCE = WeldeNor;

namespace WeldeNorHelper.Utilities
{
    public static class ComponentOutline
    {
        public static void CreateRefdesCommentonPadOutlineLayer(GCE.ELayerGroup lgCompOutlinePadLayer, GCE.ELayerGroup lgRefDesReferenceLayer )
        {
            // The reference layer's kind decides the lookup. On a part layer, the first part
            // covered by or touching the pad gives the refdes; otherwise it comes from the text of
            // the first item found inside the pad.
            bool isPartLayer = lgRefDesReferenceLayer.GetFirstLayer().IsPartLayer();
            foreach (Pad p in lgCompOutlinePadLayer.GetFirstLayer().GetPads())
            {
                string refdes = "";
                if (isPartLayer)
                {
                    List<GCPart> partList = p.GetPartCoveredByThisTouching(lgRefDesReferenceLayer.GetFirstLayer());
                    if (partList.Count > 0)
                    {
                        refdes = partList.First().Refdes;
                    }
                }
                else
                {
                    var textl = p.GetPadCoveredByThisInside(lgRefDesReferenceLayer.GetFirstLayer());
                    if (textl.Count > 0)
                    {
                        refdes = textl.First().Text;
                    }
                }
                // The attribute is written for every pad, so a pad with no match is set to an
                // empty string.
                p.SetRefDesAttribute(refdes);
            }
        }

        public static void GeneratePadGAPReport(GCE.ELayerGroup lgPartOutline, System.Text.StringBuilder sb)
        {

            List<PadRefdes> OutlinePads = new List<PadRefdes>();
         
            List<PadDistance> results = new List<PadDistance>();
          

            // Any other layer count leaves the pad list empty, so no gaps are measured and sb is
            // left untouched.
            if (lgPartOutline.Count == 1)
            {
                OutlinePads = lgPartOutline.GetFirstLayer().GetPads().Select(x => new PadRefdes() { RefDes = x.GetRefDesAttribute(), PadInfo = x.AsPadInfo() }).ToList();
            }

            foreach (var pr in OutlinePads)
            {
                // Each designator pair is measured once, because a pair already stored with its
                // roles reversed is skipped. With one pad each on A, B and C, the rows are A-B,
                // A-C and B-C. Pads that share a designator, including empty ones, are never
                // compared.
                var res = results.Where(x => x.Target.RefDes == pr.RefDes).ToList();

                foreach (var pr2 in OutlinePads)
                {
                    if (pr.RefDes != pr2.RefDes &&
                       !res.Where(x => x.Target.RefDes == pr.RefDes && x.Source.RefDes == pr2.RefDes).Any())
                    {
                        double gap = pr.PadInfo.MeasureEdgeToEdgeDistance(pr2.PadInfo).ToDouble();
                        PadDistance padDistance = new PadDistance() { Gap = gap, Source = pr, Target = pr2 };
                        results.Add(padDistance);
                    }
                }
            }
            if (results.Count > 0)
            {
                sb.Clear();
                sb.AppendLine("Refdes1 \tx1 \ty1 \tRefdes2 \tx2 \ty2 \tGap [" + GCExtensions.GetUnitText() + "]");
                foreach (var pd in results)
                {

                    sb.AppendLine(String.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}",
                        pd.Source.RefDes, pd.Source.PadInfo.X, pd.Source.PadInfo.Y,
                        pd.Target.RefDes, pd.Target.PadInfo.X, pd.Target.PadInfo.Y, pd.Gap ));

                }
            }
        }
    }
}
