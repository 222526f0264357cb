/*
 * A dashboard gauge that draws a value as a pie sweep from the 12 o'clock position, with a bold
 * caption centred under the pie. Callers set the range and value through the IDashboardComponent
 * setters, and CurrentValue can step the value one unit at a time with a repaint per step. The
 * first full turn is drawn in a light tint of Color and a second turn in a darker tint, so values
 * up to twice the range stay visible. Value is clamped only at the bottom, and a Minimum above the
 * current maximum resets the range. Callers should therefore set MaxValue before MinValue and
 * CurrentValue.
 */
using System.Windows.Forms;
using Unity.WidgitLibrary;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Unity.TimeboxerApp.GUI.Dashboard
{
    public class PieChartComponent : UserControl, IDashboardComponent
    {
        private string _desciption;
        private bool _animate;
        private int nValue;
        private int nMaximum;
        private int nMinimum;

        public Label Label
        {
            get { return lblTheme; }
        }

        private float fAlert;
        /// <summary>
        /// Twice Maximum. Animation steps stop moving Value past this point.
        /// </summary>
        int _overloadMaximum;

        private Color _color;

        public PieChartComponent()
        {
            InitializeComponent();
            // Double buffering keeps the per-step Refresh calls of the animation from flickering.
            DoubleBuffered = true;
            _color = Color.Gray;
        }

        #region IDashboardComponent Members

        public int MinValue
        {
            set { Minimum = value; }
        }

        public int MaxValue
        {
            set
            {
                Maximum = value;
                // For example, MaxValue 10 gives an overload maximum of 20.
                _overloadMaximum = Maximum*2;
            }
        }

        public int CurrentValue
        {
            set
            {
                // Values below Minimum are raised to Minimum. There is no upper clamp here.
                int newValue = value >= Minimum ? value : Minimum;

                if (_animate)
                {
                    // The loop counts up when the value grows. For Value 3 and a target of 6, it
                    // repaints at 4, 5 and 6. Each Refresh paints synchronously, so the animation
                    // blocks until it finishes.
                    for (int i = Value + 1; i <= newValue; ++i)
                    {
                        if (i <= _overloadMaximum)
                            Value = i;

                        Refresh();
                    }

                    // This loop counts down and only does work when the value shrinks, because
                    // after the upward loop Value is already at or below the target.
                    for (int i = Value - 1; i >= newValue; --i)
                    {
                        if (i <= _overloadMaximum)
                            Value = i;

                        Refresh();
                    }
                }

                // The final assignment sets the exact target, even beyond the overload maximum.
                // OnPaint then caps the second sweep at a full turn.
                Value = newValue;
                // The label is re-centred directly, with no size change having taken place.
                PieChartComponent_SizeChanged(this, new EventArgs());
                Refresh();
            }
        }

        #endregion

        /// <summary>
        /// Color of the sweeping colored portion of the chart
        /// </summary>
        public Color Color
        {
            set { _color = value; }
        }

        /// <summary>
        /// Out-of-range percentages (below 0 or above 100) fall back to 50.
        /// </summary>
        protected float AlertLevelpct
        {
            get { return fAlert; }

            set
            {
                if (value > 100 || value < 0)
                {
                    fAlert = 50f;
                    return;
                }
                try
                {
                    fAlert = (float) value;
                }
                catch (Exception)
                {
                    fAlert = nMaximum;
                }
            }
        }

        protected int Value
        {
            
            get { return nValue; }

            set
            {
                if (value.ToString() == null)
                {
                    nValue = nMinimum;
                }
                else if (value < nMinimum)
                {
                    // Only the lower bound is enforced. A value above Maximum is kept and drawn as
                    // an overload sweep.
                    nValue = nMinimum;
                }
                else
                {
                    try
                    {
                        nValue = (int) value;
                    }
                    catch (Exception)
                    {
                        // Do nothing!
                    }
                }
            }
        }

        protected int Maximum
        {
            get { return nMaximum; }

            set
            {
                if (value.ToString() == null)
                {
                    resetCtrl();
                }
                else if (value < nMinimum)
                {
                    // A maximum below the current minimum resets the control to range 0–10 with
                    // value 0.
                    resetCtrl();
                }
                else
                {
                    try
                    {
                        nMaximum = (int) value;
                    }
                    catch (Exception)
                    {
                        // Do nothing!
                    }
                }
            }
        }

        protected int Minimum
        {
            get { return nMinimum; }

            set
            {
                // The minimum is stored first. If it then exceeds the current maximum, resetCtrl
                // discards it. For example, with range 0–10, setting Minimum 20 leaves range 0–10.
                try
                {
                    nMinimum = (int) value;
                }
                catch (Exception)
                {
                    // Do nothing!
                }

                if (value.ToString() == null)
                {
                    resetCtrl();
                }
                else if (value > nMaximum)
                {
                    resetCtrl();
                }
            }
        }

        public bool Animate
        {
            get { return _animate; }
            set { _animate = value; }
        }

        /// <summary>
        /// Text reads and writes the caption label, not the control's own text.
        /// </summary>
        public override string Text
        {
            get { return lblTheme.Text; }

            set
            {
                SuspendLayout();
                lblTheme.Text = value;
                ResumeLayout();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The pie diameter is the control height minus the label height and an 8 px margin.
            // For example, 144 − (13 + 8) = 123.
            int thickness = Size.Height - (lblTheme.Size.Height + 8);
            // Left equals Location.X and Top equals Location.Y, so the midpoint is in client
            // coordinates: horizontally centred, and half the diameter down from the top.
            PointF midpoint = new PointF(Left - Location.X + Size.Width/2.0f,
                                         Top - Location.Y + thickness/2.0f);

            Graphics g = e.Graphics;

            // Calculate the stop-angle 
            int angle = (int)Math.Floor((float) (nValue - nMinimum)/(nMaximum - nMinimum)*360);

            // Create the rectangle that will form the pie
            Rectangle pieRect = new Rectangle((int) (midpoint.X - thickness/2),
                                              Top - Location.Y, thickness, thickness);

            // We create a grpath so that we can get a set of points out of it.
            GraphicsPath grp = new GraphicsPath();
            // The rectangle's path points give the boundary that each PathGradientBrush fades
            // toward.
            grp.AddRectangle(pieRect);
            PointF[] p1 = grp.PathPoints;

            // This rectangle is used for the outline pie
            Rectangle outlineRect = new Rectangle(pieRect.X - 1, pieRect.Y - 1, pieRect.Width + 2, pieRect.Height + 2);

            // We create a grpath so that we can get a set of points out of it.
            GraphicsPath grp2 = new GraphicsPath();
            grp2.AddRectangle(outlineRect);
            PointF[] p2 = grp2.PathPoints;


            // Next we need four brushes to make everything look nice.
            PathGradientBrush pth3 = new PathGradientBrush(p2);
            PathGradientBrush pth1 = new PathGradientBrush(p1);
            PathGradientBrush pth2 = new PathGradientBrush(p1);
            // Separate brushes are kept for the outline disc, the background cap and the two sweep
            // layers.
            PathGradientBrush pthBackgroundColor = new PathGradientBrush(p1);

            // These two lines create a "cap" for the pie.
            pthBackgroundColor.CenterColor = Color.White;
            pthBackgroundColor.SurroundColors = new[] {Color.LightGray};

            // The first turn fades from nearly transparent (alpha 20) at the centre to alpha 150
            // at the edge.
            pth1.CenterColor = Color.FromArgb(20, _color);
            pth1.SurroundColors = new[] {Color.FromArgb(150, _color)};

            pth2.CenterColor = Color.FromArgb(100, _color);
            pth2.SurroundColors = new[] {_color};

            pth3.CenterColor = Color.Silver;
            pth3.SurroundColors = new[] {Color.Silver};

            // This section determines what the graphic will actually look like when rendered.
            int a1 = angle > 360 ? 360 : angle;
            // Worked example with range 0–10. Value 5 gives angle 180, so a1 = 180 and a2 = 0.
            // Value 15 gives 540, so a1 = 360 and a2 = 180. Value 25 gives 900, so a1 = 360 and a2
            // = 360.
            int a2 = angle > 720 ? 360 : angle >= 360 ? angle - 360 : 0;

            pthBackgroundColor.CenterPoint = midpoint;

            // Finally we get around to painting something on the screen.
            g.FillPie(pth3, outlineRect, -90, 360);
            // The silver disc is 1 px larger on every side and drawn first, so it shows as a ring
            // around the background disc.
            g.FillPie(pthBackgroundColor, pieRect, -90, 360);

            pth1.CenterPoint = midpoint;
            // Start angle −90 is 12 o'clock, and the sweep runs clockwise by a1 degrees.
            g.FillPie(pth1, pieRect, -90, a1);

            pth2.CenterPoint = midpoint;
            // The darker second turn is painted over the first and is empty until the angle
            // reaches 360.
            g.FillPie(pth2, pieRect, -90, a2);

            base.OnPaint(e);
        }

        private void resetCtrl()
        {
            // This is the fallback range used when Maximum or Minimum is set inconsistently.
            nMaximum = 10;
            nValue = 0;
            nMinimum = 0;
        }

        private void PieChartComponent_SizeChanged(object sender, EventArgs e)
        {
            SuspendLayout();
            SetupLabel();
            ResumeLayout();
        }

        /// <summary>
        /// Perform the initial label set-up.
        /// </summary>
        private void PieChartComponent_Load(object sender, EventArgs e)
        {
            SetupLabel();
        }

        private void SetupLabel()
        {
            // The label is moved only when it is not already at the bottom-centre. Capping its
            // MaximumSize at the control size stops it growing past the control.
            if (!lblTheme.Location.Equals(new Point(Width/2 - lblTheme.Width/2, Height - lblTheme.Height)))
            {
                lblTheme.MaximumSize = Size;
                lblTheme.Location = new Point(Width/2 - lblTheme.Width/2, Height - lblTheme.Height);
            }

            ResumeLayout();
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private LabelBase lblTheme;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblTheme = new LabelBase(this.components);
            this.SuspendLayout();
            // 
            // lblTheme
            // 
            this.lblTheme.AutoSize = true;
            this.lblTheme.BackColor = System.Drawing.Color.Transparent;
            this.lblTheme.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTheme.ForeColor = System.Drawing.Color.Purple;
            this.lblTheme.Location = new System.Drawing.Point(48, 64);
            this.lblTheme.Name = "lblTheme";
            this.lblTheme.Size = new System.Drawing.Size(0, 13);
            this.lblTheme.TabIndex = 0;
            this.lblTheme.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PieChartComponent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lblTheme);
            this.Name = "PieChartComponent";
            this.Size = new System.Drawing.Size(144, 144);
            this.Load += new System.EventHandler(this.PieChartComponent_Load);
            this.SizeChanged += new System.EventHandler(this.PieChartComponent_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
