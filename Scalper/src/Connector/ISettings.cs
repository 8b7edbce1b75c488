/*
 * Per-instrument settings read by modules: the ISecInfo data plus exchange type, stop type, a
 * zero-stop flag and the stop-loss and deal-step values. Each decimal value is paired with an int
 * Units selector.
 */
using Scalper.Components.Securities;

namespace Scalper.Connector
{
    /// <summary>
    /// Настройки инструмента, которые читают модули (автоматический стоп-лосс)
    /// </summary>
    public interface ISettings : ISecInfo
    {
        ExchangeType Exchange { get; }
        int StopType { get; }
        decimal DeltaStop { get; }
        int DeltaStopUnits { get; }
        decimal TakeStop { get; }
        int TakeStopUnits { get; }
        bool UseZeroStop { get; }
        decimal PriceStop { get; }
        int PriceStopUnits { get; }
        decimal DealStep { get; }
        int DealStepUnits { get; }
    }
}
