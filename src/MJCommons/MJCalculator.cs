using System.Drawing;
using System.Windows.Forms;

namespace CyleDor.MJCommons
{
    public class MJCalculator
    {
        /// <summary>
        /// The top-left point that centres form on owner.
        /// </summary>
        public static Point calcFormCenterPoint(Form owner, Form form)
        {
            return new Point(owner.Left + (owner.Width - form.Width) / 2, owner.Top + (owner.Height - form.Height) / 2);
        }
    }
}
