/*
 * Progress of an HTTP request, numbered from zero in the order it advances.
 */
namespace HTTP
{
	public enum RequestState
	{
		Waiting = 0,
		Reading = 1,
		Done = 2,
	}
}
