/*
 * Names the outcome of a request: success or one of five error kinds.
 */
namespace Scalper.Components
{
	public enum RequestResult
	{
		Success = 0,
		ConnectionError = 1,
		SOAPError = 2,
		Unauthorized = 3,
		HashError = 4,
		UnknownError = 5,
	}
}
