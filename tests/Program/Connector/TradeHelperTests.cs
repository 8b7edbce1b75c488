using System.Linq;
using Scalper.Components;
using Scalper.Connector;
using Xunit;

namespace Tests.Program.Connector
{
    /// <summary>
    /// TradeHelper's position work through the program's connector and the QUIK stand-in.
    /// </summary>
    [Collection("Program")]
    public class TradeHelperTests : ConnectorTestBase
    {
        public TradeHelperTests(ProgramFixture fixture) : base(fixture)
        {
            MoveTo(RIZ6, 0);
            ResetMarket();
        }

        /// <summary>
        /// -2, then +7 (5 @ 110500, 2 @ 110510): 3 lots of the first fill and the 2 of the second
        /// make the position; a partial close keeps the price.
        /// </summary>
        [Fact]
        public void EffectivePriceIsTheAverageOfTheTradesThatMadeThePosition()
        {
            Fill(Operation.Sell, 110490, 2, -2);
            Fill(Operation.Buy, 110510, 7, 5);
            Assert.Equal(110504m, TradeHelper.GetEffectivePricePosition(RIZ6));
            Fill(Operation.Sell, 110490, 3, 2);
            Assert.Equal(110504m, TradeHelper.GetEffectivePricePosition(RIZ6));
        }

        [Fact]
        public void ReverseThenClosePosition()
        {
            Fill(Operation.Buy, 110510, 2, 2);
            // a sell sent within the last second counts as a reversal under way (other tests sell)
            WaitFor(() => !C.getTransactions(RIZ6, 1).Any(t => t.Action == "NEW_ORDER" && t.Operation == Operation.Sell), "no recent sell");
            var first = ((ConnectorExtend)C).TransId;
            TradeHelper.ReversePosition(RIZ6, 0, TransOwner.Manual, "test");
            TradeHelper.ReversePosition(RIZ6, 0, TransOwner.Manual, "test");
            WaitFor(() => C.getPosition(RIZ6).Quantity == -2, "position -2");
            var sent = C.getTransactions(RIZ6, 60).Where(t => t.TransID >= first).ToArray();
            Assert.Single(sent);
            Assert.Equal(Operation.Sell, sent[0].Operation);
            Assert.Equal(4, sent[0].Quantity);

            // closing withdraws the orders and stop orders, then buys back
            C.SendOrder(RIZ6, Operation.Buy, 110000, 1);
            C.NewStopOrder(RIZ6, StopOrderType.StopLimit, Operation.Buy, TransOwner.Manual, "", 110000, 110700, 0, 1, false);
            WaitFor(() => C.getActiveOrders(RIZ6).Any() && C.getActiveStopOrders(RIZ6).Any(), "an order and a stop order");
            RIZ6.Quantity = C.getPosition(RIZ6).Quantity;
            TradeHelper.ClosePosition(RIZ6, TransOwner.Manual, "test");
            WaitFor(() => C.getPosition(RIZ6).Quantity == 0 && !C.getActiveOrders(RIZ6).Any() && !C.getActiveStopOrders(RIZ6).Any(), "flat, nothing active");
        }
    }
}
