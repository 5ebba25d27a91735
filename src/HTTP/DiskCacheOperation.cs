/*
 * Plain holder for a request and two public flags, with no behavior of its own.
 */
using UnityEngine;

namespace HTTP
{
	public class DiskCacheOperation
	{
		public bool isDone;

		public bool fromCache;

		public Request request;
	}
}
