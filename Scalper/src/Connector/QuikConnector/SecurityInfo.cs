/*
 * Copies one getSecurityInfo result into an immutable ISecurityInfo, renaming code to SecCode and
 * min_price_step to StepPrice. The only derived value is PriceUnit, which depends on the class
 * code.
 */
using System.Linq;
using Q = QuikLuaConnector.DataStructures;

namespace Scalper.Connector.QuikConnector
{
    /// <summary>
    /// Инструмент (getSecurityInfo)
    /// </summary>
    public class SecurityInfo : ISecurityInfo
    {
        public string ClassCode { get; }
        public string SecCode { get; }
        public string Name { get; }
        public string ShortName { get; }
        public int Scale { get; }
        public decimal StepPrice { get; }
        public decimal LotSize { get; }
        public decimal FaceValue { get; }
        /// <summary>
        /// Only 0 and 1 are produced: 1 for a class code listed in
        /// ConnectorHelper.MICEX_BOND_CODES, and 0 for any other class code.
        /// </summary>
        public int PriceUnit { get; }

        public SecurityInfo(Q.SecurityInfo s)
        {
            ClassCode = s.class_code;
            SecCode = s.code;
            Name = s.name;
            ShortName = s.short_name;
            Scale = s.scale;
            StepPrice = s.min_price_step;
            LotSize = s.lot_size;
            FaceValue = s.face_value;
            // облигации торгуются в процентах от номинала
            PriceUnit = ConnectorHelper.MICEX_BOND_CODES.Contains(s.class_code) ? 1 : 0;
        }
    }
}
