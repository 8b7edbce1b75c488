using System;
using System.Collections.Concurrent;
using Scalper.Components.Securities;
using Scalper.Connector;
using Xunit;

namespace Tests.Program.Connector
{
    /// <summary>
    /// Setup of the connector tests: the stand-in's accounts, the RIZ6 book, LAST and PRICEMAX as
    /// data.lua has them; afterwards no active RIZ6 orders or stop orders and its position back
    /// where it was.
    /// </summary>
    public abstract class ConnectorTestBase : IDisposable
    {
        protected const string StockFirm = "MC0002500000", FortsFirm = "SPBFUT000000";
        /// <summary>
        /// Read from ConnectorHelper.Connector on every access rather than stored.
        /// </summary>
        protected static IConnectorExtend C { get { return ConnectorHelper.Connector; } }
        protected readonly QuikStandIn Quik;
        protected readonly SecInfo RIZ6;
        private readonly int before;

        protected ConnectorTestBase(ProgramFixture fixture)
        {
            Quik = fixture.Quik;
            var settings = Scalper.Properties.Settings.Default;
            settings.FortsAccount = "SPBFUT00ABC";
            settings.Account = "L01-00000F00";
            settings.ClientCode = "10001";
            RIZ6 = Sec("SPBFUT", "RIZ6");
            ResetMarket();
            // Read after ResetMarket; Dispose returns the position to this value.
            before = C.getPosition(RIZ6).Quantity;
        }

        protected static SecInfo Sec(string class_code, string sec_code)
        {
            return new SecInfo { ClassCode = class_code, SecCode = sec_code };
        }

        protected void ResetMarket()
        {
            // Bids come first, then asks, as price:quantity. The best bid is 110490 and the best
            // ask 110500, so a buy of 7 at 110510 takes 5 at 110500 and 2 at 110510.
            Assert.Equal("OK", Quik.Control("book SPBFUT RIZ6 110490:5,110480:10,110470:15,110460:20,110450:25 110500:5,110510:10,110520:15,110530:20,110540:25"));
            Assert.Equal("OK", Quik.Control("param SPBFUT RIZ6 LAST 110500"));
            Assert.Equal("OK", Quik.Control("param SPBFUT RIZ6 PRICEMAX 115000"));
        }

        protected static void WaitFor(Func<bool> condition, string what)
        {
            Assert.True(QuikStandIn.WaitFor(condition), "waited for " + what);
        }

        /// <summary>A RIZ6 limit order, waiting for the position it should give</summary>
        protected int Fill(Operation operation, decimal price, int quantity, int position)
        {
            // Returns the trans id once the position is reached; it waits for nothing else, such
            // as the order's state.
            var id = C.SendOrder(RIZ6, operation, price, quantity);
            WaitFor(() => C.getPosition(RIZ6).Quantity == position, "position " + position);
            return id;
        }

        protected static void MoveTo(ISecInfo S, int quantity)
        {
            // E.g. going from -2 to 3 the difference is 5, sent as a market buy of 5; going from 3
            // to -2 it is a sell of 5.
            var diff = quantity - C.getPosition(S).Quantity;
            if (diff != 0)
                C.SendMarketOrder(S, diff > 0 ? Operation.Buy : Operation.Sell, Math.Abs(diff));
            // Waits even when nothing was sent, in which case the condition already holds.
            WaitFor(() => C.getPosition(S).Quantity == quantity, "position " + quantity);
        }

        public void Dispose()
        {
            C.KillAllStopOrders(RIZ6);
            C.KillAllOrders(RIZ6);
            WaitFor(() => C.getActiveOrders(RIZ6).Length == 0 && C.getActiveStopOrders(RIZ6).Length == 0, "no active orders");
            // The market is reset first because a test may leave PRICEMAX or the book changed, and
            // the market order below should meet the known market. It is reset again afterwards,
            // since that order takes quantity from the book.
            ResetMarket();
            MoveTo(RIZ6, before);
            ResetMarket();
        }

        /// <summary>What the connector raises while it lives</summary>
        protected sealed class Events : IDisposable
        {
            public readonly ConcurrentQueue<IOrder> Orders = new ConcurrentQueue<IOrder>();
            public readonly ConcurrentQueue<IStopOrder> StopOrders = new ConcurrentQueue<IStopOrder>();
            public readonly ConcurrentQueue<ITrade> Trades = new ConcurrentQueue<ITrade>();
            public readonly ConcurrentQueue<IPositionInfo> Positions = new ConcurrentQueue<IPositionInfo>();

            public Events()
            {
                C.OnOrder += OnOrder;
                C.OnStopOrder += OnStopOrder;
                // With method groups, -= on the same Enqueue of the same queue builds an equal
                // delegate, so Dispose removes exactly these handlers.
                C.OnTrade += Trades.Enqueue;
                C.OnPositionChanged += Positions.Enqueue;
            }

            /// <summary>
            /// is_new is ignored, so a queue can hold several snapshots of one order, which is why
            /// tests look them up with Any and First.
            /// </summary>
            private void OnOrder(IOrder order, bool is_new) { Orders.Enqueue(order); }
            private void OnStopOrder(IStopOrder order, bool is_new) { StopOrders.Enqueue(order); }

            public void Dispose()
            {
                C.OnOrder -= OnOrder;
                C.OnStopOrder -= OnStopOrder;
                C.OnTrade -= Trades.Enqueue;
                C.OnPositionChanged -= Positions.Enqueue;
            }
        }
    }
}
