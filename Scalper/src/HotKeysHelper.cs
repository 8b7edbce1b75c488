/*
 * Keeps the application's hotkey list in a BindingList loaded from HotKeys.cfg under
 * Program.ConfigPath, and writes it back on Save. Loading always starts from the built-in default
 * list and copies only the key and modifier of saved entries whose Id matches, so descriptions and
 * the set of actions come from code. A missing, unreadable or malformed file yields the defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using System.ComponentModel;

namespace Scalper
{
    public static class HotKeysHelper
    {
        private static string ConfigFile;
        public static BindingList<Hkey> HKeys { get; private set; }

        /// <summary>
        /// ConfigFile must be set before LoadSettings runs because loading reads it; this runs on
        /// first use of the class, which is also when Program.ConfigPath is first evaluated here.
        /// </summary>
        static HotKeysHelper()
        {
            ConfigFile = Path.Combine(Program.ConfigPath, "HotKeys.cfg");
            HKeys = new BindingList<Hkey>(LoadSettings());
        }

        /// <summary>
        /// FileMode.Create truncates any existing file, so the file always holds exactly the
        /// current list; only Id, KeyCode and Modifier are written as attributes.
        /// </summary>
        public static void Save()
        {
            using (StreamWriter stream = new StreamWriter(File.Open(ConfigFile, FileMode.Create, FileAccess.ReadWrite)))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Hkey[]));
                serializer.Serialize(stream.BaseStream, HKeys.ToArray());
            }
        }

        /// <summary>
        /// Replaces HKeys with a new list instance instead of refilling the old one, so anything
        /// bound to the previous list must bind again to see reloaded keys.
        /// </summary>
        public static void Reload()
        {
            HKeys = new BindingList<Hkey>(LoadSettings());
        }

        private static List<Hkey> LoadSettings()
        {
            // With no file there is nothing to merge, so the defaults are returned directly.
            if (!File.Exists(ConfigFile)) { return Default(); }

            using (StreamReader reader = new StreamReader(File.Open(ConfigFile, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite)))
            {
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(Hkey[]));
                    Object loaded = serializer.Deserialize(reader.BaseStream);
                    if (loaded is Hkey[])
                    {
                        var hkeys = loaded as Hkey[];
                        var defaultHKeys = Default();
                        // Merge example: a saved entry Id 4 with Control and Space makes default
                        // Id 4 take that pair, while every other action keeps its default keys.
                        // Saved Ids not in the defaults are dropped.
                        foreach (var def in defaultHKeys)
                        {
                            // SingleOrDefault throws if the file holds two entries with the same
                            // Id; the catch below then discards the whole file and returns plain
                            // defaults.
                            var deserialized = hkeys.SingleOrDefault(a => a.Id == def.Id);
                            if (deserialized != null)
                            {
                                def.KeyCode = deserialized.KeyCode;
                                def.Modifier = deserialized.Modifier;
                            }
                        }
                        
                        return defaultHKeys;
                    }

                }
                catch { }
            }

            // Reached when the file did not deserialize to an Hkey array or any step threw.
            return Default();
        }

        /// <summary>
        /// Builds a fresh list on each call, so callers may change entries without touching other
        /// lists. Id, not list position, names the action; the list order sets the display order,
        /// and the Ids 0 to 12 each appear once.
        /// </summary>
        private static List<Hkey> Default()
        {
            return new List<Hkey>()
            {
                new Hkey() { Id = 0, Description = "Купить по рынку", Modifier = Keys.None, KeyCode = Keys.Up },
                new Hkey() { Id = 1, Description = "Продать по рынку", Modifier = Keys.None, KeyCode = Keys.Down },
                new Hkey() { Id = 9, Description = "Встать на покупку перед крупной", Modifier = Keys.Control, KeyCode = Keys.Left },
                new Hkey() { Id = 2, Description = "Покупать лучшим", Modifier = Keys.None, KeyCode = Keys.Left },
                new Hkey() { Id = 10, Description = "Встать на продажу перед крупной", Modifier = Keys.Control, KeyCode = Keys.Right },
                new Hkey() { Id = 3, Description = "Продавать лучшим", Modifier = Keys.None, KeyCode = Keys.Right },
                new Hkey() { Id = 4, Description = "Закрыть по рынку", Modifier = Keys.None, KeyCode = Keys.Space },
                new Hkey() { Id = 11, Description = "Реверс", Modifier = Keys.Control, KeyCode = Keys.R },
                new Hkey() { Id = 12, Description = "Снять всё", Modifier = Keys.Control, KeyCode = Keys.End },
                new Hkey() { Id = 5, Description = "Снять все заявки", Modifier = Keys.Control, KeyCode = Keys.Delete },
                new Hkey() { Id = 6, Description = "Снять все стоп-заявки", Modifier = Keys.Control, KeyCode = Keys.Insert },
                new Hkey() { Id = 7, Description = "Следующий инструмент", Modifier = Keys.None, KeyCode = Keys.PageUp },
                new Hkey() { Id = 8, Description = "Предыдущий инструмент", Modifier = Keys.None, KeyCode = Keys.PageDown }
            };
        }
    }
}
