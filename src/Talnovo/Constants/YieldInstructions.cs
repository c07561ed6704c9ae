/*
 * Shared, pre-built yield instructions that coroutines can return again and again instead of
 * creating a new object on every yield.
 */
using UnityEngine;

namespace Talnovo.Constants
{
	public static class YieldInstructions
	{
		public static readonly WaitForEndOfFrame WAIT_FOR_END_OF_FRAME = new WaitForEndOfFrame();
		public static readonly WaitForFixedUpdate WAIT_FOR_FIXED_UPDATE = new WaitForFixedUpdate();
		public static readonly WaitForSeconds WAIT_FOR_ONE_SECOND = new WaitForSeconds(1);
	}
}
