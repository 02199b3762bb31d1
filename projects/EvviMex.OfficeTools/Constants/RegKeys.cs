/*
 * Holds one constant, DebugMode, whose value equals its identifier.
 */
namespace EvviMex.OfficeTools.Constants
{
	public class RegKeys
	{
		public const string DebugMode			= "DebugMode";

		public RegKeys()
        {
        }
	}
}
