using UnityEngine;

namespace ExtendMath
{
    /// <summary>
    /// Holds a fraction's parts and offers decimal GCD and LCM helpers.
    /// </summary>
    class Fraction
    {
        public decimal numerator;
        public decimal denominator = 1m;
        public string data;
        static public decimal GCD(decimal a, decimal b)
        {
            if (b == 0)
            {
                return a;
            }
            else
            {
                // Euclid's method: GCD(12, 18) goes to GCD(18, 12), then GCD(12, 6), then GCD(6,
                // 0), and returns 6.
                return GCD(b, a % b);
            }
        }
        static public decimal LCM(decimal a, decimal b)
        {
            // LCM(4, 6) is 24 / 2 = 12; if both inputs are zero, the GCD is zero and the decimal
            // division throws.
            return a * b / GCD(a, b);
        }
    }
}
