/*
 * Immutable pair of a share quantity and a commission, set once by the constructor.
 */
namespace Scalper.Connector.DataStructures
{
    public class MaxBuySell : IMaxBuySell
    {
        public int Quantity { get; }
        public decimal Commission { get; }

        public MaxBuySell(int quantity, decimal commission)
        {
            Quantity = quantity;
            Commission = commission;
        }
    }
}
