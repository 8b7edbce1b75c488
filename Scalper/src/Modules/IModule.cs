/*
 * Defines what a module receives: one handler per event kind and OnSettingsChanged for new
 * settings. Module implements each handler as a no-op, so a subclass overrides only the handlers
 * it needs.
 */
using Scalper.Connector;

namespace Scalper.Modules
{
    /// <summary>
    /// Модуль, которому ModulesManager передает события инструмента
    /// </summary>
    public interface IModule
    {
        string Name { get; }

        void OnStart();
        void OnStop();
        void OnTimer();
        void OnSettingsChanged(ISettings Settings);
        void OnOrder(IOrder order);
        void OnStopOrder(IStopOrder stop_order);
        void OnPositionChanged(IPositionInfo pos);
        void OnTrade(ITrade trade);
        void OnPrice(ILastPriceInfo price);
        void OnTransReply(ITransactionReply trans_info);
    }
}
