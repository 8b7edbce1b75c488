using System.Collections.Generic;
using System.Linq;
using Connector;
using QuikLuaConnector;
using QuikLuaConnector.DataStructures;
using Xunit;

namespace Tests.Library
{
    /// <summary>
    /// Each job of the library against the QUIK stand-in (stubs/quik, data from stubs/quik/data.lua).
    /// </summary>
    public class QLuaAPITests
    {
        private static void With(System.Action<QuikStandIn, Session> test)
        {
            using (var quik = new QuikStandIn())
            using (var session = Session.Connected(quik.Port))
                test(quik, session);
        }

        /// <summary>
        /// This polls Callbacks until one has the given name and sec_code. If WaitFor gives up,
        /// found stays null, which is why callers read the result through ?. operators. Passing
        /// null looks for a callback whose sec_code entry reads as null.
        /// </summary>
        private static CallbackEventArgs WaitCallback(Session s, string name, string sec_code)
        {
            CallbackEventArgs found = null;
            QuikStandIn.WaitFor(() => (found = s.Callbacks.FirstOrDefault(c => c.Name == name && (string)c.Data["sec_code"] == sec_code)) != null);
            return found;
        }

        [Fact]
        public void ConnectsAndPassesTheVersionCheck()
        {
            With((quik, s) =>
            {
                Assert.Equal(ConnectorState.Connected, s.Api.State);
                // The script running in the terminal must report the same version as the library
                // assembly.
                Assert.Equal(typeof(QLuaAPI).Assembly.GetName().Version, s.Api.ServiceFunctions.getScriptVersion());
                Assert.Empty(s.Errors);
                s.Api.Stop();
                Assert.True(QuikStandIn.WaitFor(() => s.Api.State == ConnectorState.Disconnected));
                // States records every transition in order, so a skipped or repeated state fails
                // the test.
                Assert.Equal(new[] { ConnectorState.Connecting, ConnectorState.Connected, ConnectorState.Disconnecting, ConnectorState.Disconnected }, s.States.ToArray());
            });
        }

        [Fact]
        public void RunScriptReturnsTheResultOrNullWithTheLuaError()
        {
            With((quik, s) =>
            {
                // RunScript converts a returned Lua table either to an array or to a dictionary,
                // depending on the requested type.
                Assert.Equal(new long[] { 1, 2, 3 }, s.Api.RunScript<long[]>("local t = {} for i = 1, 3 do t[i] = i end return t"));
                Assert.Equal("b", s.Api.RunScript<Dictionary<string, string>>("return {a = \"b\"}")["a"]);
                Assert.Empty(s.Errors);

                // A Lua error does not throw. The call returns null and adds to Errors an entry
                // that starts with LuaException and contains the Lua message.
                Assert.Null(s.Api.RunScript<long[]>("error(\"boom\")"));
                Assert.Contains(s.Errors, e => e.StartsWith(nameof(LuaException)) && e.Contains("boom"));
            });
        }

        [Fact]
        public void ReadsClassesAndSecurities()
        {
            With((quik, s) =>
            {
                var sec = s.Api.Securities;
                Assert.Equal(new[] { "SPBFUT", "TQBR", "CETS" }, sec.getClassesList());
                Assert.Equal("MC0002500000", sec.getClassInfo("TQBR").firmid);
                Assert.Equal(new[] { "SPBFUT", "TQBR", "CETS" }, sec.getClasses().Select(c => c.code));
                Assert.Equal(new[] { "SBER" }, sec.getClassSecurities("TQBR"));
                var sber = sec.getSecurityInfo("TQBR", "SBER");
                // Packing the fields into one array checks code, lot size, scale and price step in
                // a single assertion.
                Assert.Equal(new object[] { "SBER", 10, 2, 0.01m }, new object[] { sber.code, sber.lot_size, sber.scale, sber.min_price_step });
                var usd = Assert.Single(sec.getSecurities("CETS"));
                Assert.Equal(new object[] { "USD000UTSTOM", 1000, 0.0025m }, new object[] { usd.code, usd.lot_size, usd.min_price_step });
                // Batches of 2 over three rows, in the order of the index list
                Assert.Equal(new[] { "USD000UTSTOM", "RIZ6", "SBER" }, s.Api.DownloadTable<SecurityInfo>("securities", new long[] { 2, 0, 1 }, 2, 4).Select(i => i.code));
            });
        }

        [Fact]
        public void ReadsParametersAndForwardsTheirChanges()
        {
            With((quik, s) =>
            {
                var p = s.Api.Params;
                // Parameter values arrive as strings, as in "110500".
                Assert.Equal("110500", p.getParamEx("SPBFUT", "RIZ6", ParamName.LAST).param_value);
                var values = p.getParams("TQBR", "SBER", new[] { ParamName.BID, ParamName.OFFER });
                Assert.Equal(new[] { "305.55", "305.6" }, new[] { values[ParamName.BID].param_value, values[ParamName.OFFER].param_value });

                // Only BID is registered for callbacks before the BID change is injected.
                Assert.True(p.SetCallbackParams(new[] { "BID" }));
                Assert.True(p.SubscribeOnParam("SPBFUT", "RIZ6"));
                Assert.Equal("OK", quik.Control("param SPBFUT RIZ6 BID 110480"));
                Assert.Equal("110480", (string)WaitCallback(s, "OnParam", "RIZ6")?.Data["BID"]);
                Assert.True(p.UnSubscribeOnParam("SPBFUT", "RIZ6"));

                Assert.True(p.SubscribeOnPrice("TQBR", "SBER"));
                Assert.True(p.IsSubscribedOnPrice("TQBR", "SBER"));
                // After the single subscription, the list of price subscriptions holds exactly
                // SBER.
                Assert.Equal("SBER", Assert.Single(p.GetSubscriptionsOnPrice()).sec_code);
                Assert.Equal("OK", quik.Control("param TQBR SBER LAST 306.1"));
                Assert.Equal("306.1", (string)WaitCallback(s, "OnParam", "SBER")?.Data["LAST"]);
                Assert.True(p.UnSubscribeOnPrice("TQBR", "SBER"));
                Assert.False(p.IsSubscribedOnPrice("TQBR", "SBER"));
                Assert.Empty(s.Errors);
            });
        }

        [Fact]
        public void ReadsTheOrderBookAndForwardsItsChanges()
        {
            With((quik, s) =>
            {
                var dom = s.Api.DepthOfMarket;
                var book = dom.GetQuoteLevel2("SPBFUT", "RIZ6");
                Assert.Equal(new object[] { "SPBFUT", "RIZ6", 5m, 5m }, new object[] { book.ClassCode, book.SecCode, book.bid_count, book.offer_count });
                // These are the last bid level and the first offer level: 110490 and 110500, each
                // with a quantity of 5.
                Assert.Equal(new[] { 110490m, 5m, 110500m, 5m }, new[] { book.bid.Last().price, book.bid.Last().quantity, book.offer[0].price, book.offer[0].quantity });

                Assert.False(dom.IsSubscribed("TQBR", "SBER"));
                Assert.True(dom.Subscribe("TQBR", "SBER"));
                Assert.True(dom.IsSubscribed("TQBR", "SBER"));
                // In the command, the bids come before the space and the offers after it, with
                // levels written as price:quantity and separated by commas. That gives one bid and
                // two offers, so bid_count is "1", offer_count is "2" and the second offer is
                // 305.80.
                Assert.Equal("OK", quik.Control("book TQBR SBER 305.50:10 305.70:20,305.80:30"));
                var quote = WaitCallback(s, "OnQuote", "SBER");
                Assert.Equal(new[] { "1", "305.50", "2", "305.80" }, new[] { (string)quote?.Data["bid_count"], (string)quote?.Data["bid"][0]["price"], (string)quote?.Data["offer_count"], (string)quote?.Data["offer"][1]["price"] });
                Assert.True(dom.UnSubscribe("TQBR", "SBER"));
                Assert.False(dom.IsSubscribed("TQBR", "SBER"));
                // UnSubscribeAll stops the forwarding; only on_server also drops the terminal's order
                foreach (var on_server in new[] { false, true })
                {
                    // Because of &&, UnSubscribeAll runs only if Subscribe succeeded.
                    Assert.True(dom.Subscribe("TQBR", "SBER") && dom.UnSubscribeAll(on_server));
                    Assert.False(dom.IsSubscribed("TQBR", "SBER"));
                    // The terminal's own state is read through Lua. With on_server false the
                    // terminal is still subscribed; with true it is not.
                    Assert.Equal(!on_server, s.Api.RunScript<Dictionary<string, bool>>("return { on = IsSubscribed_Level_II_Quotes('TQBR', 'SBER') }")["on"]);
                }
                Assert.Empty(s.Errors);
            });
        }

        [Fact]
        public void ReadsLimitsAccountsAndWhatCanBeBought()
        {
            With((quik, s) =>
            {
                var api = s.Api;
                // Each account appears as trdaccid:class_codes, with the class codes delimited by
                // pipes.
                Assert.Equal(new[] { "SPBFUT00ABC:|SPBFUT|SPBOPT|", "L01-00000F00:|TQBR|CETS|" }, api.getTradeAccounts().Select(a => a.trdaccid + ":" + a.class_codes));
                Assert.Equal("SPBFUT000000", api.getTradeAccount("SPBFUT00ABC").firmid);
                // An unknown account gives null rather than an exception.
                Assert.Null(api.getTradeAccount("NONE"));
                Assert.Equal(10000m, api.getMoneyEx("MC0002500000", "10001", "EQTV", "USD", 2).currentbal);
                Assert.Equal(100m, api.getDepoEx("10001", "L01-00000F00", "MC0002500000", "SBER").currentbal);
                Assert.Equal(1000000m, api.getMoney("MC0002500000", "10001", "EQTV", "SUR").money_limit_available);
                Assert.Equal(100m, api.getDepo("10001", "L01-00000F00", "MC0002500000", "SBER").depo_current_balance);
                // Futures: the limit plus the variation margin (0), sent as strings
                var futures = api.getPortfolioInfoEx("SPBFUT000000", "SPBFUT00ABC", 0);
                Assert.Equal(new decimal?[] { 500000m, 500000m }, new[] { futures.assets, futures.portfolio_value });
                Assert.Equal(500000m, api.getFuturesLimit("SPBFUT000000", "SPBFUT00ABC", 0).cbplimit);
                Assert.Equal("RIZ6", api.getFuturesHolding("SPBFUT000000", "SPBFUT00ABC", "RIZ6", 0).sec_code);
                Assert.Equal(new[] { 6, 3, 1, 1, 2 }, new[] { api.getMoneyLimits().Length, api.getDepoLimits().Length, api.getFuturesClientLimits().Length, api.getFuturesClientHoldings().Length, api.getFirms().Length });

                // 1 000 000 SUR / (305.6 * 10 lots * 1.0001) = 327 lots; commission 0.0001 of their value
                var buy = api.CalcBuySell("TQBR", "SBER", "10001", "L01-00000F00", 305.6m, Operation.Buy);
                // The commission is 327 lots × 10 × 305.6 × 0.0001, which gives 99.9312.
                Assert.Equal(new[] { 327m, 99.9312m }, new[] { buy.qty, buy.comiss });
                // 100 shares in depo = 10 lots to sell
                Assert.Equal(10, api.CalcBuySell("TQBR", "SBER", "10001", "L01-00000F00", 305.6m, Operation.Sell).qty);
                Assert.Empty(s.Errors);
            });
        }

        [Fact]
        public void ServiceFunctionsAnswerFromTheTerminal()
        {
            With((quik, s) =>
            {
                var f = s.Api.ServiceFunctions;
                // The terminal's version string comes back as a four-part System.Version.
                Assert.Equal(new System.Version(9, 1, 0, 5), f.getQuikVersion());
                Assert.Equal("Stand-in server", f.getInfoParam("SERVER"));
                // The quotes and newline in the text must survive the trip to the terminal, and
                // the call must still return true.
                Assert.True(f.showMessage("проверка \"связи\"\n", MessageIcon.WARNING));
                Assert.True(f.isConnected());
                // The injected disconnect makes isConnected false and raises OnDisconnected. That
                // callback has no sec_code, so it is looked up with null.
                Assert.Equal("OK", quik.Control("disconnect"));
                Assert.False(f.isConnected());
                Assert.NotNull(WaitCallback(s, "OnDisconnected", null));
                Assert.Empty(s.Errors);
            });
        }
    }
}
