using System;
using Scalper.Connector;
using Xunit;

namespace Tests.Program
{
    /// <summary>
    /// One QUIK stand-in for the program's tests, with the program's shared connector
    /// (ConnectorHelper.Connector) started on its port and loaded.
    /// </summary>
    public sealed class ProgramFixture : IDisposable
    {
        public QuikStandIn Quik { get; }

        public ProgramFixture()
        {
            Quik = new QuikStandIn();
            Scalper.Properties.Settings.Default.QuikLuaConnectorPort = Quik.Port;
            ConnectorHelper.Connector.Start();
            if (!QuikStandIn.WaitFor(() => ConnectorHelper.Connector.IsCompleteAdding, 15000))
                throw new InvalidOperationException("the program's connector did not load");
        }

        public void Dispose()
        {
            Quik.Dispose();
        }
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }
}
