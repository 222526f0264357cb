/*
 * Shows OK-only message boxes captioned with the shared product name: an information icon for
 * notices and a warning icon for errors.
 */
using System.Windows.Forms;

namespace Alnonix.Controls
{
	static class MessageClass
	{
		public static void InfoMessage(string Text)
		{
			MessageBox.Show(Text, m_strProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		public static void ErrorMessage(string Text)
		{
			MessageBox.Show(Text, m_strProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		internal static string m_strProductName = "";
	}
}
