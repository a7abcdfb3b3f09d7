/*
 * The contract the manager uses to queue, resend, persist and restore payments from either store.
 */
namespace CheckPaymentsUtils.Models
{
    interface IPay
    {
        string PaymentGuId { get; set; }
        string ProductId { get; }
        bool IsChecked { get; }
        void Check();
        string ToStr();
        void FromStr(string[] pay_data);

    }
}
