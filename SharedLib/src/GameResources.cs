/*
 * Value type holding resource amounts, all zero by default; Imperials is a whole number while the
 * others are doubles.
 */
namespace SharedLib
{
    public struct GameResources
    {
        public long Imperials { get; set; }
        public double DarkMatter { get; set; }
        public double Silver { get; set; }
        public double Alloys { get; set; }
        public double Electronics { get; set; }
        public double Helium { get; set; }
    }
}
