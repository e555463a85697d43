/*
 * Turns a part layer into a placement program for a Panasert MV-series machine, written as plain
 * text to one output file. GenerateOutput first proves the path is writable, then loads the parts,
 * assigns feeders, finds the datum and the board side, and builds the text blocks. Board offset,
 * panel offset and part lines share one running block counter. The header is built last because it
 * reports that counter's final value, but it is written first. Fiducial pairs use their own
 * counter, and every problem is appended to the shared error log rather than thrown.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WeldeNor;

#endregion

namespace WeldeNorHelper.MCOUT
{
    /// <summary>
    /// Writes block-numbered "N…X…Y…" lines through PanaTostring; subclasses can reshape any
    /// section by overriding the virtual builders.
    /// </summary>
    public class PanasertMVSeries : SMTMCOut
    {
        #region Constructors

        /// <summary>
        /// ModName later feeds HeaderLines, which cuts characters 0–3 and everything from index 3,
        /// so a name shorter than four characters makes header building throw.
        /// </summary>
        protected PanasertMVSeries(string ModName)
        {
            ModuleName = ModName;

            ProgramName = "PProgram";

            FidLighting = "L1(0,0)L2(0,0)L3(0,0)L4(0,0)L5(0,0)L6(0,0)L7(0,0)L8(0,0)";
        }

        #endregion

        #region Public    Methods

        /// <summary>
        /// Returns the number of mount blocks written (board offset + panel offsets + parts), or 0
        /// when the path check fails.
        /// </summary>
        public override int GenerateOutput(ELayerGroup PartsLayer,
                                           string OutputPath,
                                           StringBuilder sbError,
                                           bool BotMirror = true)
        {
            var blockNumber = 0;
            var isValid = true;

            // With a null sbError, errors go to a private builder the caller cannot read.
            sbErr = sbError ?? new StringBuilder();

            StreamWriter sw = null;


            try
            {
                isValid = CheckFilePath(OutputPath);
            }
            catch (Exception e)
            {
                isValid = false;
                sbErr.AppendLine("File Path Error: \n" + e.Message);
            }

            if (isValid)
            {
                // These assignments fill the shared fields that the line builders below read, so
                // they must run before any builder is called.
                GCParts = GetGCParts(PartsLayer);
                GlobalFunctions.AutoSetFeeders(GCParts);
                Datum = GetDatumPoint(GCParts);
                IsBottomSide = CheckBottomSide(PartsLayer);
                MirrorBottomSide = BotMirror;

                // The order matters: the board offset line takes block 1, then each panel offset
                // and part line takes the next number.
                var BOLLines = BoardOffsetLines(PartsLayer, ref blockNumber);

                var POLLines = PanelOffsetLines(PartsLayer, ref blockNumber);

                var PLines = PartLineItems(GCParts, ref blockNumber);

                // Built after every numbered section so BLOCK equals the final count; e.g. 1 board
                // + 2 panels + 10 parts gives BLOCK = 00013.
                var HLines = HeaderLines(blockNumber);

                var FidLines = FiducialLines(GCParts);

                try
                {
                    // The writer opened by CheckFilePath still holds the file, so it is closed
                    // before a second writer opens the same path.
                    this.sw?.Close();
                    sw = new StreamWriter(OutputPath);
                    sw.WriteLine(HLines.ToString());
                    sw.WriteLine(BOLLines.ToString());
                    sw.WriteLine(POLLines.ToString());
                    sw.WriteLine(PLines.ToString());
                    sw.WriteLine(FidLines.ToString());
                    sw.WriteLine(EndOfFileMarker("*"));
                }
                catch (Exception e)
                {
                    sbErr.AppendLine("Steam Error Generating Output.");
                    sbErr.AppendLine(e.Message);
                }
                finally
                {
                    sw?.Close();
                }
            }


            return blockNumber;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Formats one field as its code plus the value; a wrong value type is caught, its exception
        /// message is recorded in the error log and the field is left empty.
        /// </summary>
        protected string PanaTostring(string fieldCode, object fielddata)
        {
            var rtStr = "";
            // Codes are matched case-insensitively and ignoring surrounding spaces, so " x"
            // behaves like "X".
            var fc = fieldCode.ToUpper().Trim();
            try
            {
                switch (fc)
                {
                    case "N":
                        // The unboxing casts need an exact int (or double below); any other boxed
                        // type throws, the catch logs it, and rtStr stays empty.
                        rtStr = fc + ((int)fielddata).ToString("0000");
                        break;

                    case "V":
                    case "X":
                    case "Y":

                        // Values are scaled by 100 and rounded to whole numbers: 1.5 becomes
                        // "X150" and -2.25 becomes "X-225".
                        rtStr = fc + ((double)fielddata * 100).ToString("####0");
                        break;

                    case "W":
                        rtStr = fc + ((int)fielddata).ToString("##0");
                        break;

                    case "Z":
                        rtStr = fc + ((int)fielddata).ToString("##0");
                        break;


                    case "PN":
                        var PartNumber = (string)fielddata;
                        // A non-empty part number is left-aligned in a 20-character field inside
                        // the brackets; an empty one gives "PN()".
                        rtStr = "PN" + (PartNumber.ISNullOrEmpty()
                                            ? "()"
                                            : $"({PartNumber.SubstringExactly(0, 20),-20})");

                        break;

                    case "C":
                        var refdes = (string)fielddata;
                        // Refdes uses the same pattern with an 8-character field, so "R1" becomes
                        // "C(R1" followed by six spaces and ")".
                        rtStr = "C" + (refdes.ISNullOrEmpty()
                                           ? "()"
                                           : $"({refdes.SubstringExactly(0, 8),-8})");

                        break;

                    case "M":
                        rtStr = fc + ((int)fielddata).ToString("000000");
                        break;

                    case "T":
                        rtStr = fc + ((int)fielddata).ToString("000000");
                        break;

                    default:
                        // An unrecognised code is not logged as an error; the text goes straight
                        // into the output line.
                        rtStr = fc + " Unknown Code!";
                        break;
                }
            }
            catch (Exception e)
            {
                // Only fc and the message are recorded; the line keeps building without this
                // field.
                sbErr.AppendLine(fc + ": " + e.Message);
            }

            return rtStr;
        }


        #endregion

        #region Virtual Methods

        protected virtual string EndOfFileMarker(string marker = "*")
        {
            return marker;
        }

        protected virtual string EndOfLineMarker(string marker = "/0;")
        {
            return marker;
        }

        protected virtual string FidPairLine(GCPart Fid1, GCPart Fid2, ref int FidBlockNumber)
        {
            var sb = new StringBuilder();

            var markBits = "00000000";

            // A group's two marks are numbered 2g-1 and 2g, e.g. group 3 gives M5 and M6; group 0
            // is mapped to 1 and 2.
            var markCode = Fid1.FidGroup == 0 ? 1 : Fid1.FidGroup * 2 - 1;

            FidBlockNumber = FidBlockNumber + 1;

            sb.Append(PanaTostring("N", FidBlockNumber));

            // Fiducial coordinates are written with default formatting, not scaled through
            // PanaTostring and not shifted by the datum.
            sb.AppendFormat("M{0}({1},{2},{3})", markCode, Fid1.X, Fid1.Y, markBits);
            markCode = markCode + 1;

            sb.AppendFormat("M{0}({1},{2},{3})", markCode, Fid2.X, Fid2.Y, markBits);

            sb.Append(FidLighting);
            sb.AppendLine();
            return sb.ToString();
        }


        protected virtual StringBuilder PartLineItems(List<GCPart> gcParts, ref int BlockNumber)
        {
            var sb = new StringBuilder();

            // Fiducials and the datum part only steer the program, so they get no mount line.
            foreach (var currentPart in GCParts.Where(p => !p.IsFiducial && !p.IsDatum))
            {
                BlockNumber = BlockNumber + 1;

                // Coordinates are taken relative to Datum and mirrored in X only when the layer is
                // the bottom side and mirroring was requested.
                var transVector = currentPart.ToEPointDatumXMirror(Datum, MirrorBottomSide && IsBottomSide);

                sb.Append(PanaTostring("N", BlockNumber));
                sb.Append(PanaTostring("X", transVector.x.ToDouble()));
                sb.Append(PanaTostring("Y", transVector.y.ToDouble()));
                // The rotation feeds both W and V, so V carries it times 100 and W carries it
                // unscaled, in whole degrees.
                sb.Append(PanaTostring("W", (int)currentPart.Rotation.Value));
                sb.Append(PanaTostring("V", currentPart.Rotation.Value));
                sb.Append(PanaTostring("Z", currentPart.PartFeeder)); //Feeder Number assignment here
                sb.Append(PanaTostring("PN", currentPart.PartNumber));
                // Refdes is cut to 8 here and again inside PanaTostring, giving the same 8-wide
                // bracketed field.
                sb.Append(PanaTostring("C", currentPart.Refdes.SubstringExactly(0, 8)));
                // Both end up as "M000000T000000", the plain-mount values used on every part line.
                sb.Append(PanaTostring("M", 0));
                sb.Append(PanaTostring("T", 0));

                sb.Append(EndOfLineMarker());
                sb.AppendLine();
            }

            return sb;
        }

        protected virtual StringBuilder PanelOffsetLines(ELayerGroup PartLayer, ref int BlockNumber)
        {
            var sb = new StringBuilder();

            // Each step-and-repeat entry adds one line and one block number.
            foreach (var sr in PartLayer.GetFirstLayer().GetStepAndRepeatInfoList())
            {
                BlockNumber = BlockNumber + 1;
                sb.Append(PanaTostring("N", BlockNumber));
                sb.Append(PanaTostring("X", sr.XOffset));
                sb.Append(PanaTostring("Y", sr.YOffset));
                sb.Append(PanaTostring("W", 0));
                sb.Append(PanaTostring("V", 0.0));
                // Offset lines carry zero rotation, feeder 1 and empty part fields ("PN()C()") so
                // they keep the same column layout as the part lines.
                sb.Append(PanaTostring("Z", 1));
                sb.Append(PanaTostring("PN", ""));
                sb.Append(PanaTostring("C", ""));
                // The mark, tool, end marker and label are one fixed literal rather than built
                // from EndOfLineMarker.
                sb.Append("M000100T000000/0;pcb revise -PF-");
                sb.AppendLine();
            }

            return sb;
        }

        protected virtual StringBuilder HeaderLines(int TotalMountBlock)
        {
            var sb = new StringBuilder();

            sb.AppendLine("% HEADER");
            sb.AppendLine("NAME = " + ProgramName);
            // For a module name "ABCDEF" this gives "MACHINE = MVIIDEF" and, below, "MNAME =
            // ABCD".
            sb.AppendLine("MACHINE = MVII" + ModuleName.Substring(3));
            sb.AppendLine("MNAME = " + ModuleName.Substring(0, 4));
            // Creation and revision dates are both the current date; "/" is the culture's date
            // separator in .NET custom formats.
            var dtStr = DateTime.Now.ToString("yyyy/MM/dd");
            sb.AppendLine("CREATE = " + dtStr);
            sb.AppendLine("REVISE = " + dtStr);
            sb.AppendLine("SETUP = " + SetupName);
            sb.AppendLine("BOARD = " + BoardName);
            sb.AppendLine("TYPE = ABS");
            // An unset SetupName or BoardName just leaves the value after "=" empty, since
            // concatenating null yields nothing.
            sb.AppendLine("BLOCK = " + TotalMountBlock.ToString("00000"));
            sb.AppendLine("MLSTEP = 00001");
            sb.AppendLine("PANASONIC = 2000");
            sb.AppendLine("COMMENT = REV  L01 C01");
            sb.AppendLine("% POFFSET");
            sb.AppendLine("X0Y0F1;");
            return sb;
        }

        protected virtual StringBuilder FooterLines()
        {
            return new StringBuilder();
        }

        protected virtual StringBuilder FiducialLines(List<GCPart> gcParts)
        {
            var sb = new StringBuilder();

            // Fiducials are sorted by group and each group's first two make one pair line; an
            // error is recorded when fewer than two exist.
            var fids = GCParts.Where(p => p.IsFiducial).OrderBy(o => o.FidGroup);
            var fidBlockNumber = 0;
            // Groups with a single fiducial are skipped without an error; with groups of 2, 1 and
            // 3 fiducials, two lines come out, and the third fiducial of the last group is unused.
            foreach (var fg in fids.GroupBy(f => f.FidGroup).Where(g => g.Count() > 1))
            {
                sb.Append(FidPairLine(fg.First(), fg.ElementAt(1), ref fidBlockNumber));
            }

            // This checks the total fiducial count, not the count per group.
            if (fids.Count() <=1)
            {
               sbErr.AppendLine("Fiducial is less than 1. Min 2 fiducials");
            }

            return sb;
        }

        protected virtual StringBuilder BoardOffsetLines(ELayerGroup PartLayer, ref int BlockNumber)
        {
            var sb = new StringBuilder();
            // Always one line; because GenerateOutput calls this first, it takes block 1.
            BlockNumber = BlockNumber + 1;
            sb.Append(PanaTostring("N", BlockNumber));
            sb.Append(PanaTostring("X", 0.0));
            sb.Append(PanaTostring("Y", 0.0));
            sb.Append(PanaTostring("W", 0));
            sb.Append(PanaTostring("V", 0.0));
            sb.Append(PanaTostring("Z", 1));
            sb.Append(PanaTostring("PN", ""));
            sb.Append(PanaTostring("C", ""));
            sb.Append("M000020T000000/0;offset -OF-");
            sb.AppendLine();

            return sb;
        }

        #endregion


        #region Properties

        private string _ProgramName,
            _SetupName,
            _BoardName,
            _FidLighting;

        public string ProgramName
        {
            get => _ProgramName;
            // Each assignment adds the "P" prefix to whatever is given, so the constructor's
            // "PProgram" gets a second leading P; a null value throws on Trim.
            set => _ProgramName = "P" + value.Trim().SubstringExactly(0, 11);
        }

        public string SetupName
        {
            get => _SetupName;
            set => _SetupName = "D" + value.Trim().SubstringExactly(0, 11);
        }

        public string BoardName
        {
            get => _BoardName;
            set => _BoardName = "C" + value.Trim().SubstringExactly(0, 11);
        }

        public string FidLighting
        {
            get => _FidLighting;
            // Lighting text goes into each fiducial pair line unchanged apart from trimming and
            // upper-casing.
            set => _FidLighting = value.Trim().ToUpper();
        }


        /// <summary>
        /// Filled by GenerateOutput and read by PartLineItems and FiducialLines, which use this
        /// field rather than their parameter.
        /// </summary>
        protected List<GCPart> GCParts = new List<GCPart>();

        #endregion
    }
}
