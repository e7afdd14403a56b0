/*
 * Static helpers convert lengths, areas and Revit XYZ points between millimetres, metres and feet.
 * The Revit API works in feet, and each helper is a single multiply or divide by 304.8, 0.3048 or
 * 1000.
 */
using Autodesk.Revit.DB;
using System.CodeDom;

namespace MiroVel.Model.Calculation
{
    public static class UnitConversion
    {
        public static double mmToFeet(double mm)
        {
            return mm / 304.8;
        }
        public static double mToFeet(double m)
        {
            return m / 0.3048;
        }
        public static XYZ MmToFeet(XYZ InputPoint)
        {
            return InputPoint.Divide(304.8);
        }
        public static XYZ MToFeet(XYZ InputPoint)
        {
            // Multiplying by 3.2808398950131235 is the same as dividing by 0.3048, so a point at
            // (1,0,0) m becomes about (3.281,0,0) ft.
            return InputPoint.Multiply(3.2808398950131235);
        }
        public static double Feettomm(double feet)
        {
            return feet * 304.8;
        }
        public static double SqFeettom(this double feet)
        {
            // Areas use the factor squared: 10 square feet × 0.09290304 ≈ 0.929 m².
            return feet * 0.3048 * 0.3048;
        }
        public static double FeettoM(double feet)
        {
            return feet * 0.3048;
        }
        public static double MTomm(double Input)
        {
            return Input * 1000;
        }
        public static double mmToM(double Input)
        {
            return Input / 1000;
        }
    }
}
