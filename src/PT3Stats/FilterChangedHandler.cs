/*
 * Declares a callback that receives only the sender, with no event arguments.
 */
namespace PT3Stats
{
	public delegate void FilterChangedHandler(object sender);
}
