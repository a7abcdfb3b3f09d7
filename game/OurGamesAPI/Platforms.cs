/*
 * Target platform identifiers with fixed integer values, where zero stands for all platforms.
 */
namespace OurGamesAPI
{
    public enum Platforms
    {
        p_All = 0,
        p_iOS = 1,
        p_Android = 2,
        p_PC = 3,
        p_WP = 4,
        p_Mac = 5,
        p_Web = 6
    }
}
