/*
 * Drives PaymentsCheckManager the way the game does, with an in-process stub server as the web
 * proxy that answers receipt checks. Each test starts from a reset of the library's static state
 * done by reflection. It subscribes to the done and fail events, which record "Status Guid
 * ProductId" strings for the asserts. Tests register payments, wait for the events, and force
 * extra check passes by invoking the private tick directly instead of waiting for the timer.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using CheckPaymentsUtils;
using UnityEngine;
using Xunit;

/// <summary>The library as the game calls it, with the stand-in server in-process as the proxy.</summary>
public class PaymentsTests : GameTest
{
    readonly StubServer server = new StubServer(Path.GetTempFileName());
    readonly int port;
    /// <summary>
    /// Both handlers lock their list, since events can arrive from the check timer while the test
    /// polls the lists.
    /// </summary>
    readonly List<string> done = new List<string>(), failed = new List<string>();

    public PaymentsTests()
    {
        port = server.Start(0);
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
        // Static state from an earlier test would otherwise make Init a no-op and leave old
        // payments pending.
        NewRun();
        PaymentsCheckManager.isPaymentDoneEvent += Done;
        PaymentsCheckManager.isPaymentFailEvent += Fail;
    }

    public override void Dispose()
    {
        // The events are static, so handlers must be removed or later tests would feed these
        // lists.
        PaymentsCheckManager.isPaymentDoneEvent -= Done;
        PaymentsCheckManager.isPaymentFailEvent -= Fail;
        server.Stop();
        base.Dispose();
    }

    void Done(mdl_Payment_Msg m) { lock (done) done.Add(m.Status + " " + m.PaymentGuId + " " + m.ProductId); }
    void Fail(mdl_Payment_Msg m) { lock (failed) failed.Add(m.Status + " " + m.PaymentGuId + " " + m.ProductId); }

    /// <summary>The library's static state as a new run of the game finds it.</summary>
    static void NewRun()
    {
        typeof(PaymentsCheckManager).GetField("_isInit", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        ((IDictionary)typeof(PaymentsCheckManager).GetField("pays", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
    }

    /// <summary>Init, then a pause so that the check timer's first tick, which Init starts at once, has passed.</summary>
    static void Init()
    {
        PaymentsCheckManager.Init("KEY", "com.bundle");
        Thread.Sleep(200);
    }

    static void Tick()
    {
        // The null argument fills the timer callback's state parameter; each call runs one check
        // pass on the caller's thread.
        typeof(PaymentsCheckManager).GetMethod("TicketPayment", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { null });
    }

    [Fact]
    public void InitNeedsAKeyAndABundle()
    {
        // The first bad Init runs unobserved, so exactly one failure is recorded; with empty guid
        // and product the string ends in two spaces.
        PaymentsCheckManager.isPaymentFailEvent -= Fail;
        PaymentsCheckManager.Init("", "com.bundle");
        PaymentsCheckManager.isPaymentFailEvent += Fail;
        PaymentsCheckManager.Init("", "com.bundle");
        Assert.False(PaymentsCheckManager.IsInit);
        Assert.Equal("ps_ERR_NO_VALID_PARAMS  ", failed.Single());
        PaymentsCheckManager.Init("KEY", "com.bundle");
        Assert.True(PaymentsCheckManager.IsInit);
        Assert.NotNull(GameObject.Find("PaymentWorker").GetComponent<PaymentWorker>());
    }

    [Fact]
    public void PaymentsAreRefusedBeforeInitAndWithoutProductOrToken()
    {
        // Before Init a payment gets an empty id and raises NO_INIT.
        Assert.Equal("", PaymentsCheckManager.AddGooglePay("p1", "token"));
        Init();
        PaymentsCheckManager.AddGooglePay("", "token");
        PaymentsCheckManager.AddIOSPay("p1", "");
        // A quantity of 0 is refused just like an empty product or receipt, and none of the
        // refused calls is stored.
        PaymentsCheckManager.AddIOSPay("p1", "receipt", 0);
        Assert.Equal(new[] { "ps_ERR_NO_INIT  ", "ps_ERR_NO_VALID_PARAMS  ", "ps_ERR_NO_VALID_PARAMS  ", "ps_ERR_NO_VALID_PARAMS  " }, failed);
        Assert.Equal(0, PaymentsCheckManager.GetCountOfUntestedPayments);
    }

    [Fact]
    public void TheServersAnswerDecidesEachPaymentAndRemovesIt()
    {
        server.MarkPaid("paid-receipt", "com.bundle", "p2", 2);
        Init();
        string unpaid = PaymentsCheckManager.AddGooglePay("p1", "unpaid-token");
        // The payment is pending, keyed by its returned guid, until the server answers.
        Assert.Equal(new Dictionary<string, string> { { unpaid, "p1" } }, PaymentsCheckManager.GetNoCkeckPayment());
        WaitFor(() => failed.Count == 1);
        Assert.Equal("INVALID_TOKEN " + unpaid + " p1", failed.Single());
        string paid = PaymentsCheckManager.AddIOSPay("p2", "paid-receipt", 2);
        WaitFor(() => done.Count == 1);
        Assert.Equal("ps_PAY_IS_DONE " + paid + " p2", done.Single());
        Assert.Equal(0, PaymentsCheckManager.GetCountOfUntestedPayments);
    }

    [Fact]
    public void APaidAnswerForAnotherBundleProductOrQuantityIsACrack()
    {
        // Each token is marked paid but differs from the claimed payment in one field: bundle,
        // product, or a quantity of 3 where the others use 1.
        server.MarkPaid("t-bundle", "com.other", "p1", 1);
        server.MarkPaid("t-product", "com.bundle", "p9", 1);
        server.MarkPaid("t-quantity", "com.bundle", "p1", 3);
        Init();
        foreach (string token in new[] { "t-bundle", "t-product", "t-quantity" })
        {
            string id = PaymentsCheckManager.AddGooglePay("p1", token);
            WaitFor(() => failed.Count > 0);
            Assert.Equal("ps_PAY_IS_CRACK " + id + " p1", failed.Single());
            failed.Clear();
        }
        Assert.Empty(done);
        Assert.Equal(0, PaymentsCheckManager.GetCountOfUntestedPayments);
    }

    [Fact]
    public void WithoutTheServerPaymentsStayAreSentInTurnAndAgainInTheNextRun()
    {
        server.Stop();
        Init();
        string id = PaymentsCheckManager.AddGooglePay("p1", "paid-token");
        WaitFor(() => failed.Count == 1);
        Assert.Equal("ps_ERR_NO_INTERNET " + id + " p1", failed.Single());
        string other = PaymentsCheckManager.AddGooglePay("p2", "t2");
        WaitFor(() => failed.Count == 2);
        // Each tick resends one pending payment, taking them in turn: first id, then other.
        Tick();
        WaitFor(() => failed.Count == 3);
        Tick();
        WaitFor(() => failed.Count == 4);
        Assert.Equal(new[] { id, other }, failed.Skip(2).Select(f => f.Split(' ')[1]));
        Assert.Equal(2, PaymentsCheckManager.GetCountOfUntestedPayments);
        Host.Quit();

        // After the quit and reset, the payment shows up again once Init and one frame have run,
        // so it was reloaded from storage rather than from the cleared dictionary.
        NewRun();
        StubServer again = new StubServer(Path.GetTempFileName());
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + again.Start(0));
        again.MarkPaid("paid-token", "com.bundle", "p1", 1);
        Init();
        Host.Frame();
        Assert.Equal("p1", PaymentsCheckManager.GetNoCkeckPayment()[id]);
        Tick();
        WaitFor(() => done.Count == 1);
        Assert.Equal("ps_PAY_IS_DONE " + id + " p1", done.Single());
        again.Stop();
    }
}
