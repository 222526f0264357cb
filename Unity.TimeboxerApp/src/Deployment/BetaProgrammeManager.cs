/*
 * Gates beta use on a fixed expiry moment: CheckExpiryDate compares the current local time with
 * BetaExpiryDate and, once past it, shows a modal alert and returns false.
 */
using System.Windows.Forms;

namespace Unity.TimeboxerApp.Deployment
{
    /// <summary>
    /// Manages various aspects of the Beta release.
    /// </summary>
    internal class BetaProgrammeManager
    {
        public static System.DateTime BetaExpiryDate
        {
            get { return new System.DateTime(2008, 7, 31, 23, 59, 59); }
        }

        internal static bool CheckExpiryDate()
        {
            System.DateTime expiryDateTime = BetaExpiryDate;
            // CompareTo is positive only when now is later than the expiry; equal times still
            // pass.
            if (0 < System.DateTime.Now.CompareTo(expiryDateTime))
            {
                FormBetaExpiryAlert alertForm = new FormBetaExpiryAlert();
                alertForm.ShowDialog();
                return false;
            }

            return true;
        }
    }
}
