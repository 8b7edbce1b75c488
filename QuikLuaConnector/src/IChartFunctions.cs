using QuikLuaConnector.DataStructures;

namespace QuikLuaConnector
{
    /// <summary>
    /// Функции для работы с графиками (по идентификатору графика или индикатора)
    /// </summary>
    public interface IChartFunctions
    {
        /// <summary>
        /// Количество свечей графика; 0, если получить его не удалось
        /// </summary>
        int getNumCandles(string tag);
        /// <summary>
        /// Количество линий графика; 0, если получить его не удалось
        /// </summary>
        int getLinesCount(string tag);
        /// <summary>
        /// Свечи линии графика, начиная с индекса first_candle (первая свеча - 0)
        /// </summary>
        /// <param name="tag">Идентификатор графика</param>
        /// <param name="line">Номер линии (первая - 0)</param>
        /// <param name="first_candle">Индекс первой свечи</param>
        /// <param name="count">Количество свечей</param>
        /// <returns>Свечи; пустой массив, если получить их не удалось</returns>
        Candle[] getCandlesByIndex(string tag, int line, int first_candle, int count);
    }
}
