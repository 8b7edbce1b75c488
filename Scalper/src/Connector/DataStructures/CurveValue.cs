/*
 * Immutable point on an indicator curve: a value plus a flag saying whether the point really
 * exists.
 */
namespace Scalper.Connector.DataStructures
{
    public struct CurveValue : ICurveValue
    {
        public decimal Value { get; }
        public bool DoesExist { get; }

        public CurveValue(decimal Value, bool DoesExist)
        {
            this.Value = Value;
            this.DoesExist = DoesExist;
        }

        public override string ToString()
        {
            // A missing point prints with a trailing asterisk, for example 12.5*.
            return string.Format("{0}{1}", Value, DoesExist ? "" : "*");
        }
    }
}
