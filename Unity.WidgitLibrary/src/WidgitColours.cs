using System.Drawing;

namespace Unity.WidgitLibrary
{
	/// <summary>
	/// The back colours every widgit uses for its editable and its read-only or disabled state.
	/// </summary>
	internal static class WidgitColours
	{
		public static readonly Color Enabled = SystemColors.Window;
		public static readonly Color Disabled = SystemColors.Control;
	}
}
