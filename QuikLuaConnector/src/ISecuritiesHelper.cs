using QuikLuaConnector.DataStructures;

namespace QuikLuaConnector
{
    /// <summary>
    /// Получение информации о классах и инструментах
    /// </summary>
    public interface ISecuritiesHelper
    {
        /// <summary>
        /// Коды всех классов, переданных в QUIK
        /// </summary>
        string[] getClassesList();
        /// <summary>
        /// Информация о классе инструментов по его коду
        /// </summary>
        ClassInfo getClassInfo(string class_code);
        /// <summary>
        /// Информация обо всех классах инструментов
        /// </summary>
        ClassInfo[] getClasses();
        /// <summary>
        /// Коды инструментов класса
        /// </summary>
        string[] getClassSecurities(string class_code);
        /// <summary>
        /// Описание параметров инструмента по его коду
        /// </summary>
        SecurityInfo getSecurityInfo(string class_code, string sec_code);
        /// <summary>
        /// Описание параметров всех инструментов класса
        /// </summary>
        SecurityInfo[] getSecurities(string class_code);
    }
}
