using QuikLuaConnector.DataStructures;
using System.Collections.Generic;

namespace QuikLuaConnector
{
    /// <summary>
    /// Таблица текущих параметров торгов и подписки на их изменение (колбэк OnParam)
    /// </summary>
    public interface IParamsHelper
    {
        /// <summary>
        /// Значение параметра инструмента
        /// </summary>
        ParamValue getParamEx(string class_code, string sec_code, string param_name);
        /// <summary>
        /// Значение параметра инструмента
        /// </summary>
        ParamValue getParamEx(string class_code, string sec_code, ParamName param_name);
        /// <summary>
        /// Значения нескольких параметров инструмента
        /// </summary>
        Dictionary<ParamName, ParamValue> getParams(string class_code, string sec_code, ParamName[] params_list);
        /// <summary>
        /// Подписаться на изменения параметров инструмента
        /// </summary>
        bool SubscribeOnParam(string class_code, string sec_code);
        /// <summary>
        /// Отписаться от изменений параметров инструмента
        /// </summary>
        bool UnSubscribeOnParam(string class_code, string sec_code);
        /// <summary>
        /// Параметры, которые передаются в колбэк OnParam
        /// </summary>
        bool SetCallbackParams(string[] Parameters);
        /// <summary>
        /// Подписаться на изменение цены инструмента (PriceStat, колбэк OnParam)
        /// </summary>
        bool SubscribeOnPrice(string class_code, string sec_code);
        /// <summary>
        /// Отписаться от изменения цены инструмента
        /// </summary>
        bool UnSubscribeOnPrice(string class_code, string sec_code);
        /// <summary>
        /// Проверка подписки на изменение цены инструмента
        /// </summary>
        bool IsSubscribedOnPrice(string class_code, string sec_code);
        /// <summary>
        /// Инструменты с подпиской на изменение цены
        /// </summary>
        SecurityСodes[] GetSubscriptionsOnPrice();
    }
}
