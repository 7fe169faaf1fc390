/*
 * Paints a two-color linear gradient over the whole client area of a WinForms control, using a
 * Graphics the caller supplies. A Degrade instance only holds the two colors and the direction.
 * The static SetDegrade overloads do the drawing: one takes the three values separately and one
 * reads them from a Degrade. Both overloads take the same steps: skip a zero-sized control, pick a
 * case from the direction, create a LinearGradientBrush, fill, and dispose the brush straight
 * away.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Once.Lib
{
    /// <summary>
    /// Lets ObjectCopier.Clone, which rejects any type that is not marked serializable, make a deep
    /// copy of a Degrade.
    /// </summary>
    [Serializable]
    public class Degrade
    {
        /// <summary>
        /// None, and any value outside the enum, falls to the default case in SetDegrade and paints
        /// nothing, so whatever the control already drew stays.
        /// </summary>
        public enum DegradeTypes { Vertical, Horizontal, Center, None };

        /// <summary>
        /// The only constructor always overwrites this Vertical initializer.
        /// </summary>
        private DegradeTypes degradeType = DegradeTypes.Vertical;

        public DegradeTypes DegradeType
        {
            get { return degradeType; }
            set { degradeType = value; }
        }

        private Color from;

        public Color From
        {
            get { return from; }
            set { from = value; }
        }

        private Color to;

        public Color To
        {
            get { return to; }
            set { to = value; }
        }

        public Degrade(Color from, Color to, DegradeTypes degradeType)
        {
            this.from = from;
            this.to = to;
            this.degradeType = degradeType;
        }
        
        /// <summary>
        /// Coloca un degradé vertical, horizontal o centrado. También puede ser sin degradé.
        /// </summary>
        /// <param name="control">El control al que se le aplica el degradé</param>
        /// <param name="from">Color desde el que se comienza a degradar</param>
        /// <param name="to">Color hasta el que se termina degradando</param>
        /// <param name="degradeType">(No usar más este método estático -- decreciado)</param>
        /// <param name="controlGraphics">La propiedad Graphics del control al que se aplica el degradé</param>
        public static void SetDegrade(System.Windows.Forms.Control control, Color from, Color to, DegradeTypes degradeType, System.Drawing.Graphics controlGraphics)
        {
            // A control with no width or height has nothing to paint, so the method returns before
            // it creates any brush.
            if (control.Height == 0 || control.Width == 0)
            {
                return;
            }

            switch (degradeType)
            {
                default:
                    return;

                case DegradeTypes.Horizontal:
                    // The brush line runs from top to bottom, so in this Horizontal case the color
                    // changes down the control and each row of pixels is one color.
                    LinearGradientBrush backBrushH = new LinearGradientBrush(new Point(0, 0), new Point(0, control.Height), from, to);
                    controlGraphics.FillRectangle(backBrushH, 0, 0, control.Width, control.Height);
                    backBrushH.Dispose();
                    break;
                
                case DegradeTypes.Vertical:
                    // Both end points sit at y = 10, so the line is horizontal and the color
                    // changes from left to right, with each column one color. The 10 has no effect
                    // on the result.
                    LinearGradientBrush backBrush = new LinearGradientBrush(new Point(0, 10), new Point(control.Width, 10), from, to);
                    controlGraphics.FillRectangle(backBrush, 0, 0, control.Width, control.Height);
                    backBrush.Dispose();
                    break;
                
                case DegradeTypes.Center:
                    // Center draws two mirrored halves that meet in the middle in the To color.
                    // For Width 100, the left fill covers x 0 to 50 (width 51) and blends From
                    // into To. The right fill then starts at x 51 with width 51 and blends back,
                    // on a brush line from x 50 to 100.
                    LinearGradientBrush backBrushC = new LinearGradientBrush(new Point(0, 0), new Point((control.Width / 2) + 1, 0), from, to);
                    controlGraphics.FillRectangle(backBrushC, 0, 0, (control.Width / 2) + 1, control.Height);                   
                    backBrushC.Dispose();
                    // The colors are swapped for this half, so the right edge returns to From.
                    LinearGradientBrush backBrushC2 = new LinearGradientBrush(new Point(control.Width /2 , 0), new Point(control.Width, 0), to, from);
                    controlGraphics.FillRectangle(backBrushC2, (control.Width / 2) + 1, 0, (control.Width / 2) + 1, control.Height);
                    backBrushC2.Dispose();
                    break;
            }
        }

        /// <summary>
        /// Coloca un degradé vertical, horizontal o centrado. También puede ser sin degradé.
        /// </summary>
        /// <param name="control">El control al que se le aplica el degradé</param>
        /// <param name="degrade">Degradé que se aplica</param>
        /// <param name="controlGraphics">La propiedad Graphics del control al que se aplica el degradé</param>
        public static void SetDegrade(System.Windows.Forms.Control control, Degrade degrade, System.Drawing.Graphics controlGraphics)
        {
            if (control.Height == 0 || control.Width == 0)
            {
                return;
            }

            // Same branches as the overload that takes separate values, reading the Degrade's
            // fields directly; a null degrade throws NullReferenceException here.
            switch (degrade.degradeType)
            { 
                default:
                    return;

                case DegradeTypes.Horizontal:
                    LinearGradientBrush backBrushH = new LinearGradientBrush(new Point(0, 0), new Point(0, control.Height), degrade.from, degrade.to); 
                    controlGraphics.FillRectangle(backBrushH, 0, 0, control.Width, control.Height);
                    backBrushH.Dispose();
                    break;
                
                case DegradeTypes.Vertical:
                    LinearGradientBrush backBrush = new LinearGradientBrush(new Point(0, 10), new Point(control.Width, 10), degrade.from, degrade.to);
                    controlGraphics.FillRectangle(backBrush, 0, 0, control.Width, control.Height);                    
                    backBrush.Dispose();
                    break;
                
                case DegradeTypes.Center:
                    LinearGradientBrush backBrushC2 = new LinearGradientBrush(new Point(0, 0), new Point((control.Width / 2) + 1, 0), degrade.from, degrade.to);
                    controlGraphics.FillRectangle(backBrushC2, 0, 0, (control.Width / 2) + 1, control.Height);
                    backBrushC2.Dispose();
                    // Second half, with To and From swapped so the color goes back to From at the
                    // right edge.
                    LinearGradientBrush backBrushC = new LinearGradientBrush(new Point(control.Width / 2, 0), new Point(control.Width, 0), degrade.to, degrade.from);
                    controlGraphics.FillRectangle(backBrushC, (control.Width / 2) + 1, 0, (control.Width / 2) + 1, control.Height);
                    backBrushC.Dispose();
                    break;
            }
        }
    }
}
