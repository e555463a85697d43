/*
 * Base class for machine output writers: it holds the module name, an open writer, the error log,
 * the side flags and the datum, and it offers the steps a subclass chains before writing.
 * CheckFilePath opens the target and leaves it open in sw, so the subclass must close sw before
 * writing. GetGCParts collects parts from the BOM layers, and GetDatumPoint and CheckBottomSide
 * read those parts and the layer group. The base GenerateOutput writes nothing and returns 0.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace WeldeNorHelper.MCOUT
{
    public class SMTMCOut : ISMTMCTOut
    {
        public string                  ModuleName { get; protected set; }
        protected StreamWriter         sw;
        protected StringBuilder        sbErr = new StringBuilder();

        public SMTMCOut()
        {
            ModuleName = "SMTOut";

        }

        public virtual int GenerateOutput(WeldeNor.ELayerGroup PartsLayer,
                                          string OutputPath,
                                          StringBuilder sbErr,
                                          bool BotMirror=true)
        {
            return 0;
        }

        /// <summary>
        /// Returns false without creating anything when the folder is missing; an invalid path
        /// makes FileInfo throw to the caller.
        /// </summary>
        protected bool CheckFilePath(string OutputPath)
        {
            var retVal = false;
            var tempFile = new FileInfo(OutputPath);

            if (tempFile.Directory.Exists)
            {
                // The file is opened here to prove it is writable, emptied so that no old bytes
                // outlast shorter output, and the open writer is kept in sw.
                sw     = new StreamWriter(tempFile.Open(FileMode.Create));
                retVal = true;
            }
            else
            {
                sbErr.AppendLine("Output directory does not exists!");
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Returns true only when the group is non-empty, has exactly one physical layer, and that
        /// layer is on the bottom side.
        /// </summary>
        protected bool CheckBottomSide(WeldeNor.ELayerGroup lg)
        {
            var retVal = false;

            if (lg.Count > 0)
            {
                var phlg = lg.GetPhyLayers();
                if (phlg.Count == 1)
                {
                    if (phlg.First().GetBoardSide() == BoardSide.Bot)
                    {
                        retVal = true;
                    }
                }
                else
                {
                    sbErr.AppendLine("More than one PART Physical layer selected.");
                }
            }
            else
            {
                sbErr.AppendLine("Empty Part Layer!");
            }

            return retVal;
        }


        protected bool MirrorBottomSide { get; set; }

        protected bool IsBottomSide { get; set; }

        protected WeldeNor.EPoint Datum { get; set; }

        /// <summary>
        /// Takes the first PART-type physical layer, keeps only the BOM layers of its group, and
        /// returns all their parts, including fiducials and the datum.
        /// </summary>
        protected List<GCPart> GetGCParts(WeldeNor.ELayerGroup lg)
        {
            var retval = new List<GCPart>();
            if (lg.Count > 0)
            {
                var phl = from p in lg.GetPhyLayers() where p.LayerType == WeldeNor.GCB_PHYSLAYER_TYPE.PHYSL_TYPE_PART select p;

                if (phl.Count() > 0)
                {
                    var fphl  = phl.First();
                    var Side = fphl.Side;
                    var bomlg = new WeldeNor.ELayerGroup(fphl.LayerGroup).GetBOMLayersOnly();
                    if (bomlg.Count > 0)
                    {
                        foreach (var eachLayer in bomlg.GetLayerGroupEnumerator())
                        foreach (var p in eachLayer.GetParts().AsGCPartLIst())
                            retval.Add(p);
                    }
                }
            }

            // The list is empty, with nothing logged, when the group, the part layers or the BOM
            // layers are empty.
            return retval;
        }

        /// <summary>
        /// Uses the first part flagged IsDatum; with none, a default-constructed EPoint is
        /// returned.
        /// </summary>
        protected WeldeNor.EPoint GetDatumPoint(List<GCPart> GCPartList)
        {
            var retval = new WeldeNor.EPoint();
            var dp     = GCPartList.Where(p => p.IsDatum);

            if (dp.Count() > 0)
                retval = dp.First().ToEPoint();

            return retval;
        }
    }
}
