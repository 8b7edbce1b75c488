/*
 * Holds one reply from the Lua script: a ResponseStatus, a JSON payload and error text, all set in
 * the constructor and read-only outside the class.
 */
using Newtonsoft.Json.Linq;

namespace QuikLuaConnector
{
    internal class ResponseMessage : IResponseMessage
    {
        public ResponseMessage(ResponseStatus status, JContainer data, string error)
        {
            Status = status;
            Data = data;
            Error = error;
        }

        public ResponseStatus Status { get; private set; }
        public JContainer Data { get; private set; }
        public string Error { get; private set; }
    }
}
