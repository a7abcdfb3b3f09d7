/*
 * Defines the listener signature and the message that PaymentsCheckManager passes to its done and
 * fail events. The message carries the status and, when known, the payment id and product code.
 */
using System;

namespace CheckPaymentsUtils
{
    public delegate void IsPaymentMsg(mdl_Payment_Msg pay_msg);

    public class mdl_Payment_Msg: EventArgs
    {
        private PayStatus _payStatus;
        private string _paymentGuId;
        private string _product_id;

        public mdl_Payment_Msg(PayStatus ps, string pg, string pid)
        {
            this._payStatus = ps;
            this._paymentGuId = pg;
            this._product_id = pid;
        }

        /// <summary>
        /// Used for failures raised before any payment exists, such as bad Init arguments.
        /// PaymentGuId and ProductId stay null.
        /// </summary>
        public mdl_Payment_Msg(PayStatus ps)
        {
            this._payStatus = ps;
        }

        public PayStatus Status
        {
            get
            {
                return _payStatus;
            }
        }

        public string PaymentGuId
        {
            get
            {
                return _paymentGuId;
            }
        }

        public string ProductId
        {
            get {
                return _product_id;
            }
        }
    }
}
