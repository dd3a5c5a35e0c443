namespace System
{
    /// <summary>
    /// The float maths of newer frameworks that the code calls, on net48's double maths.
    /// </summary>
    internal static class MathF
    {
        public static float Round(float x) => (float)Math.Round(x);

        public static float Round(float x, int digits) => (float)Math.Round(x, digits);
    }
}
