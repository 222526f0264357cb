using Unity.TimeboxerCore;

namespace Unity.TimeboxerApp.GUI.Reporting
{
    /// <summary>
    /// Form to display the report of a closed timebox (the menu offers it only then): the status
    /// report's data, read once the timebox is closed, handed to the post-timebox report.
    /// </summary>
    public class FormPostTimeboxReport : FormTimeboxStatusReport
    {
        public FormPostTimeboxReport(Crownwood.DotNetMagic.Common.VisualStyle style, int timeboxId, TimeboxerModel model)
            :base(style,timeboxId,model)
        {
            this.crptTimeboxStatus = new CrptPostTimebox();
            this.crystalReportViewer1.ReportSource = this.crptTimeboxStatus;
            this.Name = "FormPostTimeboxReport";
            this.Text = "FormPostTimeboxReport";
        }
    }
}
