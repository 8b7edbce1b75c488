using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Scalper.Components.Securities;
using Scalper.Connector;
using Scalper.Connector.QuikConnector;
using Scalper.Modules;
using Xunit;
using Q = QuikLuaConnector.DataStructures;

namespace Tests.Program.Modules
{
    /// <summary>The program's own row classes, as the connector builds them from QUIK's tables.</summary>
    internal static class Rows
    {
        /// <summary>
        /// Also the default security of Reply, so made-up replies match the helper's instrument in
        /// TransactionChainsTests unless another security is passed.
        /// </summary>
        public const string Sec = "NOSUCH";

        public static TransactionReply Reply(long tid, string action, TransactionStatus status, long? order_num = null,
            Operation? op = null, int? qty = null, TransOwner owner = TransOwner.Manual, object tag = null, string sec = Sec)
        {
            // Account is read from the shared settings at each call, so it follows whatever
            // FortsAccount is set at that time.
            return new TransactionReply { TransID = tid, Action = action, Status = status, OrderNum = order_num, Account = Scalper.Properties.Settings.Default.FortsAccount,
                ClassCode = "SPBFUT", SecCode = sec, Operation = op, Quantity = qty, Owner = owner, Tag = tag };
        }

        // flags as QUIK's: 1 active, 2 canceled, neither executed
        public static Order Order(long num, long tid, int flags, int qty, int balance)
        {
            // The raw fields are set directly; balance is the part still unfilled, so flags 0 with
            // balance 0 is a fully executed order.
            return new Order(new Q.Order { order_num = num, trans_id = tid, flags = flags, qty = qty, balance = balance });
        }

        public static StopOrder Stop(long num, long tid, int flags, int qty, long linked = 0)
        {
            // Stop rows always get type 1 and a balance equal to qty; linked is the number of the
            // order a fired stop placed.
            return new StopOrder(new Q.StopOrder { order_num = num, trans_id = tid, flags = flags, stop_order_type = 1, qty = qty, balance = qty, linkedorder = linked });
        }

        public static Trade Trade(long num, long order_num, long tid, int qty)
        {
            return new Trade(new Q.Trade { trade_num = num, order_num = order_num, trans_id = tid, qty = qty });
        }

        /// <summary>Chain's timeouts run from DateTime.Now: its time stamps are moved back instead of waiting.</summary>
        public static void SetAgo(Chain chain, string stamp, int seconds)
        {
            // Targets the private field behind the auto-property named by stamp, so stamp must be
            // a property name such as CreatedTime; an unknown name makes GetField return null and
            // SetValue throw.
            typeof(Chain).GetField("<" + stamp + ">k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(chain, DateTime.Now.AddSeconds(-seconds));
        }
    }

    public class ChainTests
    {
        [Fact]
        public void CompletesOnFillsOnAFailedReplyAndOnAnUnfilledCancel()
        {
            var results = new List<bool>();
            var order = new Chain(ChainType.NewOrder, 1, 0, 0, 0, null);
            // results collects the IsSuccess of each ChainComplete from this chain and, below,
            // from refused_kill.
            order.ChainComplete += (s, e) => results.Add(e.IsSuccess);
            // the quantity comes from the reply; a trade seen twice counts once
            order.OnTransReply(Rows.Reply(1, "NEW_ORDER", TransactionStatus.Success, 10, Operation.Buy, 5));
            order.OnTrade(Rows.Trade(100, 10, 1, 3));
            // Trade 100 arriving again adds nothing, leaving 3 of the 5 lots filled, so the chain
            // is not complete.
            order.OnTrade(Rows.Trade(100, 10, 1, 3));
            Assert.False(order.IsComplete);
            // 3 + 2 = 5 completes the chain as a success, and ChainComplete fires once.
            order.OnTrade(Rows.Trade(101, 10, 1, 2));
            Assert.True(order.IsComplete && order.IsSuccess);
            Assert.Equal(new[] { true }, results);

            var refused = new Chain(ChainType.NewStopOrder, 2, 0, 0, 1, Operation.Sell);
            // An Error reply alone completes a new stop order chain as failed.
            refused.OnTransReply(Rows.Reply(2, "NEW_STOP_ORDER", TransactionStatus.Error));
            Assert.True(refused.IsComplete);
            Assert.False(refused.IsSuccess);

            var kill = new Chain(ChainType.KillOrder, 3, 10, 0, 0, null);
            // A successful reply is enough to complete a kill.
            kill.OnTransReply(Rows.Reply(3, "KILL_ORDER", TransactionStatus.Success, 10));
            Assert.True(kill.IsComplete && kill.IsSuccess);

            // a refused kill completes once, failed
            var refused_kill = new Chain(ChainType.KillStopOrder, 6, 0, 30, 0, null);
            refused_kill.ChainComplete += (s, e) => results.Add(e.IsSuccess);
            refused_kill.OnTransReply(Rows.Reply(6, "KILL_STOP_ORDER", TransactionStatus.Error));
            Assert.Equal(new[] { true, false }, results);

            // The order is canceled with flags 2 and a balance equal to qty 2, so nothing was
            // filled, and the chain still counts as a success.
            var canceled = new Chain(ChainType.NewOrder, 4, 11, 0, 2, Operation.Buy);
            canceled.OnTransReply(Rows.Reply(4, "NEW_ORDER", TransactionStatus.Success, 11));
            canceled.OnOrder(Rows.Order(11, 4, 2, 2, 2));
            Assert.True(canceled.IsComplete && canceled.IsSuccess);
        }

        /// <summary>Each timeout fails the chain just after its limit, not just before it.</summary>
        [Fact]
        public void FailsOnEachTimeout()
        {
            // Each case calls OnTimer at limit - 1 and then at limit + 1 seconds on the same
            // chain, e.g. CreatedTime 9 s and then 11 s ago for the 10 s reply limit.
            void Expires(Chain chain, string stamp, int seconds)
            {
                Rows.SetAgo(chain, stamp, seconds - 1);
                chain.OnTimer();
                Assert.False(chain.IsComplete, stamp + " " + chain.ChainType);
                Rows.SetAgo(chain, stamp, seconds + 1);
                chain.OnTimer();
                Assert.True(chain.IsComplete && !chain.IsSuccess, stamp + " " + chain.ChainType);
            }
            Chain Replied(ChainType type)
            {
                var chain = new Chain(type, 5, 0, 0, 1, Operation.Sell);
                // The successful reply gives order number 20, which the rows below refer to.
                chain.OnTransReply(Rows.Reply(5, type == ChainType.NewOrder ? "NEW_ORDER" : "NEW_STOP_ORDER", TransactionStatus.Success, 20));
                return chain;
            }

            Expires(new Chain(ChainType.NewOrder, 5, 0, 0, 1, Operation.Buy), "CreatedTime", 10);   // no reply
            Expires(Replied(ChainType.NewOrder), "ReplyTime", 20);                                  // no order
            Expires(Replied(ChainType.NewStopOrder), "ReplyTime", 20);                              // no stop order
            var fired = Replied(ChainType.NewStopOrder);
            // Flags 0 mark the stop as fired with linked order 21, so the chain now waits for that
            // order, timed from StopOrderCompleteTime.
            fired.OnStopOrder(Rows.Stop(20, 5, 0, 1, 21));
            Expires(fired, "StopOrderCompleteTime", 20);                                             // no linked order
            var done = Replied(ChainType.NewOrder);
            // Flags 0 with balance 0 is an executed order, so the chain waits 30 s for its trades.
            done.OnOrder(Rows.Order(20, 5, 0, 1, 0));
            Expires(done, "OrderCompleteTime", 30);                                                  // no trades
        }
    }

    /// <summary>
    /// ModuleTradeHelper's chains for an instrument the stand-in doesn't know, so what it sends is
    /// refused. Its data helper is null: these paths match replies, orders and trades alone.
    /// </summary>
    [Collection("Program")]
    public class TransactionChainsTests
    {
        /// <summary>
        /// The security NOSUCH on SPBFUT is the same as Rows.Sec, so made-up replies match this
        /// helper and real sends are refused.
        /// </summary>
        private readonly SecInfo settings = new SecInfo(true) { ClassCode = "SPBFUT", SecCode = Rows.Sec };

        private static Chain ChainOf(TransactionChains chains, long tid)
        {
            // Reads the helper's private Transactions list to reach one chain's time stamps.
            var list = (List<Chain>)typeof(TransactionChains).GetField("Transactions", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(chains);
            return list.Single(c => c.TransID == tid);
        }

        /// <summary>The connector's reply to what the helper sent, once the stand-in has answered.</summary>
        private static ITransactionReply ReplyTo(long tid)
        {
            Assert.True(QuikStandIn.WaitFor(() => ConnectorHelper.Connector.getTransaction(null, tid)?.Status == TransactionStatus.Error));
            return ConnectorHelper.Connector.getTransaction(null, tid);
        }

        [Fact]
        public void HaveActiveChainMatchesByTypeNumberOperationAndOwner()
        {
            var trade = new ModuleTradeHelper(settings, null);
            // The kill is sent and its chain registered before any reply arrives.
            var kill = trade.KillOrder(TransOwner.Manual, 424242, "test");
            Assert.True(trade.HaveActiveChain(ChainType.KillOrder, 424242L));
            // While that cancel is pending, a second one for the same order returns 0.
            Assert.Equal(0, trade.KillOrder(TransOwner.Manual, 424242, "test"));   // a pending cancel is not sent again
            // Feeding back the refusal completes the chain, so no kill chain is active afterwards.
            trade.OnTransReply(ReplyTo(kill));
            Assert.False(trade.HaveActiveChain(ChainType.KillOrder));

            // These replies are for trans ids the helper never sent; it still opens chains for 501
            // and 601, which are for its instrument.
            trade.OnTransReply(Rows.Reply(900001, "NEW_ORDER", TransactionStatus.Success, 501, Operation.Buy, 2, TransOwner.Manual));
            trade.OnTransReply(Rows.Reply(900002, "NEW_STOP_ORDER", TransactionStatus.Success, 601, Operation.Sell, 1, TransOwner.StopLoss));
            trade.OnTransReply(Rows.Reply(900003, "NEW_ORDER", TransactionStatus.Success, 701, Operation.Sell, 1, sec: "RIZ6"));
            Assert.True(trade.HaveActiveChain(ChainType.NewOrder, 501L) && trade.HaveActiveChain(ChainType.NewStopOrder, 601L));
            // The order-number lookup is tied to the chain type: 601 is known only as a stop
            // order, and 501 only as an order.
            Assert.False(trade.HaveActiveChain(ChainType.NewOrder, 601L) || trade.HaveActiveChain(ChainType.NewStopOrder, 501L));
            Assert.False(trade.HaveActiveChain(ChainType.NewOrder, 701L));   // another instrument's reply
            Assert.True(trade.HaveActiveChain(ChainType.NewOrder, Operation.Buy) && trade.HaveActiveChain(ChainType.NewStopOrder, Operation.Sell));
            Assert.False(trade.HaveActiveChain(ChainType.NewOrder, Operation.Sell));
            Assert.True(trade.HaveActiveChain(ChainType.NewStopOrder, TransOwner.StopLoss) && trade.HaveActiveChain(ChainType.NewOrder, TransOwner.Manual));
            Assert.False(trade.HaveActiveChain(ChainType.NewStopOrder, TransOwner.Manual));

            // A trade of 2 fills order 501's quantity of 2, and the stop row with flags 2 is a
            // cancel, so both chains complete.
            trade.OnTrade(Rows.Trade(1, 501, 900001, 2));
            trade.OnStopOrder(Rows.Stop(601, 900002, 2, 1));
            Assert.False(trade.HaveActiveChain(ChainType.NewOrder) || trade.HaveActiveChain(ChainType.NewStopOrder));
        }

        [Fact]
        public void WillSoonPositionChangedWhileAnOrderIsInFlightOrFilledWithoutItsTrades()
        {
            var trade = new ModuleTradeHelper(settings, null);
            // The chain exists from the send, before any reply.
            var sent = trade.SendOrder(TransOwner.Manual, Operation.Buy, 110000, 1, "test");
            Assert.True(trade.WillSoonPositionChanged());                       // no reply yet
            // The refusal ends that chain.
            trade.OnTransReply(ReplyTo(sent));
            Assert.False(trade.WillSoonPositionChanged());

            // Replied but with no order row yet: counted as resting, not as about to change the
            // position.
            trade.OnTransReply(Rows.Reply(900011, "NEW_ORDER", TransactionStatus.Success, 511, Operation.Buy, 2));
            Assert.False(trade.WillSoonPositionChanged());                      // resting on the book
            trade.OnOrder(Rows.Order(511, 900011, 0, 2, 0));
            Assert.True(trade.WillSoonPositionChanged());                       // executed, trades not in
            trade.OnTrade(Rows.Trade(2, 511, 900011, 2));
            Assert.False(trade.WillSoonPositionChanged());

            // Tagged "Is_Close", the chain counts for 10 s from CreatedTime even without an order
            // row; moved 11 s back, it no longer counts.
            trade.OnTransReply(Rows.Reply(900012, "NEW_ORDER", TransactionStatus.Success, 512, Operation.Sell, 1, tag: "Is_Close"));
            Assert.True(trade.WillSoonPositionChanged());                       // a closing order, for 10 s
            Rows.SetAgo(ChainOf(trade, 900012), "CreatedTime", 11);
            Assert.False(trade.WillSoonPositionChanged());

            trade.OnTransReply(Rows.Reply(900013, "NEW_STOP_ORDER", TransactionStatus.Success, 613, Operation.Sell, 1));
            // Stop 613 fired and placed order 514, which carries the stop's trans id and is
            // executed with balance 0.
            trade.OnStopOrder(Rows.Stop(613, 900013, 0, 1, 514));
            trade.OnOrder(Rows.Order(514, 900013, 0, 1, 0));
            Assert.True(trade.WillSoonPositionChanged());                       // a fired stop's order executed, trades not in
        }
    }
}
