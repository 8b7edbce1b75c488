/*
 * Bundles what ModulesManager drives for one instrument: its class and security codes, a data
 * helper, a trade helper built on that data helper, and a module array holding only a StopLoss,
 * all created from one ISettings.
 */
using Scalper.Connector;
using Scalper.Modules;

namespace Scalper.Modules
{
    public class ActiveSecurity
    {
        public string ClassCode { get; private set; }
        public string SecCode { get; private set; }

        public ModuleDataHelper Data { get; private set; }
        public ModuleTradeHelper Trade { get; private set; }

        public IModule[] Modules { get; private set; }

        public ActiveSecurity(ISettings Settings)
        {
            ClassCode = Settings.ClassCode;
            SecCode = Settings.SecCode;
            Data = new ModuleDataHelper(Settings);
            Trade = new ModuleTradeHelper(Settings, Data);
            Modules = new IModule[] { new StopLoss(Settings, Data, Trade) };
        }
    }
}
