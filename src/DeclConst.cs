/*
 * Holds flUNDEF, the value FormatMessage writes for missing values.
 */
namespace clUtilities
{
    public class DeclConst
    {
        public const float flUNDEF = -1E+35F;
    }
}
