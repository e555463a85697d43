/*
 * Reads and edits a comma-separated text description whose field positions are fixed by
 * TextPropertyType. The constructor splits and trims the fields, and the properties parse or
 * overwrite single entries in that array. Changes reach an aperture only when SetAper writes
 * ToString's rejoined text back as the aperture's custom description.
 */
using System;
using System.Linq;
using GCE = WeldeNor;

namespace WeldeNorHelper
{
    #region text properties class
    public class TextProperties
    {
        /// <summary>
        /// The values are indexes into the split description, so their order must match the field
        /// order of the text. A valid description has exactly twelve fields, TextToken through
        /// Unit.
        /// </summary>
        public enum TextPropertyType { TextToken = 0, Text = 1, Font = 2, LineHeight = 3, LineWidth = 4, StrokeWidth = 5, Rotation = 6, Mirror = 7, Drill = 8, ScaleX = 9 ,ScaleY = 10, Unit = 11};
        private string[] properties;
        private bool isValid;

        public TextProperties(GCE.EAper aper)
            : this(aper.CustomName)
        {}
        private string _customDesc = "";
        /// <summary>
        /// Each field is trimmed after the split, so "a, b ,c" becomes "a", "b" and "c", and
        /// ToString later writes "a,b,c" without the spaces.
        /// </summary>
        public TextProperties(string customDescription)
        {
            _customDesc = customDescription.Trim();
            properties = customDescription.Split(new char[] { ',' });
            int count = properties.Count();
            int req = (int)TextPropertyType.Unit;
            for (int idx = 0; idx < count; idx++)
            {
                properties[idx] = properties[idx].Trim();
            }
            // With Unit at 11, this check requires exactly 12 fields. With 11 or 13
            // comma-separated pieces IsValid is false, but the array is kept and the accessors
            // still read it.
            isValid = (req + 1) == properties.Length;
        }

        public bool IsValid { get { return isValid; } }

        public string Text
        {
            get
            {
                if (properties.Length > 1)
                {
                    // The Text field is stored in single quotes, which are stripped here and added
                    // back by the setter; quotes inside the text stay. A comma in the text becomes a
                    // field separator on the next parse.
                    return properties[(int)TextPropertyType.Text].Trim().Trim('\'');
                }
                else
                {
                    return "";
                }
            }
            set
            {
                string t = value.Trim();
                if (properties.Length > 1)
                {
                    properties[(int)TextPropertyType.Text] = string.Format("'{0}'", t);
                }
            }
        }

        /// <summary>
        /// Returns the raw trimmed field without parsing it. Like the other accessors that have no
        /// length check, it throws IndexOutOfRangeException when the description has too few
        /// fields, so check IsValid first.
        /// </summary>
        public string FontString { get { return properties[(int)TextPropertyType.Font]; } }

        /// <summary>
        /// Unparsable text reads as 0. The setter writes value.ToString() in the current culture,
        /// which the getter's TryParse also uses.
        /// </summary>
        public double LineHeight
        {
            get
            {
                double v = 0;
                if (!double.TryParse(properties[(int)TextPropertyType.LineHeight].Trim(), out v))
                {
                    v = 0;
                }
                return v;
            }
            set
            {
                properties[(int)TextPropertyType.LineHeight] = value.ToString();
            }
        }

        public double LineWidth
        {
            get
            {
                double v = 0;
                if (!double.TryParse(properties[(int)TextPropertyType.LineWidth].Trim(), out v))
                {
                    v = 0;
                }
                return v;
            }
            set
            {
                properties[(int)TextPropertyType.LineWidth] = value.ToString();
            }
        }

        public double Rotation
        {
            get
            {
                double v = 0;
                try
                {
                    // An invalid description reads as 0 instead of throwing.
                    if (!double.TryParse(IsValid ? properties[(int)TextPropertyType.Rotation].Trim() : "", out v))
                    {
                        v = 0;
                    }
                }
                catch (Exception) { v = 0; }
                return v;
            }
            set
            {
                try
                {
                    // Writes five decimals, so 90 becomes "90.00000". If the array is too short,
                    // the write fails silently instead of throwing.
                    properties[(int)TextPropertyType.Rotation] = value.ToString("0.00000");
                }
                catch (Exception) { }
            }
        }

        public double ScalarX
        {
            get
            {
                double v = 0;
                if (!double.TryParse(properties[(int)TextPropertyType.ScaleX].Trim(), out v))
                {
                    v = 0;
                }
                return v;
            }
            set
            {
                properties[(int)TextPropertyType.ScaleX] = value.ToString();
            }
        }

        public double ScalarY
        {
            get
            {
                double v = 0;
                if (!double.TryParse(properties[(int)TextPropertyType.ScaleY].Trim(), out v))
                {
                    v = 0;
                }
                return v;
            }
            set
            {
                properties[(int)TextPropertyType.ScaleY] = value.ToString();
            }
        }

        /// <summary>
        /// Uppercases the field before Enum.TryParse, so a lower-case enum name still matches;
        /// anything unparsable falls back to GCB_UNIT_ENGLISH. There is no setter.
        /// </summary>
        public GCE.GCB_UNITS Unit
        {
            get
            {
                GCE.GCB_UNITS v;

                if (!Enum.TryParse<GCE.GCB_UNITS>(properties[(int)TextPropertyType.Unit].Trim().ToUpper(), out v))
                {
                    v = GCE.GCB_UNITS.GCB_UNIT_ENGLISH;
                }

                return v;
            }
        }

        public override string ToString()
        {
            return string.Join(",", properties.ToArray());
        }

        /// <summary>
        /// Does nothing for a null aperture. Otherwise it replaces the aperture's custom
        /// description with ToString's text, using the type GCB_APER_SHAPE_CUSTOM_DESCR.
        /// </summary>
        public void SetAper(GCE.EAper ap)
        {
            if (ap != null)
            {
                ap.SetCustom(GCE.GCB_APER_TYPE.GCB_APER_SHAPE_CUSTOM_DESCR, this.ToString());
            }
        }

        /// <summary>
        /// Gets the pad's aperture with GetPadAper and passes it to the EAper overload, so a null
        /// pad or a null aperture changes nothing.
        /// </summary>
        public void SetAper(Pad p)
        {
            if (p != null)
            {
                SetAper(p.GetPadAper());
            }
        }

        /// <summary>
        /// Any integer above 0 reads as true, so "2" counts as mirrored while "-1" and non-numeric
        /// text do not. The setter always writes "1" or "0".
        /// </summary>
        public bool Mirror
        {
            get
            {
                int v = 0;
                if (!int.TryParse(properties[(int)TextPropertyType.Mirror].Trim(), out v))
                {
                    v = 0;
                }
                return v > 0;
            }
            set
            {
                properties[(int)TextPropertyType.Mirror] = value ? "1" : "0";
            }
        }

        public double Drill
        {
            get
            {
                double v = 0;
                if (!double.TryParse(properties[(int)TextPropertyType.Drill].Trim(), out v))
                {
                    v = 0;
                }
                return v;
            }
            set
            {
                properties[(int)TextPropertyType.Drill] = value.ToString();
            }
        }

        #endregion
    }

}
