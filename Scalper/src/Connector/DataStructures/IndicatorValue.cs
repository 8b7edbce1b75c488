/*
 * One indicator reading at a single time, holding one curve value per curve; the indexer and
 * Length read straight from that array.
 */
using System;
using System.Linq;

namespace Scalper.Connector.DataStructures
{
    public class IndicatorValue : IIndicatorValueEx
    {
        public DateTime DateTime { get; protected set; }
        public ICurveValue[] Values { get; protected set; }

        public decimal this[int index]
        {
            // Throws when the index is out of range or Values is null.
            get { return Values[index].Value; }
        }

        public int Length
        {
            get { return Values.Length; }
        }

        public IndicatorValue(DateTime DateTime, ICurveValue[] Values)
        {
            this.DateTime = DateTime;
            this.Values = Values;
        }

        public override string ToString()
        {
            var time = this.DateTime;
            if (Values != null)
            {
                // Prints, for example, the time followed by "12.5; 13*" for two curves, the second
                // of them missing.
                var indicator = string.Join<ICurveValue>("; ", Values);

                return string.Format("{0} {1}", time, indicator);
            }

            return base.ToString();
        }
    }
}
