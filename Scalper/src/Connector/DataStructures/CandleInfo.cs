/*
 * One immutable price bar: its time, open, high, low and close prices and volume, stored exactly
 * as passed to the constructor.
 */
using System;

namespace Scalper.Connector.DataStructures
{
    public class CandleInfo : ICandleInfo
    {
        public DateTime DateTime { get; }
        public decimal Open { get; }
        public decimal High { get; }
        public decimal Low { get; }
        public decimal Close { get; }
        public decimal Volume { get; }

        /// <summary>
        /// Arguments are stored without checks, so a bar's fields hold whatever values the caller
        /// passes.
        /// </summary>
        public CandleInfo(DateTime DateTime, decimal Open, decimal High, decimal Low, decimal Close, decimal Volume)
        {
            this.DateTime = DateTime;
            this.Open = Open;
            this.High = High;
            this.Low = Low;
            this.Close = Close;
            this.Volume = Volume;
        }
    }
}
