/*
 * Describes one hotkey binding stored as XML attributes; Description is excluded from XML, and the
 * read-only Shortcut has no setter, so XmlSerializer leaves it out too.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Scalper
{
    public class Hkey
    {
        [XmlAttribute]
        public int Id { get; set; }
        [XmlIgnore]
        public string Description { get; set; }
        [XmlAttribute]
        public Keys KeyCode { get; set; }
        [XmlAttribute]
        public Keys Modifier { get; set; }
        public string Shortcut
        {
            get
            {
                KeysConverter kc = new KeysConverter();
                // A combined modifier's enum text has its commas turned into '+' (the spaces
                // stay); with Keys.None there is no prefix, so only the key's converter text is
                // shown.
                return (Modifier != Keys.None ? Modifier.ToString().Replace(',', '+') + '+' : string.Empty) + kc.ConvertToString(KeyCode);
            }
        }

        public Hkey() { }
    }
}
