/*
 * Carries update details from the version check to subscribers: the event args wrap a LastVersion
 * holding the version, its description and the decoded download link, all set once in the
 * constructors.
 */
using System;

namespace Scalper.Components
{
    public class NewVersionEventArgs : EventArgs
    {
        public readonly LastVersion VersionInfo;

        public NewVersionEventArgs(LastVersion Version)
        {
            VersionInfo = Version;
        }
    }

    public class LastVersion
    {
        public Version Version { get; private set; }
        public string Description { get; private set; }
        public string Url { get; private set; }


        public LastVersion(Version Version, string Description, string Url)
        {
            this.Version = Version;
            this.Description = Description;
            this.Url = Url;
        }
    }
}
