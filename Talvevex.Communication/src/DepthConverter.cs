using System;

namespace Talvevex.Communication
{
    /// <summary>
    /// Depth unit conversion.
    /// </summary>
    public static class DepthConverter
    {
        private const float InchesPerFoot = 12F;
        private const float MetersPerInch = 0.0254F;

        /// <summary>
        /// Feet to inches.
        /// </summary>
        /// <param name="feet">The feet.</param>
        /// <returns>The inches.</returns>
        public static float FeetToInches(float feet)
        {
            // Results are whole inches, rounded half away from zero; for example 1.04 ft gives
            // 12.48, which returns 12.
            double r = feet * InchesPerFoot;
            r = Math.Round(r, MidpointRounding.AwayFromZero);
            // Casting to int before returning as float drops any fraction that rounding leaves
            // behind.
            return (int)r;
        }

        /// <summary>
        /// Inches to feet.
        /// </summary>
        /// <param name="inches">The inches.</param>
        /// <returns>A 1 decimal resolution resulting in a 0.1 feet resolution.</returns>
        public static float InchesToFeet(float inches)
        {
            double r = inches / InchesPerFoot;
            // For example 13 in gives 1.0833, which rounds to 1.1 ft.
            float result = (float)Math.Round(r, 1, MidpointRounding.AwayFromZero);
            return result;
        }

        /// <summary>
        /// Meters to inches.
        /// </summary>
        /// <param name="meters">The meters.</param>
        /// <returns>The inches.</returns>
        public static float MetersToInches(float meters)
        {
            double r = meters / MetersPerInch;
            // For example 1 m gives 39.37, which rounds to 39 in.
            r = Math.Round(r, MidpointRounding.AwayFromZero);
            return (int)r;
        }

        /// <summary>
        /// Inches to meters.
        /// </summary>
        /// <param name="inches">The inches.</param>
        /// <returns>A 1 decimal resolution resulting in a 0.1 meters resolution.</returns>
        public static float InchesToMeters(float inches)
        {
            double r = inches * MetersPerInch;
            float result = (float)Math.Round(r, 1, MidpointRounding.AwayFromZero);
            return result;
        }

        /// <summary>
        /// Feet to meters.
        /// </summary>
        /// <param name="feet">The feet.</param>
        /// <returns>A 1 decimal resolution resulting in a 0.1 meters resolution.</returns>
        public static float FeetToMeters(float feet)
        {
            // Conversion goes through whole inches, so rounding happens twice; for example 1 ft
            // gives 12 in and 0.3048 m, which returns 0.3 m.
            float inches = FeetToInches(feet);
            float result = InchesToMeters(inches);
            return result;
        }

        /// <summary>
        /// Meters to feet.
        /// </summary>
        /// <param name="meters">The meters.</param>
        /// <returns>A 1 decimal resolution resulting in a 0.1 feet resolution.</returns>
        public static float MetersToFeet(float meters)
        {
            // For example 1 m gives 39 in, which returns 3.3 ft; a round trip need not return the
            // value it started from.
            float inches = MetersToInches(meters);
            float result = InchesToFeet(inches);
            return result;
        }
    }
}
