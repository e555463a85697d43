/*
 * Extends a pad's data with drill details: the slot flag, the drill diameter, sequence and group
 * numbers that callers set, and distances to another drill.
 */
using WeldeNor;
using System;

namespace WeldeNorHelper
{
    public class DrillInfo : PadInfo
    {
        public DrillInfo(Pad p):base(p)
        {
            SequenceNo = 0;
            GroupNo = 0;
      
            // The slot attribute is read only when the pad has attributes; otherwise the drill is
            // marked as not a slot.
            if (p.PadHasAttributes)
            { this.IsSlotDrill = p.GetPointBooleanAttribute((int)GCB_ATTRIB.GCB_ATTRIB_DRL_SLOT); }
            else
            {
                this.IsSlotDrill = false;
            }
            DrillDiameter = p.GetDrill().Diam;
        }
       
        public int SequenceNo { get; set; }
        public int GroupNo { get; set; }
        public bool IsSlotDrill { get; private set; }
        public EDistance DrillDiameter { get; private set; }
        public EDistance NextDrillDistance { set; get; }
        public bool Flag { get; set; }
        public EDistance CalculateDrillCentreDistance(DrillInfo di)
        {
            double dx = (this.X - di.X);
            double dy = (this.Y - di.Y);
            return Math.Sqrt(dx * dx + dy * dy).ToEDistance();
        }

        public EDistance CalculateDrillGAPDistance(DrillInfo di)
        {
            EDistance dist = CalculateDrillCentreDistance(di);
            // The gap is the centre distance minus both radii, and it is negative when the holes
            // overlap. Centres 10 apart with diameters 4 and 6 give 10 − (2 + 3) = 5.
            double r1 = DrillDiameter.Value / 2;
            double r2 = di.DrillDiameter.Value / 2;
            double centreDistance = dist.Value;
            double radiusSum = r1 + r2;
            return (centreDistance - radiusSum).ToEDistance(); 
        }
        public EDistance DrillCentreToCentreDist(DrillInfo di)
        {
            // Uses the base class's measure, not CalculateDrillCentreDistance.
            return this.MeasureCentreToCentreDistance(di);
        }
        public EDistance DrillGAPDist(DrillInfo di)
        {
            return CalculateDrillGAPDistance(di);
        }
    }
}
