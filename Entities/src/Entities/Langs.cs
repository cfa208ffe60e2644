/*
 * Supported languages with fixed numeric codes from 0 to 2.
 */
namespace Entities
{
    public enum Langs
    {
        English = 0,
        Russian = 1,
        German = 2
    }
}
