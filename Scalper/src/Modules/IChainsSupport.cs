/*
 * Lets a caller ask whether a transaction chain of a given kind is still unfinished, either for
 * any chain of that kind or narrowed to one order number, operation or owner.
 */
using Scalper.Connector;

namespace Scalper.Modules
{
    /// <summary>
    /// Проверка незавершенных цепочек транзакций
    /// </summary>
    public interface IChainsSupport
    {
        bool HaveActiveChain(ChainType ChainType);
        bool HaveActiveChain(ChainType ChainType, long OrderNum);
        bool HaveActiveChain(ChainType ChainType, Operation Operation);
        bool HaveActiveChain(ChainType ChainType, TransOwner Owner);
    }
}
