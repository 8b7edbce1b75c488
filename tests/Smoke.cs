using QuikLuaConnector;
using Xunit;
namespace Tests
{
    public class Smoke
    {
        [Fact]
        public void Connects()
        {
            using (var quik = new QuikStandIn())
            {
                var api = new QLuaAPI();
                api.Start("localhost", quik.Port);
                Assert.True(QuikStandIn.WaitFor(() => api.State == Connector.ConnectorState.Connected));
                Assert.Equal(new System.Version(1,0,0,0), api.ServiceFunctions.getScriptVersion());
                api.Stop();
            }
        }
    }
}
