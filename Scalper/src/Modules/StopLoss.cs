/*
 * Keeps one protective stop order in line with the open position of the configured security. Timer
 * ticks, position changes and stop-order updates all run Main; price ticks run it only when the
 * breakeven stop is enabled. Main bails out while a position change or closing order is pending.
 * When flat, it can cancel leftover stop orders. When in a position, it first repairs the existing
 * stop order (extra orders, unknown type, wrong side, wrong type, wrong quantity), then may move
 * it to breakeven, and finally places a new one if none exists. Prices are derived from the
 * effective entry price and settings given either in price points or percent, then aligned to the
 * security's price step.
 */
using System;
using System.Linq;
using Scalper.Connector;
using Scalper.Components;

namespace Scalper.Modules
{
    /// <summary>
    /// Every trade goes through IModuleTradeHelper with TransOwner.StopLoss, so its chain checks
    /// (pending cancels, pending new stop orders) protect against duplicate actions across ticks.
    /// </summary>
    public class StopLoss : Module
    {
        public StopLoss(ISettings Settings, IModuleDataHelper Data, IModuleTradeHelper Trade) : base(Settings, Data, Trade)
        {
            Name   = "StopLoss";
        }

        public override void OnSettingsChanged(ISettings Settings)
        {
            base.OnSettingsChanged(Settings);
        }

        public override void OnStart()
        {
            // Main reads the LAST parameter, so price data for the security is subscribed on start
            // if not already.
            if (!Data.IsSubscribedOnPrice(Settings.ClassCode, Settings.SecCode))
                Data.SubscribeOnPrice(Settings.ClassCode, Settings.SecCode);
        }

        public override void OnStop()
        {
            if (Data.IsSubscribedOnPrice(Settings.ClassCode, Settings.SecCode))
                Data.UnSubscribeOnPrice(Settings.ClassCode, Settings.SecCode);
        }

        public override void OnTimer()
        {
            Main();
        }

        public override void OnPositionChanged(IPositionInfo pos)
        {
            Main();
        }

        public override void OnPrice(ILastPriceInfo price)
        {
            // Only the breakeven logic reacts to each new price; the other checks wait for timer,
            // position or stop-order events.
            if (Settings.UseZeroStop)
            { Main(); }
        }

        public override void OnStopOrder(IStopOrder stop_order)
        {
            Main();
        }

        private void Main()
        {
            // With all three features off there is nothing to do; with only the kill or quantity
            // features on, Main still runs the checks but never creates or moves a stop.
            if (!Settings.AutoStopLossEnabled && !Settings.KillStopOrdersWithoutQuantity && !Settings.ChangeStopOrderQuantity)
            { return; }
            // Acting while a transaction is about to change the position would size the stop from
            // a stale quantity.
            if (Trade.WillSoonPositionChanged())
            { return; }
            // A pending closing order will flatten the position, so no stop order is adjusted
            // meanwhile.
            if (HaveClosingOrders())
            { return; }

            var SecInfo = Data.getSecurityInfo();
            if (SecInfo == null)
            { return; }

            var position = Data.getPosition();
            var ActiveOrders = Data.getActiveStopOrders();

            // When flat and the kill setting is off, nothing happens and the method ends.
            if (position.Quantity == 0)
            {
                // Each leftover stop order gets a cancel; KillStopOrder skips any already being
                // cancelled.
                if (Settings.KillStopOrdersWithoutQuantity && ActiveOrders.Count() > 0)
                {
                    foreach (var o in ActiveOrders)
                    { Trade.KillStopOrder(TransOwner.StopLoss, o.OrderNum, "Нет открытых позиций"); }
                    return;
                }
            }
            else
            {
                var last_price = Data.getParam<decimal>(SecurityParams.LAST);
                // Price conversion needs a positive last price and price step, or every derived
                // price would be 0.
                if (last_price <= 0 || SecInfo.StepPrice <= 0)
                { return; }

                // Any repair action ends this run; the next event re-evaluates once the cancel or
                // replace has settled.
                if (CheckActiveStopOrders(SecInfo, position, ActiveOrders, last_price))
                { return; }
                // A triggered stop order is already closing the position, so nothing is moved or
                // added.
                if (Trade.HaveActivatedStopOrders())
                { return; }

                // StopType 1 is take-profit only and has no stop price to move to breakeven.
                if (Settings.AutoStopLossEnabled
                    && Settings.UseZeroStop
                    && Settings.StopType != 1
                    && BreakevenStopLoss(SecInfo, position, ActiveOrders, last_price))
                { return; }
                if (Settings.AutoStopLossEnabled)
                { Change_New_Stoporder(SecInfo, position, ActiveOrders, last_price); }
            }
        }

        /// <summary>
        /// Maps the numeric setting: 0 stop-limit, 1 take-profit, 2 take-and-stop, 3 linked stop;
        /// any other value gives Unknown.
        /// </summary>
        private StopOrderType GetStopType()
        {
            var so_type = StopOrderType.Unknown;
            switch (Settings.StopType)
            {
                case 0: so_type = StopOrderType.StopLimit; break;
                case 1: so_type = StopOrderType.TakeProfit; break;
                case 2: so_type = StopOrderType.TakeAndStop; break;
                case 3: so_type = StopOrderType.LinkedStop; break;
            }
            return so_type;
        }

        /// <summary>
        /// Returns true when it sent a cancel or replace, so Main stops for this run; false means
        /// the single stop order, if any, already fits.
        /// </summary>
        private bool CheckActiveStopOrders(ISecurityInfo SInfo, IPositionInfo P, IStopOrder[] ActiveOrders, decimal last_price)
        {
            if (last_price <= 0 || SInfo.StepPrice <= 0)
            { return false; }

            // Keeps the stop order with the highest OrderNum and cancels the rest; with numbers 5,
            // 9 and 7 it cancels 5 and 7 and keeps 9.
            if (ActiveOrders.Length > 1)
            {
                foreach (var o in ActiveOrders.OrderBy( a => a.OrderNum ).Take(ActiveOrders.Count() - 1))
                { Trade.KillStopOrder(TransOwner.StopLoss, o.OrderNum, "Число активных стоп-заявок больше одной"); }
                return true;
            }
            if (ActiveOrders.Length == 0)
            { return false; }

            var so = ActiveOrders[0];
            if (so.StopOrderType == StopOrderType.Unknown)
            {
                Trade.KillStopOrder(TransOwner.StopLoss, so.OrderNum, 
                    string.Format("Тип {0} стоп-заявки №{1} не соответствует используемым типам стоп-заявок в программе", so.StopOrderType, so.OrderNum));
                return true;
            }
            // && binds tighter than ||, so this reads: long with a Buy stop, or short with a Sell
            // stop; such an order would add to the position instead of closing it.
            if (P.Quantity > 0 && so.Operation == Operation.Buy || P.Quantity < 0 && so.Operation == Operation.Sell)
            {
                Trade.KillStopOrder(TransOwner.StopLoss, so.OrderNum, 
                    string.Format("Операция стоп-заявки №{0} не соответствует направлению открытой позиции (лоты:{1}, операция:{2})", so.OrderNum, P.Quantity, so.Operation));
                return true;
            }

            var type = GetStopType();
            // Take price is needed for take-profit, take-and-stop and linked; stop and limit
            // prices for stop-limit, take-and-stop and linked.
            var use_take = type == StopOrderType.TakeAndStop || type == StopOrderType.TakeProfit || type == StopOrderType.LinkedStop;
            var use_stop_and_so = type == StopOrderType.TakeAndStop || type == StopOrderType.StopLimit || type == StopOrderType.LinkedStop;

            if (so.StopOrderType != type)
            {
                // Prices of the existing order are reused where positive; only missing ones are
                // computed from the entry price.
                var stoploss = so.StopPrice;
                var so_price = so.Price;
                var takeprofit = so.TakePrice;

                if (use_take && takeprofit <= 0)
                {
                    takeprofit = CalculateTakePrice(SInfo, so.Operation, last_price);
                }
                if (use_stop_and_so)
                {
                    if (stoploss <= 0 || so_price <= 0)
                    {
                        stoploss = CalculateStopPrice(SInfo, so.Operation, last_price);
                        so_price = CalculateSOPrice(SInfo, so.Operation, stoploss);
                    }
                }
                // The replace is sent only when every price the target type needs is positive;
                // otherwise false is returned and Main goes on.
                if ( (use_take && takeprofit > 0 || !use_take) && (use_stop_and_so && stoploss > 0 && so_price > 0 || !use_stop_and_so))
                {
                    var reason = string.Format("Несоответствие типа {0} активной стоп-заявки №{1} заданному типу стоп-заявок {2}", so.StopOrderType, so.OrderNum, type);
                    // Prices the target type does not use are sent as 0, and the quantity follows
                    // the absolute position size.
                    Trade.ReplaceStopOrder(TransOwner.StopLoss, so.OrderNum, type, so.Operation, use_stop_and_so ? so_price : 0, use_stop_and_so ? stoploss : 0, use_take ? takeprofit : 0, Math.Abs(P.Quantity), true, reason);
                    return true;
                }
            }
            else
            {
                // Same type but wrong size: the order is replaced with its own prices and the
                // absolute position quantity, e.g. position -3 and stop quantity 2 gives a replace
                // with quantity 3.
                if (!Trade.WillSoonPositionChanged() && P.Quantity != 0 && Math.Abs(P.Quantity) != so.Quantity)
                {
                    var reason = string.Format("Количество лотов открытой позиции {0} не совпадает с количеством лотов стоп-заявки ({1})", P.Quantity, so.Quantity);
                    Trade.ReplaceStopOrder(TransOwner.StopLoss, so.OrderNum, type, so.Operation, so.Price, so.StopPrice, so.TakePrice, Math.Abs(P.Quantity), true, reason);
                    return true;
                }
                return false;
            }

            return false;
        }

        /// <summary>
        /// Places a stop order only when none is active and no NewStopOrder chain is pending; the
        /// chain check covers the gap before a just-sent order appears in the data helper.
        /// </summary>
        private void Change_New_Stoporder(ISecurityInfo SInfo, IPositionInfo P, IStopOrder[] SOrders, decimal last_price)
        {
            if (SInfo == null || P.Quantity == 0 || last_price <= 0)
            { return; }
            if ( SOrders.Length != 0 || (Trade as IChainsSupport).HaveActiveChain(ChainType.NewStopOrder))
            { return; }

            var type = GetStopType();
            Operation closing_operation;
            var takeprice = 0M;
            var stopprice = 0M;
            var so_price = 0M;

            // A long position is closed by selling, a short one by buying; the closing operation
            // sets the sides of all derived prices.
            if (P.Quantity > 0)
            {
                closing_operation = Operation.Sell;
                if (Settings.StopType != 1)
                {
                    stopprice = CalculateStopPrice(SInfo, closing_operation, last_price);
                    so_price = CalculateSOPrice(SInfo, closing_operation, stopprice);
                }
                if (Settings.StopType == 1
                || Settings.StopType == 2
                || Settings.StopType == 3)
                {
                    takeprice = CalculateTakePrice(SInfo, closing_operation, last_price);
                }
            }
            else
            {
                closing_operation = Operation.Buy;
                if (Settings.StopType != 1)
                {
                    stopprice = CalculateStopPrice(SInfo, closing_operation, last_price);
                    so_price = CalculateSOPrice(SInfo, closing_operation, stopprice);
                }
                if (Settings.StopType == 1
                || Settings.StopType == 2
                || Settings.StopType == 3)
                {
                    takeprice = CalculateTakePrice(SInfo, closing_operation, last_price);
                }
            }

            // Each type is sent only when its required prices are positive: take for type 1, stop
            // and limit for type 0, all three for types 2 and 3.
            if ((Settings.StopType == 1 && takeprice > 0)
            || (Settings.StopType == 0 && so_price > 0 && stopprice > 0)
            || ((Settings.StopType == 2 || Settings.StopType == 3)
                  && (so_price > 0 && stopprice > 0 && takeprice > 0)))
            {
                Trade.NewStopOrder(TransOwner.StopLoss, type, closing_operation, so_price, stopprice, takeprice, Math.Abs(P.Quantity), true);
            }
        }

        /// <summary>
        /// Moves the stop past the entry price once price has run far enough. Example with step
        /// 0.5, PriceStop 4 points and DealStep 1 point: distance 2.0 and offset 0.5. A long
        /// entered at 100 with last price 102 gets a stop of 100.5, but only if the current stop is
        /// lower.
        /// </summary>
        private bool BreakevenStopLoss(ISecurityInfo SInfo, IPositionInfo P, IStopOrder[] ActiveOrders, decimal last_price)
        {
            if (P.Quantity == 0 || last_price <= 0 || ActiveOrders.Length != 1)
            { return false; }

            var so = ActiveOrders[0];
            var breakeven_distance = Price_Type_Convert(SInfo, last_price, Settings.PriceStop, Settings.PriceStopUnits);
            var stoploss_offset = Price_Type_Convert(SInfo, last_price, Settings.DealStep  , Settings.DealStepUnits);
            var effective_open_position_price = TradeHelper.GetEffectivePricePosition(Settings);
            var stoploss = 0M;
            var so_price = 0M;

            if (P.Quantity > 0 && last_price >= effective_open_position_price + breakeven_distance)
            {
                stoploss = effective_open_position_price + stoploss_offset;
                // The stop only ever moves in the position's favour: up for longs here, down for
                // shorts below.
                if (stoploss > so.StopPrice)
                { so_price = CalculateSOPrice(SInfo, so.Operation, stoploss); }
            }
            else if (P.Quantity < 0 && last_price <= effective_open_position_price - breakeven_distance)
            {
                stoploss = effective_open_position_price - stoploss_offset;
                if (stoploss < so.StopPrice)
                { so_price = CalculateSOPrice(SInfo, so.Operation, stoploss); }
            }

            if (so_price > 0 && stoploss > 0)
            {
                var reason = string.Format("Смещение ордера стоп-лосс в безубыток с новой стоп-ценой {0} (предыдущая стоп-цена {1})", stoploss, so.StopPrice);
                // The order keeps its type and take price; only stop and limit prices and quantity
                // change.
                if (Trade.ReplaceStopOrder(TransOwner.StopLoss, so.OrderNum, so.StopOrderType, so.Operation, so_price, stoploss, so.TakePrice, Math.Abs(P.Quantity), true, reason))
                {
                    Message(reason);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Stop distance is measured from the effective entry price, not the last price; a Sell
        /// closing operation puts it below entry, a Buy above. Example: entry 100, DeltaStop 3
        /// points, step 0.5 gives 1.5 and a Sell stop of 98.5.
        /// </summary>
        private decimal CalculateStopPrice(ISecurityInfo SInfo, Operation Operation, decimal LastPrice)
        {
            var stopprice = 0M;
            if (LastPrice <= 0)
            { return 0; }
            var open_position_price = TradeHelper.GetEffectivePricePosition(Settings);
            // Without an entry price no stop can be placed; 0 makes the callers skip the order.
            if (open_position_price == 0)
            { return 0; }

            var stop = Price_Type_Convert(SInfo, LastPrice, Settings.DeltaStop, Settings.DeltaStopUnits);
            stopprice = open_position_price + stop * (Operation == Operation.Buy ? 1 : -1);
            if (stopprice > 0 && SInfo.StepPrice > 0)
            {
                stopprice = Math.Floor(stopprice / SInfo.StepPrice) * SInfo.StepPrice;
            }

            return stopprice;
        }

        /// <summary>
        /// Derives the limit price from the stop price, pushed further in the execution direction
        /// by the spread. Example: Sell stop 98.5, spread 2 points, step 0.5 gives 97.5.
        /// </summary>
        private decimal CalculateSOPrice(ISecurityInfo SInfo, Operation Operation, decimal stopprice)
        {
            var so_price = stopprice;

            if (SInfo != null && SInfo.StepPrice != 0)
            {
                if (Operation == Operation.Sell)
                {
                    if (Settings.StopSpreadUnits == 1) //PP
                    { so_price = stopprice - Settings.StopSpread * SInfo.StepPrice; }
                    else if (Settings.StopSpreadUnits == 0) //%
                    { so_price = (1 - Settings.StopSpread / 100) * stopprice; }
                    else //%МАКС
                    { so_price = 0.98M * stopprice; }
                    // Sell limits are floored to the step, moving them further below the stop.
                    so_price = Math.Floor(so_price / SInfo.StepPrice) * SInfo.StepPrice;
                }
                else if (Operation == Operation.Buy)
                {
                    if (Settings.StopSpreadUnits == 1) //PP
                    { so_price = stopprice + Settings.StopSpread * SInfo.StepPrice; }
                    else if (Settings.StopSpreadUnits == 0) //%
                    { so_price = (1 + Settings.StopSpread / 100) * stopprice; }
                    else //%МАКС
                    { so_price = 1.02M * stopprice; }
                    // Buy limits use Math.Round, which for decimal rounds midpoints to even.
                    so_price = Math.Round(so_price / SInfo.StepPrice) * SInfo.StepPrice;
                }

                // On FORTS a limit price beyond the exchange price limit is pulled back to it, but
                // only when the stop price itself lies inside that limit.
                if (Settings.Exchange == ExchangeType.FORTS)
                {
                    if (Operation == Operation.Buy)
                    {
                        var SecPriceMax = Data.getParam<decimal>(Settings.ClassCode, Settings.SecCode, SecurityParams.PRICEMAX);
                        if (SecPriceMax > 0 && so_price > SecPriceMax && stopprice < SecPriceMax)
                        { so_price = SecPriceMax; }
                    }
                    else
                    {
                        var SecPriceMin = Data.getParam<decimal>(Settings.ClassCode, Settings.SecCode, SecurityParams.PRICEMIN);
                        if (SecPriceMin > 0 && so_price < SecPriceMin && stopprice > SecPriceMin)
                        { so_price = SecPriceMin; }
                    }
                }
            }

            return so_price;
        }

        /// <summary>
        /// Mirror of CalculateStopPrice: a Sell closing operation puts the take above entry.
        /// Example: entry 100, TakeStop 1 percent, last price 102, step 0.5: 1.02 is floored to
        /// 1.0, so take is 101.
        /// </summary>
        private decimal CalculateTakePrice(ISecurityInfo SInfo, Operation Operation, decimal LastPrice)
        {
            var takeprice = 0M;
            if (LastPrice <= 0)
            { return 0; }
            var open_position_price = TradeHelper.GetEffectivePricePosition(Settings);
            if (open_position_price == 0)
            { return 0; }

            var take = Price_Type_Convert(SInfo, LastPrice, Settings.TakeStop, Settings.TakeStopUnits);
            takeprice = open_position_price + take * (Operation == Operation.Sell ? 1 : -1);
            if (takeprice > 0 && SInfo.StepPrice > 0)
            {
                takeprice = Math.Floor(takeprice / SInfo.StepPrice) * SInfo.StepPrice;
            }

            return takeprice;
        }

        /// <summary>
        /// Turns a setting into a price distance that is a whole number of steps. Units 1 take
        /// whole points times the step; units 0 take a percent of the last price, floored to the
        /// step; any other unit code gives 0.
        /// </summary>
        private decimal Price_Type_Convert(ISecurityInfo SInfo, decimal LastPrice, decimal Value, int ValueUnits)
        {
            var ret = 0M;
            if (LastPrice <= 0 || SInfo == null || SInfo.StepPrice <= 0)
            { return 0; }

            if (ValueUnits == 1) //п.п.
            { ret = Math.Floor(Value) * SInfo.StepPrice; }

            else if (ValueUnits == 0) // процент цены
            { ret = Math.Floor(LastPrice / 100 * Value / SInfo.StepPrice) * SInfo.StepPrice; }

            return ret;
        }

        private bool HaveClosingOrders()
        {
            // An active order counts as closing when its transaction's Tag is the string
            // "Is_Close"; orders without a known transaction are ignored.
            return Data.getActiveOrders().Select(o => Data.getTransaction(o.TransID)).Any(t => t != null && t.Tag is string && (string) t.Tag == "Is_Close");
        }

        internal void Message(string message)
        {}
    }
}
