/*
 * The callback of one SDK request: called with the result and a null error on success, or with a
 * default result and the error on failure.
 */
namespace torvaDor {
	public delegate void TorvaDorRequestHandler<T>(T result, TorvaDorError error);
}
