/*
 * Static helpers that mark items on a layer group at the pad or part positions of a reference
 * layer, save and restore the user datum, number feeders by part number and parse a board side
 * from text. SaveDatumAbs and ResetDatumToSaved share the static SavedDatumAbs point and must be
 * called in that order.
 */
using WeldeNor;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WeldeNorHelper
{
    public static class GlobalFunctions
    {
        /// <summary>
        /// Absolute cursor position taken at user (0,0). SaveDatumAbs writes it, and
        /// ResetDatumToSaved uses it and then clears it back to (0,0).
        /// </summary>
        private static EPoint SavedDatumAbs = new EPoint(0.0.ToEDistance(), 0.0.ToEDistance());

        #region Selection by Reference
            /// <summary>
            /// Moves the cursor to each pad before calling Mark, since Mark receives only the
            /// target group's text. With bMarkedOnly, only pads already marked count. Returns the
            /// number of Mark calls.
            /// </summary>
            public static int SelectPadsfromReference(ELayerGroup lgToSelect, EDatalayer lyrReference, bool bMarkedOnly = false)
            {
                int count = 0;
                foreach (var p in lyrReference.GetPads())
                {
                    if (bMarkedOnly)
                    {
                        if (p.IsMarked)
                        {
                            Gf.JumpXY(new EDistance(p.x), new EDistance(p.y));
                            Gf.Mark(lgToSelect.Text);
                            count++;
                        }
                    }
                    else
                    {
                        Gf.JumpXY(new EDistance(p.x), new EDistance(p.y));
                        Gf.Mark(lgToSelect.Text);
                        count++;
                    }
                }

                return count;
            }
            /// <summary>
            /// Same as SelectPadsfromReference, but iterates the reference layer's parts.
            /// </summary>
            public static int SelectPartsfromReference(ELayerGroup lgToSelect, EDatalayer lyrReference, bool bMarkedOnly = false)
            {
                int count = 0;
                foreach (var p in lyrReference.GetParts())
                {
                    if (bMarkedOnly)
                    {
                        if (p.IsMarked)
                        {
                            Gf.JumpXY(new EDistance(p.x), new EDistance(p.y));
                            Gf.Mark(lgToSelect.Text);
                            count++;
                        }
                    }
                    else
                    {
                        Gf.JumpXY(new EDistance(p.x), new EDistance(p.y));
                        Gf.Mark(lgToSelect.Text);
                        count++;
                    }
                }

                return count;
            }
        #endregion

        #region Datum Set
            /// <summary>
            /// Reads the cursor's user coordinates, jumps to user (0,0) so the absolute position
            /// there can be stored, then jumps back so the cursor ends where it started.
            /// </summary>
            public static void SaveDatumAbs()
            {
                double gcbx = Gf.CursorUserX();
                double gcby = Gf.CursorUserY();

                Gf.JumpXY(0.0.ToEDistance(), 0.0.ToEDistance());
                SavedDatumAbs.SetToCursorAbsolute();

                Gf.JumpXY(gcbx.ToEDistance(), gcby.ToEDistance());
            }

            /// <summary>
            /// Because the point is cleared after use, a second call without a new save passes
            /// (0,0) to ZeroUser.
            /// </summary>
            public static void ResetDatumToSaved()
            {
                Gf.ZeroUser(SavedDatumAbs.x, SavedDatumAbs.y);
                SavedDatumAbs = new EPoint(0.0.ToEDistance(), 0.0.ToEDistance());
            }

#endregion

        /// <summary>
        /// Feeders are numbered from 1 in sorted order of the distinct trimmed part numbers.
        /// Example: "R1", " C2", "R1" give C2=1 and R1=2, and the method returns 3, one past the
        /// last feeder. An empty list returns 0.
        /// </summary>
        public static int AutoSetFeeders(List<GCPart> PartList, bool UpdateSourcePart = false)
        {
            int maxFeeders = 0;

            Dictionary<string, int> LookupFeeders = new Dictionary<string, int>();

            var ListPartNumbers = PartList.Select(p => p.PartNumber.Trim()).Distinct().OrderBy(s => s);

            if (ListPartNumbers.Count() > 0)
            {
                maxFeeders += 1;
                
                foreach (var pn in ListPartNumbers)
                {
                    LookupFeeders.Add(pn.Trim(), maxFeeders);
                    maxFeeders++;
                }
            }

            foreach (var part in PartList)
            {
                if (LookupFeeders.TryGetValue(part.PartNumber.Trim(), out int nFeeder))
                {
                    part.UpdatePartFeeder(nFeeder, UpdateSourcePart);
                }
                else
                {
                    part.UpdatePartFeeder(0, UpdateSourcePart);
                }
            }
            return maxFeeders;
        }

        /// <summary>
        /// Case-insensitive substring test against the enum names, checked in the order Top, Bot,
        /// Inner. So "BOTTOM" gives Bot, a string containing both "top" and "bot" gives Top, and no
        /// match gives None.
        /// </summary>
        public static BoardSide ParseBoardSide(string s)
        {
            BoardSide bd = BoardSide.None;
            var testString = s.ToUpper();

            if (testString.Contains(BoardSide.Top.ToString().ToUpper()))
            {
                bd = BoardSide.Top;
            }
            else if (testString.Contains(BoardSide.Bot.ToString().ToUpper()))
            {
                bd = BoardSide.Bot;
            }
            else if (testString.Contains(BoardSide.Inner.ToString().ToUpper()))
            {
                bd = BoardSide.Inner;
            }
            else { bd = BoardSide.None; }

            return bd;
        }
    }
}
