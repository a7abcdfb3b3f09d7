/*
 * Keeps the queue of payments still awaiting server verification and routes their results to game
 * listeners. Init stores the app key and bundle, creates the PaymentWorker that loads and saves
 * the queue, and restarts the timer. AddIOSPay and AddGooglePay queue a payment, send its first
 * check and return its id. Each timer tick resends the first idle payment. The models report back
 * through PaymentMsg, which raises the done or fail event and removes the payment when the status
 * is final. Every access to the dictionary except the count goes under paysLock, because the
 * timer, reply callbacks and game code all touch it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CheckPaymentsUtils.Models;
using UnityEngine;

namespace CheckPaymentsUtils
{
    public static class PaymentsCheckManager
    {
        internal static AutoResetEvent autoEvent = new AutoResetEvent(false);

        internal static TimerCallback tcb = new TimerCallback(TicketPayment);
        /// <summary>
        /// Created when the class is first used, ticking after 1 s and then every 60 s. Init calls
        /// Change(0, 60000) so a tick runs at once and then each minute.
        /// </summary>
        internal static Timer _timer = new Timer(tcb, autoEvent, 1000, 60000);
        /// <summary>
        /// Pending payments keyed by PaymentGuId. TicketPayment replaces this instance to move a
        /// resent payment to the end of enumeration order, so code must read the field afresh each
        /// time.
        /// </summary>
        static Dictionary<string, IPay> pays = new Dictionary<string, IPay>();
        //Платежи меняют таймер, ответы сервера и игра из разных потоков
        static readonly object paysLock = new object();
        static string _APP_KEY = "";
        static string _APP_BUNDLE = "";
        static bool _isInit = false;
        public static event IsPaymentMsg isPaymentDoneEvent
        {
            add { _isPaymentDoneEventListeners += value; }
            remove { _isPaymentDoneEventListeners -= value; }
        }
        /// <summary>
        /// Both listener fields start with an empty delegate, so they can be invoked without a null
        /// check even when nobody has subscribed.
        /// </summary>
        static IsPaymentMsg _isPaymentDoneEventListeners = delegate { };
        public static event IsPaymentMsg isPaymentFailEvent
        {
            add { _isPaymentFailEventListeners += value; }
            remove { _isPaymentFailEventListeners -= value; }
        }
        static IsPaymentMsg _isPaymentFailEventListeners = delegate { };
        /// <summary>
        /// Counts every queued payment, including ones currently waiting for a reply.
        /// </summary>
        public static int GetCountOfUntestedPayments
        {
            get
            {
                return pays.Count;
            }
        }
        public static bool IsInit
        {
            get
            {
                return _isInit;
            }
        }

        /// <summary>
        /// Получить список не проверенных идентификаторов платежей
        /// </summary>
        /// <returns>Идентификатор платежа и код продукта</returns>
        public static Dictionary<string, string> GetNoCkeckPayment()
        {
            // Builds a copy under the lock, so callers can enumerate it while the timer and
            // replies change the queue.
            Dictionary<string, string> list = new Dictionary<string, string>();
            lock (paysLock)
            foreach (var d in pays)
            {
                list.Add(d.Value.PaymentGuId, d.Value.ProductId);
            }
            return list;
        }
        /// <summary>
        /// The PaymentWorker object is created on every call, even when the arguments are rejected.
        /// An empty key or bundle raises the fail event with ps_ERR_NO_VALID_PARAMS and no payment
        /// id.
        /// </summary>
        public static void Init(string app_key, string app_bundle)
        {
            GameObject go = new GameObject("PaymentWorker");
            go.AddComponent<PaymentWorker>();
            if (app_key != "" && app_bundle != "")
            {
                _APP_KEY = app_key;
                _APP_BUNDLE = app_bundle;
                _isInit = true;
                _timer.Change(0, 60000);
            }
            else
            {
                PaymentsCheckManager._isPaymentFailEventListeners(new mdl_Payment_Msg(PayStatus.ps_ERR_NO_VALID_PARAMS));
            }
        }
        /// <summary>
        /// Returns the new payment id, or an empty string after raising a fail event. The event
        /// carries ps_ERR_NO_INIT when Init has not succeeded or a reply has cleared _isInit. It
        /// carries ps_ERR_NO_VALID_PARAMS for an empty product or receipt or a quantity of 0.
        /// </summary>
        public static string AddIOSPay(string product_id, string receiptData, int quantry = 1)
        {
            if (_isInit == true)    //Если инициализировано
            {
                if (product_id != "" && receiptData != "" && quantry != 0)
                {
                    mdl_Pay_IOS pay = new mdl_Pay_IOS(product_id, receiptData, _APP_KEY, _APP_BUNDLE, quantry);
                    // The payment is queued before Check, so its id is already in the dictionary
                    // when PaymentMsg looks it up.
                    lock (paysLock) pays.Add(pay.PaymentGuId, pay);
                    pay.Check();
                    return pay.PaymentGuId;
                }
                else
                {
                    PaymentsCheckManager._isPaymentFailEventListeners(new mdl_Payment_Msg(PayStatus.ps_ERR_NO_VALID_PARAMS));
                }
            }
            else
            {
                PaymentsCheckManager._isPaymentFailEventListeners(new mdl_Payment_Msg(PayStatus.ps_ERR_NO_INIT));
            }
            return "";
        }
        public static string AddGooglePay(string product_id, string purchaseToken, int quantry = 1)
        {
            if (_isInit == true) //Если инициализированно
            {
                // Only the product and token are tested for emptiness here. The quantity goes to
                // the server as given.
                if (product_id != "" && purchaseToken != "")
                {
                    mdl_Pay_Google pay = new mdl_Pay_Google(product_id, purchaseToken, _APP_KEY, _APP_BUNDLE, quantry);
                    lock (paysLock) pays.Add(pay.PaymentGuId, pay);
                    pay.Check();
                    return pay.PaymentGuId;
                }
                else
                {
                    PaymentsCheckManager._isPaymentFailEventListeners(new mdl_Payment_Msg(PayStatus.ps_ERR_NO_VALID_PARAMS));
                }
            }
            else
            {
                PaymentsCheckManager._isPaymentFailEventListeners(new mdl_Payment_Msg(PayStatus.ps_ERR_NO_INIT));
            }
            return "";
        }
        /// <summary>
        /// Сохранение не проверенных платежей
        /// </summary>
        /// <returns></returns>
        internal static string SaveNotCheckedPayments()
        {
            // The result starts with a space, and each payment adds ";" plus its ToStr text, for
            // example " ;ios,...;google,...". With nothing queued, the result is a single space.
            string text_data = " ";
            lock (paysLock)
            foreach (var p in pays.Values)
            {
                text_data += (";" + p.ToStr());
            }
            return text_data;
        }
        /// <summary>
        /// Загрузка не проверенных платежей
        /// из строки
        /// </summary>
        /// <param name="payments_data"></param>
        internal static void LoadNoCheckedPayments(string payments_data)
        {
            // The leading " " becomes the first segment; its tag matches no case and it is
            // skipped, as is any segment not starting with "ios" or "google".
            string[] payments_arr = payments_data.Split(';');
            string[] payments_data_arr = new string[] { };
            mdl_Pay_IOS ios;
            mdl_Pay_Google google;
            lock (paysLock)
            foreach (string s in payments_arr)
            {
                payments_data_arr = s.Split(',');
                switch (payments_data_arr[0])
                {
                    case "ios":
                        ios = new mdl_Pay_IOS();
                        ios.FromStr(payments_data_arr);
                        // Indexer assignment replaces a payment already queued under the same id
                        // instead of throwing as Add would.
                        pays[ios.PaymentGuId] = ios;
                        break;
                    case "google":
                        google = new mdl_Pay_Google();
                        google.FromStr(payments_data_arr);
                        pays[google.PaymentGuId] = google;
                        break;
                }
            }
        }

        /// <summary>
        /// Таймер для проверки новых платежей
        /// </summary>
        /// <param name="stateInfo"></param>
        internal static void TicketPayment(object stateInfo)
        {
            // Each tick looks only at the first payment in enumeration order. If that payment is
            // not waiting for a reply, it is removed, the dictionary is copied and the payment is
            // re-added last, then resent. For example, A, B, C with A idle becomes B, C, A. If the
            // first payment is still in flight, the tick does nothing.
            lock (paysLock)
            if (pays.Count > 0)
            {
                IPay pay = pays.Values.First();
                if (pay.IsChecked == false)
                {
                    pays.Remove(pay.PaymentGuId);//удаляем для того 
                    //чтобы не повторялся запрос
                    //(в новом словаре он встает в конец, и следующий тик проверит другой платеж)
                    pays = new Dictionary<string, IPay>(pays);
                    pays.Add(pay.PaymentGuId, pay);
                    // Called under paysLock; Check only starts the upload, and the reply reaches
                    // PaymentMsg later.
                    pay.Check();
                }
            }
        }
        /// <summary>
        /// Raises the event for a status and decides whether the payment leaves the queue.
        /// Suspicious, no-internet and socket-error statuses keep the payment queued for a later
        /// tick; every other status removes it. A missing or invalid app key or bundle also clears
        /// _isInit, so Add calls fail with ps_ERR_NO_INIT until Init succeeds again.
        /// </summary>
        internal static void PaymentMsg(PayStatus payStatus, string guid)
        {
            lock (paysLock)
            switch (payStatus)
            {
                case PayStatus.ps_PAY_IS_DONE:
                    // Only ps_PAY_IS_DONE goes to the done event. The id must still be queued,
                    // because the dictionary indexer throws KeyNotFoundException otherwise. The
                    // message is built before Remove so the product code is still available.
                    // Listeners run while paysLock is held.
                    _isPaymentDoneEventListeners(new mdl_Payment_Msg(payStatus, guid, pays[guid].ProductId));
                    pays.Remove(guid);
                    break;
                case PayStatus.ps_PAY_IS_CRACK:
                    _isPaymentFailEventListeners(new mdl_Payment_Msg(payStatus, guid, pays[guid].ProductId));
                    pays.Remove(guid);
                    break;
                case PayStatus.ps_PAY_IS_SUSPICIOUS:
                    _isPaymentFailEventListeners(new mdl_Payment_Msg(payStatus, guid, pays[guid].ProductId));
                    break;
                case PayStatus.ps_ERR_NO_INTERNET:
                    _isPaymentFailEventListeners(new mdl_Payment_Msg(payStatus, guid, pays[guid].ProductId));
                    break;
                case PayStatus.ps_ERR_NO_INIT:
                    _isPaymentFailEventListeners(new mdl_Payment_Msg(payStatus, guid, pays[guid].ProductId));
                    pays.Remove(guid);
                    break;
                case PayStatus.ps_ERR_NO_ACTIVE:
                    _isPaymentFailEventListeners(new mdl_Payment_Msg(payStatus, guid, pays[guid].ProductId));
                    pays.Remove(guid);
                    break;
                case PayStatus.ps_ERR_NO_VALID_PARAMS:
                    _isPaymentFailEventListeners(new mdl_Payment_Msg(payStatus, guid, pays[guid].ProductId));
                    pays.Remove(guid);
                    break;
                case PayStatus.ERR_NULL_APP_KEY:
                    _isPaymentFailEventListeners(new mdl_Payment_Msg(payStatus, guid, pays[guid].ProductId));
                    _isInit = false;
                    pays.Remove(guid);
                    break;
                case PayStatus.ERR_NULL_BUNDLE_ID:
                    _isPaymentFailEventListeners(new mdl_Payment_Msg(payStatus, guid, pays[guid].ProductId));
                    _isInit = false;
                    pays.Remove(guid);
                    break;
                case PayStatus.ERR_NULL_PRODUCT_ID:
                    _isPaymentFailEventListeners(new mdl_Payment_Msg(payStatus, guid, pays[guid].ProductId));
                    pays.Remove(guid);
                    break;
                case PayStatus.ERR_NULL_QUANTITY:
                    _isPaymentFailEventListeners(new mdl_Payment_Msg(payStatus, guid, pays[guid].ProductId));
                    pays.Remove(guid);
                    break;
                case PayStatus.ERR_NULL_TOKEN:
                    _isPaymentFailEventListeners(new mdl_Payment_Msg(payStatus, guid, pays[guid].ProductId));
                    pays.Remove(guid);
                    break;
                case PayStatus.INVALID_APP_KEY:
                    _isPaymentFailEventListeners(new mdl_Payment_Msg(payStatus, guid, pays[guid].ProductId));
                    _isInit = false;
                    pays.Remove(guid);
                    break;
                case PayStatus.INVALID_BUNDLE_ID:
                    _isPaymentFailEventListeners(new mdl_Payment_Msg(payStatus, guid, pays[guid].ProductId));
                    _isInit = false;
                    pays.Remove(guid);
                    break;
                case PayStatus.INVALID_PRODUCT_ID:
                    _isPaymentFailEventListeners(new mdl_Payment_Msg(payStatus, guid, pays[guid].ProductId));
                    pays.Remove(guid);
                    break;
                case PayStatus.INVALID_QUANTITY:
                    _isPaymentFailEventListeners(new mdl_Payment_Msg(payStatus, guid, pays[guid].ProductId));
                    pays.Remove(guid);
                    break;
                case PayStatus.INVALID_TOKEN:
                    _isPaymentFailEventListeners(new mdl_Payment_Msg(payStatus, guid, pays[guid].ProductId));
                    pays.Remove(guid);
                    break;
                case PayStatus.INVALID_TRANSACTION:
                    _isPaymentFailEventListeners(new mdl_Payment_Msg(payStatus, guid, pays[guid].ProductId));
                    pays.Remove(guid);
                    break;
                case PayStatus.BAD_PAYMENT_EXIST:
                    _isPaymentFailEventListeners(new mdl_Payment_Msg(payStatus, guid, pays[guid].ProductId));
                    pays.Remove(guid);
                    break;
                case PayStatus.COMPARE_ERR:
                    _isPaymentFailEventListeners(new mdl_Payment_Msg(payStatus, guid, pays[guid].ProductId));
                    pays.Remove(guid);
                    break;
                case PayStatus.SOCKET_ERR:
                    _isPaymentFailEventListeners(new mdl_Payment_Msg(payStatus, guid, pays[guid].ProductId));
                    break;
            }
        }
    }
}
