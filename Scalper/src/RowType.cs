/*
 * Names a row's kind: buy, sell, spread or unknown.
 */
namespace Scalper
{
	public enum RowType
	{
		Buy = 0,
		Sell = 1,
		Spread = 2,
		Unknown = 3
	}
}
