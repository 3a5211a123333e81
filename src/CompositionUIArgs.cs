/*
 * Holds a single public pointer to a native composition.
 */
namespace DucoUI
{
	unsafe class CompositionUIArgs
	{
		public Duco.Composition *composition;
	}
}
