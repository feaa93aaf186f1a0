/*
 * Status codes for API results: zero means success, and the error codes are numbered from 100
 * upward.
 */
namespace Kayac.Lobi.SDK
{
	public enum APIStatusCode
	{
		Success = 0,
		NetworkError = 100,
		ResponseError = 101,
		FatalError = 102,
	};
} // namespace Kayac.Lobi.SDK
