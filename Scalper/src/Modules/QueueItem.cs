/*
 * Carries one event through the ModulesManager queue: which callback to run, its arguments in
 * Params, and optionally the codes that route it to one security. The two-argument constructor
 * leaves both codes null, used for broadcast and settings messages.
 */
using Scalper.Connector;

namespace Scalper.Modules
{
    /// <summary>
    /// Объект, который помещается в очередь обработки событий
    /// </summary>
    public class QueueItem
    {
        public string SecCode { get; private set; }
        public string ClassCode { get; private set; }
        public CallbackName Callback { get; private set; }
        public object[] Params { get; private set; }
        public QueueItem(CallbackName Callback, object[] Params)
        {
            this.Callback = Callback;
            this.Params = Params;
            this.ClassCode = null;
            this.SecCode = null;
        }
        public QueueItem(CallbackName Callback, object[] Params, string ClassCode, string SecCode)
        {
            this.Callback = Callback;
            this.Params = Params;
            this.ClassCode = ClassCode;
            this.SecCode = SecCode;
        }
    }
}
