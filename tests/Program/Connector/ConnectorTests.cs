using System;
using System.Collections.Generic;
using System.Linq;
using Scalper.Connector;
using Xunit;

namespace Tests.Program.Connector
{
    /// <summary>
    /// The program's connector (ConnectorHelper.Connector) against the QUIK stand-in.
    /// </summary>
    [Collection("Program")]
    public class ConnectorTests : ConnectorTestBase
    {
        public ConnectorTests(ProgramFixture fixture) : base(fixture)
        {
        }

        [Fact]
        public void LoadsTheTerminalTables()
        {
            // Asserted without waiting, so both must already hold when a test starts.
            Assert.True(C.IsCompleteAdding);
            Assert.True(C.IsTerminalConnected);
            // Kinds 0, 1 and 2 each need a SBER depo row and SUR and USD money rows.
            for (int kind = 0; kind < 3; kind++)
            {
                // ?. turns a missing row into a failed equality with null rather than an
                // exception.
                Assert.Equal(StockFirm, C.getDepoEx("10001", "L01-00000F00", null, kind, "SBER")?.FirmId);
                Assert.NotNull(C.getMoneyLimit(StockFirm, "10001", "EQTV", "SUR", kind));
                Assert.NotNull(C.getMoneyLimit(StockFirm, "10001", "EQTV", "USD", kind));
            }
            Assert.Equal(FortsFirm, C.getFuturesHolding(null, "SPBFUT00ABC", "RIZ6")?.FirmId);
        }

        [Fact]
        public void SendOrderFillsAndRaisesTradesAndThePosition()
        {
            using (var events = new Events())
            {
                // The start position is read rather than assumed, since the base restores earlier
                // positions but doesn't zero them.
                var start = C.getPosition(RIZ6).Quantity;
                // 7 lots at 110510 against asks 110500:5 and 110510:10 fill 5 at 110500 and 2 at
                // 110510, the two trades checked below in that order.
                var id = C.SendOrder(RIZ6, Operation.Buy, 110510, 7);
                WaitFor(() => events.Positions.Any(p => p.SecCode == "RIZ6" && p.Quantity == start + 7), "OnPositionChanged");
                var trades = events.Trades.Where(t => t.TransID == id).ToArray();
                Assert.Equal(new[] { 110500m, 110510m }, trades.Select(t => t.Price));
                Assert.Equal(new[] { 5, 2 }, trades.Select(t => t.Quantity));
                Assert.All(trades, t => Assert.Equal(Operation.Buy, t.Operation));
                Assert.Equal(start + 7, C.getPosition(RIZ6).Quantity);
                // The transaction itself is reported successful under the FORTS account.
                Assert.Equal(TransactionStatus.Success, C.getTransaction("SPBFUT00ABC", id).Status);
            }
        }

        [Fact]
        public void ARefusedOrderLeavesItsReasonInTheLog()
        {
            var id = C.SendOrder(RIZ6, Operation.Buy, 110505, 1);
            WaitFor(() => C.getTransaction("SPBFUT00ABC", id)?.Status == TransactionStatus.Error, "the refusal");
            // Log.txt sits in the base directory; "TRANS_ID=" + id + ";" keeps, e.g., id 12 from
            // matching a line for 123.
            var log = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log.txt");
            Assert.Contains(System.IO.File.ReadAllLines(log), l => l.Contains("TRANS_ID=" + id + ";") && l.Contains("RESULT_MSG=Цена 110505 не кратна шагу цены"));
        }

        [Fact]
        public void KillOrderAndKillStopOrderComeBackCanceled()
        {
            using (var events = new Events())
            {
                // 110000 is below the best bid 110490, so the order rests; the stop limit waits
                // for 110700, above LAST 110500, so it stays active too.
                var id = C.SendOrder(RIZ6, Operation.Buy, 110000, 1);
                var stop_id = C.NewStopOrder(RIZ6, StopOrderType.StopLimit, Operation.Buy, TransOwner.Manual, "", 110000, 110700, 0, 1, false);
                WaitFor(() => events.Orders.Any(o => o.TransID == id) && events.StopOrders.Any(o => o.TransId == stop_id), "the order and the stop order");
                // First gives the earliest snapshot, which must be Active.
                var order = events.Orders.First(o => o.TransID == id);
                var stop = events.StopOrders.First(o => o.TransId == stop_id);
                Assert.Equal(OrderState.Active, order.State);
                Assert.Equal(OrderState.Active, stop.State);

                // The cancels use the account, class, security and number from the received rows.
                C.KillOrder(order.Account, order.ClassCode, order.SecCode, order.OrderNum);
                C.KillStopOrder(stop.Account, stop.ClassCode, stop.SecCode, stop.OrderNum);
                // Matched by order number and Canceled state, since the queues also hold the
                // earlier Active snapshots.
                WaitFor(() => events.Orders.Any(o => o.OrderNum == order.OrderNum && o.State == OrderState.Canceled)
                    && events.StopOrders.Any(o => o.OrderNum == stop.OrderNum && o.State == OrderState.Canceled), "the cancels");
                Assert.Empty(C.getActiveOrders(RIZ6));
                Assert.Empty(C.getActiveStopOrders(RIZ6));
            }
        }

        /// <summary>
        /// Each kind, sent so that its order rests in the book, fires on LAST 110700 and places its
        /// order with the stop order's trans id (the linked stop's limit order stands at once).
        /// </summary>
        [Fact]
        public void StopOrdersOfEachTypeFireOnLast()
        {
            using (var events = new Events())
            {
                // All four wait for LAST to move from 110500 to 110700. prices below holds the
                // price each placed order should carry: StopLimit's 110000, 110700 for TakeProfit
                // and TakeAndStop, and 110100 for LinkedStop.
                var ids = new Dictionary<StopOrderType, int>
                {
                    [StopOrderType.StopLimit] = C.NewStopOrder(RIZ6, StopOrderType.StopLimit, Operation.Buy, TransOwner.Manual, "",
                        110000, 110700, 0, 1, false),
                    [StopOrderType.TakeProfit] = C.NewStopOrder(RIZ6, StopOrderType.TakeProfit, Operation.Sell, TransOwner.Manual, "",
                        0, 0, 110700, 1, 0, false, 0, false, true, false),
                    [StopOrderType.TakeAndStop] = C.NewStopOrder(RIZ6, StopOrderType.TakeAndStop, Operation.Sell, TransOwner.Manual, "",
                        110200, 110300, 110700, 1, 0, false, 0, false, DateTime.Today.AddDays(7), false),
                    [StopOrderType.LinkedStop] = C.NewStopOrder(RIZ6, StopOrderType.LinkedStop, Operation.Buy, TransOwner.Manual, "",
                        110100, 110700, 110000, 1, false),
                };
                var prices = new Dictionary<StopOrderType, decimal>
                {
                    [StopOrderType.StopLimit] = 110000, [StopOrderType.TakeProfit] = 110700,
                    [StopOrderType.TakeAndStop] = 110700, [StopOrderType.LinkedStop] = 110100,
                };
                // The linked stop's 110000 limit order stands as soon as it is accepted, so it is
                // waited for before LAST moves.
                WaitFor(() => ids.Values.All(id => events.StopOrders.Any(s => s.TransId == id))
                    && events.Orders.Any(o => o.TransID == ids[StopOrderType.LinkedStop] && o.Price == 110000), "the stop orders");
                foreach (var pair in ids)
                {
                    var stop = events.StopOrders.First(s => s.TransId == pair.Value);
                    Assert.Equal(pair.Key, stop.StopOrderType);
                    // each waits for 110700: the stop price of StopLimit and LinkedStop, the take-profit of the others
                    var stop_limit = pair.Key == StopOrderType.StopLimit || pair.Key == StopOrderType.LinkedStop;
                    Assert.Equal(110700m, stop_limit ? stop.StopPrice : stop.TakePrice);
                }

                // Raising LAST from 110500 to 110700 reaches every trigger.
                Assert.Equal("OK", Quik.Control("param SPBFUT RIZ6 LAST 110700"));
                // Finds a completed stop order with that trans id and the order named by its
                // LinkedOrder, giving null until both are in. For LinkedStop this picks the 110100
                // order, not the 110000 limit order that carries the same trans id.
                Func<int, IOrder> placed = id => C.getStopOrders(RIZ6)
                    .Where(s => s.TransId == id && s.State == OrderState.Completed)
                    .SelectMany(s => C.getOrders(RIZ6).Where(o => o.OrderNum == s.LinkedOrder)).FirstOrDefault();
                WaitFor(() => ids.Values.All(id => placed(id) != null), "the orders of the stop orders");
                foreach (var pair in ids)
                {
                    var order = placed(pair.Value);
                    Assert.Equal(pair.Value, order.TransID);
                    Assert.Equal(prices[pair.Key], order.Price);
                    // Each placed order stays Active: the buys sit below the best ask 110500, and
                    // the sells at 110700 sit above the best bid 110490.
                    Assert.Equal(OrderState.Active, order.State);
                }
            }
        }

        [Fact]
        public void PositionOfFuturesSharesAndCurrency()
        {
            var forts = C.getPosition(RIZ6);
            // The futures position is the holding's TotalNet, with the holding's firm.
            Assert.Equal(C.getFuturesHolding(RIZ6).TotalNet, forts.Quantity);
            Assert.Equal(FortsFirm, forts.FirmId);

            // SBER: 10 shares a lot; the depo limit is in lots unless LimitsInPieces
            var SBER = Sec("TQBR", "SBER");
            var pieces = (int)C.getDepoEx(SBER).CurrentBal;
            var settings = Scalper.Properties.Settings.Default;
            var saved = settings.LimitsInPieces;
            try
            {
                settings.LimitsInPieces = false;
                // E.g. a balance of 100 gives 100 here and 10 below; the integer division drops
                // odd shares, so 105 also gives 10.
                Assert.Equal(pieces, C.getPosition(SBER).Quantity);
                settings.LimitsInPieces = true;
                Assert.Equal(pieces / 10, C.getPosition(SBER).Quantity);
                Assert.Equal(StockFirm, C.getPosition(SBER).FirmId);
            }
            finally
            {
                // Settings.Default is shared by every test, so the flag is put back even when an
                // assertion fails.
                settings.LimitsInPieces = saved;
            }

            // USD000UTSTOM: the USD money limit in lots of 1000
            var usd = C.getMoneyLimit(StockFirm, "10001", "EQTV", "USD", 0).CurrentBal;
            // The cast truncates, e.g. 12500.50 USD gives 12 lots.
            Assert.Equal((int)(usd / 1000), C.getPosition(Sec("CETS", "USD000UTSTOM")).Quantity);
        }

        [Fact]
        public void SendMarketOrderRefusesBadOrdersAndBuysFortsAtPriceMax()
        {
            var connector = (ConnectorExtend)C;
            // TransId is read before the three refusals and compared after them: a refused call
            // must not use up a trans id.
            var next = connector.TransId;
            // XXXX is not a class the connector knows, so the call returns 0.
            Assert.Equal(0, C.SendMarketOrder("SPBFUT00ABC", "10001", "XXXX", "RIZ6", Operation.Buy, 1, TransOwner.Manual, "", null));
            // A quantity of 0 is refused too.
            Assert.Equal(0, C.SendMarketOrder(RIZ6, Operation.Buy, 0));
            Assert.Equal("OK", Quik.Control("param SPBFUT RIZ6 PRICEMAX 0"));
            // With PRICEMAX at 0, a FORTS market buy is refused as well.
            Assert.Equal(0, C.SendMarketOrder(RIZ6, Operation.Buy, 1));
            Assert.Equal(next, connector.TransId);

            Assert.Equal("OK", Quik.Control("param SPBFUT RIZ6 PRICEMAX 110520"));
            // The buy is priced at PRICEMAX 110520, which the order's price shows, and completes
            // against the asks.
            var id = C.SendMarketOrder(RIZ6, Operation.Buy, 1);
            WaitFor(() => C.getOrders(RIZ6).Any(o => o.TransID == id && o.State == OrderState.Completed), "the filled order");
            Assert.Equal(110520m, C.getOrders(RIZ6).First(o => o.TransID == id).Price);
        }
    }
}
