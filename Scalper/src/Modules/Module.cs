using Scalper.Connector;

namespace Scalper.Modules
{
    /// <summary>
    /// Base of a module: holds the instrument settings and the data and trade helpers it shares
    /// with the other modules of that instrument. Every handler does nothing unless overridden.
    /// </summary>
    public abstract class Module : IModule
    {
        public string Name { get; protected set; }

        protected ISettings Settings { get; private set; }
        protected IModuleDataHelper Data { get; }
        protected IModuleTradeHelper Trade { get; }

        protected Module(ISettings Settings, IModuleDataHelper Data, IModuleTradeHelper Trade)
        {
            this.Settings = Settings;
            this.Data = Data;
            this.Trade = Trade;
        }

        /// <summary>
        /// Новые настройки инструмента
        /// </summary>
        public virtual void OnSettingsChanged(ISettings Settings)
        {
            this.Settings = Settings;
        }

        public virtual void OnStart() { }
        public virtual void OnStop() { }
        public virtual void OnTimer() { }
        public virtual void OnOrder(IOrder order) { }
        public virtual void OnStopOrder(IStopOrder stop_order) { }
        public virtual void OnPositionChanged(IPositionInfo pos) { }
        public virtual void OnTrade(ITrade trade) { }
        public virtual void OnPrice(ILastPriceInfo price) { }
        public virtual void OnTransReply(ITransactionReply trans_info) { }
    }
}
