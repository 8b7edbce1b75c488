/*
 * Holds an editable copy of the proxy settings. The constructor reads them from
 * Properties.Settings.Default, callers change the properties, and Save writes back only the values
 * that differ before persisting the store.
 */
namespace Scalper.Forms
{
  public class ProxyConfig
  {
    /// <summary>
    /// Использовать прокси
    /// </summary>
    public bool UseProxy { get; set; }

    /// <summary>
    /// Использовать логин и пароль при подключении по прокси
    /// </summary>
    public bool UseLoginPassword { get; set; }

    /// <summary>
    /// Адрес HTTP прокси
    /// </summary>
    public string HttpProxy { get; set; }

    /// <summary>
    /// Порт HTTP прокси
    /// </summary>
    public int HttpProxyPort { get; set; }

    public string Login { get; set; }
    
    /// <summary>
    /// Held in decoded form. The stored ProxyPassword setting holds the base64Encode form that Save
    /// writes.
    /// </summary>
    public string Password { get; set; }

    /// <summary>
    /// Конструктор
    /// </summary>
    public ProxyConfig()
    {
      UseProxy          = Properties.Settings.Default.ProxyUse;
      UseLoginPassword  = Properties.Settings.Default.ProxyUseLoginPassword;
      HttpProxy         = Properties.Settings.Default.ProxyHttp;
      HttpProxyPort     = Properties.Settings.Default.ProxyHttpPort;
      Login             = Properties.Settings.Default.ProxyLogin;
      // The password is decoded on load, and Save encodes it again for comparison. An unchanged
      // password is therefore not rewritten whenever the encoding reproduces the stored text.
      Password          = Components.Crypt.base64Decode(Properties.Settings.Default.ProxyPassword);
    }

    /// <summary>
    /// Сохранить настройки в параметрах приложения
    /// </summary>
    public void Save()
    {
      if (Properties.Settings.Default.ProxyUse != UseProxy)
        Properties.Settings.Default.ProxyUse = UseProxy;

      if (Properties.Settings.Default.ProxyUseLoginPassword != UseLoginPassword)
        Properties.Settings.Default.ProxyUseLoginPassword = UseLoginPassword;

      if (Properties.Settings.Default.ProxyHttp != HttpProxy)
        Properties.Settings.Default.ProxyHttp = HttpProxy;

      if (Properties.Settings.Default.ProxyHttpPort != HttpProxyPort)
        Properties.Settings.Default.ProxyHttpPort = HttpProxyPort;

      if (Properties.Settings.Default.ProxyLogin != Login)
        Properties.Settings.Default.ProxyLogin = Login;

      // The comparison uses the encoded form because the setting is stored encoded. Password goes
      // through base64Encode once for the test and again for the write.
      if (Properties.Settings.Default.ProxyPassword != Components.Crypt.base64Encode(Password))
        Properties.Settings.Default.ProxyPassword = Components.Crypt.base64Encode(Password);

      Properties.Settings.Default.Save();
    }
  }
}
