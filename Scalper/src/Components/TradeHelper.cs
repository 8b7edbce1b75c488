/*
 * Places, cancels and closes orders for one security through ConnectorHelper.Connector, and rounds
 * prices to its tick. Every method reads fresh position, trade, quote and parameter data from the
 * connector and keeps no state between calls. GetEffectivePricePosition computes the average entry
 * price of the open position. GetPositionAndTrades pairs the position with trades up to its last
 * trade number. GetTradesListOfPosition walks those trades from newest to oldest until they add up
 * to the position, trimming the trade that crosses zero. Any part the trades can't explain is
 * covered by one synthetic trade, priced from depo or money limits or the previous price. The
 * weighted average is then rounded through RoundToScalePrice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Scalper.Components.Log;
using Scalper.Components.Securities;
using Scalper.Connector;
using Scalper.Connector.QuikConnector;

namespace Scalper.Components
{
    public static class TradeHelper
    {
		#region Trading methods
        public static void ReversePosition(ISecInfo S, int Quantity, TransOwner Owner, string Reason)
        {
            // The reversal is based on the connector's position, not on S.Quantity as
            // ClosePosition uses.
            var posQ = ConnectorHelper.Connector.getPosition(S).Quantity;
            if (posQ == 0)
                return;

            // A zero Quantity means the new opposite position equals the current one in size.
            if (Quantity == 0)
                Quantity = Math.Abs(posQ);

            Operation oper = posQ > 0 ? Operation.Sell : Operation.Buy;
            // The order must first flatten the position and then open the new one. For a position
            // of +3 with Quantity 0 it sells 6, leaving -3; with Quantity 2 it sells 5, leaving
            // -2.
            var prQty = Math.Abs(posQ) + Quantity;

            // If the connector already lists a NEW_ORDER transaction in the reversal direction,
            // nothing is cancelled or sent, so a repeated call doesn't add a second reversal
            // order.
            var newOrders = ConnectorHelper.Connector.getTransactions(S, 1)
                .Where(t => (t.Action == "NEW_ORDER" && t.Operation == oper)).ToArray();
            if (newOrders.Any())
                return;

            // Working stop and limit orders are cancelled before the market order so they cannot
            // fire against the reversed position. Unlike ClosePosition, the cancellations carry
            // Reason while the market order gets an empty reason.
            foreach (var order in ConnectorHelper.Connector.getActiveStopOrders(S))
            {
                ConnectorHelper.Connector.KillStopOrder(order.Account, order.ClassCode, order.SecCode, order.OrderNum,
                                                        Owner, Reason, "Is_Close");
            }

            foreach (var order in ConnectorHelper.Connector.getActiveOrders(S))
                ConnectorHelper.Connector.KillOrder(order.Account, order.ClassCode, order.SecCode, order.OrderNum,
                                                    Owner, Reason, "Is_Close");
            ConnectorHelper.Connector.SendMarketOrder(S.Account, S.ClientCode, S.ClassCode, S.SecCode,
                                                      oper, prQty, Owner, String.Empty, "Is_Close");
        }

        public static void FrontSell(ISecInfo S, int Quantity)
        {
            // A zero StepPrice is rejected because the order price is offset by one step.
            if (S==null||Quantity <= 0||S.Security==null|| S.Security.StepPrice == 0)
                return;

            var qts = ConnectorHelper.Connector.getQuoteLevel2(S.ClassCode, S.SecCode);
            if (qts == null || qts.Offer.Length==0)
                return;

	        // Takes the cheapest ask level holding at least S.LargeOrder lots and sells one step
	        // below it. With asks 101.0×5 and 101.5×200, LargeOrder 100 and step 0.5, the sell
	        // goes at 101.0. If no level is large enough, nothing is sent.
	        var bestPriceA = qts.Offer.OrderBy(a => a.Price).FirstOrDefault(a=>a.Quantity>=S.LargeOrder);
			if (bestPriceA!=null)
				ConnectorHelper.Connector.SendOrder(S, Operation.Sell, bestPriceA.Price - S.Security.StepPrice, Quantity);
        }

        public static void FrontBuy(ISecInfo S, int Quantity)
        {
            if (S==null||Quantity <= 0 || S.Security == null || S.Security.StepPrice==0)
                return;

            var qts = ConnectorHelper.Connector.getQuoteLevel2(S.ClassCode, S.SecCode);
            if (qts == null || qts.Bid.Length==0)
                return;

	        // Mirror of FrontSell: the highest bid holding at least S.LargeOrder lots, plus one
	        // step, so bids of 99.5×200 with step 0.5 give a buy at 100.0.
	        var bestPriceB = qts.Bid.OrderByDescending(a => a.Price).FirstOrDefault(a=>a.Quantity>=S.LargeOrder);
			if (bestPriceB!=null)
	        	ConnectorHelper.Connector.SendOrder(S, Operation.Buy, bestPriceB.Price + S.Security.StepPrice, Quantity);
        }

        /// <summary>
        /// Buys one step below the lowest ask, or sells one step above the highest bid, without
        /// crossing the spread. With a lowest ask of 100.5 and step 0.1 the buy is placed at 100.4.
        /// StepPrice is not checked here, so a zero step quotes exactly at the best price.
        /// </summary>
        public static void BestDeal(ISecInfo S, Operation operation, int Quantity)
        {
            if (S == null || S.Security == null)
                return;

            var L2 = ConnectorHelper.Connector.getQuoteLevel2(S.ClassCode, S.SecCode);
            if (L2 == null)
                return;

            if (operation == Operation.Buy && L2.Offer.Length>0)
                ConnectorHelper.Connector.SendOrder(S, operation, L2.Offer.Min(p => p.Price)-S.Security.StepPrice, Quantity);
            else if (operation == Operation.Sell && L2.Bid.Length > 0)
                ConnectorHelper.Connector.SendOrder(S, operation, L2.Bid.Max(p => p.Price)+S.Security.StepPrice, Quantity);
        }
		
		/// <summary>
		/// Prices a buy at the highest ask shown and a sell at the lowest bid shown. The limit
		/// order can then fill through every visible level up to Quantity. An empty side of the
		/// book sends nothing.
		/// </summary>
		public static void MarketDeal(ISecInfo S, Operation operation, int Quantity)
        {
            if (S == null || S.Security == null)
                return;

            var L2 = ConnectorHelper.Connector.getQuoteLevel2(S.ClassCode, S.SecCode);
            if (L2 == null)
                return;

            if (operation == Operation.Buy && L2.Offer.Length>0)
                ConnectorHelper.Connector.SendOrder(S, operation, L2.Offer.Max(p => p.Price), Quantity);
            else if (operation == Operation.Sell && L2.Bid.Length > 0)
                ConnectorHelper.Connector.SendOrder(S, operation, L2.Bid.Min(p => p.Price), Quantity);
        }
		#endregion Trading methods

		#region Helpers
        /// <summary>
        /// Returns zero when the position is flat or no trades back it.
        /// </summary>
        public static decimal GetEffectivePricePosition(ISecInfo S)
        {
            decimal wa_price = 0;

            var posAndTrades = GetPositionAndTrades(S);
            var position = posAndTrades.Item1;
            if (position.Quantity == 0)
                return decimal.Zero;

            var trades = GetTradesListOfPosition(S, posAndTrades);
            if (trades.Count == 0)
                return decimal.Zero;

            int position_lots = 0;
            var posOper = position.Quantity > 0 ? Operation.Buy : Operation.Sell;

            // Trades are replayed oldest first by trade number. A synthetic trade carries TradeNum
            // 1, so it sorts ahead of higher-numbered trades and acts as the oldest part of the
            // position.
            foreach (var t in trades.OrderBy(a => a.TradeNum))
            {
                if (t.Quantity == 0)
                    continue;
                if (t.Operation == posOper)
                {
                    // Trades in the position's direction update a lot-weighted average: buy 2 at
                    // 100 and then 1 at 103 gives (100·2 + 103·1)/3 = 101. An opposite trade only
                    // lowers the lot count and leaves the price unchanged.
                    wa_price = (wa_price * Math.Abs(position_lots) + t.Price * t.Quantity) /
                               (Math.Abs(position_lots) + t.Quantity);
                    position_lots += t.Quantity;
                }
                else
                {
                    position_lots -= t.Quantity;
                }
            }

            // Rounded to the security's scale plus two extra decimals, e.g. four decimals for a
            // scale of 2.
            wa_price = RoundToScalePrice(S, wa_price, 2);
            return wa_price;
        }

        private static Tuple<IPositionInfo, List<ITrade>> GetPositionAndTrades(ISecInfo S)
        {
            IPositionInfo P = ConnectorHelper.Connector.getPosition(S);
            ITrade[] trades = ConnectorHelper.Connector.getTrades(S);

            // With a non-zero LastTradeNum, trades numbered after it are dropped so the list
            // matches the position snapshot. Zero keeps every trade.
            List<ITrade> newTrade = P.LastTradeNum != 0 ?
                trades.Where(t => t.TradeNum <= P.LastTradeNum).ToList() :
                trades.ToList();
            return new Tuple<IPositionInfo, List<ITrade>>(P, newTrade);
        }

        private static List<ITrade> GetTradesListOfPosition(ISecInfo S, Tuple<IPositionInfo, List<ITrade>> PInfo)
        {
            ExchangeType exch = ConnectorHelper.GetExchange(S.ClassCode);
            List<ITrade> result = new List<ITrade>();

            if (exch == ExchangeType.UNKNOWN)
                return result;

            var P = PInfo.Item1;
            int positionqty = P.Quantity;

            if (positionqty == 0)
                return result;

            // Newest first, with trade number breaking ties on equal timestamps, so the walk
            // undoes the position from its most recent fill backwards.
            ITrade[] ptrades =
                PInfo.Item2.OrderByDescending(a => a.DateTime).ThenByDescending(a => a.TradeNum).ToArray();
            foreach (var trade in ptrades)
            {
                int prevqty = positionqty;
                // Undoes each trade: a buy is subtracted and a sell is added to the remaining
                // quantity.
                positionqty += trade.Quantity * (trade.Operation == Operation.Buy ? -1 : 1);

                // A product of zero or less means this trade reaches or crosses zero, so only part
                // of it belongs to the current position. For a position of +5 with newest trades
                // buy 3 then buy 4, the remainder goes 2 and then -2. The buy 4 is cut to 4 − 2 =
                // 2 lots, with value and commissions scaled by 2/4.
                if (positionqty * prevqty <= 0)
                {
                    var qty = trade.Quantity - Math.Abs(positionqty);
                    decimal qtyPer = ((decimal)qty) / trade.Quantity;
                    var ntrade = new Trade(trade.TradeNum, trade.OrderNum, trade.TransID, trade.Price, trade.Operation,
                                       qty, trade.DateTime, Math.Round(trade.Value * qtyPer, 2),
                                       S.Account, S.ClientCode, S.ClassCode, S.SecCode,
                                       trade.ClearingCommission * qtyPer, trade.ExchangeCommission * qtyPer,
                                       trade.TechCenterCommission * qtyPer, trade.BrokerCommission * qtyPer,
                                       trade.FirmId);
                    result.Add(ntrade);
                    positionqty = 0;
                    break;
                }
                result.Add(trade);
            }
            // A non-zero remainder means the trades explain only part of the position. For
            // example, a position of +5 with a single buy of 2 leaves 3 lots to price another way.
            if (positionqty != 0)
            {
                var SInfo = ConnectorHelper.Connector.getSecurityInfo(S.ClassCode, S.SecCode);
                if (SInfo == null)
                    return new List<ITrade>();

                // value_multiplier turns price times lots into money value: tick cost over tick
                // size on FORTS, face value per percent for percent-priced bonds, otherwise lot
                // size. It stays 1 when no rule applies.
                decimal value_multiplier = 1;

                if (exch == ExchangeType.FORTS)
                {
                    decimal cost = GetAverageStepCost(S, PInfo);
                    if (SInfo.StepPrice > 0 && cost > 0)
                        value_multiplier = cost / SInfo.StepPrice;
                }

                else if (exch == ExchangeType.MICEX || exch == ExchangeType.SPBXM || exch == ExchangeType.CURRENCY)
                {
                    if ((exch == ExchangeType.MICEX && ConnectorHelper.MICEX_BOND_CODES.Contains(S.ClassCode)))
                    {
                        if (SInfo.PriceUnit == 1 && SInfo.FaceValue != decimal.Zero)
                        {
                            value_multiplier = SInfo.FaceValue / 100;
                        }
                        else
                        {
                            value_multiplier = SInfo.LotSize;
                        }
                    }
                    else if (SInfo.LotSize > 0)
                        value_multiplier = SInfo.LotSize;
                }

                var statusParam = exch == ExchangeType.FORTS ? SecurityParams.STATUS : SecurityParams.TRADINGSTATUS;
                // When the status parameter is anything but 1, the whole position is priced as one
                // synthetic trade and the real trades collected above are dropped.
                if (ConnectorHelper.Connector.getParam<int>(S.ClassCode, S.SecCode, statusParam) != 1)
                {
                    decimal wa_price = 0;

                    if (exch == ExchangeType.MICEX || exch == ExchangeType.SPBXM)
                    {
                        IDepoLimit depo = ConnectorHelper.Connector.getDepoEx(S.ClientCode, S.Account, P.FirmId, S.LimitKind, S.SecCode);
                        if (depo != null)
                            wa_price = depo.AwgPositionPrice;
                    }
                    else if (exch == ExchangeType.CURRENCY)
                    {
                        IMoneyLimit money = getMoneyLimit(S);
                        if (money != null)
                            wa_price = money.WAPositionPrice;
                    }

                    if (wa_price == 0)
                    {
                        decimal prevPrice = ConnectorHelper.Connector.getParam<decimal>(S.ClassCode, S.SecCode, SecurityParams.PREVPRICE);
                        if (prevPrice > 0)
                            wa_price = prevPrice;
                    }

                    // If no positive price is found the list comes back empty, and
                    // GetEffectivePricePosition then returns zero.
                    result = new List<ITrade>();

                    if (wa_price > 0)
                    {
                        var value = wa_price * Math.Abs(P.Quantity) * value_multiplier;

                        // The synthetic trade uses trade, order and transaction number 1, a
                        // timestamp one day back and zero commissions.
                        result.Add(new Trade(1, 1, 1, wa_price, P.Quantity > 0 ? Operation.Buy : Operation.Sell, Math.Abs(P.Quantity), DateTime.Now.AddDays(-1), value,
                                                S.Account, S.ClientCode, S.ClassCode, S.SecCode, 0, 0, 0, 0, P.FirmId));
                    }

                    return result;
                }

                decimal value_price;
                decimal position_value;
                // With no trades the depo lookup uses S.LimitKind and currency reads the money
                // limit. With trades only MICEX and SPBXM are looked up, and currency falls
                // through to the previous price.
                if (ptrades.Count() == 0)
                {
                    value_price = 0;
                    if (exch == ExchangeType.MICEX || exch == ExchangeType.SPBXM)
                    {
                        IDepoLimit depo = ConnectorHelper.Connector.getDepoEx(S.ClientCode, S.Account, P.FirmId, S.LimitKind, S.SecCode);
                        if (depo != null)
                            value_price = depo.AwgPositionPrice;
                    }
                    else if (exch == ExchangeType.CURRENCY)
                    {
                        IMoneyLimit money = getMoneyLimit(S);
                        if (money != null)
                            value_price = money.WAPositionPrice;
                    }
                }
                else
                {
                    value_price = 0;
                    if (exch == ExchangeType.MICEX || exch == ExchangeType.SPBXM)
                    {
                        IDepoLimit depo = ConnectorHelper.Connector.getDepoEx(S.ClientCode, S.Account, P.FirmId, 1, S.SecCode); // LimitKIND=1
                        if (depo != null)
                            value_price = depo.AwgPositionPrice;
                    }
                }

                if (value_price == 0)
                {
                    decimal prevPrice = ConnectorHelper.Connector.getParam<decimal>(S.ClassCode, S.SecCode, SecurityParams.PREVPRICE);
                    if (prevPrice > 0)
                        value_price = prevPrice;
                }

                // Without any price the real trades are discarded too, so the caller sees an empty
                // list.
                if (value_price == 0)
                    return new List<ITrade>();

                // Only the unexplained remainder is valued here. For 3 lots at 250 with a
                // multiplier of 10 the value is 7500.
                position_value = value_price * Math.Abs(positionqty) * value_multiplier;

                // The synthetic trade is appended after the real ones but sorts first by trade
                // number in GetEffectivePricePosition.
                result.Add(new Trade(1, 1, 1, value_price, P.Quantity > 0 ? Operation.Buy : Operation.Sell, Math.Abs(positionqty), DateTime.Now.AddDays(-1), position_value,
                                        S.Account, S.ClientCode, S.ClassCode, S.SecCode, 0, 0, 0, 0, P.FirmId));
            }

            return result;
        }

        private static IMoneyLimit getMoneyLimit(ISecInfo S)
        {
            var TA = ConnectorHelper.Connector.getTradeAccount(S.Account);
            if (TA == null)
                return null;
            string firmId = TA.FirmId;
            // The tag depends on whether the account's firm id equals one specific value.
            string tag = firmId == "MB1000100000" ? "RTOD" : "EQTV";
            // The currency code is the first three characters of the security code; a code shorter
            // than three characters throws ArgumentOutOfRangeException.
            return ConnectorHelper.Connector.getMoneyLimit(firmId, S.ClientCode, tag, S.SecCode.Substring(0, 3), S.LimitKind);
        }

        private static decimal GetAverageStepCost(ISecInfo S, Tuple<IPositionInfo, List<ITrade>> PInfo)
        {
            var trades = PInfo.Item2;
            var posQty = PInfo.Item1.Quantity;
            // Value / Price per trade equals lots times step cost over step size, so multiplying
            // the sum by StepPrice gives the total step cost of all the trades.
            decimal cost = trades.Sum(a => a.Value / a.Price);
            decimal qty = trades.Sum(a => a.Quantity);
            ISecurityInfo secInfo = ConnectorHelper.Connector.getSecurityInfo(S.ClassCode, S.SecCode);
            if (secInfo == null)
                return 0;

            decimal currentStepPrice = secInfo.StepPrice;
            decimal stepPriceRead = ConnectorHelper.Connector.getParam<decimal>(S.ClassCode, S.SecCode, SecurityParams.STEPPRICE);
            decimal averageCost;
            // A lot-weighted average of step cost: trade lots carry their historic cost, position
            // lots carry the current STEPPRICE parameter. For trades of 4 lots whose Value / Price
            // sums to 20, with StepPrice 10, position 2 and parameter 62, the result is (200 +
            // 124) / 6 = 54. GetTradesListOfPosition never calls this with a flat position.
            if (qty > 0)
                if (posQty == 0)
                    averageCost = (cost / qty) * currentStepPrice;
                else
                    averageCost = (cost * currentStepPrice + Math.Abs(posQty) * stepPriceRead) / (qty + Math.Abs(posQty));
            else
                averageCost = stepPriceRead;

            return averageCost;
        }


        /// <summary>
        /// Uses S.Quantity as the size to close, not the connector's position.
        /// </summary>
        public static void ClosePosition(ISecInfo S, TransOwner Owner, string Reason)
        {
            if (S == null)
                return;

            // Orders are cancelled with an empty reason before the closing order, so they cannot
            // reopen or enlarge the position once it is closed.
            foreach (var order in ConnectorHelper.Connector.getActiveStopOrders(S))
            {
                ConnectorHelper.Connector.KillStopOrder(order.Account, order.ClassCode, order.SecCode, order.OrderNum,
                                                        Owner, String.Empty, "Is_Close");
            }

            foreach (var order in ConnectorHelper.Connector.getActiveOrders(S))
                ConnectorHelper.Connector.KillOrder(order.Account, order.ClassCode, order.SecCode, order.OrderNum,
                                                    Owner, String.Empty, "Is_Close");

            var quantity = S.Quantity;
            if (quantity == 0)
                return;
            // When the quotes are null, orders are still cancelled but no closing order is sent.
            var quotes = ConnectorHelper.Connector.getQuoteLevel2(S.ClassCode, S.SecCode);
            if (quotes != null)
            {
                var operation = quantity > 0 ? Operation.Sell : Operation.Buy;
                // The limit price is taken across the whole visible opposite side, as in
                // MarketDeal. A market order is used only when that side is empty.
                if (operation == Operation.Buy && quotes.Offer.Length > 0)
                    ConnectorHelper.Connector.SendOrder(S, operation, quotes.Offer.Max(a => a.Price), Math.Abs(quantity),
                                                        Owner, Reason, "Is_Close");
                else if (operation == Operation.Sell && quotes.Bid.Length > 0)
                    ConnectorHelper.Connector.SendOrder(S, operation, quotes.Bid.Min(a => a.Price), Math.Abs(quantity),
                                                        Owner, Reason, "Is_Close");
                else
                    ConnectorHelper.Connector.SendMarketOrder(S.Account, S.ClientCode, S.ClassCode, S.SecCode,
                                                              operation, Math.Abs(quantity), Owner, Reason, "Is_Close");
            }
        }
        #endregion Helpers

		#region Rounding
        /// <summary>
        /// Rounds down to a whole number of ticks. For 100.37 with a tick of 0.05, 2007.4 floors to
        /// 2007, giving 100.35. Negative values move further from zero.
        /// </summary>
        public static decimal FloorToStepPrice(ISecInfo S, decimal value)
        {
            var info = ConnectorHelper.Connector.getSecurityInfo(S.ClassCode, S.SecCode);
            if (info == null || info.StepPrice <= decimal.Zero)
                return value;

            return Math.Floor(value / info.StepPrice) * info.StepPrice;
        }

        /// <summary>
        /// Decimal Math.Round rounds halves to even. 100.375 / 0.05 = 2007.5 becomes 2008 (100.40),
        /// but 100.325 / 0.05 = 2006.5 becomes 2006 (100.30).
        /// </summary>
        public static decimal RoundToStepPrice(ISecInfo S, decimal value)
        {
            var info = ConnectorHelper.Connector.getSecurityInfo(S.ClassCode, S.SecCode);
            if (info == null || info.StepPrice <= decimal.Zero)
                return value;

            return Math.Round(value / info.StepPrice) * info.StepPrice;
        }

        /// <summary>
        /// Decimals = Scale + precision. Math.Round throws if that total falls outside 0 to 28.
        /// </summary>
        public static decimal RoundToScalePrice(ISecInfo S, decimal value, int precision = 0)
        {
            var info = ConnectorHelper.Connector.getSecurityInfo(S.ClassCode, S.SecCode);
            if (info == null)
                return value;

            return Math.Round(value, info.Scale + precision);
        }

        /// <summary>
        /// Converts Value percent of LastPrice into money and floors it to the tick. 1.5 % of 250
        /// is 3.75, which stays 3.75 with a tick of 0.01 but becomes 3.5 with a tick of 0.5.
        /// </summary>
        public static decimal PercentToCurrency(ISecInfo S, decimal LastPrice, decimal Value)
        {
            var info = ConnectorHelper.Connector.getSecurityInfo(S.ClassCode, S.SecCode);
            if (LastPrice <= 0 || info == null || info.StepPrice <= 0)
                return decimal.Zero;

            return Math.Floor(LastPrice / 100 * Value / info.StepPrice) * info.StepPrice;
        }

        public static decimal Normalize(decimal value)
        {
            // Dividing by a one written with more decimal places than decimal can hold drops
            // trailing zeros from the scale without changing the value, so 1.2300m becomes 1.23m.
            return value / 1.000000000000000000000000000000000m;
        }
        #endregion Rounding
    }
}
