/*
 * Keeps angles in degrees within 0 to under 360 and builds WeldeNor.ERect rectangles of a given
 * size around a centre point. Angle operators return new angles through the constructor, which
 * does the wrapping.
 */
using System;

namespace WeldeNorHelper
{
    public struct Angle
    {
        private const int iPrecision= 2;

        public double Value { get; private set; }
        /// <summary>
        /// Only out-of-range inputs are rounded to iPrecision places; an in-range 12.3456 is stored
        /// unchanged.
        /// </summary>
        public Angle(double AngleDegrees)
        {
            // Values outside 0 <= a < 360 are wrapped into it and rounded, e.g. 725.456 becomes
            // 5.46, -90 becomes 270 and 360 becomes 0.
            if (AngleDegrees >= 360 || AngleDegrees < 0)
                AngleDegrees= Math.Round((AngleDegrees % 360 + 360) % 360, iPrecision) % 360; //Cap to 360 degrees.
            Value= AngleDegrees;
        }
        /// <summary>
        /// Returns a plain double, so an angle of 0 gives 360 rather than 0.
        /// </summary>
        public double ReverseAngle()
        {
            return 360-this.Value;
        }
        
        public static Angle operator +(Angle a, Angle b)
        {
            // For example, 350 + 20 gives 370 % 360 = 10.
            return new Angle(Math.Round((a.Value + b.Value) % 360, iPrecision));
        }
        public static Angle operator -(Angle a, Angle b)
        {
            // The remainder keeps the sign of the left operand, so 10 - 30 gives -20, which the
            // constructor wraps to 340.
            return new Angle(Math.Round((a.Value - b.Value) % 360, iPrecision));
        }
    }

    public class Box
    {
        public double Length { get; set; }
        public double Breath {get; set; }
        public Box(double length, double breath) : this()
        {
            this.Length= length;
            this.Breath= breath;
        }
        public Box()
        {
            this.Length= 0;
            this.Breath= 0;
        }
        public WeldeNor.ERect GetBoxRectFromCentre(double x, double y)
        {
            WeldeNor.ERect br= new WeldeNor.ERect();
            // Length spans x and Breath spans y, so centre (10, 5) with Length 4 and Breath 2
            // passes 8, 4, 12, 6 to Set.
            double halfBreath= this.Breath/2;
            double halfLength= this.Length/2;
            br.Set(x-halfLength, y-halfBreath, x+halfLength, y+halfBreath);
            return br;
        }
    }
}
