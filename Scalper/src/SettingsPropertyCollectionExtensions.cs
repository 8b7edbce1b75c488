/*
 * Looks the property up in Settings.Default, takes its DefaultValue as a string and converts it to
 * T with Convert.ChangeType.
 */
using System.Configuration;
using Scalper.Properties;

namespace Scalper
{
    public static class SettingsPropertyCollectionExtensions
    {
        public static T GetDefault<T>(this SettingsPropertyCollection me, string property)
        {
            // Example: a default of "10" read with T as int returns 10; a string that cannot
            // convert to T throws.
            return (T)System.Convert.ChangeType(
            (string)Settings.Default.Properties[property].DefaultValue,
            typeof(T));
        }
    }
}
