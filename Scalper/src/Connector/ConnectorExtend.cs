/*
 * Extends the QUIK connector with market-order sending, level-2 subscription queries and message
 * relaying. The full SendMarketOrder checks the class code and quantity, builds a parameter
 * dictionary keyed by QUIK transaction field names and passes it to sendAsyncTransaction,
 * returning the transaction id or 0 on rejection. The short overload takes account and codes from
 * an ISecInfo and passes an unknown owner, empty info and no tag. Info, warning and error messages
 * are shown in the terminal with a "ScalperLite: " prefix before the base handler runs.
 */
using System.Collections.Generic;
using System.Linq;
using Scalper.Components.Securities;

namespace Scalper.Connector
{
    public class ConnectorExtend: global::Connector.QuikConnector, IConnectorExtend, IConnectorAdapter
    {
        public int SendMarketOrder(string Account, string ClientCode, string ClassCode, string SecCode,
            Operation type, int quantity, TransOwner owner, string Info, object tag)
        {
            // The id returned to the caller is captured before the transaction is sent; a return
            // of 0 means validation failed and nothing was sent.
            var result = TransId;
            // The price string uses a comma separator, so a FORTS limit of 123.5 is sent as
            // "123,5".
            var format = new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = "," };
            // Only classes listed in ConnectorHelper are accepted; any other class code is
            // rejected here.
            ExchangeType exchange = ConnectorHelper.GetExchange(ClassCode);
            if (exchange == ExchangeType.UNKNOWN)
            {
                InfoMessage(string.Format("Неверные параметры заявки, для кода класса {0} не определен тип рынка.", ClassCode));
                return 0;
            }
            if (quantity <= 0)
            {
                InfoMessage(string.Format("Неверные параметры заявки, количество:{0}.", quantity));
                return 0;
            }

            var param = new Dictionary<string, string>
            {
                { "TRANS_ID", TransId.ToString() },
                { "OPERATION", type == Operation.Buy ? "B" : "S" },
                { "ACCOUNT", Account },
                { "SECCODE", SecCode },
                { "CLASSCODE", ClassCode },
                { "ACTION", "NEW_ORDER" },
                { "QUANTITY", quantity.ToString() }
            };

            if (exchange == ExchangeType.FORTS)
            {
                // FORTS gets no market TYPE here, so a limit price is used instead: a buy is
                // priced at PRICEMAX and a sell at PRICEMIN, letting it match any opposite order
                // within the session limits.
                var new_price = type == Operation.Buy ? getParam<decimal>(ClassCode, SecCode, SecurityParams.PRICEMAX) : getParam<decimal>(ClassCode, SecCode, SecurityParams.PRICEMIN);
                // A zero or negative limit cannot be sent as a price, so the order is rejected.
                if (new_price <= 0)
                {
                    InfoMessage(string.Format("Неверные параметры заявки, цена:{0}", new_price));
                    return 0;
                }
                param.Add("PRICE", Components.TradeHelper.Normalize(new_price).ToString(format));
            }
            else
            {
                // Non-FORTS markets get a true market order: TYPE "M" with PRICE "0", and the
                // client code with "//" appended.
                param.Add("CLIENT_CODE", ClientCode + "//");
                param.Add("TYPE", "M");
                param.Add("PRICE", "0");
            }
            sendAsyncTransaction(param, owner, Info, tag);
            return result;
        }


        public int SendMarketOrder(ISecInfo sec_info, Operation type, int quantity)
        {
            return SendMarketOrder(sec_info.Account, sec_info.ClientCode, sec_info.ClassCode, sec_info.SecCode, type, quantity, TransOwner.Unknown, string.Empty, null);
        }

       



        public IMoneyLimit[] GetMoneyLimits()
        {
            return MoneyLimits.ToArray();
        }


        /// <summary>
        /// Получение списка инструментов подписанных на L2 котировки.
        /// </summary>
        public List<ISecurityInfo> GetServerQuoteLevel2Subscriptions()
        {
            var result = new List<ISecurityInfo>();

            // When not connected the returned list is empty.
            if (ConnectorState == global::Connector.ConnectorState.Connected) // загружаем только работая
            {
                var classes = getClassesList(TradeMode.Real);
                if (classes != null)
                {
                    foreach (var class_code in classes)
                    {
                        var secs = getClassSecurities(TradeMode.Real, class_code);
                        if (secs != null)
                        {
                            foreach (var sec_code in secs)
                            {

                                // Every security of every real-mode class is checked one by one; a
                                // subscribed pair whose security info comes back null is skipped.
                                if (IsServerSubscribedL2Quote(class_code, sec_code))
                                {
                                    var sec_info = getSecurityInfo(class_code, sec_code);
                                    if (sec_info != null)
                                    {
                                        result.Add(sec_info);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// With on_server the terminal's own level-2 subscriptions are dropped too.
        /// </summary>
        public bool UnSubscribeAllL2Quotes(bool on_server)
        {
            return API.DepthOfMarket.UnSubscribeAll(on_server);
        }

        /// <summary>
        /// Проверяет наличие подписки на L2 котировки.
        /// </summary>
        public bool IsServerSubscribedL2Quote(string class_code, string sec_code)
        {
            return API.DepthOfMarket.IsServerSubscribed(class_code, sec_code);
        }

        /// <summary>
        /// Terminal messages always use the information icon; ShowIcon is passed only to the base
        /// handler.
        /// </summary>
        protected override void InfoMessage(string Мessage, bool ShowIcon = false)
        {
            API.ServiceFunctions.showMessage("ScalperLite: " + Мessage, QuikLuaConnector.MessageIcon.INFORMATION);
            base.InfoMessage(Мessage, ShowIcon);
        }
        protected override void WarningMessage(string Мessage)
        {
            API.ServiceFunctions.showMessage("ScalperLite: " + Мessage, QuikLuaConnector.MessageIcon.WARNING);
            base.WarningMessage(Мessage);
        }
        protected override void ErrorMessage(string Мessage)
        {
            API.ServiceFunctions.showMessage("ScalperLite: " + Мessage, QuikLuaConnector.MessageIcon.ERROR);
            base.ErrorMessage(Мessage);
        }

        /// <summary>
        /// Routes through the override, so the text appears in the terminal as well as in the base
        /// message handling.
        /// </summary>
        public void QuikMessage(string Message)
        {
            InfoMessage(Message);
        }

    }
}
