/*
 * Names the four transitions a menu can undergo: show, hide, switch, toggle.
 */
namespace Chimera.UI
{
	public enum MenuTransition
	{
		Show,
		Hide,
		Switch,
		Toggle
	}
}
