// Stand-in for the third-party AGauge dial control (no package registry serves it). Only what the
// program and its designer use: a Control with a float Value between MinValue and MaxValue and its
// Text as caption, drawn as a round dial with ticks, a needle and the value.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

public class AGauge : Control
{
    private float value, minValue, maxValue = 100;

    public AGauge()
    {
        SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint |
                 ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
    }

    public float Value { get { return value; } set { this.value = value; Invalidate(); } }
    public float MinValue { get { return minValue; } set { minValue = value; Invalidate(); } }
    public float MaxValue { get { return maxValue; } set { maxValue = value; Invalidate(); } }

    protected override void OnTextChanged(EventArgs e)
    {
        base.OnTextChanged(e);
        Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        Graphics g = e.Graphics;
        g.Clear(BackColor);
        g.SmoothingMode = SmoothingMode.AntiAlias;
        float r = Math.Min(Width, Height) / 2f - 4;
        if (r < 10)
            return;
        var c = new PointF(Width / 2f, Height / 2f);
        const float start = 135, sweep = 270; // degrees, clockwise from the positive x axis
        float span = maxValue - minValue;

        g.FillEllipse(Brushes.WhiteSmoke, c.X - r, c.Y - r, 2 * r, 2 * r);
        g.DrawEllipse(Pens.DimGray, c.X - r, c.Y - r, 2 * r, 2 * r);
        float ar = r * 0.85f;
        g.DrawArc(Pens.Black, c.X - ar, c.Y - ar, 2 * ar, 2 * ar, start, sweep);

        // Ticks every tenth of the range; numbers at every other major tick.
        var fmt = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
        using (var small = new Font(Font.FontFamily, Math.Max(6f, r / 9f)))
            for (int i = 0; i <= 10; i++)
            {
                double a = (start + sweep * i / 10.0) * Math.PI / 180;
                float cos = (float)Math.Cos(a), sin = (float)Math.Sin(a);
                float inner = i % 2 == 0 ? ar * 0.85f : ar * 0.92f;
                g.DrawLine(Pens.Black, c.X + cos * inner, c.Y + sin * inner, c.X + cos * ar, c.Y + sin * ar);
                if (i % 2 == 0)
                    g.DrawString((minValue + span * i / 10).ToString("0.##"), small, Brushes.Black,
                                 c.X + cos * ar * 0.68f, c.Y + sin * ar * 0.68f, fmt);
            }

        // Needle at Value, clamped to the dial for drawing only.
        float v = span > 0 ? Math.Max(0, Math.Min(1, (value - minValue) / span)) : 0;
        if (float.IsNaN(v)) v = 0;
        double na = (start + sweep * v) * Math.PI / 180;
        using (var pen = new Pen(Color.Firebrick, Math.Max(2f, r / 30f)))
            g.DrawLine(pen, c.X, c.Y, c.X + (float)Math.Cos(na) * ar * 0.9f, c.Y + (float)Math.Sin(na) * ar * 0.9f);
        g.FillEllipse(Brushes.DimGray, c.X - r / 12, c.Y - r / 12, r / 6, r / 6);

        // Caption below the center, then the value.
        using (var font = new Font(Font.FontFamily, Math.Max(6f, r / 11f)))
            g.DrawString(Text, font, Brushes.Black, c.X, c.Y + r * 0.24f, fmt);
        using (var font = new Font(Font.FontFamily, Math.Max(6f, r / 9f), FontStyle.Bold))
            g.DrawString(value.ToString("0.0") + " %", font, Brushes.Black, c.X, c.Y + r * 0.75f, fmt);
    }
}
