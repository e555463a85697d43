namespace WeldeNor
{
    /// <summary>
    /// Global level functions and Properties.
    /// </summary>
    public class Globals
    {
        #region Properties

        /// <summary>
        /// current units.<br/>
        /// It should be one of the following:<br/>
        /// EUnits.MILS<br/>
        /// EUnits.INCHES<br/>
        /// EUnits.METRIC<br/>
        /// EUnits.MM<br/>
        /// The setter checks for invalid parameters.
        /// </summary>
        public static unsafe int GCBUNITS
        {
			get
			{
				// Read straight from the environment on each access, so no value is cached here.
				return (int)PI_GetGCBUnits(PI_getENVIRONMENT());
			}

            set
            {
                // Only the closed range MILS through MICROMETERS is accepted. Anything else shows
                // error message 5 and leaves the units unchanged.
                if (value >= (int)GCB_UNITS.MILS && value <= (int)GCB_UNITS.MICROMETERS)
                    PI_ENVIRONMENTSetGCBUnits(PI_getENVIRONMENT(), (uint)value);
                else
                    Gf.DisplayPIErrMsg(5);
            }
        }

        /// <summary>
        /// current edit mode.<br/>
        /// It should be one of the following:<br/>
        /// EGCBEDITMODE.PADS<br/>
        /// EGCBEDITMODE.TRACES<br/>
        /// EGCBEDITMODE.BOTH<br/>
        /// EGCBEDITMODE.LAYERS<br/>
        /// The setter checks for invalid parameters.
        /// </summary>
        public static unsafe GCB_EDIT_MODE GCBEDITMODE
        {
			get
			{
				int nVal = (int)PI_GetGCBEditMode(PI_getENVIRONMENT());

				// Native codes 0 to 3 map to the four modes. Any other code is reported as BOTH
				// rather than throwing.
				switch (nVal)
				{
					case 0: return GCB_EDIT_MODE.PADS;
					case 1: return GCB_EDIT_MODE.TRACES;
					case 2: return GCB_EDIT_MODE.BOTH;
					case 3: return GCB_EDIT_MODE.LAYERS;
					default: return GCB_EDIT_MODE.BOTH;
				}
			}

			set
            {
                // The codes written here must stay in step with the getter's mapping. Values
                // outside the four modes show an error and leave the mode unchanged.
                switch (value)
                {
                    case GCB_EDIT_MODE.PADS: PI_ENVIRONMENTSetGCBEditMode(PI_getENVIRONMENT(), 0); break;
                    case GCB_EDIT_MODE.TRACES: PI_ENVIRONMENTSetGCBEditMode(PI_getENVIRONMENT(), 1); break;
                    case GCB_EDIT_MODE.BOTH: PI_ENVIRONMENTSetGCBEditMode(PI_getENVIRONMENT(), 2); break;
                    case GCB_EDIT_MODE.LAYERS: PI_ENVIRONMENTSetGCBEditMode(PI_getENVIRONMENT(), 3); break;
                    default: Gf.DisplayPIErrMsg("Invalid Edit Mode."); break;
                }
            }
        }
        #endregion
    }
}
