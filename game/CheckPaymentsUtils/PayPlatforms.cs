/*
 * Lists the supported payment stores, with pp_NONE as the no-platform value.
 */
namespace CheckPaymentsUtils
{
    public enum PayPlatforms
    {
        pp_NONE,
        pp_IOS,              //IOS
        pp_GOOGLE               //GOOGLE
    }
}
