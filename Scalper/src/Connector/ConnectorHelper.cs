using System;
using System.Linq;
using Scalper.Components.Log;

namespace Scalper.Connector
{
    /// <summary>
    /// Maps class codes to markets and holds the single shared connector instance.
    /// </summary>
    internal static class ConnectorHelper
    {
        #region Идентификаторы классов по типам бирж


        /// <summary>
        /// Идентификаторы классов связанных с Фортс
        /// </summary>
        public static readonly string[] FORTS_CODES = new[] { "SPBFUT", "SPBOPT", "OPTW", "FUTEVN", "OPTEVN", "FUTUX", "OPTUX" };
        /// <summary>
        /// Идентификаторы классов бирж Московской Фондовой биржи
        /// </summary>
        // TQDE - Т+ Вторичный рынок иностранных акций: расчеты в рублях
        // TQBS - Т+ Вторичный рынок ценных бумаг. Расчетный
        // TQDD - Т+ Вторичный рынок структурированных облигаций: безадресные заявки
        // TQBD - Т+ Вторичный рынок облигаций КБ: безадресные заявки
        // TQCB - Т+ Вторичный рынок облигаций: безадресные заявки
        //SMAL - Рынок акций субъектов малого и среднего бизнеса
        //TQBR - Т+ Вторичный рынок акций - безадресные заявки
        //TQTF - Т+ Вторичный рынок инвестиционных паев - безадресные заявки
        //TQIF - Т+ Акции и паи ЗПИФ
        //TQOB, TQOE, TQOD - Московская Биржа ОФЗ
        //EQBR - Т+ Режим основных торгов (MICEX-A)
        //FQBR - Т+ Вторичный рынок акций иностранных эмитентов
        //EQNE - Т+ Двойная цена (безадресные заявки)
        //TQIR - МБ Т+ ИЦБ с остаточными сроками торгов менее одного года
        //TQIU - МБ Т+ ИЦБ со сроками торгов от одного года  (< 3)
        public static readonly string[] MICEX_CODES = new[]
            {
                "QJSIM", "TQBR", "TQIF", "TQTF", "SMAL",
                "TQBD", "TQDE", "TQDD", "TQBS", "TQDE",
                "TQNL", "TQLV", "TQLI", "TQNE", "TQQD",
                "TQOS", "TQTD", "TQNO", "TQOV", "TQNB",
                "EQDB", "EQEO", "EQNB", "EQOB", "EQOS",
                "EQNO", "EQOV"
            };
        /// <summary>
        /// Foreign share classes are grouped with MICEX when the market is resolved.
        /// </summary>
        public static readonly string[] MICEX_CODES_FOREIGN = new[] { "FQBR", "FQDE" };
        public static readonly string[] MICEX_BOND_CODES = new[] { "TQCB", "TQIR", "TQIU", "TQOB", "TQOD", "TQOE", "TQRD" };
        /// <summary>
        /// Идентификаторы классов Срочного рынка СПбБиржи
        /// </summary>
        public static readonly string[] SPBXM_CODES = new[] { "SPBXM" };
        /// <summary>
        /// Идентификаторы классов фондового рынка Спб Биржи
        /// </summary>
        public static readonly string[] SPBDE_CODES = new[] { "SPBDE" };
        /// <summary>
        /// Идентификаторы классов Валютного рынка
        /// </summary>
        private static readonly string[] CURRENCY_CODES = new[] { "CETS" };

        #endregion


        /// <summary>
        /// Created once in the static constructor; every user of ConnectorHelper shares this
        /// instance.
        /// </summary>
        public static IConnectorExtend Connector { get; private set; }
        static ConnectorHelper()
        {
            Connector = new ConnectorExtend();
            // Handlers are attached once here, so connector exceptions and errors reach the log
            // from the first use.
            Connector.ErrorException += (s, e) => LogHelper.ErrorException(e.Exception.Message, e.Exception);
            Connector.Error += (s, e) => LogHelper.Add(EventType.Connector, e.ErrorMessage, LogIcon.Error);
        }

        /// <summary>
        /// Currency is checked first, then FORTS, MICEX and SPB; a code in none of the lists gives
        /// UNKNOWN, which SendMarketOrder rejects. Matching is exact and case-sensitive.
        /// </summary>
        public static ExchangeType GetExchange(string ClassCode)
        {
            if (CURRENCY_CODES.Contains(ClassCode)) return ExchangeType.CURRENCY;
            if (FORTS_CODES.Contains(ClassCode)) return ExchangeType.FORTS;
            if ((MICEX_CODES.Contains(ClassCode)) || (MICEX_BOND_CODES.Contains(ClassCode)) || (MICEX_CODES_FOREIGN.Contains(ClassCode))) return ExchangeType.MICEX;
            // Both SPBXM and SPBDE classes resolve to SPBXM, so they take the non-FORTS order
            // path.
            if ((SPBXM_CODES.Contains(ClassCode)) || (SPBDE_CODES.Contains(ClassCode))) return ExchangeType.SPBXM;
            return ExchangeType.UNKNOWN;
        }
       
    }

}
