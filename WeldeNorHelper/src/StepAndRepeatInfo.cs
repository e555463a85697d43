/*
 * Captures a step-and-repeat entry's condition, marked state and offsets. Whenever Condition is
 * assigned, it turns the condition into a rotation in degrees and a mirror flag. Rotation and
 * Mirror have private setters, so assigning Condition is the only way to change them.
 */
using GCE = WeldeNor;

namespace WeldeNorHelper
{
    public class StepAndRepeatInfo
    {
        private GCE.GCB_STEP_AND_REPEAT_CONDITION _Condition;
        public GCE.GCB_STEP_AND_REPEAT_CONDITION Condition
        {
            get
            {
                return _Condition;
            }
            set
            {
                _Condition = value;
                // CONDITION_0 to _3 map to 0, 90, 180 and 270. CONDITION_4 and _5 map to 0, and
                // CONDITION_6 and _7 map to 90; the next switch also mirrors these four. Any other
                // value gives 0 with no mirroring.
                switch (_Condition)
                {
                    case GCE.GCB_STEP_AND_REPEAT_CONDITION.CONDITION_0:
                    case GCE.GCB_STEP_AND_REPEAT_CONDITION.CONDITION_4:
                    case GCE.GCB_STEP_AND_REPEAT_CONDITION.CONDITION_5:
                        Rotation = 0;
                        break;
                    case GCE.GCB_STEP_AND_REPEAT_CONDITION.CONDITION_1:
                    case GCE.GCB_STEP_AND_REPEAT_CONDITION.CONDITION_6:
                    case GCE.GCB_STEP_AND_REPEAT_CONDITION.CONDITION_7:
                        Rotation = 90;
                        break;
                    case GCE.GCB_STEP_AND_REPEAT_CONDITION.CONDITION_2:
                        Rotation = 180;
                        break;
                    case GCE.GCB_STEP_AND_REPEAT_CONDITION.CONDITION_3:
                        Rotation = 270;
                        break;
                    default:
                        Rotation = 0;
                        break;
                }
                switch (_Condition)
                {
                    case GCE.GCB_STEP_AND_REPEAT_CONDITION.CONDITION_4:
                    case GCE.GCB_STEP_AND_REPEAT_CONDITION.CONDITION_5:
                    case GCE.GCB_STEP_AND_REPEAT_CONDITION.CONDITION_6:
                    case GCE.GCB_STEP_AND_REPEAT_CONDITION.CONDITION_7:
                        Mirror = true;
                        break;
                    default:
                        Mirror = false;
                        break;
                }

            }
        }



        public bool IsMarked { get; set; }

        public int Rotation { get; private set; }

        public bool Mirror { get; private set; }

        public double XOffset { get; set; }
        public double YOffset { get; set; }

        public StepAndRepeatInfo(GCE.EStepAndRepeatList stepAndRepeat)
        {

            // A null or invalid source never runs the setter, so Condition keeps its enum default
            // and Rotation, Mirror, the offsets and IsMarked stay at 0 or false.
            if (stepAndRepeat != null)
            {
                if (stepAndRepeat.IsValid)
                {
                    this.Condition = stepAndRepeat.Condition;
                    this.IsMarked = stepAndRepeat.IsMarked;
                    this.XOffset = stepAndRepeat.XOffset;
                    this.YOffset = stepAndRepeat.YOffset;
                }
            }
        }

        /// <summary>
        /// Gives the same defaults as a null source; set Condition and the offsets afterwards.
        /// </summary>
        public StepAndRepeatInfo()
        {

        }

    }

}
