/*
 * Right-angle rotations whose numeric value equals the angle in degrees, so casting to int gives
 * the degrees directly.
 */
namespace Entities
{
    public enum ModuleRotation
    {
        Deg0 = 0,
        Deg90 = 90,
        Deg180 = 180,
        Deg270 = 270
    }
}
