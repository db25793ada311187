/*
 * A contract for an asynchronous operation that reports whether it has finished and its error
 * text.
 */
using UnityEngine;

public interface IAsync
{
	bool isDone { get; }
	string error { get; }
}
